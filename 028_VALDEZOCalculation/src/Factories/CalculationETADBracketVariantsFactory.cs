/*
 * Converts a position's brackets into bolt point loads on each rail and wraps the result as ETAD
 * calculation variants. CreatesCalculationVariant makes one single-rail model per rail and lets
 * SetPointLoads fill it. For each supported bracket, SetPointLoads builds a contact rectangle, a
 * bolt row and a load set, runs BracketBoltingForcesStrategy on them, and turns every bolt force
 * into a design load placed along the rail. Solver errors come back as a list with one entry per
 * bracket and are reported through the validation service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Math;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;

namespace VALDEZO.Calculation.Factories
{
    public class CalculationETADBracketVariantsFactory : ICalculationVariantsFactory
    {
        private IApplicationService applicationService;

        private IFactoryService factoryService;

        /// <summary>
        /// Returns a profile's EA value by profile name, and the modelled bolt diameter is derived
        /// from it. Because the field is internal and not readonly, it can be replaced after
        /// construction.
        /// </summary>
        internal Func<string, double> getEA;

        private IValidationService validationService;

        public CalculationETADBracketVariantsFactory(IApplicationService applicationService)
        {
            this.applicationService = applicationService;

            factoryService = applicationService.GetService<IFactoryService>();

            getEA = applicationService.GetService<IValueService>().GetKernel<IValueKernelETA>().getEA;

            validationService = applicationService.GetService<IValidationService>();
        }

        /// <summary>
        /// Builds one model per rail from createRails and loads it from every bracket. It reports
        /// any bracket errors, then returns one CalculationETAD per model, or null when there are
        /// no rails.
        /// </summary>
        public List<ICalculationVariant> CreatesCalculationVariant(IPosition position)
        {
            List<IRail> rails = new List<IRail>(factoryService.createRails());

            List<ICalculationModel> tempCalculationmodels = new List<ICalculationModel>();
            foreach (var rail in rails)
            {
                CalculationModel tempCalculationmodel = new CalculationModel();

                // Each model holds only this rail. SetPointLoads reads Rails[0] for the EA lookup,
                // so the rail must be assigned before loading.
                tempCalculationmodel.Rails = new List<IRail>() { rail };

                // results has one entry per bracket in the position's bracket order, with None
                // when that bracket solved cleanly. Index i is therefore the bracket's place in
                // that order and appears in messages as Bracket #i+1.
                var results = SetPointLoads(position, tempCalculationmodel);

                tempCalculationmodels.Add(tempCalculationmodel);

                for (int i = 0; i < results.Count; i++)
                {
                    if (results[i]!= EBiaxialBedendingCalculationsError.None)
                    {
                        EValidationMessageID id;
                        // The message id is looked up by name, so NoEquilibriumFound maps to
                        // BiaxialBedendingCalculations_NoEquilibriumFound. An error with no
                        // matching EValidationMessageID member falls back to UnknownError.
                        if (!Enum.TryParse("BiaxialBedendingCalculations_" + results[i].ToString(), out id))
                        {
                            id = EValidationMessageID.BiaxialBedendingCalculations_UnknownError;
                        }
                        string description = string.Empty;

                        switch (results[i])
                        {
                            case EBiaxialBedendingCalculationsError.NoEquilibriumFound:
                                description = string.Format("{0} Bracket #{1}: Internal calculation error: Iteration stopped. No equilibrium found.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.FourPointsOfPlateIsRequired:
                                description = string.Format("{0} Bracket #{1}: 4 points of plate is required.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.PlateIsNotARectangle:
                                description = string.Format("{0} Bracket #{1}: Plate is not a rectangle.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.NoPointOfAnchorFound:
                                description = string.Format("{0} Bracket #{1}: No point of anchor found.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.InvaildPointsOfAnchor:
                                description = string.Format("{0} Bracket #{1}: Invaild points of anchor.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.InvaildAnchorSection:
                                description = string.Format("{0} Bracket #{1}: Invaild anchor section, it must be > 0.", rail.Name, i + 1);
                                break;
                            case EBiaxialBedendingCalculationsError.SystemIsUnstable:
                                description = string.Format("{0} Bracket #{1}: No balance possible.", rail.Name, i + 1);
                                break;
                            default:
                                description = string.Format("{0} Bracket #{1}: Unknown error", rail.Name, i + 1);
                                break;
                        }

                        // SystemIsUnstable is reported as a warning and every other error as an
                        // error. Messages are added inside the rail loop, so the same bracket can
                        // be reported once for each rail.
                        validationService.AddCalculationMessage(new ValidationMessage(id, results[i]== EBiaxialBedendingCalculationsError.SystemIsUnstable ? EValidationMessageType.Warning : EValidationMessageType.Error, description));
                    }
                }
                    
            }
            if (tempCalculationmodels.Count > 0)
            {
                List<ICalculationVariant> result = new List<ICalculationVariant>();
                foreach (var tempCalculationmodel in tempCalculationmodels)
                {
                    CalculationETAD calculationETAD = new CalculationETAD(applicationService, 0);
                    calculationETAD.CalculationModel = tempCalculationmodel;

                    result.Add(calculationETAD);
                }
                return result;
            }
            else
            {
                // Reported errors do not block the variants above; null is returned only when
                // createRails yields no rails.
                return null;
            }
        }

        /// <summary>
        /// Appends bolt design loads to calculationModel.Pointloads for each TOS-type or FOS
        /// bracket and returns one error entry per bracket. Positions along the rail build up from
        /// bracket to bracket, so the order of position.Brackets decides where every load lands.
        /// </summary>
        private List<EBiaxialBedendingCalculationsError> SetPointLoads(IPosition position, ICalculationModel calculationModel)
        {
            // xbracket is the running position of the current bracket's load point.
            // xBracketPrevious is the x of the last design load added and is used to compute its
            // spacing s.
            double xbracket = 0;
            double xBracketPrevious = 0;

            List<EBiaxialBedendingCalculationsError> results = new List<EBiaxialBedendingCalculationsError>();
            
            foreach (var bracket in position.Brackets.ToList())
            {
                // Only the three TOS types and FOS are modelled. Any other type adds UnknownError
                // and leaves xbracket unchanged, so its Distance is not counted for later
                // brackets.
                switch (bracket.Type)
                {
                    case EFixture.TOS_Bottom:
                    case EFixture.TOS:
                    case EFixture.TOS_Top:
                        {
                            var tempBracketGeometry = bracket.Geometry;

                            //Abstand des Lastangriffspunktes vom Anfang des Längsprofils im mm
                            xbracket = xbracket + bracket.Distance[Linear.mm];

                            // ymin is -c11 when FrontProtrusion is zero or positive, and moves up
                            // when the protrusion is negative. Example: c11 = 50 and
                            // FrontProtrusion = 20 give max(-50, -70) = -50.
                            double ymin = Math.Max(-position.Geometry.c11[Linear.mm], -position.Geometry.c11[Linear.mm] - tempBracketGeometry.FrontProtrusion[Linear.mm]);

                            BracketBoltingForcesModel tempModel = new BracketBoltingForcesModel();

                            // The contact area is a rectangle of bracket width centred on x = 0,
                            // added corner by corner as (-w/2, ymin), (w/2, ymin), (w/2, ymax),
                            // (-w/2, ymax). Later corners copy coordinates from earlier ones, so
                            // the order of these adds matters.
                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(- tempBracketGeometry.Width[Linear.mm] / 2, ymin));
                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempBracketGeometry.Width[Linear.mm] / 2, tempModel.ConcreteContactAreaCoordinates[0].Y));

                            // Continuing the example, Length = 200 gives ymax = 200 - 20 - 50 =
                            // 130, so the rectangle spans 180 mm in y.
                            double ymax = tempBracketGeometry.Length[Linear.mm] - tempBracketGeometry.FrontProtrusion[Linear.mm] - position.Geometry.c11[Linear.mm];

                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempModel.ConcreteContactAreaCoordinates[1].X, ymax));
                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempModel.ConcreteContactAreaCoordinates[0].X, tempModel.ConcreteContactAreaCoordinates[2].Y));

                            // Bolts are evenly spaced at y = 0 and centred on the load point.
                            // Example: 3 bolts at 100 mm give xTemp = -100 and bolts at -100, 0
                            // and 100, while a single bolt sits at 0.
                            double xTemp = -((tempBracketGeometry.NumberOfBolts - 1) * tempBracketGeometry.BoltSpacing[Linear.mm]) / 2;

                            for (int i = 0; i < tempBracketGeometry.NumberOfBolts; i++)
                            {
                                tempModel.BoltCoordinates.Add(new Vector2D(xTemp + i * tempBracketGeometry.BoltSpacing[Linear.mm], 0));
                            }

                            // Fy enters the model with its sign flipped, and Fx and Fz keep
                            // theirs. Below, Mx and Mz also flip the applied moment, but My does
                            // not.
                            tempModel.Fx[Pointload.kN] = bracket.Load.Fx[Pointload.kN];
                            tempModel.Fy[Pointload.kN] = -bracket.Load.Fy[Pointload.kN];
                            tempModel.Fz[Pointload.kN] = bracket.Load.Fz[Pointload.kN];

                            // Shifts Mx to the bolt row: Fz acts at lever c11 + FrontProtrusion
                            // and Fy at lever zFy. Both levers are read in metres, so kN times m
                            // gives kNm.
                            tempModel.Mx[PointMoment.kNm] = -bracket.Load.Mx[PointMoment.kNm] - bracket.Load.Fz[Pointload.kN] * (position.Geometry.c11[Linear.m] + tempBracketGeometry.FrontProtrusion[Linear.m]);
                            tempModel.Mx[PointMoment.kNm] += bracket.Load.Fy[Pointload.kN] * tempBracketGeometry.zFy[Linear.m];

                            tempModel.My[PointMoment.kNm] = bracket.Load.My[PointMoment.kNm];
                            tempModel.My[PointMoment.kNm] += bracket.Load.Fx[Pointload.kN] * tempBracketGeometry.zFx[Linear.m];

                            tempModel.Mz[PointMoment.kNm] = -bracket.Load.Mz[PointMoment.kNm] + bracket.Load.Fx[Pointload.kN] * (position.Geometry.c11[Linear.m] + tempBracketGeometry.FrontProtrusion[Linear.m]);

                            // Both moduli are fixed for every bracket. Es is also the divisor in
                            // the bolt diameter below, so changing it changes that diameter.
                            tempModel.Ec[Distributedload.N_mm2] = 30000;
                            tempModel.Es[Distributedload.N_mm2] = 210000;

                            var profileEA = getEA(calculationModel.Rails[0].Profile.Name);

                            // Treats EA / Es as a circular area and returns its diameter, d =
                            // sqrt(4 EA / (Es π)). Example: EA = 210000 × 314.16 gives an area of
                            // 314.16 and d ≈ 20.
                            tempModel.BoltDiameter[Linear.mm] = Math.Sqrt(profileEA / tempModel.Es[Distributedload.N_mm2] * 4 / Math.PI);

                            var calculationStrategy = new BracketBoltingForcesStrategy();

                            // Results and Error are read after Start, and the design loads below
                            // are added even when Error is not None.
                            calculationStrategy.Start(tempModel);

                            var boltingForcesResults = calculationStrategy.Results;

                            // Force i is paired with bolt coordinate i. Example: a bracket at 500
                            // with bolts at -100, 0 and 100 gives x = 400, 500, 600 and s = 400,
                            // 100, 100. A next bracket 1000 further on puts its first bolt at
                            // 1400, with s = 1400 - 600 = 800.
                            for (int i = 0; i < boltingForcesResults.BoltingForces.Count; i++)
                            {
                                var designLoad = factoryService.createDesignLoad();
                                designLoad.x[Linear.mm] = xbracket + tempModel.BoltCoordinates[i].X;
                                designLoad.s[Linear.mm] = designLoad.x[Linear.mm] - xBracketPrevious;
                                designLoad.Nd[Pointload.kN] = boltingForcesResults.BoltingForces[i].N[Pointload.kN];
                                // Vd takes the sign-flipped Vy to match the flipped Fy input, and
                                // Vx is stored as Nxd.
                                designLoad.Vd[Pointload.kN] = -boltingForcesResults.BoltingForces[i].Vy[Pointload.kN];
                                designLoad.Nxd[Pointload.kN] = boltingForcesResults.BoltingForces[i].Vx[Pointload.kN];

                                calculationModel.Pointloads.Add(designLoad);

                                xBracketPrevious = designLoad.x[Linear.mm];
                            }

                            results.Add(calculationStrategy.Error);
                        }
                        break;
                    //Feste Schelle mit Anschlagwinkel
                    case EFixture.FOS:
                        {
                            // FOS takes its contact limits and lever arms from the front-end
                            // geometry's heights and distances. It does not use FrontProtrusion.
                            var tempBracketGeometry = bracket.Geometry as IBracketGeometryFrontEnd;

                            //Abstand des Lastangriffspunktes vom Anfang des Längsprofils im mm
                            xbracket = xbracket + bracket.Distance[Linear.mm];

                            // Example: c11 = 60, Height = 150 and DistanceBracketTopChannel = 40
                            // give ymin = max(-60, -110) = -60.
                            double ymin = Math.Max(-position.Geometry.c11[Linear.mm], -(tempBracketGeometry.Height[Linear.mm] - tempBracketGeometry.DistanceBracketTopChannel[Linear.mm]));

                            BracketBoltingForcesModel tempModel = new BracketBoltingForcesModel();

                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(-tempBracketGeometry.Width[Linear.mm] / 2, ymin));
                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempBracketGeometry.Width[Linear.mm] / 2, tempModel.ConcreteContactAreaCoordinates[0].Y));

                            // ymax is capped by c12. With the example and c12 = 80 it is min(40,
                            // 80) = 40, a contact height of 100 mm.
                            double ymax = Math.Min(tempBracketGeometry.DistanceBracketTopChannel[Linear.mm], position.Geometry.c12[Linear.mm]);

                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempModel.ConcreteContactAreaCoordinates[1].X, ymax));
                            tempModel.ConcreteContactAreaCoordinates.Add(new Vector2D(tempModel.ConcreteContactAreaCoordinates[0].X, tempModel.ConcreteContactAreaCoordinates[2].Y));

                            double xTemp = -((tempBracketGeometry.NumberOfBolts - 1) * tempBracketGeometry.BoltSpacing[Linear.mm]) / 2;

                            for (int i = 0; i < tempBracketGeometry.NumberOfBolts; i++)
                            {
                                tempModel.BoltCoordinates.Add(new Vector2D(xTemp + i * tempBracketGeometry.BoltSpacing[Linear.mm], 0));
                            }

                            tempModel.Fx[Pointload.kN] = bracket.Load.Fx[Pointload.kN];
                            tempModel.Fy[Pointload.kN] = -bracket.Load.Fy[Pointload.kN];
                            tempModel.Fz[Pointload.kN] = bracket.Load.Fz[Pointload.kN];

                            // Here the Fz lever is DistanceBracketTopLoad -
                            // DistanceBracketTopChannel, and Fy and Fx use
                            // DistanceConcreteSurfaceLoad. Signs and placement otherwise match the
                            // TOS branch.
                            tempModel.Mx[PointMoment.kNm] = -bracket.Load.Mx[PointMoment.kNm] - bracket.Load.Fz[Pointload.kN] * (tempBracketGeometry.DistanceBracketTopLoad[Linear.m] - tempBracketGeometry.DistanceBracketTopChannel[Linear.m]);
                            tempModel.Mx[PointMoment.kNm] += bracket.Load.Fy[Pointload.kN] * tempBracketGeometry.DistanceConcreteSurfaceLoad[Linear.m];

                            tempModel.My[PointMoment.kNm] = bracket.Load.My[PointMoment.kNm];
                            tempModel.My[PointMoment.kNm] += bracket.Load.Fx[Pointload.kN] * tempBracketGeometry.DistanceConcreteSurfaceLoad[Linear.m];

                            tempModel.Mz[PointMoment.kNm] = -bracket.Load.Mz[PointMoment.kNm] + bracket.Load.Fx[Pointload.kN] * (tempBracketGeometry.DistanceBracketTopLoad[Linear.m] - tempBracketGeometry.DistanceBracketTopChannel[Linear.m]);

                            tempModel.Ec[Distributedload.N_mm2] = 30000;
                            tempModel.Es[Distributedload.N_mm2] = 210000;

                            var profileEA = getEA(calculationModel.Rails[0].Profile.Name);

                            tempModel.BoltDiameter[Linear.mm] = Math.Sqrt(profileEA / tempModel.Es[Distributedload.N_mm2] * 4 / Math.PI);

                            var calculationStrategy = new BracketBoltingForcesStrategy();

                            calculationStrategy.Start(tempModel);

                            var boltingForcesResults = calculationStrategy.Results;

                            for (int i = 0; i < boltingForcesResults.BoltingForces.Count; i++)
                            {
                                var designLoad = factoryService.createDesignLoad();
                                designLoad.x[Linear.mm] = xbracket + tempModel.BoltCoordinates[i].X;
                                designLoad.s[Linear.mm] = designLoad.x[Linear.mm] - xBracketPrevious;
                                designLoad.Nd[Pointload.kN] = boltingForcesResults.BoltingForces[i].N[Pointload.kN];
                                designLoad.Vd[Pointload.kN] = -boltingForcesResults.BoltingForces[i].Vy[Pointload.kN];
                                designLoad.Nxd[Pointload.kN] = boltingForcesResults.BoltingForces[i].Vx[Pointload.kN];

                                calculationModel.Pointloads.Add(designLoad);

                                xBracketPrevious = designLoad.x[Linear.mm];
                            }

                            results.Add(calculationStrategy.Error);
                        }
                        break;
                    default:
                        // Unsupported types add no loads but still take a results slot, so bracket
                        // numbering stays aligned.
                        results.Add(EBiaxialBedendingCalculationsError.UnknownError);
                        break;
                }
            }

            return results;
        }
    }
}
