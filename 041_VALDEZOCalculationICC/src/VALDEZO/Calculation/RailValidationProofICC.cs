/*
 * Runs geometric and load checks for one rail position while the object is being built, collects
 * error messages, and reduces them to a pass or fail flag. The constructor gets the measurement
 * and value services from the application service and stores the calculation model, then calls
 * Validating, so MessageList and IsSuccessful are fixed once construction ends. Each check
 * compares lengths in millimetres with a small tolerance, and each message is formatted in the
 * measurement service's main linear unit. Edge flags, anchors and point loads decide which checks
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation.Extensions;

namespace VALDEZO.Calculation
{
    internal class RailValidationProofICC : IRailValidationProof
    {
        /// <summary>
        /// Set once, from the result of Validating; true only when no message of type Error was
        /// added.
        /// </summary>
        private bool isSuccessful;

        private IMeasurementService measurementService;

        private readonly IValueService m_valueService;

        /// <summary>
        /// Filled by Validating and exposed directly through MessageList; it is cleared at the
        /// start of each validation run.
        /// </summary>
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();

        private IValueKernelICC valueKernel;
        private ICalculationModel calculationModel;

        public RailValidationProofICC(IApplicationService applicationService, IPosition position, IRail rail, ICalculationModel model)
        {
            // Both services must be assigned before Validating runs, because the checks format
            // messages with measurementService and read minimum thickness through m_valueService.
            measurementService = applicationService.GetService<IMeasurementService>();
            m_valueService = applicationService.GetService<IValueService>();
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
            calculationModel = model;

            // Runs last, after every field it reads (including calculationModel for the point
            // loads) has been assigned.
            isSuccessful = Validating(position, rail);
        }

        public IList<IValidationMessage> MessageList => messageList;

        public bool IsSuccessful => isSuccessful;

        private bool Validating(IPosition position, IRail rail)
        {
            messageList.Clear();

            // All comparisons below work in millimetres, so CMin is read in mm once. The 1E-04 mm
            // tolerance lets a value that matches a limit up to rounding pass: for example, c11 at
            // 99.99995 with CMin 100 gives 100.00005, which is not below 100.
            var cminMM = rail.Properties.CMin.Value(Linear.mm);
            var tolFloat = 1E-04;

            #region validation of longitudinal force
            // For any rail type other than HZA, one point load whose longitudinal force Nxd
            // exceeds 0.001 in SI units is enough to add the error.
            if (rail.RailType != ERailType.HZA)
            {
                if (calculationModel.Pointloads.Any(n => Math.Abs(n.Nxd.ValueSI) > 0.001))
                    messageList.Add(new ValidationMessage(EValidationMessageID.LongitudinalForceIsNotPermitted, EValidationMessageType.Error, "Longitudinal force is not permitted."));
            }
            #endregion

            // Runs only when the c11 edge flag is set. The message shows the actual value in the
            // main unit and CMin converted from mm to that unit.
            if (position.Geometry.EdgeC11 && (position.Geometry.c11[Linear.mm] + tolFloat < cminMM) )
            {
                messageList.Add(new ValidationMessage(EValidationMessageID.c11littleCmin_s, EValidationMessageType.Error, string.Format(Common.CommonResources.TheValue0IsTooSmall1203403, "c11", "c11", position.Geometry.c11[measurementService.MainLinearUnit], measurementService.MainLinearUnit.Symbol, Linear.mm.Convert(cminMM,measurementService.MainLinearUnit))));
            }

            // Same rule as c11, applied to c12 when its edge flag is set.
            if (position.Geometry.EdgeC12 && (position.Geometry.c12[Linear.mm] + tolFloat < cminMM))
            {
                messageList.Add(new ValidationMessage(EValidationMessageID.c12littleCmin_s, EValidationMessageType.Error, string.Format(Common.CommonResources.TheValue0IsTooSmall1203403,"c12", "c12", position.Geometry.c12[measurementService.MainLinearUnit], measurementService.MainLinearUnit.Symbol, Linear.mm.Convert(cminMM, measurementService.MainLinearUnit))));
            }

            // The c21 distance is e1 plus the first anchor's x along the rail. Example: e1 40 and
            // first anchor at 100 gives 140, compared with CMin. A rail without anchors skips it.
            if (position.Geometry.EdgeE1 && rail.Anchors.Count > 0 && (position.Geometry.e1[Linear.mm] + rail.Anchors[0].x[Linear.mm] + tolFloat < cminMM) )
            {
                messageList.Add(new ValidationMessage(EValidationMessageID.c21littleCmin_s, EValidationMessageType.Error, string.Format(Common.CommonResources.TheValue0IsTooSmall1203403,"e1", "c21", position.Geometry.e1[measurementService.MainLinearUnit] + rail.Anchors[0].x[measurementService.MainLinearUnit], measurementService.MainLinearUnit.Symbol, Linear.mm.Convert(cminMM, measurementService.MainLinearUnit))));
            }

            // The c22 distance is the rail overhang past the last anchor plus e2. Example: length
            // 1200, last anchor at 1100, e2 50 gives 150, compared with CMin. A rail without
            // anchors skips it.
            if (position.Geometry.EdgeE2 && rail.Anchors.Count > 0 && (position.Rail.Length[Linear.mm] - rail.Anchors[rail.Anchors.Count-1].x[Linear.mm] + position.Geometry.e2[Linear.mm] + tolFloat < cminMM) )
            {
                messageList.Add(new ValidationMessage(EValidationMessageID.c22littleCmin_s, EValidationMessageType.Error, string.Format(Common.CommonResources.TheValue0IsTooSmall1203403,"e2", "c22", position.Rail.Length[measurementService.MainLinearUnit] - rail.Anchors[rail.Anchors.Count - 1].x[measurementService.MainLinearUnit] + position.Geometry.e2[measurementService.MainLinearUnit], measurementService.MainLinearUnit.Symbol, Linear.mm.Convert(cminMM, measurementService.MainLinearUnit))));
            }

            // Check component thickness
            if (rail != null && rail.Anchors.Count > 0)
            {
                // The required minimum comes from the value service's validation provider and
                // depends on both the rail and the position. This check runs only when the rail
                // has anchors.
                var minimumRequiredThickness = m_valueService.ValidationValueProvider.GetMinimumComponentThickness(rail, position);
                if (position.Geometry.ComponentThickness[Linear.mm] + tolFloat < minimumRequiredThickness.Value(Linear.mm) )
                    messageList.Add(new ValidationMessage(EValidationMessageID.minComponentThickness, EValidationMessageType.Error, string.Format(Common.CommonResources.TheComponentThicknessHasToBeAtLeast001, minimumRequiredThickness.Value(measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol)));
            }

            // Check pointload distance 
            if (calculationModel.Pointloads.Count > 0 && rail.Anchors.Count > 0)
            {
                // Compares only the first point load with the first anchor, so this relies on the
                // point loads being ordered by x. A rail without anchors skips these checks.
                if ( calculationModel.Pointloads[0].x[Linear.mm] + tolFloat < rail.Anchors[0].x.Value(Linear.mm))
                {
                    // The message reports the first anchor's x as the required distance, converted
                    // from mm to the main unit.
                    var xinmm = rail.Anchors[0].x.Value(Linear.mm);
                    messageList.Add(new ValidationMessage(EValidationMessageID.Load0xLTAnchor0x, EValidationMessageType.Error, string.Format(CommonResources.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be, Linear.mm.Convert(xinmm, measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol)));
                }

                // The tolerance is subtracted here because the test is "greater than". The last
                // point load must not lie beyond the last anchor.
                if (calculationModel.Pointloads[calculationModel.Pointloads.Count - 1].x[Linear.mm] - tolFloat > rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm))
                {
                    // Reports the rail overhang past the last anchor. For example, a rail length
                    // of 1200 with the last anchor at 1100 gives 100.
                    var xinmm = rail.Properties.Length.Value(Linear.mm)- rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm);
                    messageList.Add(new ValidationMessage(EValidationMessageID.LoadNxLTAnchorNx, EValidationMessageType.Error, string.Format(CommonResources.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be, Linear.mm.Convert(xinmm, measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol)));
                }
            }

            //Anchorspacing custom mode 
            if (position.Rail.IsCustomAnchorCount)
            {
                // These spacing rules are checked only in custom anchor count mode. The message
                // shows the first anchor's actual x next to the x value from its properties.
                if (rail.ViolatesAnchorStartDistance())
                {
                    var anchor1 = rail.Anchors.First();
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorStartDistance, EValidationMessageType.Error, string.Format(CommonResources.TheAnchorSpacingOfTheFirstAnchorX00X1IsNot, anchor1.x.Value(measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol, anchor1.Properties.x.Value(measurementService.MainLinearUnit))));
                }

                if (rail.ViolatesAnchorEndDistance())
                {
                    var anchor2 = rail.Anchors.Last();
                    // The actual end distance is the rail length minus the last anchor's x. For
                    // example, 1200 minus 1150 gives 50.
                    var distanceFromEnd = rail.Properties.Length - anchor2.x;
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorEndDistance, EValidationMessageType.Error, string.Format(CommonResources.TheAnchorSpacingOfTheLastAnchorX00X1IsNotR, distanceFromEnd.Value(measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol, anchor2.Properties.x.Value(measurementService.MainLinearUnit))));
                }

                if (rail.IntermediateAnchorDistanceIsTooSmall())
                {
                    var anchor1 = rail.Anchors.First();
                    // The spacing assumes evenly placed anchors between two end distances, each
                    // equal to the first anchor's property x. For example, length 1000, x 100 and
                    // 5 anchors give (1000 - 200) / 4 = 200, reported against Smin.
                    var distanceBw = (rail.Properties.Length - anchor1.Properties.x * 2) / (rail.Anchors.Count - 1);
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooSmall, EValidationMessageType.Error, string.Format(CommonResources.TheExistingAnchorSpacingOfX00X1IsLessThanT, distanceBw.Value(measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol, anchor1.Properties.Smin.Value(measurementService.MainLinearUnit))));
                }

                if (rail.IntermediateAnchorDistanceIsTooLarge())
                {
                    var anchor1 = rail.Anchors.First();
                    // Computed the same way as the too-small case, but reported against Smax.
                    var distanceBw = (rail.Properties.Length - anchor1.Properties.x * 2) / (rail.Anchors.Count - 1);
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooLarge, EValidationMessageType.Error, string.Format(CommonResources.TheExistingAnchorSpacingOfX00X1IsGreaterTh, distanceBw.Value(measurementService.MainLinearUnit), measurementService.MainLinearUnit.Symbol, anchor1.Properties.Smax.Value(measurementService.MainLinearUnit))));
                }
            }

            bool hadErrors = false;
            // Stops at the first message of type Error. An empty list, or one with no Error
            // messages, leaves hadErrors false.
            for (int i = 0; i < messageList.Count; i++)
            {
                if (messageList[i].Type == EValidationMessageType.Error)
                {
                    hadErrors = true;
                    break;
                }
            }

            // The method returns true when validation passes, which is the reverse of hadErrors.
            return !hadErrors;
        }
    }
}
