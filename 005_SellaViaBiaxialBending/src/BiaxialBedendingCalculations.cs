using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;

namespace SellaVia.BiaxialBending
{
    /// <summary>
    /// Tension of the anchors under a rigid rectangular plate loaded by N, Mx and My. Input in kN,
    /// kNm, mm and N/mm²; NedList gives the anchor forces in kN, in AnchorPts order. A failure is
    /// thrown as ExternalException whose ErrorCode is the negative error number (100 no
    /// equilibrium, 110 plate needs four points, 111 plate not a rectangle, 120 no anchor, 121
    /// anchor outside the plate, 130 anchor section not positive).
    /// </summary>
    public class BiaxialBedendingCalculations
    {
        private const int NoEquilibriumFound = 100;
        private const int FourPointsOfPlateIsRequired = 110;
        private const int PlateIsNotARectangle = 111;
        private const int NoPointOfAnchorFound = 120;
        private const int InvaildPointsOfAnchor = 121;
        private const int InvaildAnchorSection = 130;

        private readonly bool isCircular;
        private readonly CIterationCalc calc = new CIterationCalc();

        public BiaxialBedendingCalculations(bool isCircular)
        {
            this.isCircular = isCircular;
        }

        /// <summary>
        /// Anchor forces in kN of the last calculation; positive is tension.
        /// </summary>
        public List<double> NedList
        {
            get { return calc.RSNedList; }
        }

        /// <summary>
        /// Checks the geometry and hands it to the solver with the loads in N and Nmm.
        /// </summary>
        public void initialize(BiaxialBendingInput input)
        {
            if (input.AnchorPts == null || input.AnchorPts.Count == 0)
                throw Error(NoPointOfAnchorFound, "No point of anchor found.");
            if (input.PlatePts == null || input.PlatePts.Count != 4)
                throw Error(FourPointsOfPlateIsRequired, "Four points of plate are required.");

            Rect plate = new Rect(input.PlatePts[0], input.PlatePts[0]);
            foreach (Point pt in input.PlatePts)
                plate.Union(pt);
            var corners = new HashSet<Point> { plate.TopLeft, plate.TopRight, plate.BottomLeft, plate.BottomRight };
            if (corners.Count != 4 || !corners.SetEquals(input.PlatePts))
                throw Error(PlateIsNotARectangle, "Plate is not a rectangle.");

            foreach (Point pt in input.AnchorPts)
            {
                if (!plate.Contains(pt))
                    throw Error(InvaildPointsOfAnchor, "Point of anchor lies outside the plate.");
            }
            if (!(input.AnchorAs > 0.0))
                throw Error(InvaildAnchorSection, "Invalid anchor section.");

            calc.Initialize(input.AnchorPts, input.PlatePts, input.LoadPt,
                CalcUtils._KN_TO_N_(input.LoadN),
                CalcUtils._KN_TO_N_(CalcUtils._M_TO_MM_(input.LoadMx)),
                CalcUtils._KN_TO_N_(CalcUtils._M_TO_MM_(input.LoadMy)),
                input.AnchorAs, input.ES, input.EC, isCircular);
        }

        /// <summary>
        /// Solves the equilibrium and fills NedList.
        /// </summary>
        public void CalculateTensileLoadOfAnchor()
        {
            try
            {
                calc.MainCalculation();
            }
            catch (Exception ex)
            {
                throw Error(NoEquilibriumFound, ex.Message);
            }
            calc.GetResultsOfAnchorReactions();
        }

        private static ExternalException Error(int code, string message)
        {
            return new ExternalException(message, -code);
        }
    }
}
