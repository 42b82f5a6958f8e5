/*
 * Checks a rail placement against EOTA rules as soon as it is constructed. It checks edge and end
 * distances against the rail's CMin, longitudinal point loads, the minimum component thickness and
 * load positions relative to the outer anchors, and, for custom anchor counts, the anchor start,
 * end and intermediate spacing. The constructor gets the measurement and value services from the
 * application service and then runs Validating once, so MessageList and IsSuccessful are results
 * read afterwards. Each check compares in millimetres with a small tolerance, while each message
 * reports values in the measurement service's main linear unit. Success means no message of type
 * Error was collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation.Extensions;

namespace VALDEZO.Calculation.EOTA
{
    internal class RailValidationProofEOTA : IRailValidationProof
    {
        /// <summary>
        /// Set only in the constructor from Validating's result, so it reflects the rail and
        /// position at construction time and is not recomputed later.
        /// </summary>
        private bool isSuccessful;

        /// <summary>
        /// Cleared at the start of Validating and handed out directly by MessageList, so callers
        /// see the same list instance that Validating fills.
        /// </summary>
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();

        private IMeasurementService measurementService;

        private readonly IValueService m_valueService;

        private IValueKernelEOTA valueKernel;

        private ICalculationModel calculationModel;



        public RailValidationProofEOTA(IApplicationService applicationService, IPosition position, IRail rail, ICalculationModel model)
        {
            measurementService = applicationService.GetService<IMeasurementService>();
            this.m_valueService = applicationService.GetService<IValueService>();
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
            calculationModel = model;
            // Validation runs last because Validating reads measurementService, m_valueService and
            // calculationModel; calling it before those assignments would use unset fields.
            isSuccessful = Validating(position, rail);
        }

        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public IList<IValidationMessage> MessageList => messageList;
        public bool IsSuccessful => isSuccessful;

        private bool Validating(IPosition position, IRail rail)
        {
            messageList.Clear();
            // CMin in millimetres is the lower bound for all four edge and end distance checks
            // below.
            double minDistEdge = rail.Properties.CMin.Value(Linear.mm);
            // Tolerance in millimetres: a value that falls short of a limit by no more than 0.0001
            // mm still passes, so rounding in converted inputs does not raise errors.
            double tolerance = 0.0001;

            // Marks one profile whose bolts include a name containing a given text; for that case,
            // as for the HZADyn rail type, the longitudinal force check below is skipped.
            bool kitPartModify =
                rail.Profile.Name == "40/22P" && rail?.Bolts != null && rail.Bolts.Any(n => n.Name.Contains("HSR"));

            // We do need the additional force check here, because EOTA also includes
            // a validation for connection types which in turn does also contain longitudinal forces
            if (rail.RailType != ERailType.HZADyn && !kitPartModify)
            {
                // Any point load whose longitudinal component exceeds 0.001 in SI units, of either
                // sign, adds an error; smaller values count as zero.
                if (calculationModel.Pointloads.Any(n => Math.Abs(n.Nxd.ValueSI) > 0.001))
                {
                    messageList.Add(new ValidationMessage(EValidationMessageID.LongitudinalForceIsNotPermitted,
                        EValidationMessageType.Error, "Longitudinal force is not permitted."));
                }
            }

            // DIN Fb ch.6.4.2 (2)
            // no link to NDP available
            if (position.Geometry.EdgeC11)
            {
                // Only checked when the geometry has this edge; the comparison is in mm, but the
                // message shows c11 in the main unit and CMin converted from mm.
                if (position.Geometry.c11[Linear.mm] + tolerance < minDistEdge)
                {
                    messageList.Add(new ValidationMessage(
                        EValidationMessageID.c11littleCmin_s,
                        EValidationMessageType.Error,
                        string.Format(CommonResources.TheValue0IsTooSmall1203403,
                            "c11",
                            "c11",
                            position.Geometry.c11[measurementService.MainLinearUnit],
                            measurementService.MainLinearUnit.Symbol,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(minDistEdge,
                                Linear.mm, measurementService.MainLinearUnit)
                        )
                    ));
                }
            }

            // DIN Fb ch.6.4.2 (2)
            // no link to NDP available
            if (position.Geometry.EdgeC12)
            {
                // Same check as for c11, applied to the other side edge.
                if (position.Geometry.c12[Linear.mm] + tolerance < minDistEdge)
                {
                    messageList.Add(new ValidationMessage(
                        EValidationMessageID.c12littleCmin_s,
                        EValidationMessageType.Error,
                        string.Format(CommonResources.TheValue0IsTooSmall1203403,
                            "c12",
                            "c12",
                            position.Geometry.c12[measurementService.MainLinearUnit],
                            measurementService.MainLinearUnit.Symbol,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(minDistEdge,
                                Linear.mm, measurementService.MainLinearUnit)
                        )
                    ));
                }
            }

            // E1/E2
            if (position.Geometry.EdgeE1 && rail.Anchors.Count > 0)
            {
                // The end edge distance is measured to the first anchor, not the rail end: e1 plus
                // the anchor's x. For example e1 = 50 mm and x = 25 mm give 75 mm against CMin.
                // A rail without anchors skips it.
                if (position.Geometry.e1[Linear.mm] + rail.Anchors[0].x.Value(Linear.mm) + tolerance < minDistEdge)
                {
                    // The reported value is the same sum, e1 plus the first anchor's x, taken in
                    // the main unit.
                    messageList.Add(new ValidationMessage(
                        EValidationMessageID.c21littleCmin_s,
                        EValidationMessageType.Error,
                        string.Format(CommonResources.TheValue0IsTooSmall1203403,
                            "e1",
                            "c21",
                            position.Geometry.e1[measurementService.MainLinearUnit] +
                            rail.Anchors[0].x.Value(measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(minDistEdge,
                                Linear.mm, measurementService.MainLinearUnit)
                        )
                    ));
                }
            }

            // Mirror of the e1 check at the far end: rail length minus the last anchor's x, plus
            // e2. For example, length 1000 mm, last anchor at 950 mm and e2 = 20 mm give 70 mm
            // against CMin.
            if (position.Geometry.EdgeE2 && rail.Anchors.Count > 0)
            {
                if (position.Rail.Length[Linear.mm] - rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm) +
                    position.Geometry.e2[Linear.mm] + tolerance < minDistEdge)
                {
                    messageList.Add(new ValidationMessage(
                        EValidationMessageID.c22littleCmin_s,
                        EValidationMessageType.Error,
                        string.Format(CommonResources.TheValue0IsTooSmall1203403,
                            "e2",
                            "c22",
                            position.Rail.Length[measurementService.MainLinearUnit] -
                            rail.Anchors[rail.Anchors.Count - 1].x.Value(measurementService.MainLinearUnit) +
                            position.Geometry.e2[measurementService.MainLinearUnit],
                            measurementService.MainLinearUnit.Symbol,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(minDistEdge,
                                Linear.mm, measurementService.MainLinearUnit)
                        )
                    ));
                }
            }

            //EOTA ANNEX_Verifications of anchors, 1.0 Minimum values of spacing, end distance and edge distance s_min, e_min and a_min
            if (rail != null && rail.Anchors.Count > 0)
            {
                // The minimum depends on both rail and position and comes from the value service;
                // it is only requested when the rail has anchors.
                double minComponentThickness =
                    m_valueService.ValidationValueProvider.GetMinimumComponentThickness(rail, position).Value(Linear.mm);

                if (position.Geometry.ComponentThickness[Linear.mm] + tolerance < minComponentThickness)
                {
                    messageList.Add(
                        new ValidationMessage(
                            EValidationMessageID.minComponentThickness,
                            EValidationMessageType.Error,
                            string.Format(CommonResources
                                    .TheComponentThicknessHasToBeAtLeast001,
                                MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(
                                    minComponentThickness,
                                    Linear.mm,
                                    measurementService.MainLinearUnit),
                                measurementService.MainLinearUnit.Symbol)));
                }
            }

            // DIN Fb: Chapter 6.4.1-Closing Dimensions der Lasteinleitung
            // Closing Dimension of the Load bearing beam (1)

            if (calculationModel.Pointloads.Count > 0 && rail.Anchors.Count > 0)
            {
                // left
                if (calculationModel.Pointloads[0].x[Linear.mm] + tolerance <
                    rail.Anchors[0].x.Value(Linear.mm))
                {
                    // A load left of the first anchor by more than the tolerance fails. Only the
                    // first point load is compared, so it is treated as the leftmost one, and the
                    // first anchor's x is quoted as the required distance.
                    double validateMinDist = rail.Anchors[0].x.Value(Linear.mm);

                    messageList.Add(new ValidationMessage(EValidationMessageID.Load0xLTAnchor0x,
                        EValidationMessageType.Error,
                        string.Format(
                            CommonResources
                                .TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(
                                validateMinDist, Linear.mm, measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol)));
                }

                // right
                if (calculationModel.Pointloads[calculationModel.Pointloads.Count - 1].x[Linear.mm] -
                    tolerance > rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm))
                {
                    // Only the last point load is compared with the last anchor. The quoted
                    // minimum is the rail length minus the last anchor's x, e.g. 1000 mm − 950 mm
                    // = 50 mm.
                    double validateMinDist =
                        rail.Properties.Length.Value(Linear.mm) - rail.Anchors[rail.Anchors.Count - 1].x
                            .Value(Linear.mm);

                    messageList.Add(new ValidationMessage(EValidationMessageID.LoadNxLTAnchorNx,
                        EValidationMessageType.Error,
                        string.Format(
                            CommonResources
                                .TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be,
                            MeasurementBase<Linear, MeasurementUnit<Linear>>.Convert(
                                validateMinDist, Linear.mm, measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol)));
                }
            }

            // eotarail-076-10
            if (position.Rail.IsCustomAnchorCount)
            {
                // The rail's own extension method decides whether the start distance is violated;
                // the message then shows the first anchor's actual x next to the x from its
                // properties.
                if (rail.ViolatesAnchorStartDistance())
                {
                    var firstAnchor = rail.Anchors.First();
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorStartDistance,
                        EValidationMessageType.Error, string.Format(
                            CommonResources
                                .TheAnchorSpacingOfTheFirstAnchorX00X1IsNot,
                            firstAnchor.x.Value(measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol,
                            firstAnchor.Properties.x.Value(measurementService.MainLinearUnit))));
                }

                // eotarail-076-20
                if (rail.ViolatesAnchorEndDistance())
                {
                    var lastAnchor = rail.Anchors.Last();
                    // Actual end distance: rail length minus the last anchor's x, kept as a Linear
                    // so it can be converted for display.
                    var lastDistance = rail.Properties.Length - lastAnchor.x;
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorEndDistance,
                        EValidationMessageType.Error, string.Format(
                            CommonResources
                                .TheAnchorSpacingOfTheLastAnchorX00X1IsNotR,
                            lastDistance.Value(measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol,
                            lastAnchor.Properties.x.Value(measurementService.MainLinearUnit))));
                }

                // eotarail-077-10
                if (rail.IntermediateAnchorDistanceIsTooSmall())
                {
                    var firstAnchor = rail.Anchors.First();
                    // The spacing shown assumes anchors are spread evenly between two end
                    // distances equal to the first anchor's property x. For length 1000 mm, x = 50
                    // mm and 4 anchors, (1000 − 100) / 3 = 300 mm, reported against Smin.
                    Linear actualDistance = (rail.Properties.Length - (firstAnchor.Properties.x * 2)) / (rail.Anchors.Count - 1);
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooSmall,
                        EValidationMessageType.Error, string.Format(
                            CommonResources
                                .TheExistingAnchorSpacingOfX00X1IsLessThanT,
                            actualDistance.Value(measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol,
                            firstAnchor.Properties.Smin.Value(measurementService.MainLinearUnit))));
                }

                // eotarail-077-20
                if (rail.IntermediateAnchorDistanceIsTooLarge())
                {
                    var firstAnchor = rail.Anchors.First();
                    // Same even-spacing value as in the too-small case, here reported against
                    // Smax.
                    Linear actualDistance =
                        (rail.Properties.Length - (firstAnchor.Properties.x * 2)) /
                        (rail.Anchors.Count - 1);
                    messageList.Add(new ValidationMessage(EValidationMessageID.AnchorDistanceIsTooLarge,
                        EValidationMessageType.Error, string.Format(
                            CommonResources
                                .TheExistingAnchorSpacingOfX00X1IsGreaterTh,
                            actualDistance.Value(measurementService.MainLinearUnit),
                            measurementService.MainLinearUnit.Symbol,
                            firstAnchor.Properties.Smax.Value(measurementService.MainLinearUnit))));
                }
            }

            //check if any errors exist
            bool hasErrors = false;
            // Only messages of type Error count, so any other type in the list would not fail the
            // proof; every message added above is an Error, so any entry makes the result false.
            for (int i = 0; i < messageList.Count; i++)
            {
                if (messageList[i].Type == EValidationMessageType.Error)
                {
                    hasErrors = true;
                    break;
                }
            }

            return !hasErrors;
        }
    }
}
