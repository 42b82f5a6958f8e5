/*
 * Computes, for a rectangular or circular base plate turned by an angle, the concrete compression
 * zone, the bolt forces and their moments for a given edge strain m_epsC and compression depth
 * m_X. AddVertex must run first. It stores the plate corners and edge midpoints, the extreme
 * rotated ordinate m_dCOG, the plate centre ux/uy and the angle case caseNr that every later step
 * reads. AddBolt with a point then derives each bolt's distance from that extreme and its offset
 * from the centre, kept index-aligned in m_arrBolts and anchorPts. With m_epsC and m_X set by the
 * caller, NormalForcesinBolts fills bolt strains and forces, and NormalForcesinConcrete picks a
 * circular, axis-aligned or inclined-rectangle routine that writes m_Ncres, rcfPt, m_arrPressed
 * and drcf. MomentsByConcrete and MomentsByBolts read those stored results, so they reflect the
 * current strain state only after the force methods have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SellaVia.BiaxialBending
{
    class CCrossSectionCalc2
    {

        /// <summary>
        /// Receives the Rect height in AddVertex, while m_h receives its width; the circular
        /// routine takes m_h as the diameter.
        /// </summary>
        public double m_b;
        public double m_h;
        public double m_epsCu;
        public double m_Ec;
        public double m_Es;
        public double m_Md;
        public double m_Nd;
        /// <summary>
        /// Index i here matches anchorPts[i] when bolts are added through the point overload of
        /// AddBolt; MomentsByBolts relies on that pairing.
        /// </summary>
        public List<CBoltCalc> m_arrBolts;
        public double m_dbt;
        public double m_epsSt;
        /// <summary>
        /// Depth of the compressed zone, measured along the rotated axis from the most compressed
        /// corner or edge; set by the caller and used as a divisor in the bolt strain formulas.
        /// </summary>
        public double m_X;
        /// <summary>
        /// Strain at the most compressed fibre; the force methods treat a negative value as
        /// compression and give zero concrete force when it is zero or positive.
        /// </summary>
        public double m_epsC;
        /// <summary>
        /// Strain at the far edge when the whole plate is compressed, written by
        /// NormalForcesinConcrete1.
        /// </summary>
        public double m_epsCt;
        public bool m_bEquilibriumN;
        public bool m_bEquilibriumM;
        /// <summary>
        /// Largest rotated y of the eight plate points; bolt levers and drcf are measured from this
        /// line.
        /// </summary>
        public double m_dCOG;
        /// <summary>
        /// m_alpha0 holds the input angle after reduction below 2π, and m_alpha the angle within
        /// its quadrant, which the inclined-rectangle formulas use.
        /// </summary>
        public double m_alpha0;
        public double m_alpha;
        public double m_beta;
        /// <summary>
        /// Rotated copies of the plate points as (d, y) pairs.
        /// </summary>
        public List<Point> m_arrPPoints;
        /// <summary>
        /// Angle case from AddVertex: 0 to 3 name the compressed corner (platePts index), 4 top
        /// edge, 5 right edge, 6 bottom edge, 7 left edge.
        /// </summary>
        public int caseNr;
        /// <summary>
        /// Four corners in Rect order top-left, top-right, bottom-right, bottom-left, followed by
        /// the four edge midpoints.
        /// </summary>
        public List<Point> platePts;
        /// <summary>
        /// Point where the concrete compression resultant acts, in plate coordinates; reset to the
        /// origin when no concrete is compressed.
        /// </summary>
        public Point rcfPt;
        public Point rtfPt;
        /// <summary>
        /// Lever of the concrete resultant, set by the force routines and read by
        /// MomentsByConcrete; the rectangular routines measure it from m_dCOG, the circular one
        /// stores a depth in the m_X coordinate.
        /// </summary>
        private double drcf;
        public double m_dMx;
        public double m_dMy;
        /// <summary>
        /// Bolt and concrete moment components about the plate centre, plus the summed bolt and
        /// concrete normal forces.
        /// </summary>
        public double m_Msresx;
        public double m_Msresy;
        public double m_Mcresx;
        public double m_Mcresy;
        public double m_Nsres;
        public double m_Ncres;
        /// <summary>
        /// Bolt positions relative to the plate centre with the Y axis flipped, so positive Y
        /// points toward rc.Top.
        /// </summary>
        public List<Point> anchorPts;
        /// <summary>
        /// Plate centre in Rect coordinates, set by AddVertex and needed by the point overload of
        /// AddBolt and by MomentsByConcrete.
        /// </summary>
        public double ux;
        public double uy;
        public bool isCircular = false;
        public Point midAnchorGr;
        public Point cgAnchorGr;
        /// <summary>
        /// Projection of midAnchorGr onto the rotated y axis, computed in AddVertex.
        /// </summary>
        public double midD;
        /// <summary>
        /// Set by the circular routine when the compressed segment reaches or passes the circle
        /// centre.
        /// </summary>
        public bool isLargeArcFlag = false;
        /// <summary>
        /// Outline of the compressed area: polygon corners for rectangles, or the two arc end
        /// points for circles.
        /// </summary>
        public List<Point> m_arrPressed;
        /// <summary>
        /// Strip width used to integrate the circular compression zone; smaller values give more
        /// strips.
        /// </summary>
        public double deltaX = 5;
        /// <summary>
        /// When set with m_epsC below zero, bolts inside the compressed depth carry compressive
        /// force instead of zero.
        /// </summary>
        public bool isAnchorCompressed = false;

        /// <summary>
        /// Starts every numeric field at zero and every list empty, the same state ClearAll leaves.
        /// </summary>
        public CCrossSectionCalc2()
        {
            m_b = 0;
            m_h = 0;
            m_epsCu = 0;
            m_Ec = 0;
            m_Es = 0;
            m_Md = 0;
            m_Nd = 0;
            m_arrBolts = new List<CBoltCalc>();
            m_dbt = 0;
            m_epsSt = 0;
            m_X = 0;
            m_epsC = 0;
            m_epsCt = 0;
            m_bEquilibriumN = false;
            m_bEquilibriumM = false;
            m_dCOG = 0;
            m_alpha0 = 0;
            m_alpha = 0;
            m_beta = 0;
            m_arrPPoints = new List<Point>();
            platePts = new List<Point>();
            rcfPt = new Point();
            rtfPt = new Point();
            m_dMx = 0;
            m_dMy = 0;
            m_Msresx = 0;
            m_Msresy = 0;
            m_Mcresx = 0;
            m_Mcresy = 0;
            m_Nsres = 0;
            m_Ncres = 0;
            anchorPts = new List<Point>();
            ux = 0;
            uy = 0;
            m_arrPressed = new List<Point>();
            isCircular = false;
            isLargeArcFlag = false;
            isAnchorCompressed = false;
        }

        /// <summary>
        /// Builds the plate geometry from rc, rotates it by alpha (radians), and classifies the
        /// angle into caseNr and m_alpha; returns the number of rotated points stored.
        /// </summary>
        public int AddVertex(Rect rc, double alpha)
        {
            double angleTolerance = 0.0001;
            // platePts is rebuilt on every call, but m_arrPPoints below is only appended to and is
            // emptied only by ClearAll, so the returned count grows by eight per call in between.
            platePts.Clear();
            platePts.Add(new Point(rc.Left, rc.Top));
            platePts.Add(new Point(rc.Right, rc.Top));
            platePts.Add(new Point(rc.Right, rc.Bottom));
            platePts.Add(new Point(rc.Left, rc.Bottom));
            // Edge midpoints follow the corners so that indices 0 to 3 stay the corners the force
            // routines address.
            platePts.Add(new Point((rc.Left + rc.Right) / 2, rc.Top));
            platePts.Add(new Point(rc.Right, (rc.Top + rc.Bottom) / 2));
            platePts.Add(new Point((rc.Left + rc.Right) / 2, rc.Bottom));
            platePts.Add(new Point(rc.Left, (rc.Top + rc.Bottom) / 2));
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            for (int i = 0; i < platePts.Count; i++)
            {
                // Standard rotation: y = X·sinα + Y·cosα and d = X·cosα − Y·sinα; for alpha = 0
                // this leaves each point unchanged.
                double y = platePts[i].X * Math.Sin(alpha) + platePts[i].Y * Math.Cos(alpha);
                double d = platePts[i].X * Math.Cos(alpha) - platePts[i].Y * Math.Sin(alpha);
                m_arrPPoints.Add(new Point(d, y));
                maxX = Math.Max(maxX, d);
                maxY = Math.Max(maxY, y);
                minX = Math.Min(minX, d);
                minY = Math.Min(minY, y);
            }
            // With alpha = 0 the rotated y equals the Rect Y, so m_dCOG becomes rc.Bottom and
            // levers are measured from the bottom edge.
            m_dCOG = maxY;
            ux = (rc.Left + rc.Right) / 2;
            uy = (rc.Top + rc.Bottom) / 2;
            // Uses the same rotated-y formula as the plate points, so midD is comparable with
            // m_dCOG.
            midD = midAnchorGr.X * Math.Sin(alpha) + midAnchorGr.Y * Math.Cos(alpha);


            m_h = rc.Width;
            m_b = rc.Height;

            while (alpha >= 2 * Math.PI) alpha -= 2 * Math.PI;
            m_alpha0 = alpha;
            // Each quadrant maps alpha to an angle between 0 and π/2; for example alpha = π/3
            // gives m_alpha = π/6 and caseNr 2, and alpha = 3π/4 gives m_alpha = π/4 and caseNr 1.
            if ((alpha >= 0) && (alpha < Math.PI / 2))
            {
                m_alpha = Math.PI / 2 - alpha;
                caseNr = 2;
                // The tolerance checks override the quadrant case, so angles within 0.0001 of a
                // multiple of π/2 take the axis-aligned cases 4 to 7, where the inclined formulas
                // would divide by a zero sine or cosine.
                if (Math.Abs(alpha) < angleTolerance) caseNr = 6;
                if (Math.Abs(alpha - (Math.PI / 2)) < angleTolerance) caseNr = 5;
            }
            else if ((alpha >= Math.PI / 2) && (alpha < Math.PI))
            {
                m_alpha = alpha - Math.PI / 2;
                caseNr = 1;
                if (Math.Abs(alpha - (Math.PI / 2)) < angleTolerance) caseNr = 5;
                if (Math.Abs(alpha - Math.PI) < angleTolerance) caseNr = 4;
            }
            else if ((alpha >= Math.PI) && (alpha < Math.PI * 1.5))
            {
                m_alpha = 3 * Math.PI / 2 - alpha;
                caseNr = 0;
                if (Math.Abs(alpha - Math.PI) < angleTolerance) caseNr = 4;
                if (Math.Abs(alpha - 3 * Math.PI / 2) < angleTolerance) caseNr = 7;
            }
            else if ((alpha >= Math.PI * 1.5) && (alpha < Math.PI * 2))
            {
                m_alpha = alpha - Math.PI * 1.5;
                caseNr = 3;
                if (Math.Abs(alpha - 3 * Math.PI / 2) < angleTolerance) caseNr = 7;
                if (Math.Abs(alpha - Math.PI * 2) < angleTolerance) caseNr = 6;
            }
            else if ((alpha < 0) && (alpha > -Math.PI / 2))
            {
                m_alpha = alpha + Math.PI / 2;
                caseNr = 3;
                if (Math.Abs(alpha + Math.PI / 2) < angleTolerance) caseNr = 7;
                if (Math.Abs(alpha) < angleTolerance) caseNr = 6;
            }
            return m_arrPPoints.Count;
        }

        /// <summary>
        /// Adds a bolt with a lever given directly; no anchor point is added, so anchorPts must be
        /// filled by other means before MomentsByBolts indexes it for this bolt.
        /// </summary>
        public int AddBolt(double dAbolt, double dBolt)
        {

            var bolt = new CBoltCalc()
            {
                m_ABolt = dAbolt,
                m_d = dBolt
            };

            m_arrBolts.Add(bolt);

            return m_arrBolts.Count;
        }

        /// <summary>
        /// Adds a bolt at ptBolt, deriving its lever from the rotated geometry; needs AddVertex
        /// first, because m_dCOG, ux and uy come from it.
        /// </summary>
        public int AddBolt(double dAbolt, Point ptBolt, double alpha)
        {
            CBoltCalc bolt = new CBoltCalc()
            {
                m_ABolt = dAbolt,
                m_d = Math.Abs(m_dCOG - (ptBolt.Y * Math.Cos(alpha) + ptBolt.X * Math.Sin(alpha)))
            };

            m_arrBolts.Add(bolt);
            // Stores the bolt relative to the plate centre with Y negated; a bolt at (150, 100)
            // with centre (100, 200) becomes (50, 100).
            anchorPts.Add(new Point(ptBolt.X - ux, -(ptBolt.Y - uy)));
            return m_arrBolts.Count;
        }

        /// <summary>
        /// Returns the calculator to its starting state. platePts, rcfPt, caseNr and the
        /// anchor-group points keep their values until the next AddVertex.
        /// </summary>
        public void ClearAll()
        {
            m_Ec = 0;
            m_epsCu = 0;
            m_h = 0;
            m_b = 0;
            m_Nd = 0;
            m_Md = 0;
            m_Es = 0;
            m_epsCt = 0;
            m_epsC = 0;
            m_X = 0;
            m_epsSt = 0;
            m_dbt = 0;
            m_dCOG = 0;
            m_alpha0 = 0;
            m_alpha = 0;
            m_beta = 0;
            m_bEquilibriumM = false;
            m_bEquilibriumN = false;

            ClearBolts();
            m_arrPPoints.Clear();
            m_dMx = 0;
            m_dMy = 0;
            m_Msresx = 0;
            m_Msresy = 0;
            m_Mcresx = 0;
            m_Mcresy = 0;
            m_Nsres = 0;
            m_Ncres = 0;
            // anchorPts gets a new list rather than being cleared, so a list obtained earlier by a
            // caller keeps its old contents.
            anchorPts = new List<Point>();
            ux = 0;
            uy = 0;
            m_arrPressed.Clear();
            isCircular = false;
            isLargeArcFlag = false;
            isAnchorCompressed = false;
        }

        public void ClearBolts()
        {
            m_arrBolts.Clear();
        }

        /// <summary>
        /// Zeroes bolt strains and forces while keeping areas and levers, so a new strain state can
        /// be evaluated on the same bolt layout.
        /// </summary>
        public void ClearBoltsValues()
        {
            for (int i = 0; i < m_arrBolts.Count; i++)
            {
                m_arrBolts[i].m_Ts = 0;
                m_arrBolts[i].m_epsS = 0;
            }
        }

        /// <summary>
        /// Returns Σ m_d·Ts, the bolt moment about the m_dCOG line, and also rebuilds the
        /// components about the plate centre from anchorPts, which must have at least as many
        /// entries as m_arrBolts.
        /// </summary>
        public double MomentsByBolts()
        {
            double moment = 0;
            m_Msresx = 0;
            m_Msresy = 0;
            for (int i = 0; i < m_arrBolts.Count; i++)
            {
                moment += m_arrBolts[i].m_d * m_arrBolts[i].m_Ts;
                // A bolt with Ts = 10 at anchor (50, −100) adds −1000 to m_Msresx and −500 to
                // m_Msresy.
                m_Msresx += m_arrBolts[i].m_Ts * anchorPts[i].Y;
                m_Msresy -= m_arrBolts[i].m_Ts * anchorPts[i].X;
            }
            return moment;
        }

        /// <summary>
        /// Uses m_Ncres, rcfPt and drcf from the last concrete force call, so
        /// NormalForcesinConcrete has to run first for the same m_epsC and m_X; nErrorCode is not
        /// changed.
        /// </summary>
        public double MomentsByConcrete(ref CALCULATION_ERRORS_ENUM nErrorCode)
        {
            // No compression or no compressed depth means no concrete moment, and the stored
            // components are zeroed too.
            if ((m_epsC >= 0) || (m_X <= 0))
            {
                m_Mcresx = 0;
                m_Mcresy = 0;
                return 0;
            }
            double m = m_Ncres * drcf;
            // Components are force times the offset of the resultant from the plate centre in Rect
            // coordinates.
            m_Mcresx = m_Ncres * (uy - rcfPt.Y);
            m_Mcresy = m_Ncres * (ux - rcfPt.X);
            return m;
        }

        /// <summary>
        /// Sets each bolt's strain from the linear strain field through the compressed edge,
        /// converts it to a force with area and m_Es, and sums the forces into m_Nsres; m_X must be
        /// non-zero because it is a divisor.
        /// </summary>
        public double NormalForcesinBolts()
        {
            double force = 0;
            for (int i = 0; i < m_arrBolts.Count; i++)
            {
                CBoltCalc bolt = m_arrBolts[i];
                // Strain is m_epsC·(1 − d/X); with m_epsC = −0.0035 and X = 100, a bolt at d = 300
                // gets +0.007 (tension) and one at d = 50 gets −0.00175 (compression).
                if (isAnchorCompressed && m_epsC < 0)
                {
                    if (bolt.m_d > m_X)
                    {
                        bolt.m_epsS = m_epsC - m_epsC * (bolt.m_d) / (m_X);
                        bolt.m_Ts = bolt.m_epsS * bolt.m_ABolt * m_Es;
                    }
                    else
                    {
                        bolt.m_epsS = m_epsC - m_epsC * (bolt.m_d) / (m_X);
                        bolt.m_Ts = bolt.m_epsS * bolt.m_ABolt * m_Es;
                    }
                }
                else
                {
                    // A positive edge strain gives every bolt m_epsC·(d/X + 1), so bolts farther
                    // from m_dCOG get more strain.
                    if (m_epsC > 0)
                    {
                        bolt.m_epsS = m_epsC * (bolt.m_d) / (m_X) + m_epsC;
                        bolt.m_Ts = bolt.m_epsS * bolt.m_ABolt * m_Es;
                    }
                    else if (bolt.m_d > m_X)
                    {
                        // Same linear field as above; a bolt beyond the compressed depth gets a
                        // positive strain, for example 0.007 for d = 300, X = 100 and m_epsC =
                        // −0.0035.
                        bolt.m_epsS = -m_epsC * (bolt.m_d) / (m_X) + m_epsC;
                        bolt.m_Ts = bolt.m_epsS * bolt.m_ABolt * m_Es;
                    }
                    else
                    {
                        // Without isAnchorCompressed, a bolt inside the compressed depth carries
                        // no force.
                        bolt.m_epsS = 0;
                        bolt.m_Ts = 0;
                    }
                }
                force += bolt.m_Ts;
            }

            m_Nsres = force;

            return force;
        }

        /// <summary>
        /// Concrete force for the axis-aligned cases 4 to 7, with a linear strain from m_epsC at
        /// the compressed edge. Sets rcfPt, the outline and drcf.
        /// </summary>
        public double NormalForcesinConcrete1()
        {
            double force = 0;
            double h2 = m_h;
            // Cases 4 and 6 compress from the top or bottom edge, so the depth available is the
            // height m_b; cases 5 and 7 use the width m_h.
            if (caseNr == 4 || caseNr == 6) h2 = m_b;
            m_arrPressed.Clear();

            // Unlike the inclined routine, m_X ≤ 0 is not screened here; such values fall to the
            // triangular branch.
            if (m_epsC >= 0 || m_Ec == 0)
            {
                m_Ncres = 0;
                rcfPt.X = 0;
                rcfPt.Y = 0;
                force = 0;
            }
            else if (m_X > h2)
            {
                // Whole plate compressed: the far edge still has strain m_epsC·(1 − h2/X), for
                // example −0.001 for m_epsC = −0.002, h2 = 200 and X = 400.
                m_epsCt = m_epsC - h2 / m_X * m_epsC;

                // Force is the mean of the two edge strains times Ec times the full plate area,
                // giving a trapezoidal stress block.
                force = (m_epsCt + 0.5 * (m_epsC - m_epsCt)) * m_Ec * m_b * m_h;

                if (caseNr == 5 || caseNr == 7)
                {
                    // Centroid of the trapezoid measured from the most compressed edge; with h =
                    // 200, m_epsC = −0.002 and m_epsCt = −0.001 this gives 88.9.
                    double x = (m_h * (m_epsC + 2 * m_epsCt)) / (3 * (m_epsC + m_epsCt));
                    // Case 5 compresses from the right edge, so the offset is subtracted from
                    // corner 1; case 7 adds it to corner 0 on the left.
                    rcfPt.X = caseNr == 5 ? platePts[1].X - x : platePts[0].X + x;
                    rcfPt.Y = (platePts[0].Y + platePts[2].Y) / 2.0;
                }
                else if (caseNr == 4 || caseNr == 6)
                {
                    double y = (m_b * (m_epsC + 2 * m_epsCt)) / (3 * (m_epsC + m_epsCt));
                    rcfPt.Y = caseNr == 4 ? platePts[0].Y + y : platePts[2].Y - y;
                    rcfPt.X = (platePts[0].X + platePts[1].X) / 2.0;
                }
                // The whole rectangle is in compression, so the outline is the four corners.
                m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
            }
            else
            {
                if (caseNr == 5 || caseNr == 7)
                {
                    // Partial compression gives a triangular stress block of depth X over the full
                    // edge length, with its resultant X/3 from the compressed edge.
                    force = 0.5 * m_epsC * m_X * m_Ec * m_b;

                    rcfPt.X = caseNr == 5 ? platePts[1].X - m_X / 3 : platePts[0].X + m_X / 3;
                    rcfPt.Y = (platePts[0].Y + platePts[2].Y) / 2.0;

                    if (caseNr == 5)
                    {
                        m_arrPressed.Add(new Point(platePts[1].X - m_X, platePts[1].Y));
                        m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                        m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                        m_arrPressed.Add(new Point(platePts[2].X - m_X, platePts[2].Y));
                    }
                    else if (caseNr == 7)
                    {
                        m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                        m_arrPressed.Add(new Point(platePts[0].X + m_X, platePts[0].Y));
                        m_arrPressed.Add(new Point(platePts[3].X + m_X, platePts[3].Y));
                        m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                    }
                }

                else if (caseNr == 4 || caseNr == 6)
                {
                    // For top or bottom compression the block spans the width m_h and the
                    // resultant lies X/3 inward from that edge.
                    force = 0.5 * m_epsC * m_X * m_Ec * m_h;
                    rcfPt.X = (platePts[0].X + platePts[1].X) / 2.0;
                    rcfPt.Y = caseNr == 4 ? platePts[0].Y + m_X / 3 : platePts[2].Y - m_X / 3;

                    if (caseNr == 4)
                    {
                        m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                        m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y + m_X));
                        m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y + m_X));
                        m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    }
                    else if (caseNr == 6)
                    {
                        m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                        m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y - m_X));
                        m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y - m_X));
                        m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    }
                }
            }
            // Lever of the resultant from the m_dCOG line, found by projecting rcfPt with the
            // unreduced angle m_alpha0.
            drcf = Math.Abs(m_dCOG - Math.Abs(rcfPt.Y * Math.Cos(m_alpha0) + rcfPt.X * Math.Sin(m_alpha0)));
            m_Ncres = force;
            return force;
        }

        /// <summary>
        /// Concrete force for the general inclined rectangle, where the strain is zero on a line at
        /// depth X from the compressed corner. Also sets rcfPt, m_arrPressed and drcf; circular and
        /// axis-aligned sections go to the other routines.
        /// </summary>
        public double NormalForcesinConcrete(ref CALCULATION_ERRORS_ENUM nErrorCode)
        {
            double force = 0;
            // beta is the diagonal's angle, so x1 = diagonal·cos(m_alpha − beta) equals h·cosα +
            // b·sinα, the depth of the corner opposite the compressed one.
            double beta = Math.Atan(m_b / m_h);
            double x1 = Math.Sqrt(m_b * m_b + m_h * m_h) * Math.Cos(m_alpha - beta);
            // Depths of the two corners next to the compressed one; comparing X with them, and
            // with x1, selects the shape of the compressed region.
            double hstrich = m_h * Math.Cos(m_alpha);
            double bstrich = m_b * Math.Sin(m_alpha);
            // Signs that point from the compressed corner into the plate: case 0 starts at
            // top-left and moves +x and +y, case 2 starts at bottom-right and moves −x and −y.
            int directionX = 1;
            int directionY = 1;
            if (caseNr == 1)
            {
                directionX = -1;
            }
            else if (caseNr == 2)
            {
                directionX = -1;
                directionY = -1;
            }
            else if (caseNr == 3)
            {
                directionY = -1;
            }
            else if (caseNr == 5)
            {
                directionX = -1;
            }
            else if (caseNr == 6)
            {
                directionY = -1;
            }
            // Dispatch happens before any division by sin or cos of m_alpha, which is near zero
            // for cases 4 to 7.
            if (isCircular == true) return NormalForcesinConcreteCircular();
            else if (caseNr > 3) return NormalForcesinConcrete1();

            m_arrPressed.Clear();
            // Example thresholds for h = 300, b = 200 and m_alpha = π/4: bstrich = 141.4, hstrich
            // = 212.1 and x1 = 353.6, so X = 100, 180, 250 and 400 each land in a different branch
            // below.
            if ((m_epsC >= 0) || (m_X <= 0) || (m_Ec == 0))
            {
                m_Ncres = 0;
                rcfPt.X = 0;
                rcfPt.Y = 0;
                force = 0;
            }
            else if (m_X > x1)
            {
                // Whole plate compressed. The strain field is a triangular wedge with legs x2 and
                // y2 along the two edges; the overhangs past the far edges are subtracted and
                // their shared overlap added back.
                double x2 = m_X / Math.Cos(m_alpha);
                double y2 = m_X / Math.Sin(m_alpha);
                double d3 = m_X / Math.Cos(m_alpha) - m_h;
                double d4 = m_X / Math.Sin(m_alpha) - m_b;
                double d1 = d4 / y2 * x2 - m_h;
                double d2 = d3 / x2 * y2 - m_b;
                // Each wedge's peak strain scales with its leg beyond the plate, because strain
                // falls linearly to zero at the neutral line.
                double eps2 = d3 / x2 * m_epsC;
                double eps1 = ((m_X - x1) / m_X) * m_epsC;
                double eps3 = d4 / y2 * m_epsC;

                double A = 0.5 * x2 * y2;
                double A2 = 0.5 * d3 * (m_b + d2);
                double A1 = 0.5 * d2 * d1;
                double A3 = 0.5 * d4 * (m_h + d1);

                // Each wedge's volume is peak strain times base area over three, as for a pyramid;
                // the signed sum times Ec is the force.
                force = (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1) / 3 * m_Ec;

                if (caseNr == 0)
                {
                    // Weighted mean of the wedge centroids. Each centroid lies a quarter of its
                    // legs from its apex corner, because a pyramid's centroid is the mean of its
                    // four vertices.
                    rcfPt.X = ((m_epsC * A) * (platePts[0].X + directionX * x2 / 4) - (eps2 * A2) * (platePts[1].X + directionX * d3 / 4) + (eps1 * A1) * (platePts[2].X + directionX * d1 / 4) - (eps3 * A3) * (platePts[3].X + directionX * (m_h + d1) / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[0].Y + directionY * y2 / 4) - (eps2 * A2) * (platePts[1].Y + directionY * (m_b + d2) / 4) + (eps1 * A1) * (platePts[2].Y + directionY * d2 / 4) - (eps3 * A3) * (platePts[3].Y + directionY * d4 / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                }
                else if (caseNr == 1)
                {
                    rcfPt.X = (m_epsC * A * (platePts[1].X + directionX * x2 / 4) - (eps2 * A2) * (platePts[0].X + directionX * d3 / 4) + (eps1 * A1) * (platePts[3].X + directionX * d1 / 4) - (eps3 * A3) * (platePts[2].X + directionX * (m_h + d1) / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[1].Y + directionY * y2 / 4) - (eps2 * A2) * (platePts[0].Y + directionY * (m_b + d2) / 4) + (eps1 * A1) * (platePts[3].Y + directionY * d2 / 4) - (eps3 * A3) * (platePts[2].Y + directionY * d4 / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                }
                else if (caseNr == 2)
                {
                    rcfPt.X = (m_epsC * A * (platePts[2].X + directionX * x2 / 4) - (eps2 * A2) * (platePts[3].X + directionX * d3 / 4) + (eps1 * A1) * (platePts[0].X + directionX * d1 / 4) - (eps3 * A3) * (platePts[1].X + directionX * (m_h + d1) / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[2].Y + directionY * y2 / 4) - (eps2 * A2) * (platePts[3].Y + directionY * (m_b + d2) / 4) + (eps1 * A1) * (platePts[0].Y + directionY * d2 / 4) - (eps3 * A3) * (platePts[1].Y + directionY * d4 / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                }
                else if (caseNr == 3)
                {
                    rcfPt.X = (m_epsC * A * (platePts[3].X + directionX * x2 / 4) - (eps2 * A2) * (platePts[2].X + directionX * d3 / 4) + (eps1 * A1) * (platePts[1].X + directionX * d1 / 4) - (eps3 * A3) * (platePts[0].X + directionX * (m_h + d1) / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[3].Y + directionY * y2 / 4) - (eps2 * A2) * (platePts[2].Y + directionY * (m_b + d2) / 4) + (eps1 * A1) * (platePts[1].Y + directionY * d2 / 4) - (eps3 * A3) * (platePts[0].Y + directionY * d4 / 4)) / (m_epsC * A - eps2 * A2 - eps3 * A3 + eps1 * A1);
                }
                // Every corner is compressed, so the outline is the full rectangle.
                m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
            }
            else if ((m_X <= x1) && (m_X >= hstrich) && (m_X > bstrich))
            {
                // X lies between both adjacent-corner depths and x1: the big wedge overhangs both
                // far edges, and cutX and cutY locate where the neutral line crosses the edges
                // meeting at the opposite corner.
                double b = m_X / Math.Cos(m_alpha);
                double d = m_X / Math.Sin(m_alpha);
                double d2 = b - m_h;
                double a1 = d - m_b;
                double cutX = (x1 - m_X) / Math.Cos(m_alpha);
                double cutY = (x1 - m_X) / Math.Sin(m_alpha);
                // Peak strains of the two overhanging wedges, proportional to their legs outside
                // the plate over the whole leg.
                double eps = (b - m_h) / (m_h + (b - m_h)) * m_epsC;
                double eps2 = (d - m_b) / (m_b + (d - m_b)) * m_epsC;
                double A = 0.5 * (m_h + (b - m_h)) * (m_b + (d - m_b));
                double A2 = 0.5 * (b - m_h) * (m_b - cutY);
                double A1 = 0.5 * (d - m_b) * (m_h - cutX);
                // Big wedge minus the two overhangs; they do not overlap because X is still below
                // x1.
                force = (m_epsC * A - eps * A2 - eps2 * A1) / 3 * m_Ec;

                double r = m_h + d2;
                double r2 = m_b + a1;

                if (caseNr == 0)
                {
                    rcfPt.X = ((m_epsC * A) * (platePts[0].X + directionX * r / 4) - (eps * A2) * (platePts[1].X + directionX * d2 / 4) - (eps2 * A1) * (platePts[3].X + directionX * (m_h - cutX) / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);
                    rcfPt.Y = ((m_epsC * A) * (platePts[0].Y + directionY * r2 / 4) - (eps * A2) * (platePts[1].Y + directionY * (m_b - cutY) / 4) - (eps2 * A1) * (platePts[3].Y + directionY * a1 / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);

                    // Five-point outline: the rectangle with the corner opposite the compressed
                    // one cut off by the neutral line.
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[2].Y - cutY));
                    m_arrPressed.Add(new Point(platePts[2].X - cutX, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
                else if (caseNr == 1)
                {
                    rcfPt.X = ((m_epsC * A) * (platePts[1].X + directionX * r / 4) - (eps * A2) * (platePts[0].X + directionX * d2 / 4) - (eps2 * A1) * (platePts[2].X + directionX * (m_h - cutX) / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);
                    rcfPt.Y = ((m_epsC * A) * (platePts[1].Y + directionY * r2 / 4) - (eps * A2) * (platePts[0].Y + directionY * (m_b - cutY) / 4) - (eps2 * A1) * (platePts[2].Y + directionY * a1 / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[3].X + cutX, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[3].Y - cutY));
                }
                else if (caseNr == 2)
                {
                    rcfPt.X = ((m_epsC * A) * (platePts[2].X + directionX * r / 4) - (eps * A2) * (platePts[3].X + directionX * d2 / 4) - (eps2 * A1) * (platePts[1].X + directionX * (m_h - cutX) / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);
                    rcfPt.Y = ((m_epsC * A) * (platePts[2].Y + directionY * r2 / 4) - (eps * A2) * (platePts[3].Y + directionY * (m_b - cutY) / 4) - (eps2 * A1) * (platePts[1].Y + directionY * a1 / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X + cutX, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[0].Y + cutY));
                }
                else if (caseNr == 3)
                {
                    rcfPt.X = ((m_epsC * A) * (platePts[3].X + directionX * r / 4) - (eps * A2) * (platePts[2].X + directionX * d2 / 4) - (eps2 * A1) * (platePts[0].X + directionX * (m_h - cutX) / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);
                    rcfPt.Y = ((m_epsC * A) * (platePts[3].Y + directionY * r2 / 4) - (eps * A2) * (platePts[2].Y + directionY * (m_b - cutY) / 4) - (eps2 * A1) * (platePts[0].Y + directionY * a1 / 4)) / (m_epsC * A - eps * A2 - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[1].X - cutX, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[1].Y + cutY));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
            }
            else if ((m_X > bstrich) && (m_X < hstrich))
            {
                // X is past the depth from b but short of the one from h. The wedge passes the far
                // edge across the b direction, so a single overhang with legs d2 and a1 is
                // removed.
                double b = m_X / Math.Cos(m_alpha);
                double d = m_X / Math.Sin(m_alpha);
                double d2 = b - m_b * Math.Tan(m_alpha);
                double a1 = d - m_b;
                double A = 0.5 * b * d;
                double A1 = 0.5 * d2 * a1;
                // The overhang's peak strain is m_epsC times its share of the leg d, for example
                // −0.001 when d = 400, m_b = 200 and m_epsC = −0.002.
                double eps2 = (d - m_b) / d * m_epsC;
                force = (m_epsC * A - eps2 * A1) / 3 * m_Ec;

                double r = b;
                double r2 = d;

                if (caseNr == 0)
                {
                    rcfPt.X = (m_epsC * A * (platePts[0].X + directionX * r / 4) - (eps2 * A1) * (platePts[3].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[0].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[3].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    // Four-point outline: a trapezoid cut from the compressed edge side of the
                    // plate.
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[0].X + b, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[3].X + d2, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
                else if (caseNr == 1)
                {
                    rcfPt.X = (m_epsC * A * (platePts[1].X + directionX * r / 4) - (eps2 * A1) * (platePts[2].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[1].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[2].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[1].X - b, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[2].X - d2, platePts[2].Y));
                }
                else if (caseNr == 2)
                {
                    rcfPt.X = (m_epsC * A * (platePts[2].X + directionX * r / 4) - (eps2 * A1) * (platePts[1].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[2].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[1].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[1].X - d2, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[2].X - b, platePts[2].Y));
                }
                else if (caseNr == 3)
                {
                    rcfPt.X = (m_epsC * A * (platePts[3].X + directionX * r / 4) - (eps2 * A1) * (platePts[0].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[3].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[0].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[0].X + d2, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[3].X + b, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
            }
            else if (m_X > hstrich && m_X < bstrich)
            {
                // X is past the depth from h but short of the one from b, so the wedge passes the
                // far edge across the h direction and that overhang is removed.
                double b = m_X / Math.Cos(m_alpha);
                double d = m_X / Math.Sin(m_alpha);
                double d2 = b - m_h;
                double a1 = d - m_h / Math.Tan(m_alpha);
                double A = 0.5 * b * d;
                double A1 = 0.5 * d2 * a1;
                double eps2 = (d2 / b) * m_epsC;
                force = (m_epsC * A - eps2 * A1) / 3 * m_Ec;

                double r = b;
                double r2 = d;

                if (caseNr == 0)
                {
                    rcfPt.X = (m_epsC * A * (platePts[0].X + directionX * r / 4) - (eps2 * A1) * (platePts[1].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[0].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[1].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y + a1));
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y + d));
                }
                else if (caseNr == 1)
                {
                    rcfPt.X = (m_epsC * A * (platePts[1].X + directionX * r / 4) - (eps2 * A1) * (platePts[0].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[1].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[0].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y + d));
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y + a1));
                }
                else if (caseNr == 2)
                {
                    rcfPt.X = (m_epsC * A * (platePts[2].X + directionX * r / 4) - (eps2 * A1) * (platePts[3].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[2].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[3].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y - a1));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y - d));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
                else if (caseNr == 3)
                {
                    rcfPt.X = (m_epsC * A * (platePts[3].X + directionX * r / 4) - (eps2 * A1) * (platePts[2].X + directionX * d2 / 4)) / (m_epsC * A - eps2 * A1);
                    rcfPt.Y = (m_epsC * A * (platePts[3].Y + directionY * r2 / 4) - (eps2 * A1) * (platePts[2].Y + directionY * a1 / 4)) / (m_epsC * A - eps2 * A1);

                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y - d));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y - a1));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                }
            }
            else if (m_X <= bstrich && m_X <= hstrich && m_X > 0)
            {
                // Only the corner triangle is compressed. With X = 100 and m_alpha = π/4 both legs
                // are 141.4, A = 10000, and for m_epsC = −0.002 and Ec = 30000 the force is
                // −200000.
                double A = 0.5 * m_X / Math.Cos(m_alpha) * m_X / Math.Sin(m_alpha);
                force = m_epsC * A * m_Ec / 3;

                double b1 = m_X / Math.Sin(m_alpha);
                double d1 = m_X / Math.Cos(m_alpha);

                if (caseNr == 0)
                {
                    // The resultant sits a quarter of each leg from the compressed corner, 35.4
                    // along each edge in the example above.
                    rcfPt.X = platePts[0].X + directionX * d1 / 4;
                    rcfPt.Y = platePts[0].Y + directionY * b1 / 4;

                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[0].X + d1, platePts[0].Y));
                    m_arrPressed.Add(new Point(platePts[0].X, platePts[0].Y + b1));
                }
                else if (caseNr == 1)
                {
                    rcfPt.X = platePts[1].X + directionX * d1 / 4;
                    rcfPt.Y = platePts[1].Y + directionY * b1 / 4;

                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X - d1, platePts[1].Y));
                    m_arrPressed.Add(new Point(platePts[1].X, platePts[1].Y + b1));
                }
                else if (caseNr == 2)
                {
                    rcfPt.X = platePts[2].X + directionX * d1 / 4;
                    rcfPt.Y = platePts[2].Y + directionY * b1 / 4;

                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[2].X - d1, platePts[2].Y));
                    m_arrPressed.Add(new Point(platePts[2].X, platePts[2].Y - b1));
                }
                else if (caseNr == 3)
                {
                    rcfPt.X = platePts[3].X + directionX * d1 / 4;
                    rcfPt.Y = platePts[3].Y + directionY * b1 / 4;

                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X + d1, platePts[3].Y));
                    m_arrPressed.Add(new Point(platePts[3].X, platePts[3].Y - b1));
                }


            }
            // Same lever definition as in NormalForcesinConcrete1, so MomentsByConcrete treats
            // both shapes alike.
            drcf = Math.Abs(m_dCOG - Math.Abs(rcfPt.Y * Math.Cos(m_alpha0) + rcfPt.X * Math.Sin(m_alpha0)));
            m_Ncres = force;
            return force;
        }

        /// <summary>
        /// Concrete force for a circular plate of diameter m_h. Strips of width deltaX across the
        /// circle are summed with a linear strain, then rcfPt and the arc end points of the
        /// compressed segment are derived.
        /// </summary>
        public double NormalForcesinConcreteCircular()
        {
            double force = 0;
            double a = m_alpha;
            double r = m_h / 2;
            // r·√2·cos(a − π/4) equals r·(cos a + sin a), the depth of the circle centre from the
            // bounding-square corner; minus or plus r gives the depths where the circle begins and
            // ends.
            double minX = Math.Sqrt(2 * r * r) * Math.Cos(a - (Math.PI / 4)) - r;
            double maxX = Math.Sqrt(2 * r * r) * Math.Cos(a - (Math.PI / 4)) + r;

            // Axis-aligned cases measure depth straight from an edge, so the circle spans 0 to 2r.
            if (caseNr > 3)
            {
                a = caseNr == 4 || caseNr == 6 ? Math.PI / 2 : 0;
                minX = 0;
                maxX = 2 * r;
            }

            // Strips are laid from the compressed depth, capped at the far side of the circle,
            // back toward minX; with minX = 0, X = 50 and deltaX = 5 this gives 10 strips.
            double tempX = Math.Min(minX + 2 * r, m_X);
            int p = (int)Math.Ceiling((tempX - minX) / deltaX);

            m_arrPressed.Clear();
            // A depth that does not reach the circle produces no force, and the outline stays
            // empty.
            if ((m_epsC >= 0) || (m_X <= minX) || (m_Ec == 0))
            {
                m_Ncres = 0;
                rcfPt.X = 0;
                rcfPt.Y = 0;
                return 0;
            }
            double dtemp = 0;
            force = 0;
            for (int i = 1; i <= p; i++)
            {
                // Each strip is evaluated at its midpoint; the last strip, which crosses minX, is
                // evaluated halfway between minX and its upper bound.
                double x = tempX - i * deltaX;

                if (x < minX) x = (x + deltaX + minX) / 2;
                else
                {
                    x += 0.5 * deltaX;
                }

                // Distance of the strip from the circle centre gives its chord; with r = 100 and x
                // = 47.5, centerX = 52.5 and the chord is about 170.2.
                double centerX = x > (r + minX) ? (x - r - minX) : (r + minX - x);
                double height = 2 * Math.Sqrt(r * r - centerX * centerX);
                // Strain falls linearly from m_epsC at depth 0 to zero at depth X; each strip's
                // area is deltaX times its chord.
                double eps = m_epsC * (m_X - x) / m_X;

                double A = deltaX * height;
                force += A * eps * m_Ec;
                dtemp += A * eps * m_Ec * x;
            }

            // Force-weighted mean depth of the strips, which is the resultant's depth in the same
            // coordinate as m_X.
            drcf = dtemp / force;
            // Offset of the resultant from the centre depth, split into x and y parts along the
            // strain direction a.
            double tempX1 = drcf > r + minX ? drcf - r - minX : (r + minX - drcf);
            double delX = tempX1 * Math.Cos(a);
            double delY = tempX1 * Math.Sin(a);

            double mx = minX + r;
            // Circle centre in plate coordinates, taken from the top-left corner plus r.
            double bx = platePts[0].X + r;
            double by = platePts[0].Y + r;
            // Height of the segment on the smaller side of the neutral line, from the near edge
            // when X is short of the centre and from the far edge otherwise; clamped at zero.
            double tempX2 = m_X < mx ? (m_X - minX) : (2 * r + minX - m_X);
            if (tempX2 < 0) tempX2 = 0;

            // Chord from segment height s: 2·√(s·(2r − s)). With r = 100 and s = 50 the chord is
            // 173.2 and atheta = π/3, half the angle the chord subtends at the centre.
            double chord = 2 * Math.Sqrt(tempX2 * (2 * r - tempX2));
            double atheta = Math.Asin(chord / (2 * r));
            // Angles of the two chord end points around the centre; each case mirrors them so the
            // end points follow its compressed side.
            double gamma1 = a - atheta;
            double gamma2 = Math.PI - a - atheta;
            double apx1 = 0;
            double apx2 = 0;
            double apy1 = 0;
            double apy2 = 0;
            // The resultant is placed on the compressed side of the centre when drcf is below the
            // centre depth, and on the other side otherwise.
            if (caseNr == 0)
            {
                rcfPt.X = drcf < mx ? bx - delX : bx + delX;
                rcfPt.Y = drcf < mx ? by - delY : by + delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma2), by - r * Math.Sin(gamma2)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma2), by + r * Math.Sin(gamma2)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
            }
            else if (caseNr == 1)
            {
                rcfPt.X = drcf < mx ? bx + delX : bx - delX;
                rcfPt.Y = drcf < mx ? by - delY : by + delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma2), by - r * Math.Sin(gamma2)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma2), by + r * Math.Sin(gamma2)));
                }
            }
            else if (caseNr == 2)
            {
                rcfPt.X = drcf < mx ? bx + delX : bx - delX;
                rcfPt.Y = drcf < mx ? by + delY : by - delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma2), by + r * Math.Sin(gamma2)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma2), by - r * Math.Sin(gamma2)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
            }
            else if (caseNr == 3)
            {
                rcfPt.X = drcf < mx ? bx - delX : bx + delX;
                rcfPt.Y = drcf < mx ? by + delY : by - delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma2), by + r * Math.Sin(gamma2)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma2), by - r * Math.Sin(gamma2)));
                }
            }
            else if (caseNr == 4)
            {
                rcfPt.X = bx;
                rcfPt.Y = drcf < mx ? by - delY : by + delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
            }
            else if (caseNr == 5)
            {
                rcfPt.X = drcf < mx ? bx + delX : bx - delX;
                rcfPt.Y = by;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
            }
            else if (caseNr == 6)
            {
                rcfPt.X = bx;
                rcfPt.Y = drcf < mx ? by + delY : by - delY;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                }
            }
            else if (caseNr == 7)
            {
                rcfPt.X = drcf < mx ? bx - delX : bx + delX;
                rcfPt.Y = by;
                if (m_X < mx)
                {
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx - r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
                else
                {
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by - r * Math.Sin(gamma1)));
                    m_arrPressed.Add(new Point(bx + r * Math.Cos(gamma1), by + r * Math.Sin(gamma1)));
                }
            }
            // Tells a caller drawing the arc that the compressed segment covers at least half the
            // circle.
            isLargeArcFlag = m_X < mx ? false : true;

            // A depth past the circle compresses all of it, so no arc end points are kept.
            if (m_X > maxX) m_arrPressed.Clear();
            m_Ncres = force;
            return force;
        }
    }
}
