/*
 * Turns a position's brackets into calculation variants, one per rail supplied by the factory
 * service. For every rail, a fresh model holding just that rail is filled by SetPointLoads.
 * SetPointLoads runs a bolting-force calculation per bracket and lays the resulting bolt forces
 * out as design point loads along the rail; its per-bracket error codes become validation
 * messages. Each model is then wrapped in a CalculationICC variant and proofed by the ICC
 * validation proof strategy. Only variants whose proof lacks the component-thickness and
 * longitudinal-force messages are returned, and the services used are resolved once in the
 * constructor and shared by all calls.
 */
using SellaVia.Math;
using SellaVia.Measurement;

using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Calculation.ICC.Strategies;
using VALDEZO.Calculation.ICC;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.ICC.Factories
{
    /// <summary>
    /// Implementation of the calculation variants factory for the ICC rail type.
    /// </summary>
    public class CalculationICCBracketVariantsFactory: ICalculationVariantsFactory
    {
        #region Properties

        /// <summary>
        /// Gets the value kernel for the ICC model
        /// </summary>
        /// <value>The <see cref="IValueKernelICC"/> value kernel.</value>
        private IValueKernelICC valueKernel;

        /// <summary>
        /// Kept so it can be handed to every CalculationICC variant built in
        /// CreatesCalculationVariant.
        /// </summary>
        private IApplicationService applicationService;

        /// <summary>
        /// Gets the factory service
        /// </summary>
        /// <value>The <see cref="IFactoryService"/> instance.</value>
        private IFactoryService factoryService;

        /// <summary>
        /// Reference to validationService
        /// </summary>
        private IValidationService validationService;

        /// <summary>
        /// Created once in the constructor and reused to proof each rail's model before its variant
        /// is kept or dropped.
        /// </summary>
        private IRailValidationProofStrategy validationProofStrategy;
        #endregion

        #region Construktors

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationICCBracketVariantsFactory"/> class.
        /// </summary>
        /// <param name="applicationService">The application service.</param>
        public CalculationICCBracketVariantsFactory(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            // All services are resolved here once; later calls reuse these references rather than
            // looking them up again.
            this.factoryService = applicationService.GetService<IFactoryService>();
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
            this.validationService = applicationService.GetService<IValidationService>();
            this.validationProofStrategy = new RailValidationProofStrategyICC(applicationService);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates the calculation variant.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>List&lt;ICalculationVariant&gt;.</returns>
        public List<ICalculationVariant> CreatesCalculationVariant(IPosition position)
        {
            // Each rail gets its own model and its own point loads, because the bolt diameter used
            // in SetPointLoads comes from that rail's profile.
            var RailList = new List<IRail>(factoryService.createRails());
            var modelList = new List<ICalculationModel>();
            foreach (var rail in RailList)
            {
                CalculationModel model = new CalculationModel();
                // SetPointLoads reads Rails[0], so the rail must be set before that call.
                model.Rails = new List<IRail>() { rail };
                // The result holds one entry per bracket in position order, so index i plus one is
                // the bracket number shown in the messages.
                var result = SetPointLoads(position, model);
                modelList.Add(model);
                for (int i = 0; i < result.Count; i++)
                {
                    // Brackets that calculated without error add no message; all other codes,
                    // including unknown ones, are reported.
                    if (result[i] == EBiaxialBedendingCalculationsError.None)
                    {
                        continue;
                    }
                    EValidationMessageID id;
                    // The message ID is looked up by name as "BiaxialBedendingCalculations_" plus
                    // the error name; if no such enum member exists the unknown-error ID is used.
                    if (!Enum.TryParse<EValidationMessageID>("BiaxialBedendingCalculations_" + result[i].ToString(), out id))
                    {
                        id = EValidationMessageID.BiaxialBedendingCalculations_UnknownError;
                    }
                    string message = string.Empty;
                    switch (result[i])
                    {
                        case EBiaxialBedendingCalculationsError.NoEquilibriumFound:
                            message = string.Format("{0} Bracket #{1}: Internal calculation error: Iteration stopped. No equilibrium found.", rail.Name, i+1);
                            break;
                        case EBiaxialBedendingCalculationsError.FourPointsOfPlateIsRequired:
                            message = string.Format("{0} Bracket #{1}: 4 points of plate is required.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.PlateIsNotARectangle:
                            message = string.Format("{0} Bracket #{1}: Plate is not a rectangle.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.NoPointOfAnchorFound:
                            message = string.Format("{0} Bracket #{1}: No point of anchor found.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.InvaildPointsOfAnchor:
                            message = string.Format("{0} Bracket #{1}: Invaild points of anchor.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.InvaildAnchorSection:
                            message = string.Format("{0} Bracket #{1}: Invaild anchor section, it must be > 0.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.SystemIsUnstable:
                            message = string.Format("{0} Bracket #{1}: No balance possible.", rail.Name, i + 1);
                            break;
                        case EBiaxialBedendingCalculationsError.UnknownError:
                        default:
                            message = string.Format("{0} Bracket #{1}: Unknown error", rail.Name, i + 1);
                            break;
                    }
                    // Only SystemIsUnstable is reported as a warning; every other code is reported
                    // as an error.
                    validationService.AddCalculationMessage(new ValidationMessage(id, result[i] == EBiaxialBedendingCalculationsError.SystemIsUnstable ? EValidationMessageType.Warning : EValidationMessageType.Error, message));
                }

            }
            // modelList has one entry per rail, so an empty rail list returns null rather than an
            // empty list, and callers must handle both.
            if (modelList.Count>0)
            {
                var variantList = new List<ICalculationVariant>();
                foreach (var model in modelList)
                {
                    CalculationICC variant = new CalculationICC(this.applicationService, 0);
                    variant.CalculationModel = model;
                    var rail = model.Rails[0];
                    // The check below reads the message list on the rail's ICC proof, so this
                    // proof has to run first.
                    this.validationProofStrategy.Proof(position, rail, model);
                    // Rails whose proof reports too small a component thickness or a longitudinal force are
                    // dropped; a rail with calculation errors is still kept if neither message
                    // appears.
                    if (!rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Any(n => n.ID == (int)EValidationMessageID.minComponentThickness || n.ID == (int)EValidationMessageID.LongitudinalForceIsNotPermitted))
                    {
                        variantList.Add(variant);
                    }
                }
                // This list may be empty when every rail was dropped by the check above.
                return variantList;
            }
            return null;
        }

        /// <summary>
        /// Sets the point loads.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="calculationModel">The calculation model.</param>
        /// <returns>EBiaxialBedendingCalculationsError.</returns>
        private List<EBiaxialBedendingCalculationsError> SetPointLoads(IPosition position, ICalculationModel calculationModel)
        {
            
            // x0 is the running position of the current bracket along the rail, built by adding
            // each bracket's Distance, and s0 is the x of the last point load emitted, so s is the
            // gap to the previous bolt even across brackets. Example: bracket one at Distance 100
            // with two bolts 50 apart gives x 75 and 125 with s 75 and 50; bracket two at Distance
            // 200 moves x0 to 300, giving x 275 and 325 with s 150 and 50.
            double x0 = 0;
            double s0 = 0;
            var result = new List<EBiaxialBedendingCalculationsError>();
            // Brackets are processed in list order, and that order fixes both the point-load
            // positions and the bracket numbers in the messages.
            foreach (var bracket in position.Brackets.ToList())
            {
                switch (bracket.Type)
                {
                    case EFixture.TOS_Bottom:
                    case EFixture.TOS:
                    case EFixture.TOS_Top:
                        {
                            var geometry = bracket.Geometry as IBracketGeometryUpstand;
                            x0 += bracket.Distance.mm;
                            // The lower edge of the contact area sits at -c11, moved up to -c11 -
                            // FrontProtrusion when FrontProtrusion is negative.
                            double margin = Math.Max(-position.Geometry.c11.mm, -position.Geometry.c11.mm - geometry.FrontProtrusion.mm);
                            var model = new BracketBoltingForcesModel();
                            // Corners go in the order lower left, lower right, upper right, upper
                            // left, forming a rectangle of the bracket width centred on x = 0.
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(-geometry.Width.mm / 2, margin));
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(geometry.Width.mm / 2, model.ConcreteContactAreaCoordinates[0].Y));
                            // Upper edge: for Length 200, FrontProtrusion 20 and c11 50 the area
                            // ends at y = 130.
                            double margin2 = geometry.Length.mm - geometry.FrontProtrusion.mm - position.Geometry.c11.mm;
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(model.ConcreteContactAreaCoordinates[1].X, margin2));
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(model.ConcreteContactAreaCoordinates[0].X, model.ConcreteContactAreaCoordinates[2].Y));
                            // Bolts form one row on y = 0 centred on x = 0: three bolts 100 apart
                            // sit at -100, 0 and 100; one bolt sits at 0.
                            var x_first_bolt = -((geometry.NumberOfBolts - 1) * geometry.BoltSpacing.mm) / 2;
                            for (int i = 0; i < geometry.NumberOfBolts; i++)
                            {
                                model.BoltCoordinates.Add(new Vector2D(x_first_bolt + i * geometry.BoltSpacing.mm, 0));
                            }
                            // Fy and Mx enter the model with flipped sign, and Mx and Mz gain Fz
                            // and Fx times the lever arm c11 + FrontProtrusion, taken in metres so
                            // that kN times m gives kNm; Mx and My further add Fy times zFy and Fx
                            // times zFx.
                            model.Fx[Pointload.kN] = bracket.Load.Fx.kN;
                            model.Fy[Pointload.kN] = -bracket.Load.Fy.kN;
                            model.Fz[Pointload.kN] = bracket.Load.Fz.kN;
                            model.Mx[PointMoment.kNm] = -bracket.Load.Mx.kNm - bracket.Load.Fz.kN * (position.Geometry.c11.m + geometry.FrontProtrusion.m);
                            model.Mx.Add(bracket.Load.Fy.kN * geometry.zFy.m);
                            model.My[PointMoment.kNm] = bracket.Load.My.kNm;
                            model.My.Add(bracket.Load.Fx.kN * geometry.zFx.m);
                            model.Mz[PointMoment.kNm] = -bracket.Load.Mz.kNm + bracket.Load.Fx.kN * (position.Geometry.c11.m + geometry.FrontProtrusion.m);
                            // The same fixed moduli are used for every bracket and every rail.
                            model.Ec[Distributedload.N_mm2] = 30000;
                            model.Es[Distributedload.N_mm2] = 210000;
                            var EA = valueKernel.getEA(calculationModel.Rails[0].Profile.Name);
                            // The diameter is backed out of the rail profile's EA: A = EA / Es and
                            // d = sqrt(4A / pi); an EA of about 65,973,446 gives A about 314.16
                            // and d about 20 mm.
                            model.BoltDiameter[Linear.mm] = Math.Sqrt(EA / model.Es[Distributedload.N_mm2] * 4D / Math.PI);
                            var bracketBoltingForceStrategy = new BracketBoltingForcesStrategy();
                            // Results and Error are read only after Start has run on the filled
                            // model.
                            bracketBoltingForceStrategy.Start(model);
                            var NForces = bracketBoltingForceStrategy.Results;
                            // Bolting forces are matched to BoltCoordinates by index, so they are
                            // taken to come back in the order the bolts were added.
                            for (int i=0; i< NForces.BoltingForces.Count; i++)
                            {
                                var designload = factoryService.createDesignLoad();
                                designload.x.mm = x0+model.BoltCoordinates[i].X;
                                designload.s.mm = designload.x.mm - s0;
                                designload.Nd.kN = NForces.BoltingForces[i].N[Pointload.kN];
                                // Vy is negated, mirroring the negation of Fy passed into the
                                // model.
                                designload.Vd.kN = -NForces.BoltingForces[i].Vy[Pointload.kN];
                                designload.Nxd.kN = NForces.BoltingForces[i].Vx[Pointload.kN];
                                calculationModel.Pointloads.Add(designload);
                                // Updated after every bolt so the next s is the spacing to this
                                // one.
                                s0 = designload.x.mm;
                            }
                            // One code per bracket is added even when it is None, keeping the list
                            // aligned with bracket numbers.
                            result.Add(bracketBoltingForceStrategy.Error);
                            break;
                        }
                    case EFixture.FOS:
                        {
                            var geometry = bracket.Geometry as IBracketGeometryFrontEnd;
                            x0 += bracket.Distance.mm;
                            // For front-end brackets the lower edge is -(Height -
                            // DistanceBracketTopChannel), but never below -c11.
                            double margin = Math.Max(-position.Geometry.c11.mm, -(geometry.Height.mm - geometry.DistanceBracketTopChannel.mm));
                            var model = new BracketBoltingForcesModel();
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(-geometry.Width.mm / 2, margin));
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(geometry.Width.mm / 2, model.ConcreteContactAreaCoordinates[0].Y));
                            // The upper edge is DistanceBracketTopChannel, capped at c12.
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(model.ConcreteContactAreaCoordinates[1].X, Math.Min(geometry.DistanceBracketTopChannel.mm, position.Geometry.c12.mm)));
                            model.ConcreteContactAreaCoordinates.Add(new Vector2D(model.ConcreteContactAreaCoordinates[0].X, model.ConcreteContactAreaCoordinates[2].Y));
                            var x_first_bolt = -((geometry.NumberOfBolts - 1) * geometry.BoltSpacing.mm) / 2;
                            for (int i = 0; i < geometry.NumberOfBolts; i++)
                            {
                                model.BoltCoordinates.Add(new Vector2D(x_first_bolt + i * geometry.BoltSpacing.mm, 0));
                            }
                            model.Fx[Pointload.kN] = bracket.Load.Fx.kN;
                            model.Fy[Pointload.kN] = -bracket.Load.Fy.kN;
                            model.Fz[Pointload.kN] = bracket.Load.Fz.kN;
                            // Same sign handling as above, but the lever arm for Fz and Fx is
                            // DistanceBracketTopLoad - DistanceBracketTopChannel, and Fy and Fx
                            // act over DistanceConcreteSurfaceLoad.
                            model.Mx[PointMoment.kNm] = -bracket.Load.Mx.kNm - bracket.Load.Fz.kN * (geometry.DistanceBracketTopLoad.m - geometry.DistanceBracketTopChannel.m);
                            model.Mx.Add(bracket.Load.Fy.kN * geometry.DistanceConcreteSurfaceLoad.m);
                            model.My[PointMoment.kNm] = bracket.Load.My.kNm;
                            model.My.Add(bracket.Load.Fx.kN * geometry.DistanceConcreteSurfaceLoad.m);
                            model.Mz[PointMoment.kNm] = -bracket.Load.Mz.kNm + bracket.Load.Fx.kN * (geometry.DistanceBracketTopLoad.m - geometry.DistanceBracketTopChannel.m);
                            model.Ec[Distributedload.N_mm2] = 30000;
                            model.Es[Distributedload.N_mm2] = 210000;
                            var EA = valueKernel.getEA(calculationModel.Rails[0].Profile.Name);
                            model.BoltDiameter[Linear.mm] = Math.Sqrt(EA / model.Es[Distributedload.N_mm2] * 4D / Math.PI);
                            var bracketBoltingForceStrategy = new BracketBoltingForcesStrategy();
                            bracketBoltingForceStrategy.Start(model);
                            var NForces = bracketBoltingForceStrategy.Results;
                            for (int i = 0; i < NForces.BoltingForces.Count; i++)
                            {
                                var designload = factoryService.createDesignLoad();
                                designload.x.mm = x0 + model.BoltCoordinates[i].X;
                                designload.s.mm = designload.x.mm - s0;
                                designload.Nd.kN = NForces.BoltingForces[i].N[Pointload.kN];
                                designload.Vd.kN = - NForces.BoltingForces[i].Vy[Pointload.kN];
                                designload.Nxd.kN = NForces.BoltingForces[i].Vx[Pointload.kN];
                                calculationModel.Pointloads.Add(designload);
                                s0 = designload.x.mm;
                            }
                            result.Add(bracketBoltingForceStrategy.Error);
                            break;
                        }
                    default:
                        // Other fixture types add no point loads but still record UnknownError,
                        // which becomes an error message and keeps bracket numbering aligned.
                        result.Add(EBiaxialBedendingCalculationsError.UnknownError);
                        break;
                }
            }
            return result;
        }
        #endregion
    }
}
