/*
 * Checks a rail placement against minimum distances and component thickness, collecting error
 * messages. The check runs once, in the constructor, so the result and the messages are fixed
 * afterwards. The constructor takes the measurement service, the value service and the
 * IValueKernelDIBt kernel from the application service, then calls Validating and stores its
 * return value for IsSuccessful. Validating compares rail-pair margin, edge distances, component
 * thickness and the outer point load positions with limits from the kernel or the validation value
 * provider, all in millimetres. It adds one ValidationMessage of type Error for each breach and
 * returns true only when no Error message was added.
 */
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Validation.Extensions;

namespace VALDEZO.Calculation
{
    internal class RailValidationProofDIBt : IRailValidationProof
    {
        /// <summary>
        /// Set once from Validating in the constructor; no other member writes it.
        /// </summary>
        private bool isSuccessful;
        private IMeasurementService measurementService;
        private readonly IValueService m_valueService;
        private IValueKernelDIBt valueKernel;
        /// <summary>
        /// Filled by Validating. MessageList hands out this same list instance, so callers see its
        /// contents directly rather than a copy.
        /// </summary>
        private IList<IValidationMessage> messageList = new List<IValidationMessage>();
        public RailValidationProofDIBt(
            IApplicationService applicationService, 
            IPosition position, 
            IRail rail)
        {
            this.measurementService = applicationService.GetService<IMeasurementService>();
            this.m_valueService = applicationService.GetService<IValueService>();
            // The kernel comes from a second GetService call rather than from m_valueService. If
            // GetKernel yields null, Validating reports failure with no messages.
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelDIBt>();
            // Validation runs here, so every field that Validating reads must be assigned above
            // this line.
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

        /// <summary>
        /// Builds the "at least" text from a resource format string, with name, limit and unit
        /// symbol as arguments 0 to 2. Only the rail-pair check in Validating uses it.
        /// </summary>
        protected string FloorBreakMessage(string valueName, double minValue, string symbol)
        {
            return string.Format(
                CommonResources.X0HasToBeAtLeastX1X2,
                valueName, minValue, symbol);
        }

        /// <summary>
        /// Builds the "at most" text, with the same argument order as FloorBreakMessage.
        /// </summary>
        protected string CeilingBreakMessage(string valueName, double maxValue, string symbol)
        {
            return string.Format(
                CommonResources.X0HasToBeAtMostX1X2,
                valueName, maxValue, symbol);
        }

        private bool Validating(IPosition position, IRail rail)
        {
            // Clearing keeps the list to the messages of this run only.
            this.messageList.Clear();

            // Without a kernel none of the limits can be read, so the check fails at once and
            // MessageList stays empty.
            if (this.valueKernel == null)
            {
                return false;
            }

            // Tolerance in mm that lets values a hair below a limit pass. For example, c11 =
            // 99.99995 mm against minC = 100 gives 100.00005, which is not below the limit, so no
            // error is added.
            double tolerance = 0.0001;
            
            if (position.Geometry.RailPairUsed) 
            {
                // The minimum rail-pair distance depends on the rail profile name and on whether
                // the material is reinforced concrete. It is read only when a rail pair is used.
                double minDist = this.valueKernel.getAmin(rail.Profile.Name, position.Material.IsReinforcedConcrete);
                // This check subtracts its own 0.001 mm margin from the limit instead of adding
                // the shared tolerance to the value.
                if (position.Geometry.RailPairMargin[Linear.mm] < minDist - 0.001)
                {
                    this.messageList.Add(new ValidationMessage(
                        EValidationMessageID.RailpairDistanceToSnmall, EValidationMessageType.Error,
                        this.FloorBreakMessage(CommonResources.RailPairDistance, minDist, Linear.mm.Symbol)));
                }
            }

            // One minimum serves both c11 and c12, and each is checked only when its edge flag is
            // set. The comparison stays in mm, while the message shows the value and the limit in
            // the user's main linear unit.
            double minC = this.valueKernel.getCmin_s(rail.Profile.Name, position.Geometry.RailPairUsed, position.Material.IsReinforcedConcrete);
            if (position.Geometry.EdgeC11 && (position.Geometry.c11[Linear.mm] + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c11littleCmin_s, EValidationMessageType.Error, string.Format(
                    CommonResources.TheValue0IsTooSmall1203403,
                    "ar1",
                    "ar1",
                    position.Geometry.c11[this.measurementService.MainLinearUnit],
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            if (position.Geometry.EdgeC12 && (position.Geometry.c12[Linear.mm] + tolerance) < minC)
            {
                this.messageList.Add(new ValidationMessage(EValidationMessageID.c12littleCmin_s, EValidationMessageType.Error, string.Format(
                    CommonResources.TheValue0IsTooSmall1203403,
                    "ar2",
                    "ar2",
                    position.Geometry.c12[this.measurementService.MainLinearUnit],
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minC, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            // e1 and e2 share one minimum from the kernel and are compared with it directly,
            // without adding any anchor position.
            double minE = this.valueKernel.getEmin(rail.Profile.Name, position.Geometry.RailPairUsed, position.Material.IsReinforcedConcrete);
            if (position.Geometry.EdgeE1 && (position.Geometry.e1[Linear.mm] + tolerance) < minE)
            {
                this.messageList.Add(new ValidationMessage(
                    EValidationMessageID.c12littleCmin_s, 
                    EValidationMessageType.Error,
                    string.Format(
                        CommonResources.TheValue0IsTooSmall1203403,
                    "ae1",
                    "ae1",
                    position.Geometry.e1[this.measurementService.MainLinearUnit],
                    this.measurementService.MainLinearUnit.Symbol,
                    Linear.Convert(minE, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            if (position.Geometry.EdgeE2 && (position.Geometry.e2[Linear.mm] + tolerance) < minE)
            {
                this.messageList.Add(new ValidationMessage(
                    EValidationMessageID.c12littleCmin_s, 
                    EValidationMessageType.Error, 
                    string.Format(
                        CommonResources.TheValue0IsTooSmall1203403,
                        "ae2",
                        "ae2",
                        position.Geometry.e2[this.measurementService.MainLinearUnit],
                        this.measurementService.MainLinearUnit.Symbol, 
                        Linear.Convert(minE, Linear.mm, this.measurementService.MainLinearUnit))));
            }

            // The thickness minimum comes from the validation value provider for this rail and
            // position. Rails without anchors are not checked.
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

            // Point loads are checked only for local load input. Other input types skip the check
            // for loads placed outside the anchors, and so does a rail without anchors.
            if (position.Loads.LoadInputType == ELoadInputType.Complex && position.Loads.Pointloads.Count > 0 && rail.Anchors.Count > 0)
            {
                // A first point load that lies before the first anchor is an error. The message
                // quotes the first anchor's x as the required distance.
                if (position.Loads.Pointloads[0].x[Linear.mm] + tolerance < rail.Anchors[0].x.Value(Linear.mm))
                {
                    double dim = rail.Anchors[0].x.Value(Linear.mm);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.Load0xLTAnchor0x, EValidationMessageType.Error, string.Format(
                        CommonResources.TheLastDistanceToTheTopOfTheRailMustBeAtLeast01Be,
                        Linear.Convert(dim, Linear.mm, this.measurementService.MainLinearUnit),
                        this.measurementService.MainLinearUnit.Symbol)));
                }

                // A last point load beyond the last anchor is an error. The required distance
                // shown is rail length minus the last anchor's x, e.g. a 1000 mm rail with its
                // last anchor at 950 mm gives 50 mm.
                if (position.Loads.Pointloads[position.Loads.Pointloads.Count - 1].x[Linear.mm] - tolerance > rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm))
                {
                    double dim = rail.Properties.Length.Value(Linear.mm) - rail.Anchors[rail.Anchors.Count - 1].x.Value(Linear.mm);
                    this.messageList.Add(new ValidationMessage(EValidationMessageID.LoadNxLTAnchorNx, EValidationMessageType.Error, string.Format(
                        CommonResources.TheDistanceFromTheLoadEndOfTheRailMustBeAtLeast01Be,
                        Linear.Convert(dim, Linear.mm, this.measurementService.MainLinearUnit),
                        this.measurementService.MainLinearUnit.Symbol)));
                }
            }

            // This local becomes true once an Error-type message is found, and the method returns
            // its negation. Messages of any other type do not make the check fail.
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
