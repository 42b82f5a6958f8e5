/*
 * Carries anchor and plate outlines, the load point with its axial force and two moments, anchor
 * area and material moduli into the biaxial bending calculation, using WPF Point coordinates.
 */
using System.Collections.Generic;
using System.Windows;

namespace SellaVia.BiaxialBending
{
    public class BiaxialBendingInput
    {
        /// <summary>
        /// Leaves AnchorPts, PlatePts and LoadPt unset, so every number is zero and the lists are
        /// null.
        /// </summary>
        public BiaxialBendingInput() { }

        /// <summary>
        /// Es and Ec fall back to 210000 and 30000 when omitted, and the lists are kept by
        /// reference.
        /// </summary>
        public BiaxialBendingInput(List<Point> anchorPts, List<Point> platePts, Point loadPt, double loadN, double loadMx, double loadMy, double anchorAs, double Es = 210000, double Ec = 30000)
        {
            AnchorAs = anchorAs;
            AnchorPts = anchorPts;
            EC = Ec;
            ES = Es;
            LoadMx = loadMx;
            LoadMy = loadMy;
            LoadN = loadN;
            LoadPt = loadPt;
            PlatePts = platePts;
            Diameter = 0;
        }

        public List<Point> AnchorPts { get; set; }
        public List<Point> PlatePts { get; set; }

        public Point LoadPt { get; set; }
        public double LoadN { get; set; }
        public double LoadMx { get; set; }
        public double LoadMy { get; set; }

        public double AnchorAs { get; set; }

        public double EC { get; set; }
        public double ES { get; set; }
        public double Diameter { get; set; }
    }
}
