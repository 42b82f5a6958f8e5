/*
 * Computes the forces on each bolt of a bracket. Shear Vx and Vy come from splitting Fx and Fy
 * equally and then adding torsion shares from a polar-moment step. Tensile N comes from a
 * biaxial-bending solver over the concrete contact area. Start must run first: it clears old
 * output, keeps the model in m_model and publishes Results before the bending step adds to it.
 * Apart from a null model, failures are reported through Error rather than thrown, and Results is
 * still filled.
 */
using SellaVia.BiaxialBending;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;

namespace VALDEZO.Calculation.Common.Strategies
{
    public class BracketBoltingForcesStrategy
    {
        private IBracketBoltingForcesModel m_model;
        public BracketBoltingForcesStrategy()
        {
        }

        /// <summary>
        /// Null until Start runs; afterwards it holds one force entry per bolt, in BoltCoordinates
        /// order.
        /// </summary>
        public IBracketBoltingForcesResults Results { get; private set; }

        /// <summary>
        /// None on success, NoEquilibriumFound when a single bolt must carry torque, otherwise a
        /// code mapped from the bending solver's failure.
        /// </summary>
        public EBiaxialBedendingCalculationsError Error { get; private set; }


        public void Clear()
        {
            Results = null;
            Error = EBiaxialBedendingCalculationsError.None;
        }

