/*
 * Checks a rail placement against edge, thickness, load position and anchor spacing limits,
 * collecting error messages. The check runs once, in the constructor, which stores the outcome for
 * IsSuccessful. Point loads come from the calculation model passed to the constructor, not from
 * the position. The rail property CMin is the one lower limit for c11, c12 and both end distances,
 * and the end distances are measured from the outer anchors. Anchor spacing is checked only when
 * the anchor count is custom, using the rail's own violation tests. The result is true only when
 * no Error message was added.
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
    internal class RailValidationProofETAD : IRailValidationProof
    {
        private bool isSuccessful;
        private IMeasurementService measurementService;
        private readonly IValueService m_valueService;
        private IValueKernelETA valueKernel;
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();
        /// <summary>
        /// Supplies the point loads for the longitudinal force check and the load position checks.
        /// </summary>
        private ICalculationModel calculationModel;

        public RailValidationProofETAD(
            IApplicationService applicationService, 
            IPosition position, 
            IRail rail,
            ICalculationModel model)
        {
            this.measurementService = applicationService.GetService<IMeasurementService>();
            this.m_valueService = applicationService.GetService<IValueService>();
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelETA>();
            this.calculationModel = model;

            // Runs after calculationModel is assigned, since Validating reads its point loads.
            this.isSuccessful = this.Validating(position, rail);
        }

        public IList<IValidationMessage> MessageList
        {
            get { return this.messageList; }
        }

        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessful;
            }
        }

        private bool Validating(IPosition position, IRail rail)
        {
            this.messageList.Clear();
            // CMin from the rail properties, read in mm, is the single lower limit for c11, c12,
            // e1 and e2. The rail is dereferenced here, so it must not be null.
            double minC = rail.Properties.CMin.Value(Linear.mm);
            // Shared tolerance in mm. For example, c12 = 79.99995 against minC = 80 gives
            // 80.00005, which passes.
            double tolerance = 0.0001;

            // Only rails whose type is not VALDEZO are checked for longitudinal force. Any point
            // load whose Nxd magnitude exceeds 0.001 in SI units adds a single error, not one per
            // load.
            if (rail.RailType != ERailType.VALDEZO)
            {
                if (this.calculationModel.Pointloads.Any(n => Math.Abs(n.Nxd.ValueSI) > 0.001))
                {
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.LongitudinalForceIsNotPermitted, EValidationMessageType.Error, "Longitudinal force is not permitted."));
                }
            }

            // The comparison is in mm, while the message reports c11 and the limit in the main
            // linear unit.
            if (position.Geometry.EdgeC11 && (position.Geometry.c11[Linear.mm] + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c11littleCmin_s, EValidationMessageType.Error, string.Format(
                    CommonResources.TheValue0IsTooSmall1203403,
                    "c11",
                    "c11",
                    position.Geometry.c11[this.measurementService.MainLinearUnit],
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            if (position.Geometry.EdgeC12 && (position.Geometry.c12[Linear.mm] + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c12littleCmin_s, EValidationMessageType.Error, string.Format(
                    CommonResources.TheValue0IsTooSmall1203403,
                    "c12",
                    "c12",
                    position.Geometry.c12[this.measurementService.MainLinearUnit],
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            // The edge distance at the rail start counts from the first anchor, not from the rail
            // end. For example, e1 = 50 mm plus a first anchor at x = 25 mm gives 75 mm, which is
            // checked against minC. A rail without anchors skips it.
            if (position.Geometry.EdgeE1 && rail.Anchors.Count > 0 && (position.Geometry.e1[Linear.mm] + rail.Anchors[0].x.Value(Linear.mm) + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c21littleCmin_s, EValidationMessageType.Error, string.Format(
                    CommonResources.TheValue0IsTooSmall1203403,
                    "e1",
                    "c21",
                    position.Geometry.e1[this.measurementService.MainLinearUnit] + rail.Anchors[0].x.Value(this.measurementService.MainLinearUnit),
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            // The end distance counts from the last anchor: rail length minus last anchor x plus
            // e2. For example, 1000 − 950 + 20 = 70 mm, which is then compared with minC.
            if (position.Geometry.EdgeE2 && rail.Anchors.Count > 0 && ((position.Rail.Length[Linear.mm] - rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm) + position.Geometry.e2[Linear.mm]) + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c22littleCmin_s, EValidationMessageType.Error, string.Format(
                CommonResources.TheValue0IsTooSmall1203403,
                "e2",
                "c22",
                position.Rail.Length[this.measurementService.MainLinearUnit] - rail.Anchors[rail.Anchors.Count - 1].x.Value(this.measurementService.MainLinearUnit) + position.Geometry.e2[this.measurementService.MainLinearUnit],
                this.measurementService.MainLinearUnit.Symbol,
                Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            // The minimum comes from the validation value provider for this rail and position.
            // Rails without anchors are not checked.
            if (rail != null && rail.Anchors.Count > 0)
            {
                double minAc = this.m_valueService.ValidationValueProvider.GetMinimumComponentThickness(rail, position).Value(Linear.mm);
                if (position.Geometry.ComponentThickness[Linear.mm] + tolerance < minAc)
                {
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.minComponentThickness, EValidationMessageType.Error, string.Format(
                        CommonResources.TheComponentThicknessHasToBeAtLeast001,
                        Linear.Convert(minAc, Linear.mm, this.measurementService.MainLinearUnit),
                        this.measurementService.MainLinearUnit.Symbol)));
                }
            }

            // Point loads are read as ordered by x, so only the first and the last loads are
            // compared with the outermost anchors. A rail without anchors skips these checks.
            if (this.calculationModel.Pointloads.Count > 0 && rail.Anchors.Count > 0)
            {
                // A first load that lies before the first anchor is an error. The message gives
                // the first anchor's x as the required distance.
                if (this.calculationModel.Pointloads[0].x[Linear.mm] + tolerance < rail.Anchors[0].x.Value(Linear.mm))
                {
                    double dim = rail.Anchors[0].x.Value(Linear.mm);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.Load0xLTAnchor0x, EValidationMessageType.Error, string.Format(
                        CommonResources.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be,
                        Linear.Convert(dim, Linear.mm, this.measurementService.MainLinearUnit),
                        this.measurementService.MainLinearUnit.Symbol)));
                }

                // A last load beyond the last anchor is an error. The distance shown is rail
                // length minus the last anchor's x.
                if (this.calculationModel.Pointloads[this.calculationModel.Pointloads.Count - 1].x[Linear.mm] - tolerance > rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm))
                {
                    double dim = rail.Properties.Length.Value(Linear.mm) - rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.LoadNxLTAnchorNx, EValidationMessageType.Error, string.Format(
                        CommonResources.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be,
                        Linear.Convert(dim, Linear.mm, this.measurementService.MainLinearUnit),
                        this.measurementService.MainLinearUnit.Symbol)));
                }
            }

            // Check custom anchor distance
            if (position.Rail.IsCustomAnchorCount)
            {
                // The rail itself decides whether the rule is broken. The message shows the first
                // anchor's actual x beside its Properties.x value.
                if (rail.ViolatesAnchorStartDistance())
                {
                    IAnchor firstAnchor = rail.Anchors.First();
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.AnchorStartDistance, EValidationMessageType.Error, string.Format(
                        CommonResources.TheAnchorSpacingOfTheFirstAnchorX00X1IsNot,
                        firstAnchor.x.Value(this.measurementService.MainLinearUnit), this.measurementService.MainLinearUnit.Symbol,
                        firstAnchor.Properties.x.Value(this.measurementService.MainLinearUnit))));
                }

                if (rail.ViolatesAnchorEndDistance())
                {
                    IAnchor lastAnchor = rail.Anchors.Last();
                    // Distance from the last anchor to the rail end, shown beside the last
                    // anchor's Properties.x.
                    Linear breakpoint = rail.Properties.Length - lastAnchor.x;
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.AnchorEndDistance, EValidationMessageType.Error, string.Format(
                        CommonResources.TheAnchorSpacingOfTheLastAnchorX00X1IsNotR,
                        breakpoint.Value(this.measurementService.MainLinearUnit), this.measurementService.MainLinearUnit.Symbol,
                        lastAnchor.Properties.x.Value(this.measurementService.MainLinearUnit))));
                }

                if (rail.IntermediateAnchorDistanceIsTooSmall())
                {
                    IAnchor firstAnchor = rail.Anchors.First();
                    // The spacing shown assumes evenly spread anchors: rail length minus twice the
                    // first anchor's Properties.x, divided by the number of gaps. For example,
                    // four anchors give (1000 − 2·50) / (4 − 1) = 300 mm, reported against Smin.
                    Linear breakpoint = ((Linear)rail.Properties.Length - ((Linear)(firstAnchor.Properties.x * 2))) / (rail.Anchors.Count - 1);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooSmall, EValidationMessageType.Error, string.Format(
                        CommonResources.TheExistingAnchorSpacingOfX00X1IsLessThanT,
                        breakpoint.Value(this.measurementService.MainLinearUnit), this.measurementService.MainLinearUnit.Symbol,
                        firstAnchor.Properties.Smin.Value(this.measurementService.MainLinearUnit))));
                }

                if (rail.IntermediateAnchorDistanceIsTooLarge())
                {
                    IAnchor firstAnchor = rail.Anchors.First();
                    // Same spacing formula as the too-small case, but reported against Smax
                    // instead of Smin.
                    Linear breakpoint = ((Linear)rail.Properties.Length - ((Linear)(firstAnchor.Properties.x * 2))) / (rail.Anchors.Count - 1);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooLarge, EValidationMessageType.Error, string.Format(
                        CommonResources.TheExistingAnchorSpacingOfX00X1IsGreaterTh,
                        breakpoint.Value(this.measurementService.MainLinearUnit), this.measurementService.MainLinearUnit.Symbol,
                        firstAnchor.Properties.Smax.Value(this.measurementService.MainLinearUnit))));
                }
            }

            // True here means an Error-type message was found. The method returns the negation, so
            // IsSuccessful is true only when no Error was added.
            bool isSuccessful = false;

            for (int cc = 0; cc < this.messageList.Count; cc++)
            {
                if (this.messageList[cc].Type == EValidationMessageType.Error)
                {
                    isSuccessful = true;
                    break;
                }
            }

            return isSuccessful == false;
        }
    }
}