        /// <summary>
        /// Throws ArgumentException only for a null model; every later problem lands in Error.
        /// </summary>
        public void Start(IBracketBoltingForcesModel model)
        {
            Clear();
            if (model == null)
            {
                throw new ArgumentException("Not all values have been assigned.");
            }
            m_model = model;

            BoltingForcesResults result = new BoltingForcesResults(m_model.BoltCoordinates.Count);
            Results = result;

            // Initial load
            double bFx = m_model.Fx.get_Value(Pointload.N) / m_model.BoltCoordinates.Count;
            double bFy = m_model.Fy.get_Value(Pointload.N) / m_model.BoltCoordinates.Count;
            double bFz = m_model.Fz.get_Value(Pointload.N) / m_model.BoltCoordinates.Count;
            for (int i = 0; i < m_model.BoltCoordinates.Count; i++)
            {
                result.BoltingForces[i].Vx.set_Value(Pointload.N, bFx);
                result.BoltingForces[i].Vy.set_Value(Pointload.N, bFy);
            }

            // Add additional shares from load point
            PolarMomentOfInertia pivotEulerLoad = new PolarMomentOfInertia();
            PointMoment mT = PointMoment.Create();
            mT.set_Value(PointMoment.Nmm, mT.get_Value(PointMoment.Nmm) + m_model.Fx.get_Value(Pointload.N) * m_model.ex.get_Value(Linear.mm));
            mT.set_Value(PointMoment.Nmm, mT.get_Value(PointMoment.Nmm) + m_model.Fy.get_Value(Pointload.N) * m_model.ey.get_Value(Linear.mm));
            mT.set_Value(PointMoment.Nmm, mT.get_Value(PointMoment.Nmm) + m_model.Mz.get_Value(PointMoment.Nmm));
            if (m_model.BoltCoordinates.Count > 1)
            {
                // The per-bolt torsion shares Fix and Fiy are read by bolt index and added on top
                // of the equal shares.
                pivotEulerLoad.Calculate(m_model.BoltCoordinates, mT.get_Value(PointMoment.Nmm));
                for (int i = 0; i < m_model.BoltCoordinates.Count; i++)
                {
                    result.BoltingForces[i].Vx.set_Value(Pointload.N, result.BoltingForces[i].Vx.get_Value(Pointload.N) + pivotEulerLoad.Fix[i]);
                    result.BoltingForces[i].Vy.set_Value(Pointload.N, result.BoltingForces[i].Vy.get_Value(Pointload.N) + pivotEulerLoad.Fiy[i]);
                }
            }
            else
            {
                // This calculation is not possible if you only have one pivot point, you only need to consider, if there is currently an existing torque output.
                if (Math.Abs(mT.get_Value(PointMoment.Nmm)) > 0.0001)
                    Error = EBiaxialBedendingCalculationsError.NoEquilibriumFound;
                // With one bolt the equal share already equals the full load, so these writes
                // leave Vx and Vy at Fx and Fy.
                result.BoltingForces[0].Vx.set_Value(Pointload.N, m_model.Fx.get_Value(Pointload.N));
                result.BoltingForces[0].Vy.set_Value(Pointload.N, m_model.Fy.get_Value(Pointload.N));
            }

            // The load point for bending is the centre point from the polar moment step; with one
            // bolt it is the bolt location itself.
            BiaxialBedendingCalculation(m_model.BoltCoordinates.Count > 1 ? pivotEulerLoad.CenterPoint : m_model.BoltCoordinates[0]);
        }

#pragma warning disable IDE1006 // Benennungsstile
        /// <summary>
        /// Adds the solver's tensile forces to each bolt's N. It returns without touching N when
        /// the contact area has fewer than three corners, since no area can be formed.
        /// </summary>
        private void BiaxialBedendingCalculation(Vector2D centerPoint)
#pragma warning restore IDE1006 // Benennungsstile
        {
            if (m_model.ConcreteContactAreaCoordinates == null || m_model.ConcreteContactAreaCoordinates.Count < 3)
                return;

            List<Point> boltPoints = new List<Point>();
            for (int i = 0; i < m_model.BoltCoordinates.Count; i++)
            {
                boltPoints.Add(new Point(m_model.BoltCoordinates[i].X, m_model.BoltCoordinates[i].Y));
            }

            List<Point> platePoints = new List<Point>();
            for (int i = 0; i < m_model.ConcreteContactAreaCoordinates.Count; i++)
            {
                platePoints.Add(new Point(m_model.ConcreteContactAreaCoordinates[i].X, m_model.ConcreteContactAreaCoordinates[i].Y));
            }

            Point loadPoint = new Point(centerPoint.X, centerPoint.Y);

            // The solver is fed kN, kNm, mm and N/mm², unlike the N and Nmm used for shear above.
            double pz = m_model.Fz.get_Value(Pointload.kN);
            double mx = m_model.Mx.get_Value(PointMoment.kNm);
            double my = m_model.My.get_Value(PointMoment.kNm);
            // Bolt cross-section is pi/4*d², e.g. d = 12 mm gives about 113.1 mm².
            double anchorAs = Math.PI / 4.0 * Math.Pow(m_model.BoltDiameter.get_Value(Linear.mm), 2);

            double es = m_model.Es.get_Value(Distributedload.N_mm2);
            double ec = m_model.Ec.get_Value(Distributedload.N_mm2);

            BiaxialBedendingCalculations biCalcClass = new BiaxialBedendingCalculations(false);

            
            BiaxialBendingInput input = new BiaxialBendingInput
            {
                AnchorAs = anchorAs,
                AnchorPts = boltPoints,
                EC = ec,
                ES = es,
                LoadMx = mx,
                LoadMy = my,
                LoadN = pz,
                LoadPt = loadPoint,
                PlatePts = platePoints
            };

            try
            {
                // initialize must come before CalculateTensileLoadOfAnchor. NedList is read by the
                // same index as AnchorPts, so the bolt order from BoltCoordinates is kept.
                biCalcClass.initialize(input);
                biCalcClass.CalculateTensileLoadOfAnchor();

                for (int id = 0; id < m_model.BoltCoordinates.Count; id++)
                {
                    Results.BoltingForces[id].N.set_Value(Pointload.kN, Results.BoltingForces[id].N.get_Value(Pointload.kN) + biCalcClass.NedList[id]);
                }
            }
            catch (Exception ex)
            {
                // Maps the solver's ExternalException ErrorCode onto the enum by dropping the
                // minus sign, e.g. -3 becomes "3", which TryParse accepts as numeric value 3.
                // Other exceptions and codes that cannot be parsed give UnknownError.
                if (!(ex is ExternalException externalException) || !Enum.TryParse(externalException.ErrorCode.ToString().Replace("-", string.Empty), out EBiaxialBedendingCalculationsError error))
                {
                    Error = EBiaxialBedendingCalculationsError.UnknownError;
                }
                else
                {
                    Error = error;
                }

                for (int id = 0; id < m_model.BoltCoordinates.Count; id++)
                {
                    // On failure, every bolt's N is raised by a fixed 999999 kN instead of
                    // receiving a bending share.
                    Results.BoltingForces[id].N.set_Value(Pointload.kN, Results.BoltingForces[id].N.get_Value(Pointload.kN) + 999999);
                }
            }
        }

        private void BiCalcOutputHelper(BiaxialBendingInput input)
        {
            for (int i = 0; i < input.AnchorPts.Count; i++)
            {
                
            }
            for (int i = 0; i < input.PlatePts.Count; i++)
            {
                
            }
        }
    }
}
