/*
 * Computes the bolt forces and the concrete compression zone under a base plate loaded by a normal
 * force and two bending moments. Initialize stores the plate and anchor geometry, moves the loads
 * to the plate centre, picks a bending mode in nBiegemoment and a start angle for the neutral
 * axis, and builds the section in the shared CCrossSectionCalc2 instance m_pCS. MainCalculation
 * then sends the case to a centric compression shortcut, a centric tension shortcut or the moment
 * equilibrium search. CalculateEquilibriumM nests a bisection over the concrete edge strain around
 * the depth bisection in CalculateEquilibriumN, and turns the neutral axis angle until the
 * computed moments match the loads. Every step writes strains, depths and forces into m_pCS and
 * reads them back, so Initialize has to run before MainCalculation, and
 * GetResultsOfAnchorReactions reports whatever state the last evaluation left there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace SellaVia.BiaxialBending
{
    /// <summary>
    /// Keeps the plate and anchor geometry plus the last reported results between calls, while all
    /// intermediate solver state lives in the single m_pCS that every method below writes into.
    /// </summary>
    internal class CIterationCalc
    {
        /// <summary>
        /// Set to E_NO_ERROR by ClearResults and to E_NO_EXTERN_FORCES when there is neither moment
        /// nor normal force; in between it is passed by ref into each concrete force and moment
        /// call of m_pCS.
        /// </summary>
        private CALCULATION_ERRORS_ENUM m_nErrorCode;
        /// <summary>
        /// Created once in the constructor and reused for every calculation; Initialize fills it
        /// with plate vertices, bolts and loads, and the solver methods read and overwrite its
        /// strain, depth, force and moment fields.
        /// </summary>
        private CCrossSectionCalc2 m_pCS;

        // Geometry set by Initialize:
        private Rect anchorRC;
        /// <summary>
        /// Bounding rectangle of all plate points, passed to AddVertex every time the neutral axis
        /// angle changes so the section is rebuilt for the new angle.
        /// </summary>
        private Rect PlateRC;
        /// <summary>
        /// Copy of the anchor points given to Initialize, used to add every bolt again after each
        /// change of m_alpha0.
        /// </summary>
        private List<Point> AnchorPts;

        public CIterationCalc()
        {
            m_pCS = new CCrossSectionCalc2();
        }

        /// <summary>
        /// Bolt forces in kN, cleared and refilled by GetResultsOfAnchorReactions in the order of
        /// m_arrBolts; the setter replaces the backing list that later calls clear and refill.
        /// </summary>
        public List<double> RSNedList
        {
            get { return NedList; }
            set { NedList = value; }
        }

        /// <summary>
        /// Distance in x from the plain mean position of the bolts in tension to the resultant
        /// tension point, set by GetResultsOfAnchorReactions.
        /// </summary>
        public double RSeNx
        {
            get { return eNx; }
            set { eNx = value; }
        }

        /// <summary>
        /// Distance in y from the plain mean position of the bolts in tension to the resultant
        /// tension point.
        /// </summary>
        public double RSeNy
        {
            get { return eNy; }
            set { eNy = value; }
        }

        /// <summary>
        /// Sum of all bolt forces in kN, compressive (negative) bolt forces included.
        /// </summary>
        public double RSNedGroup
        {
            get { return NedGroup; }
            set { NedGroup = value; }
        }

        /// <summary>
        /// Largest bolt force in kN; it starts at zero, so it is zero when no bolt is in tension.
        /// </summary>
        public double RSNedBoltMax
        {
            get { return NedBoltMax; }
            set { NedBoltMax = value; }
        }

        /// <summary>
        /// Concrete edge strain as a positive value in permille; zero when m_epsC is not negative.
        /// </summary>
        public double RSEpsilonB
        {
            get { return EpsilonB; }
            set { EpsilonB = value; }
        }

        /// <summary>
        /// Concrete edge stress taken linearly as -m_epsC·Ec; zero when there is no compression.
        /// </summary>
        public double RSSigmaB
        {
            get { return SigmaB; }
            set { SigmaB = value; }
        }

        /// <summary>
        /// Compression depth m_X from the last evaluation, reported in both the compressed and the
        /// uncompressed branch.
        /// </summary>
        public double RSCompX
        {
            get { return compX; }
            set { compX = value; }
        }

        /// <summary>
        /// Concrete resultant force in kN; it is only written when m_epsC is negative and otherwise
        /// keeps its earlier value.
        /// </summary>
        public double RSNedCon
        {
            get { return NedCon; }
            set { NedCon = value; }
        }

        /// <summary>
        /// Resultant tension point, either force weighted over the bolts in tension or derived from
        /// the bolt moments.
        /// </summary>
        public Point RSRTFPt
        {
            get { return RTFPt; }
            set { RTFPt = value; }
        }

        /// <summary>
        /// Resultant concrete force point relative to the plate centre, or the force weighted point
        /// of the compressed bolts in the mounting stage.
        /// </summary>
        public Point RSRCFPt
        {
            get { return RCFPt; }
            set { RCFPt = value; }
        }

        /// <summary>
        /// Pressed-area outline held by m_pCS; CalculateCompressionForceOnly appends the four plate
        /// points to it.
        /// </summary>
        public List<Point> RSRCFPts
        {
            get { return m_pCS.m_arrPressed; }
        }

        /// <summary>
        /// Passes the arc flag of m_pCS through for callers that draw the pressed zone.
        /// </summary>
        public bool IsLargeArcFlag
        {
            get { return m_pCS.isLargeArcFlag; }
        }

        /// <summary>
        /// Centric compression without moment: the whole plate counts as pressed with one uniform
        /// strain epsC = Nd/(b·h·Ec), and the bolts carry nothing. Example: Nd = -300000, b = 300,
        /// h = 400, Ec = 30000 gives epsC = -300000/3.6e9 ≈ -8.3e-5. The concrete resultant equals
        /// Nd. It reads platePts[0] to platePts[3], so the plate needs at least four points.
        /// </summary>
        private void CalculateCompressionForceOnly()
        {
            m_pCS.m_epsC = m_pCS.m_Nd / (m_pCS.m_b * m_pCS.m_h * m_pCS.m_Ec);
            // Every bolt is set to zero strain and zero force so results from an earlier
            // calculation do not remain.
            for (int i = 0; i < m_pCS.m_arrBolts.Count; i++)
            {
                m_pCS.m_arrBolts[i].m_epsS = 0.0;
                m_pCS.m_arrBolts[i].m_Ts = 0.0;
            }
            m_pCS.m_Ncres = m_pCS.m_Nd;
            // The midpoint of the diagonal between plate points 0 and 2 is taken, which is the
            // plate centre when these two are opposite corners.
            m_pCS.rcfPt.X = (m_pCS.platePts[0].X + m_pCS.platePts[2].X) / 2.0; //resultant concrete force point
            m_pCS.rcfPt.Y = (m_pCS.platePts[0].Y + m_pCS.platePts[2].Y) / 2.0; //resultant concrete force point
            // The points are appended, not replaced, so any points already in m_arrPressed stay in
            // front of these four.
            m_pCS.m_arrPressed.Add(new Point(m_pCS.platePts[0].X, m_pCS.platePts[0].Y));
            m_pCS.m_arrPressed.Add(new Point(m_pCS.platePts[1].X, m_pCS.platePts[1].Y));
            m_pCS.m_arrPressed.Add(new Point(m_pCS.platePts[2].X, m_pCS.platePts[2].Y));
            m_pCS.m_arrPressed.Add(new Point(m_pCS.platePts[3].X, m_pCS.platePts[3].Y));

        }

        /// <summary>
        /// Searches a strain state whose internal moments balance the loads. Stage one bisects the
        /// concrete edge strain between 0 and m_epsCu, each pass testing two probe strains with
        /// their own normal-force equilibrium; for biaxial loading it also bisects the neutral axis
        /// angle m_alpha0. If that fails in biaxial mode, stage two restarts at the load direction
        /// and steps the angle with a looser tolerance. If the last probe found no normal-force
        /// equilibrium and Nd is tensile, stage three searches a positive strain range. Finally the
        /// better probe's state is restored into m_pCS, or an exception is thrown.
        /// </summary>
        private void CalculateEquilibriumM()
        {
            int i;
            double xo = 0;
            double epsCmin = 0;
            double epsCmax = 0;
            double xtempm = 0;
            double xtempp = 0;
            double mgesm = 0;
            double mgesp = 0;
            double resMm = 0;
            double resMsm = 0;
            double resMp = 0;
            double resMsp = 0;
            double epsCm = 0;
            double epsCp = 0;
            double resNp = 0;
            bool boolResult = false;
            bool boolAbsorb = false;
            bool boolNm = false;
            bool boolNp = false;

            // Local copies of the load moments; the comparisons later still use m_pCS.m_dMx and
            // m_dMy directly.
            double dMomentx = m_pCS.m_dMx;
            double dMomenty = m_pCS.m_dMy;
            var fAlphaForMy = m_pCS.m_alpha0;
            var fAlphaForMx = m_pCS.m_alpha0;
            double mxSel = 0;
            double mySel = 0;
            double mxm = 0;
            double mym = 0;
            double mxp = 0;
            double myp = 0;
            // Offsets from the anchor centroid (cgAnchorGr) to the plate centre, which Initialize
            // stores in midAnchorGr.
            double deltaFactor = m_pCS.midAnchorGr.X - m_pCS.cgAnchorGr.X;
            double deltaFactorXZ = m_pCS.midAnchorGr.Y - m_pCS.cgAnchorGr.Y;

            // Load moments carried by Nd from the plate centre to the anchor centroid: mgesX = Mx
            // - Nd·Δy, mgesY = My - Nd·Δx. Example: Mx = 5000, Nd = -100, Δy = 20 gives mgesX =
            // 5000 + 2000 = 7000. Their direction is the start angle of stages two and three.
            double mgesX = dMomentx - m_pCS.m_Nd * deltaFactorXZ;
            double mgesY = dMomenty - m_pCS.m_Nd * deltaFactor;
            double fRatio = mgesX != 0 ? Math.Abs(mgesY / mgesX) : (mgesY > 0 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0);
            double fRatioRes = fRatio;
            // Math.Atan returns a value in (-π/2, π/2); the corrections below move it into [0,
            // 2π): +π in the second and third quadrants, +2π in the fourth. Example: mgesY = 1,
            // mgesX = -1 gives -π/4 + π = 3π/4.
            var fAlphaMguess = Math.Atan(mgesY / mgesX);

            if ((mgesY > 0.0) && (mgesX < 0.0))
                fAlphaMguess += Math.PI;
            else if ((mgesY < 0.0) && (mgesX > 0.0))
                fAlphaMguess += 2.0 * Math.PI;
            else if ((mgesY < 0.0) && (mgesX < 0.0))
                fAlphaMguess += Math.PI;

            // Direction of the applied moment vector (Mx, My), the reference the angle bisection
            // compares with the direction of the computed moments. With Mx = 0 it is π/2 or 3π/2
            // by the sign of My, and with both zero it stays 3π/2. With My = 0 and Mx > 0 the
            // branch below picks 0 when mgesY > 0 and 2π otherwise.
            var fAlphaMxMy = dMomentx != 0 ? Math.Atan(dMomenty / dMomentx) : (dMomenty > 0.0 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0);

            if ((dMomenty > 0.0) && (dMomentx < 0.0))
                fAlphaMxMy += Math.PI;
            else if ((dMomenty < 0.0) && (dMomentx > 0.0))
                fAlphaMxMy += 2.0 * Math.PI;
            else if ((dMomenty <= 0.0) && (dMomentx < 0.0))
                fAlphaMxMy += Math.PI;
            else if ((dMomenty == 0.0) && (dMomentx < 0.0))
                fAlphaMxMy = Math.PI;
            else if ((dMomenty == 0.0) && (dMomentx > 0.0))
            {
                if (mgesY > 0.0)
                    fAlphaMxMy = 0.0;
                else
                    fAlphaMxMy = 2.0 * Math.PI;
            }
            else if ((dMomenty > 0.0) && (dMomentx == 0.0))
                fAlphaMxMy = Math.PI / 2.0;
            else if ((dMomenty < 0.0) && (dMomentx == 0.0))
                fAlphaMxMy = 3.0 * Math.PI / 2.0;

            double fAlphaMres = 0.0;

            // Moment tolerance: a probe counts as balanced when its residual is at most
            // dccheck·iteration/10, which is 10 while iteration is 10; each tenfold rise of
            // iteration widens the band tenfold.
            double dccheck = 10.0;
            // Strain bracket from epsCmin = 0 to epsCmax = m_epsCu; Initialize sets m_epsCu to
            // -0.1, so the "max" end is the most compressive one and all probes lie between 0 and
            // -0.1.
            epsCmax = m_pCS.m_epsCu;
            epsCmin = 0.0;
            // Bracket width below which the strain bisection stops whatever the residual is.
            xo = 1.0E-25;
            epsCm = 0.0;
            epsCp = 0.0;
            int iDirection = 1;
            // Tolerance multiplier rather than a pass counter: the retries raise it to 100, 1000
            // and 10000, while imaxit counts the passes.
            int iteration = 10;
            // Angle at entry; stage two returns to its own copy of this after each reversal of the
            // stepped search.
            double fAlphaStart = m_pCS.m_alpha0;
            m_pCS.m_bEquilibriumM = false;
            boolResult = false;
            // True until the first angle correction has set up the bounds fAlphaForMx and
            // fAlphaForMy; later corrections bisect inside those bounds.
            bool bAlpha0orAlpha0plus90 = true;
            int imaxit = 0;
            // Cap on passes between two angle changes; imaxit is reset to 0 whenever the section
            // is rebuilt, so the total pass count can be higher.
            int imaxit_Max = 10000;

            do
            {

                imaxit = imaxit + 1;
                // At the cap: if the compressive end of the bracket never moved away from m_epsCu
                // and a residual still exceeds dccheck, the concrete strain limit counts as
                // reached and an exception is thrown; otherwise the loop just ends and
                // m_bEquilibriumM decides what follows.
                if (imaxit > imaxit_Max)
                {
                    if ((Math.Abs(epsCmax - m_pCS.m_epsCu) <= xo) && ((Math.Abs(mgesm) > dccheck) || (Math.Abs(mgesp) > dccheck)))
                    {
                        m_pCS.m_bEquilibriumM = false;
                        Exception excNotEquilibrium = new Exception(
                                  string.Format(
                                      "estimated limit of concrete compression εc = {0}‰  is exceeded. Iteration stopped. No equilibrium found.",
                                      (m_pCS.m_epsCu * 1000).ToString("0.00")));
                        throw excNotEquilibrium;
                    }
                    break;
                }

                // Every probe result is reset each pass so values from the previous pass cannot
                // enter the comparison.
                xtempm = 0.0;
                xtempp = 0.0;
                boolNm = false;
                boolNp = false;
                mgesp = 0.0;
                mgesm = 0.0;
                resMsp = 0.0;
                resMsm = 0.0;
                resMp = 0.0;
                resMm = 0.0;
                mxm = 0.0;
                mym = 0.0;
                mxp = 0.0;
                myp = 0.0;

                // Probe strains: biaxial mode uses 10 % and 90 % of the bracket, the other modes 1
                // % and 99 %. Example with epsCmin = 0 and epsCmax = -0.1: biaxial probes are
                // -0.01 and -0.09, the others -0.001 and -0.099.
                if (nBiegemoment == 2)
                    epsCm = epsCmin + 0.1 * (epsCmax - epsCmin);
                else
                    epsCm = epsCmin + 0.01 * (epsCmax - epsCmin);

                // m_epsC has to be set before CalculateEquilibriumN, which then finds the depth
                // m_X balancing Nd at that strain; the moment calls afterwards work on that depth,
                // so this order must stay.
                m_pCS.m_epsC = epsCm;
                CalculateEquilibriumN(false, 0.0, 0.0);
                xtempm = m_pCS.m_X;
                boolNm = m_pCS.m_bEquilibriumN;
                double dcheckNormalforce1 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                resMm = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                resMsm = m_pCS.MomentsByBolts();
                mxm = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                mym = m_pCS.m_Msresy + m_pCS.m_Mcresy;
                // Residual as a magnitude: the length of the computed moment vector minus |Md|,
                // positive when the section gives more moment than is applied.
                mgesm = Math.Sqrt(Math.Pow(mxm, 2.0) + Math.Pow(mym, 2.0)) - Math.Abs(m_pCS.m_Md);

                // Sign factor for the single-direction residual. It starts as the sign of
                // Msres/Nsres, is forced to +1 when either resultant normal force is zero (which
                // also replaces the NaN or infinity from a zero divisor), and is then multiplied
                // by the signs of the bolt and concrete moment components. Example: Msresx = 5,
                // Nsres = 2, Mcresx = -3 gives +1, then +1, then -1.
                double fSignXm = m_pCS.m_Msresx / m_pCS.m_Nsres >= 0.0 ? 1.0 : -1.0;
                double fSignYm = m_pCS.m_Msresy / m_pCS.m_Nsres >= 0.0 ? 1.0 : -1.0;

                fSignXm = m_pCS.m_Nsres == 0.0 ? 1.0 : fSignXm;
                fSignYm = m_pCS.m_Nsres == 0.0 ? 1.0 : fSignYm;
                fSignXm = m_pCS.m_Ncres == 0.0 ? 1.0 : fSignXm;
                fSignYm = m_pCS.m_Ncres == 0.0 ? 1.0 : fSignYm;

                if (m_pCS.m_Msresx != 0.0)
                    fSignXm = fSignXm * (m_pCS.m_Msresx / Math.Abs(m_pCS.m_Msresx));
                if (m_pCS.m_Msresy != 0.0)
                    fSignYm = fSignYm * (m_pCS.m_Msresy / Math.Abs(m_pCS.m_Msresy));

                if (m_pCS.m_Mcresx != 0)
                    fSignXm = fSignXm * (m_pCS.m_Mcresx / Math.Abs(m_pCS.m_Mcresx));
                if (m_pCS.m_Mcresy != 0)
                    fSignYm = fSignYm * (m_pCS.m_Mcresy / Math.Abs(m_pCS.m_Mcresy));

                // Modes 0 and 1 replace the magnitude residual with the signed difference of one
                // component, so the bisection can tell too much moment from too little: mode 0
                // uses the x part, mode 1 the y part.
                if (nBiegemoment == 0)
                    mgesm = (-m_pCS.m_dMx + mxm) * fSignXm;
                else if (nBiegemoment == 1)
                    mgesm = (-m_pCS.m_dMy + mym) * fSignYm;

                if (nBiegemoment == 2)
                    epsCp = epsCmin + 0.9 * (epsCmax - epsCmin);
                else
                    epsCp = epsCmin + 0.99 * (epsCmax - epsCmin);

                // The second probe overwrites the m_pCS state of the first, which is why the first
                // probe's depth and flag were saved in xtempm and boolNm beforehand.
                m_pCS.m_epsC = epsCp;
                CalculateEquilibriumN(false, 0.0, 0.0);
                xtempp = m_pCS.m_X;
                boolNp = m_pCS.m_bEquilibriumN;
                double dcheckNormalforce2 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                resMp = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                resMsp = m_pCS.MomentsByBolts();
                mxp = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                myp = m_pCS.m_Msresy + m_pCS.m_Mcresy;
                mgesp = Math.Sqrt(Math.Pow(mxp, 2.0) + Math.Pow(myp, 2.0)) - Math.Abs(m_pCS.m_Md);

                // Same sign construction as for the first probe, now from the moment and force
                // fields left by the epsCp evaluation.
                double fSignXp = m_pCS.m_Msresx / m_pCS.m_Nsres >= 0.0 ? 1.0 : -1.0;
                double fSignYp = m_pCS.m_Msresy / m_pCS.m_Nsres >= 0.0 ? 1.0 : -1.0;

                fSignXp = m_pCS.m_Nsres == 0.0 ? 1.0 : fSignXp;
                fSignYp = m_pCS.m_Nsres == 0.0 ? 1.0 : fSignYp;
                fSignXp = m_pCS.m_Ncres == 0.0 ? 1.0 : fSignXp;
                fSignYp = m_pCS.m_Ncres == 0.0 ? 1.0 : fSignYp;

                if (m_pCS.m_Msresx != 0.0)
                    fSignXp = fSignXp * (m_pCS.m_Msresx / Math.Abs(m_pCS.m_Msresx));
                if (m_pCS.m_Msresy != 0.0)
                    fSignYp = fSignYp * (m_pCS.m_Msresy / Math.Abs(m_pCS.m_Msresy));
                if (m_pCS.m_Mcresx != 0)
                    fSignXp = fSignXp * (m_pCS.m_Mcresx / Math.Abs(m_pCS.m_Mcresx));
                if (m_pCS.m_Mcresy != 0)
                    fSignYp = fSignYp * (m_pCS.m_Mcresy / Math.Abs(m_pCS.m_Mcresy));

                if (nBiegemoment == 0)
                    mgesp = (-m_pCS.m_dMx + mxp) * fSignXp;
                else if (nBiegemoment == 1)
                    mgesp = (-m_pCS.m_dMy + myp) * fSignYp;

                // Accepted when either probe lies inside the tolerance band or the bracket has
                // closed; the nested checks then tell a real equilibrium from a retry, a case
                // change or an angle correction.
                if ((Math.Abs(mgesm) <= dccheck * iteration / 10.0) || (Math.Abs(mgesp) <= dccheck * iteration / 10.0) || (Math.Abs(epsCmax - epsCmin) <= xo))
                {
                    boolResult = true;
                    m_pCS.m_bEquilibriumM = true;
                    // A closed bracket with both residuals still outside the band is no
                    // equilibrium even though a normal-force equilibrium was found; boolResult
                    // stays true, so the loop ends and the later stages take over.
                    if ((Math.Abs(epsCmax - epsCmin) <= xo) && (boolNm | boolNp) && (Math.Abs(mgesm) > dccheck * iteration / 10.0) &&
                        (Math.Abs(mgesp) > dccheck * iteration / 10.0))
                    {
                        m_pCS.m_bEquilibriumM = false;
                    }
                    else
                    {
                        // The bracket still touches m_epsCu and no probe balanced: the message
                        // shows the limit in permille, so m_epsCu = -0.1 prints -100.00.
                        if ((Math.Abs(epsCmax - m_pCS.m_epsCu) <= xo) && ((Math.Abs(mgesm) > dccheck) || (Math.Abs(mgesp) > dccheck)))
                        {
                            m_pCS.m_bEquilibriumM = false;
                            Exception excNotEquilibrium = new Exception(
                                string.Format(
                                    "estimated limit of concrete compression εc = {0}‰  is exceeded. Iteration stopped. No equilibrium found.",
                                    (m_pCS.m_epsCu * 1000).ToString("0.00")));
                            throw excNotEquilibrium;
                        }

                        // The bracket has closed on zero strain and neither probe balanced Nd. In
                        // modes 0 and 1 the tolerance multiplier rises tenfold and the bracket is
                        // reset, up to iteration 10000.
                        if (Math.Abs(epsCmin) <= xo && (!boolNm) && (!boolNp))
                        {
                            boolResult = false;
                            m_pCS.m_bEquilibriumM = false;
                            if (iteration < 10000 && (nBiegemoment == 0 || nBiegemoment == 1))
                            {
                                iteration *= 10;
                                epsCmax = m_pCS.m_epsCu;
                                epsCmin = 0.0;
                                imaxit = 0;
                                boolResult = false;
                            }
                            else if (iteration >= 10000 && (nBiegemoment == 0 || nBiegemoment == 1) && (m_pCS.m_Nd < 0.0) && (!boolAbsorb))
                            {
                                iteration = 10;
                                epsCmax = m_pCS.m_epsCu;
                                epsCmin = 0.0;
                                imaxit = 0;
                                boolResult = false;
                                if (nBiegemoment == 0)
                                {
                                    m_pCS.caseNr = m_pCS.caseNr == 4 ? 6 : 4;
                                    m_pCS.m_alpha0 = m_pCS.caseNr == 4 ? Math.PI : 0.0; //also case 4 und 6 ~ m_alpha0 perpendicular to edge HB_A
                                    boolAbsorb = true;
                                }
                                else if (nBiegemoment == 1)
                                {
                                    m_pCS.caseNr = m_pCS.caseNr == 5 ? 7 : 5;
                                    m_pCS.m_alpha0 = m_pCS.caseNr == 5 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0; //also case 5 und 7 ~ m_alpha0 perpendicular to edge HB_r
                                    boolAbsorb = true;
                                }

                            }
                            else
                                break;

                        }
                        else
                        {
                            // Takes the moment components of the probe with the smaller residual;
                            // when both residuals are equal, mxSel and mySel keep their values
                            // from the previous selection.
                            if (Math.Abs(mgesm) < Math.Abs(mgesp))
                            {
                                mxSel = mxm;
                                mySel = mym;
                            }
                            else if (Math.Abs(mgesp) < Math.Abs(mgesm))
                            {
                                mxSel = mxp;
                                mySel = myp;
                            }
                            // In biaxial mode a matching magnitude is not enough: each component
                            // must also lie within dccheck·iteration of its load, otherwise the
                            // strain bracket is reset and the angle corrected.
                            if (nBiegemoment == 2 && (Math.Abs(mxSel - m_pCS.m_dMx) > dccheck * iteration ||
                                                      Math.Abs(mySel - m_pCS.m_dMy) > dccheck * iteration))
                            {
                                epsCmax = m_pCS.m_epsCu;
                                epsCmin = 0.0;
                                boolResult = false;
                                int casebefore = m_pCS.caseNr;
                                if (nBiegemoment == 1 && (Math.Abs(mxSel) > dccheck))
                                {
                                    if (mxSel > 0.0)
                                    {
                                        if (dMomenty > 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                        }
                                        else if (dMomenty < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? Math.PI : fAlphaForMy;
                                        }
                                    }
                                    else
                                    {
                                        if (dMomenty > 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? 0.0 : fAlphaForMy;
                                        }
                                        else if (dMomenty < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 2.0 * Math.PI : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                        }
                                    }
                                    m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                    m_pCS.m_bEquilibriumM = false;
                                }
                                else if (nBiegemoment == 0 && (Math.Abs(mySel) > dccheck))
                                {
                                    if (mySel < 0.0)
                                    {
                                        if (dMomentx < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI / 2.0 : fAlphaForMy;
                                        }
                                        else
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? Math.PI / 2.0 : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 0.0 : m_pCS.m_alpha0;
                                        }
                                    }
                                    else
                                    {
                                        if (dMomentx < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? 3.0 * Math.PI / 2.0 : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                        }
                                        else
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? 2.0 * Math.PI : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 3.0 * Math.PI / 2.0 : fAlphaForMy;
                                        }
                                    }
                                    m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                    m_pCS.m_bEquilibriumM = false;
                                }
                                else if (nBiegemoment == 2 && (Math.Abs(mxSel - m_pCS.m_dMx) > dccheck * iteration ||
                                                               Math.Abs(mySel - m_pCS.m_dMy) > dccheck * iteration))
                                {
                                    // Direction of the selected computed moment in [0, 2π), with
                                    // the same quadrant corrections as above; comparing it with
                                    // fAlphaMxMy tells on which side of the applied direction the
                                    // section currently lies.
                                    fAlphaMres = Math.Atan(mySel / mxSel);
                                    if (mySel > 0.0 && mxSel < 0.0)
                                        fAlphaMres += Math.PI;
                                    else if (mySel < 0.0 && mxSel > 0.0)
                                        fAlphaMres += 2.0 * Math.PI;
                                    else if (mySel < 0.0 && mxSel < 0.0)
                                        fAlphaMres += Math.PI;

                                    // The first correction builds the angle bounds from fAlphaMxMy
                                    // and the case number, fixing one bound at fAlphaMxMy; which
                                    // one depends on the side fAlphaMres lies on. Example, case 2
                                    // with fAlphaMxMy = π/4 > fAlphaMres: bounds 3π/4 and π/4, new
                                    // m_alpha0 = π/2. For a case number outside 0 to 3 the bounds
                                    // keep their earlier values.
                                    if (bAlpha0orAlpha0plus90)
                                    {
                                        //first iteration turn around if necessary

                                        if (fAlphaMxMy > fAlphaMres)
                                        {
                                            switch (m_pCS.caseNr)
                                            {
                                                case 0: // b2-Case
                                                    fAlphaForMx = 3.0 * Math.PI - fAlphaMxMy;
                                                    fAlphaForMy = fAlphaMxMy;
                                                    break;
                                                case 1: // b3-Case
                                                    fAlphaForMx = 2.0 * Math.PI - fAlphaMxMy;
                                                    fAlphaForMy = fAlphaMxMy;
                                                    break;
                                                case 2: // b4-Case
                                                    fAlphaForMx = Math.PI - fAlphaMxMy;
                                                    fAlphaForMy = fAlphaMxMy;
                                                    break;
                                                case 3: // b1-Case
                                                    fAlphaForMx = -fAlphaMxMy + 4.0 * Math.PI;
                                                    fAlphaForMy = fAlphaMxMy;
                                                    break;
                                            }
                                        }

                                        else
                                        {
                                            switch (m_pCS.caseNr)
                                            {
                                                case 0: // b2-Case
                                                    fAlphaForMy = 2.0 * Math.PI - fAlphaMxMy;
                                                    fAlphaForMx = fAlphaMxMy;
                                                    break;
                                                case 1: // b3-Case
                                                    fAlphaForMy = Math.PI - fAlphaMxMy;
                                                    fAlphaForMx = fAlphaMxMy;
                                                    break;
                                                case 2: // b4-Case
                                                    fAlphaForMy = -fAlphaMxMy;
                                                    fAlphaForMx = fAlphaMxMy;
                                                    break;
                                                case 3: // b1-Case
                                                    fAlphaForMy = 3.0 * Math.PI - fAlphaMxMy;
                                                    fAlphaForMx = fAlphaMxMy;
                                                    break;

                                            }
                                        }

                                        // Equal bounds leave nothing to bisect, so they are spread
                                        // to ±π/2 around fAlphaMxMy. Example: fAlphaMxMy = π gives
                                        // 3π/2 and π/2, the same midpoint but a usable range.
                                        if (fAlphaForMx == fAlphaForMy)
                                        {
                                            fAlphaForMx = fAlphaMxMy + Math.PI / 2.0;
                                            fAlphaForMy = fAlphaMxMy - Math.PI / 2.0;
                                        }

                                        m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                        bAlpha0orAlpha0plus90 = false;
                                    }
                                    else
                                    {
                                        // Later corrections halve the range: the bound on the side
                                        // shown by comparing fAlphaMxMy with fAlphaMres is
                                        // replaced by the current m_alpha0, with separate handling
                                        // when the midpoint is 2π or m_alpha0 is 0.
                                        if (fAlphaMxMy > fAlphaMres)
                                        {
                                            if ((fAlphaForMx + fAlphaForMy) / 2.0 == 2.0 * Math.PI)
                                            {
                                                fAlphaForMx = 2.0 * Math.PI;
                                            }
                                            else if (m_pCS.m_alpha0 == 0.0)
                                            {
                                                if (fAlphaMxMy > 0.0 && fAlphaMres < Math.PI)
                                                    fAlphaForMy = 0.0;
                                                else
                                                    fAlphaForMx = 0.0;
                                            }
                                            else
                                            {
                                                if (fAlphaMxMy == 2.0 * Math.PI && fAlphaMres > 0.0 && fAlphaMres < Math.PI)
                                                    fAlphaForMx = m_pCS.m_alpha0;
                                                else
                                                    fAlphaForMy = m_pCS.m_alpha0;
                                            }
                                        }
                                        else
                                        {
                                            if ((fAlphaForMx + fAlphaForMy) / 2.0 == 2.0 * Math.PI)
                                            {
                                                fAlphaForMy = 2.0 * Math.PI;
                                            }
                                            else if (m_pCS.m_alpha0 == 0.0)
                                            {
                                                if (fAlphaMxMy > 0.0 && fAlphaMres < Math.PI)
                                                    fAlphaForMx = 0.0;
                                                else
                                                    fAlphaForMy = 0.0;
                                            }
                                            else
                                            {
                                                // A bound above 2π is wrapped back by 2π before the
                                                // comparison below.
                                                if (fAlphaForMy > 2.0 * Math.PI)
                                                    fAlphaForMy = fAlphaForMy - 2.0 * Math.PI;
                                                if (fAlphaMxMy == 0 && fAlphaMres > Math.PI && fAlphaMres < 2.0 * Math.PI)
                                                    fAlphaForMy = m_pCS.m_alpha0;
                                                else
                                                    fAlphaForMx = m_pCS.m_alpha0;
                                            }
                                        }
                                        // The next angle is the midpoint of the updated bounds.
                                        m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                    }
                                    m_pCS.m_bEquilibriumM = false;

                                }

                                if (!m_pCS.m_bEquilibriumM)
                                {
                                    // Bounds within 1e-14 of each other would leave the angle
                                    // unchanged, so the loop ends here with boolResult false and
                                    // m_bEquilibriumM false.
                                    if (Math.Abs(fAlphaForMx - fAlphaForMy) <= 1.0E-14)
                                        break; // here we get an infinite while-loop: no result possible
                                    // Rebuild the section for the new angle: clear the stored
                                    // polygon and anchor points, add the plate vertices for
                                    // m_alpha0 and add each bolt again; imaxit restarts so each
                                    // angle gets a full pass budget.
                                    m_pCS.m_arrPPoints.Clear();
                                    m_pCS.anchorPts.Clear();
                                    m_pCS.AddVertex(PlateRC, m_pCS.m_alpha0);
                                    m_pCS.ClearBolts();

                                    for (int j = 0; j < AnchorPts.Count; j++)
                                    {
                                        m_pCS.AddBolt(mDAbs, AnchorPts[j], m_pCS.m_alpha0);
                                    }
                                    m_pCS.m_bEquilibriumM = false;
                                    imaxit = 0;
                                }
                            }
                            else
                                m_pCS.m_bEquilibriumM = true;

                        }
                    }
                }
                else if (mgesm > dccheck && mgesp > dccheck)
                {
                    // Both residuals above +dccheck: the compressive end moves to epsCp, so in the
                    // example above the bracket becomes 0 to -0.09.
                    boolResult = false;
                    epsCmax = epsCp;
                }
                else if (mgesm > dccheck && mgesp < -dccheck)
                {
                    // Residuals of opposite sign with the first positive: the sign change lies
                    // between the probes, so cutting the zero end at epsCm keeps it inside the
                    // bracket.
                    boolResult = false;
                    epsCmin = epsCm;
                }
                else if (mgesm < -dccheck && mgesp < -dccheck)
                {
                    // Both residuals below -dccheck: the zero end moves to epsCm.
                    boolResult = false;
                    epsCmin = epsCm;
                }
                else if (mgesm < -dccheck && mgesp > dccheck)
                {
                    // Opposite signs with the first negative: the compressive end moves to epsCp,
                    // which again keeps the sign change between the new ends.
                    boolResult = false;
                    epsCmax = epsCp;
                }
            } while (!boolResult);

            // Stage two, biaxial only, after stage one found no moment equilibrium: the angle
            // restarts at the direction of the transferred moment (mgesX, mgesY), snapped to an
            // axis when one component is below 1e-6, and is then stepped instead of bisected.
            if (!m_pCS.m_bEquilibriumM && nBiegemoment == 2)
            {
                double alpha0new = 0.0;
                double dcheckzero = 0.000001;
                if (Math.Abs(mgesX) < dcheckzero && Math.Abs(mgesY) > dcheckzero)
                    alpha0new = mgesY > 0.0 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0;
                else if (Math.Abs(mgesX) > dcheckzero && Math.Abs(mgesY) < dcheckzero)
                    alpha0new = mgesX > 0.0 ? 0.0 : Math.PI;
                else
                {
                    alpha0new = Math.Atan(mgesY / mgesX);
                    if ((mgesY > 0) && (mgesX < 0))
                        alpha0new += Math.PI;
                    else if ((mgesY < 0) && (mgesX > 0))
                        alpha0new += 2.0 * Math.PI;
                    else if ((mgesY < 0) && (mgesX < 0))
                        alpha0new += Math.PI;
                }

                // Rebuild the section for the new start angle before any probe is evaluated.
                m_pCS.m_arrPPoints.Clear();
                m_pCS.anchorPts.Clear();
                m_pCS.AddVertex(PlateRC, alpha0new);
                m_pCS.ClearBolts();
                bool bFlagxp0pver, bFlagxp0mver;
                for (int j = 0; j < AnchorPts.Count; j++)
                {
                    m_pCS.AddBolt(mDAbs, AnchorPts[j], alpha0new);
                }

                // Looser moment tolerance of 1000 (times iteration/10) for this stage.
                dccheck = 1000.0;
                iDirection = 1;
                iteration = 10;
                // fAlphaStart is read after the rebuild, so it holds whatever m_alpha0 m_pCS has
                // at this point; the stepped search returns to it after each reversal.
                fAlphaStart = m_pCS.m_alpha0;
                bAlpha0orAlpha0plus90 = true;
                epsCmax = m_pCS.m_epsCu;
                epsCmin = 0.0;
                xo = 1.0E-25;
                epsCm = 0.0;
                epsCp = 0.0;
                boolResult = false;
                imaxit = 0;
                bFlagxp0pver = false;
                bFlagxp0mver = false;
                do
                {
                    imaxit = imaxit + 1;
                    // Unlike stage one, hitting the cap here only ends the loop, with a debug
                    // assertion and no exception.
                    if (imaxit > imaxit_Max)
                    {
                        Debug.Assert(false);
                        break;
                    }

                    xtempm = 0.0;
                    xtempp = 0.0;
                    boolNm = false;
                    boolNp = false;
                    mgesp = 0.0;
                    mgesm = 0.0;
                    resMsp = 0.0;
                    resMsm = 0.0;
                    resMp = 0.0;
                    resMm = 0.0;
                    mxm = 0.0;
                    mym = 0.0;
                    mxp = 0.0;
                    myp = 0.0;

                    // Fixed 10 % and 90 % probes, the same scheme as stage one in biaxial mode.
                    epsCm = epsCmin + 0.1 * (epsCmax - epsCmin);
                    m_pCS.m_epsC = epsCm;
                    CalculateEquilibriumN(false, 0.0, 0.0);
                    xtempm = m_pCS.m_X;
                    boolNm = m_pCS.m_bEquilibriumN;
                    double dcheckNormalforce1 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                    resMm = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                    resMsm = m_pCS.MomentsByBolts();
                    mxm = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                    mym = m_pCS.m_Msresy + m_pCS.m_Mcresy;
                    // Only the magnitude residual is used here; the single-direction sign handling
                    // of stage one is not repeated.
                    mgesm = Math.Sqrt(Math.Pow(mxm, 2.0) + Math.Pow(mym, 2.0)) - Math.Abs(m_pCS.m_Md);

                    epsCp = epsCmin + 0.9 * (epsCmax - epsCmin);

                    m_pCS.m_epsC = epsCp;
                    CalculateEquilibriumN(false, 0.0, 0.0);
                    xtempp = m_pCS.m_X;
                    boolNp = m_pCS.m_bEquilibriumN;
                    double dcheckNormalforce2 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                    resMp = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                    resMsp = m_pCS.MomentsByBolts();
                    mxp = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                    myp = m_pCS.m_Msresy + m_pCS.m_Mcresy;
                    mgesp = Math.Sqrt(Math.Pow(mxp, 2.0) + Math.Pow(myp, 2.0)) - Math.Abs(m_pCS.m_Md);
                    // Same acceptance as stage one, but a closed bracket is only rejected when
                    // both residuals exceed dccheck·iteration/1000, a tighter test than the
                    // acceptance band.
                    if ((Math.Abs(mgesm) <= dccheck * iteration / 10.0) || (Math.Abs(mgesp) <= dccheck * iteration / 10.0) || (Math.Abs(epsCmax - epsCmin) <= xo))
                    {
                        boolResult = true;
                        m_pCS.m_bEquilibriumM = true;
                        if ((Math.Abs(epsCmax - epsCmin) <= xo) && (boolNm | boolNp) && (Math.Abs(mgesm) > dccheck * iteration / 1000.0) &&
                            (Math.Abs(mgesp) > dccheck * iteration / 1000.0))
                            m_pCS.m_bEquilibriumM = false;
                        else
                        {
                            if (Math.Abs(mgesm) < Math.Abs(mgesp))
                            {
                                mxSel = mxm;
                                mySel = mym;
                            }
                            else if (Math.Abs(mgesp) < Math.Abs(mgesm))
                            {
                                mxSel = mxp;
                                mySel = myp;
                            }

                            // Component check as in stage one; on a mismatch the strain bracket is
                            // reset and the angle moves one step.
                            if (Math.Abs(mxSel - m_pCS.m_dMx) > dccheck * iteration ||
                                Math.Abs(mySel - m_pCS.m_dMy) > dccheck * iteration)
                            {
                                epsCmax = m_pCS.m_epsCu;
                                epsCmin = 0.0;
                                boolResult = false;
                                int casebefore = m_pCS.caseNr;
                                //exkurs to avoid kink and loose the bandwith again
                                if (nBiegemoment == 1 && (Math.Abs(mxSel) > dccheck))
                                {
                                    if (mxSel > 0.0)
                                    {
                                        if (dMomenty > 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                        }
                                        else if (dMomenty < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? Math.PI : fAlphaForMy;
                                        }
                                    }
                                    else
                                    {
                                        if (dMomenty > 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? 0.0 : fAlphaForMy;
                                        }
                                        else if (dMomenty < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 2.0 * Math.PI : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                        }
                                    }
                                    m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                    m_pCS.m_bEquilibriumM = false;
                                }
                                else if (nBiegemoment == 0 && (Math.Abs(mySel) > dccheck))
                                {
                                    if (mySel < 0.0)
                                    {
                                        if (dMomentx < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI / 2.0 : fAlphaForMy;
                                        }
                                        else
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? Math.PI / 2.0 : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 0.0 : m_pCS.m_alpha0;
                                        }
                                    }
                                    else
                                    {
                                        if (dMomentx < 0.0)
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? 3.0 * Math.PI / 2.0 : fAlphaForMx;
                                            fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                        }
                                        else
                                        {
                                            fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? 2.0 * Math.PI : m_pCS.m_alpha0;
                                            fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 3.0 * Math.PI / 2.0 : fAlphaForMy;
                                        }
                                    }
                                    m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                    m_pCS.m_bEquilibriumM = false;
                                }
                                else if (nBiegemoment == 2)
                                {
                                    #region Interpolation

                                    // The first step sets an angle range per case from the case's
                                    // axis angles and fAlphaStart, at least fDelta = 0.1 wide on
                                    // the shifted side; when fAlphaStart lies above the case's
                                    // switch value the search runs with iDirection = -1. Example,
                                    // case 1 with fAlphaStart = 2.0: fShift = π/2 - 2.0 ≈ -0.43,
                                    // bounds fAlphaForMy ≈ 1.14 and fAlphaForMx = π, direction +1.
                                    if (bAlpha0orAlpha0plus90)
                                    {
                                        double fDelta = 0.1;
                                        double fShift = fDelta;
                                        switch (m_pCS.caseNr)
                                        {
                                            case 0:
                                                if (fAlphaStart > 3.9269908169872414)
                                                {
                                                    fShift = Math.Abs(3.0 * Math.PI / 2.0 - fAlphaStart) > fDelta ? 3.0 * Math.PI / 2.0 - fAlphaStart : fDelta;
                                                    fAlphaForMy = Math.PI;
                                                    fAlphaForMx = fShift + 3.0 * Math.PI / 2.0;
                                                    iDirection = -1;
                                                }
                                                else
                                                {
                                                    fShift = Math.Abs(Math.PI - fAlphaStart) > fDelta ? Math.PI - fAlphaStart : -fDelta;
                                                    fAlphaForMy = fShift + Math.PI;
                                                    fAlphaForMx = 3.0 * Math.PI / 2.0;
                                                }
                                                break;
                                            case 1:
                                                if (fAlphaStart > 3.0 * Math.PI / 4.0)
                                                {
                                                    fShift = Math.Abs(Math.PI - fAlphaStart) > fDelta ? Math.PI - fAlphaStart : fDelta;
                                                    fAlphaForMy = Math.PI / 2.0;
                                                    fAlphaForMx = fShift + Math.PI;
                                                    iDirection = -1;
                                                }
                                                else
                                                {
                                                    fShift = Math.Abs(Math.PI / 2.0 - fAlphaStart) > fDelta ? Math.PI / 2.0 - fAlphaStart : -fDelta;
                                                    fAlphaForMy = fShift + Math.PI / 2.0;
                                                    fAlphaForMx = Math.PI;
                                                }
                                                break;
                                            case 2:
                                                if (fAlphaStart > Math.PI / 4.0)
                                                {
                                                    fShift = Math.Abs(Math.PI / 2.0 - fAlphaStart) > fDelta ? Math.PI / 2.0 - fAlphaStart : fDelta;
                                                    fAlphaForMy = 0.0;
                                                    fAlphaForMx = fShift + Math.PI / 2.0;
                                                    iDirection = -1;
                                                }
                                                else
                                                {
                                                    fShift = Math.Abs(fAlphaStart) > fDelta ? fAlphaStart : fDelta;
                                                    fAlphaForMy = -fShift;
                                                    fAlphaForMx = Math.PI / 2.0;
                                                }
                                                break;
                                            case 3:
                                                if (fAlphaStart > 5.497787143782138)
                                                {
                                                    fShift = Math.Abs(2.0 * Math.PI - fAlphaStart) > fDelta ? 2.0 * Math.PI - fAlphaStart : fDelta;
                                                    fAlphaForMy = 3.0 * Math.PI / 2.0;
                                                    fAlphaForMx = fShift + 2.0 * Math.PI;
                                                    iDirection = -1;
                                                }
                                                else
                                                {
                                                    fShift = Math.Abs(3.0 * Math.PI / 2.0 - fAlphaStart) > fDelta ? 3.0 * Math.PI / 2.0 - fAlphaStart : -fDelta;
                                                    fAlphaForMy = fShift + 3.0 * Math.PI / 2.0;
                                                    fAlphaForMx = 2.0 * Math.PI;
                                                }
                                                break;
                                        }
                                        bAlpha0orAlpha0plus90 = false;
                                    }
                                    // Step size 0.001 rad, or 0.0001 once iteration is 1000; with
                                    // iDirection = 1 the angle decreases.
                                    if (iteration == 1000)
                                        m_pCS.m_alpha0 -= iDirection * 0.0001;
                                    else
                                        m_pCS.m_alpha0 -= iDirection * 0.001;
                                    m_pCS.m_bEquilibriumM = false;
                                    #endregion
                                }
                                if (!m_pCS.m_bEquilibriumM)
                                {
                                    // bFlagxp0pver records that the angle came within 0.001 of the
                                    // Mx bound (also one turn of 2π away), bFlagxp0mver that it
                                    // came within 0.001 of the My bound.
                                    if (Math.Abs(fAlphaForMx - m_pCS.m_alpha0) <= 0.001 ||
                                        Math.Abs(fAlphaForMx - m_pCS.m_alpha0 - 2.0 * Math.PI) <= 0.001)
                                        bFlagxp0pver = true;
                                    if (Math.Abs(fAlphaForMy - m_pCS.m_alpha0) <= 0.001) bFlagxp0mver = true;

                                    // Reaching a bound reverses the direction and restarts from
                                    // fAlphaStart; once both bounds were reached, the tolerance
                                    // rises tenfold and the bounds are rebuilt, and at iteration
                                    // 1000 the stage ends.
                                    if ((Math.Abs(fAlphaForMy - m_pCS.m_alpha0) <= 0.001) || (Math.Abs(fAlphaForMx - m_pCS.m_alpha0) <= 0.001) || Math.Abs(fAlphaForMx - m_pCS.m_alpha0 - 2.0 * Math.PI) <= 0.001)
                                    {
                                        iDirection = iDirection * -1;
                                        if (bFlagxp0mver && bFlagxp0pver)
                                        {
                                            bFlagxp0mver = false;
                                            bFlagxp0pver = false;
                                            if (iteration == 1000)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                iteration = iteration * 10;
                                                bAlpha0orAlpha0plus90 = true;
                                                m_pCS.m_alpha0 = fAlphaStart;
                                            }
                                        }
                                        else
                                            m_pCS.m_alpha0 = fAlphaStart;
                                    }

                                    // Rebuild the section for the stepped angle and reset imaxit,
                                    // as in stage one.
                                    m_pCS.m_arrPPoints.Clear();
                                    m_pCS.anchorPts.Clear();

                                    m_pCS.AddVertex(PlateRC, m_pCS.m_alpha0);
                                    m_pCS.ClearBolts();
                                    for (int j = 0; j < AnchorPts.Count; j++)
                                    {
                                        m_pCS.AddBolt(mDAbs, AnchorPts[j], m_pCS.m_alpha0);
                                    }
                                    m_pCS.m_bEquilibriumM = false;
                                    imaxit = 0;
                                }
                            }
                            else
                                m_pCS.m_bEquilibriumM = true;
                        }
                    }
                    else if (mgesm > dccheck && mgesp > dccheck)
                    {
                        // Same strain bracket updates as in stage one.
                        boolResult = false;
                        epsCmax = epsCp;
                    }
                    else if (mgesm > dccheck && mgesp < -dccheck)
                    {
                        boolResult = false;
                        epsCmin = epsCm;
                    }
                    else if (mgesm < -dccheck && mgesp < -dccheck)
                    {
                        boolResult = false;
                        epsCmin = epsCm;
                    }
                    else if (mgesm < -dccheck && mgesp > dccheck)
                    {
                        boolResult = false;
                        epsCmax = epsCp;
                    }
                } while (!boolResult);
            }

            // Stage three when the last first probe found no normal-force equilibrium and Nd is
            // tensile: the strain bracket becomes 0 to Nd/Σ(A·Es), a positive strain. Example: two
            // bolts with A = 100 and Es = 210000 give Σ = 42,000,000, and Nd = 84000 then gives
            // epsCmin = 0.002.
            if (!boolNm && m_pCS.m_Nd > 0.0)
            {
                epsCmax = 0.0;
                double dStiffness = 0.0;
                for (i = 0; i < m_pCS.m_arrBolts.Count; i++)
                {
                    dStiffness += m_pCS.m_arrBolts[i].m_ABolt * m_pCS.m_Es;
                }
                epsCmin = m_pCS.m_Nd / dStiffness;

                // Start angle from the direction of the transferred moment, built as in stage two.
                double alpha0new = 0.0;
                double dcheckzero = 0.000001;
                if (Math.Abs(mgesX) < dcheckzero && Math.Abs(mgesY) > dcheckzero)
                    alpha0new = mgesY > 0.0 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0;
                else if (Math.Abs(mgesX) > dcheckzero && Math.Abs(mgesY) < dcheckzero)
                    alpha0new = mgesX > 0.0 ? 0.0 : Math.PI;
                else
                {
                    alpha0new = Math.Atan(mgesY / mgesX);
                    if ((mgesY > 0) && (mgesX < 0))
                        alpha0new += Math.PI;
                    else if ((mgesY < 0) && (mgesX > 0))
                        alpha0new += 2.0 * Math.PI;
                    else if ((mgesY < 0) && (mgesX < 0))
                        alpha0new += Math.PI;
                }

                m_pCS.m_arrPPoints.Clear();
                m_pCS.anchorPts.Clear();
                m_pCS.AddVertex(PlateRC, alpha0new);
                m_pCS.ClearBolts();
                double dBoltForce;
                bool bFlagxp0pver, bFlagxp0mver;
                for (int j = 0; j < AnchorPts.Count; j++)
                {
                    m_pCS.AddBolt(mDAbs, AnchorPts[j], alpha0new);
                }

                dccheck = 10.0;
                iDirection = 1;
                iteration = 10;
                fAlphaStart = m_pCS.m_alpha0;
                bAlpha0orAlpha0plus90 = true;
                // Tighter bracket width of 1e-18 and moment tolerance 10 for this stage.
                xo = 1.0E-18;
                dBoltForce = epsCmin * m_pCS.m_arrBolts[0].m_ABolt * m_pCS.m_Es;
                epsCm = 0.0;
                epsCp = 0.0;
                boolResult = false;
                imaxit = 0;
                bFlagxp0pver = false;
                bFlagxp0mver = false;
                do
                {
                    imaxit = imaxit + 1;
                    if (imaxit > 10000)
                    {
                        Debug.Assert(false);
                        break;
                    }

                    xtempm = 0.0;
                    xtempp = 0.0;
                    boolNm = false;
                    boolNp = false;
                    mgesp = 0.0;
                    mgesm = 0.0;
                    resMsp = 0.0;
                    resMsm = 0.0;
                    resMp = 0.0;
                    resMm = 0.0;

                    epsCm = epsCmin + 0.1 * (epsCmax - epsCmin);
                    m_pCS.m_epsC = epsCm;
                    CalculateEquilibriumN(false, 0.0, 0.0);
                    xtempm = m_pCS.m_X;
                    boolNm = m_pCS.m_bEquilibriumN;
                    double dcheckNormalforce1 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                    // Scalar residual for this stage: the moment values returned by the concrete
                    // and bolt calls against an external moment made of |Nd·(midD - m_dCOG)| plus
                    // Mx·cos α and My·sin α for the current angle α. Example: α = 0 keeps the full
                    // Mx and drops My.
                    double dMomentN = Math.Abs(m_pCS.m_Nd * (m_pCS.midD - m_pCS.m_dCOG));
                    double dMomentXa = dMomentx * Math.Cos(m_pCS.m_alpha0);
                    double dMomentYa = dMomenty * Math.Sin(m_pCS.m_alpha0);
                    double dMomentExt = dMomentN + dMomentXa + dMomentYa;
                    resMm = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                    resMsm = m_pCS.MomentsByBolts();
                    mgesm = resMm + resMsm - dMomentExt;
                    mxm = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                    mym = m_pCS.m_Msresy + m_pCS.m_Mcresy;

                    epsCp = epsCmin + 0.9 * (epsCmax - epsCmin);
                    m_pCS.m_epsC = epsCp;
                    CalculateEquilibriumN(false, 0.0, 0.0);
                    xtempp = m_pCS.m_X;
                    boolNp = m_pCS.m_bEquilibriumN;
                    double dcheckNormalforce2 = m_pCS.m_Ncres + m_pCS.m_Nsres - m_pCS.m_Nd;
                    resMp = m_pCS.MomentsByConcrete(ref m_nErrorCode);
                    resMsp = m_pCS.MomentsByBolts();
                    mgesp = resMp + resMsp - dMomentExt;
                    mxp = m_pCS.m_Msresx + m_pCS.m_Mcresx;
                    myp = m_pCS.m_Msresy + m_pCS.m_Mcresy;

                    // Also accepted at pass 1000 while iteration is below 1000, so the stage does
                    // not run on at the tight tolerance.
                    if ((Math.Abs(mgesm) <= dccheck * iteration / 10.0) || (Math.Abs(mgesp) <= dccheck * iteration / 10.0) || (Math.Abs(epsCmax - epsCmin) <= xo) ||
                        (imaxit == 1000 && iteration < 1000))
                    {
                        boolResult = true;
                        m_pCS.m_bEquilibriumM = true;
                        // A closed bracket with both residuals outside the band clears the
                        // equilibrium flag, but the component check below still runs.
                        if ((Math.Abs(epsCmax - epsCmin) <= xo) && (Math.Abs(mgesm) > dccheck * iteration / 10.0) && (Math.Abs(mgesp) > dccheck * iteration / 10.0))
                            m_pCS.m_bEquilibriumM = false;

                        // Takes the components of the probe with the smaller residual; equal
                        // residuals keep the earlier selection.
                        if (Math.Abs(mgesm) < Math.Abs(mgesp))
                        {
                            mxSel = mxm;
                            mySel = mym;
                        }
                        else if (Math.Abs(mgesp) < Math.Abs(mgesm))
                        {
                            mxSel = mxp;
                            mySel = myp;
                        }

                        // On a component mismatch the tensile strain bracket is restored and the
                        // angle corrected by the mode-specific rules below.
                        if (Math.Abs(mxSel - m_pCS.m_dMx) > dccheck * iteration ||
                            Math.Abs(mySel - m_pCS.m_dMy) > dccheck * iteration)
                        {
                            epsCmax = 0.0;
                            epsCmin = m_pCS.m_Nd / dStiffness;
                            boolResult = false;
                            int casebefore = m_pCS.caseNr;
                            // Mode 1 with a noticeable x part: the angle is bisected between
                            // bounds chosen by the signs of mxSel and My, and while m_alpha0 still
                            // sits exactly on the axis (π/2 or 3π/2) the bounds become that axis
                            // and its neighbour. Example: mxSel > 0, My > 0, m_alpha0 = π/2 gives
                            // bounds π and π/2 and the new angle 3π/4.
                            if (nBiegemoment == 1 && (Math.Abs(mxSel) > dccheck))
                            {
                                if (mxSel > 0.0)
                                {
                                    if (dMomenty > 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI : fAlphaForMx;
                                        fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                    }
                                    else if (dMomenty < 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                        fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? Math.PI : fAlphaForMy;
                                    }
                                }
                                else
                                {
                                    if (dMomenty > 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == Math.PI / 2.0 ? Math.PI / 2.0 : m_pCS.m_alpha0;
                                        fAlphaForMy = m_pCS.m_alpha0 == Math.PI / 2.0 ? 0.0 : fAlphaForMy;
                                    }
                                    else if (dMomenty < 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 2.0 * Math.PI : fAlphaForMx;
                                        fAlphaForMy = m_pCS.m_alpha0 == 3.0 * Math.PI / 2.0 ? 3.0 * Math.PI / 2.0 : m_pCS.m_alpha0;
                                    }
                                }
                                m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                m_pCS.m_bEquilibriumM = false;
                            }
                            else if (nBiegemoment == 0 && (Math.Abs(mySel) > dccheck))
                            {
                                if (mySel < 0.0)
                                {
                                    if (dMomentx < 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                        fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI / 2.0 : fAlphaForMy;
                                    }
                                    else
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? Math.PI / 2.0 : fAlphaForMx;
                                        fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 0.0 : m_pCS.m_alpha0;
                                    }
                                }
                                else
                                {
                                    if (dMomentx < 0.0)
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == Math.PI ? 3.0 * Math.PI / 2.0 : fAlphaForMx;
                                        fAlphaForMy = m_pCS.m_alpha0 == Math.PI ? Math.PI : m_pCS.m_alpha0;
                                    }
                                    else
                                    {
                                        fAlphaForMx = m_pCS.m_alpha0 == 0.0 ? 2.0 * Math.PI : m_pCS.m_alpha0;
                                        fAlphaForMy = m_pCS.m_alpha0 == 0.0 ? 3.0 * Math.PI / 2.0 : fAlphaForMy;
                                    }
                                }
                                m_pCS.m_alpha0 = (fAlphaForMx + fAlphaForMy) / 2.0;
                                m_pCS.m_bEquilibriumM = false;
                            }
                            else if (nBiegemoment == 2)
                            {
                                // Same per-case ranges as in stage two, except that iDirection is
                                // not turned to -1 for the upper start ranges.
                                if (bAlpha0orAlpha0plus90)
                                {
                                    double fDelta = 0.1;
                                    double fShift = fDelta;
                                    switch (m_pCS.caseNr)
                                    {
                                        case 0:
                                            if (fAlphaStart > 3.9269908169872414)
                                            {
                                                fShift = Math.Abs(3.0 * Math.PI / 2.0 - fAlphaStart) > fDelta ? 3.0 * Math.PI / 2.0 - fAlphaStart : fDelta;
                                                fAlphaForMy = Math.PI;
                                                fAlphaForMx = fShift + 3.0 * Math.PI / 2.0;
                                            }
                                            else
                                            {
                                                fShift = Math.Abs(Math.PI - fAlphaStart) > fDelta ? Math.PI - fAlphaStart : -fDelta;
                                                fAlphaForMy = fShift + Math.PI;
                                                fAlphaForMx = 3.0 * Math.PI / 2.0;
                                            }
                                            break;
                                        case 1:
                                            if (fAlphaStart > 3.0 * Math.PI / 4.0)
                                            {
                                                fShift = Math.Abs(Math.PI - fAlphaStart) > fDelta ? Math.PI - fAlphaStart : fDelta;
                                                fAlphaForMy = Math.PI / 2.0;
                                                fAlphaForMx = fShift + Math.PI;
                                            }
                                            else
                                            {
                                                fShift = Math.Abs(Math.PI / 2.0 - fAlphaStart) > fDelta ? Math.PI / 2.0 - fAlphaStart : -fDelta;
                                                fAlphaForMy = fShift + Math.PI / 2.0;
                                                fAlphaForMx = Math.PI;
                                            }
                                            break;
                                        case 2:
                                            if (fAlphaStart > Math.PI / 4.0)
                                            {
                                                fShift = Math.Abs(Math.PI / 2.0 - fAlphaStart) > fDelta ? Math.PI / 2.0 - fAlphaStart : fDelta;
                                                fAlphaForMy = 0.0;
                                                fAlphaForMx = fShift + Math.PI / 2.0;
                                            }
                                            else
                                            {
                                                fShift = Math.Abs(fAlphaStart) > fDelta ? fAlphaStart : fDelta;
                                                fAlphaForMy = -fShift;
                                                fAlphaForMx = Math.PI / 2.0;
                                            }
                                            break;
                                        case 3:
                                            if (fAlphaStart > 5.497787143782138)
                                            {
                                                fShift = Math.Abs(2.0 * Math.PI - fAlphaStart) > fDelta ? 2.0 * Math.PI - fAlphaStart : fDelta;
                                                fAlphaForMy = 3.0 * Math.PI / 2.0;
                                                fAlphaForMx = fShift + 2.0 * Math.PI;
                                            }
                                            else
                                            {
                                                fShift = Math.Abs(3.0 * Math.PI / 2.0 - fAlphaStart) > fDelta ? 3.0 * Math.PI / 2.0 - fAlphaStart : -fDelta;
                                                fAlphaForMy = fShift + 3.0 * Math.PI / 2.0;
                                                fAlphaForMx = 2.0 * Math.PI;
                                            }
                                            break;
                                    }
                                    bAlpha0orAlpha0plus90 = false;
                                }
                                // Stepped angle change of 0.001 rad, or 0.0001 at iteration 1000.
                                if (iteration == 1000)
                                    m_pCS.m_alpha0 -= iDirection * 0.0001;
                                else
                                    m_pCS.m_alpha0 -= iDirection * 0.001;
                                m_pCS.m_bEquilibriumM = false;
                            }
                            if (!m_pCS.m_bEquilibriumM)
                            {
                                // Bound flags and reversals work as in stage two; once both bounds
                                // were reached at iteration 1000, the loop ends.
                                if (Math.Abs(fAlphaForMx - m_pCS.m_alpha0) <= 0.001 ||
                                    Math.Abs(fAlphaForMx - m_pCS.m_alpha0 - 2.0 * Math.PI) <= 0.001)
                                    bFlagxp0pver = true;
                                if (Math.Abs(fAlphaForMy - m_pCS.m_alpha0) <= 0.001) bFlagxp0mver = true;

                                if ((Math.Abs(fAlphaForMy - m_pCS.m_alpha0) <= 0.001) || (Math.Abs(fAlphaForMx - m_pCS.m_alpha0) <= 0.001) || Math.Abs(fAlphaForMx - m_pCS.m_alpha0 - 2.0 * Math.PI) <= 0.001)
                                {
                                    iDirection = iDirection * -1;
                                    if (bFlagxp0mver && bFlagxp0pver)
                                    {
                                        bFlagxp0mver = false;
                                        bFlagxp0pver = false;
                                        if (iteration == 1000)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            iteration = iteration * 10;
                                            bAlpha0orAlpha0plus90 = true;
                                            m_pCS.m_alpha0 = fAlphaStart;
                                        }
                                    }
                                    else
                                        m_pCS.m_alpha0 = fAlphaStart;
                                }

                                // Rebuild the section for the new angle and restart the pass
                                // count.
                                m_pCS.m_arrPPoints.Clear();
                                m_pCS.anchorPts.Clear();

                                m_pCS.AddVertex(PlateRC, m_pCS.m_alpha0);
                                m_pCS.ClearBolts();
                                for (int j = 0; j < AnchorPts.Count; j++)
                                {
                                    m_pCS.AddBolt(mDAbs, AnchorPts[j], m_pCS.m_alpha0);
                                }
                                m_pCS.m_bEquilibriumM = false;
                                imaxit = 0;
                            }
                        }
                        else
                            m_pCS.m_bEquilibriumM = true;
                    }
                    else if (mgesm > dccheck && mgesp > dccheck)
                    {
                        // Strain updates differ from the compressive stages: both residuals above
                        // +dccheck move epsCmax to epsCm, a sign change sets the bracket to
                        // exactly [epsCm, epsCp], and both below -dccheck move epsCmin to epsCp.
                        boolResult = false;
                        epsCmax = epsCm;
                    }
                    else if (mgesm > dccheck && mgesp < -dccheck)
                    {
                        boolResult = false;
                        epsCmin = epsCm;
                        epsCmax = epsCp;
                    }
                    else if (mgesm < -dccheck && mgesp < -dccheck)
                    {
                        boolResult = false;
                        epsCmin = epsCp;
                    }
                    else if (mgesm < -dccheck && mgesp > dccheck)
                    {
                        boolResult = false;
                        epsCmin = epsCm;
                        epsCmax = epsCp;
                    }
                } while (!boolResult);
            }

            // No moment equilibrium after every stage that ran: the normal force calls run once
            // more, then strain, depth and each bolt's strain and force are zeroed before
            // throwing, so no failed probe's values remain in them.
            if (!m_pCS.m_bEquilibriumM)
            {
                resNp = m_pCS.NormalForcesinConcrete(ref m_nErrorCode);
                resNp = m_pCS.NormalForcesinBolts();
                m_pCS.m_epsC = 0.0;
                m_pCS.m_X = 0.0;
                for (i = 0; i < m_pCS.m_arrBolts.Count; i++)
                {
                    m_pCS.m_arrBolts[i].m_epsS = 0.0;
                    m_pCS.m_arrBolts[i].m_Ts = 0.0;
                }

                throw new Exception("Internal calculation error: Iteration stopped. No equilibrium found.");
            }

            // Restores the probe with the smaller residual. The last evaluation was an epsCp
            // probe, so the m branch sets epsCm and xtempm and recomputes concrete and bolt
            // forces, while the p branch sets epsCp and xtempp and recomputes bolt forces. With
            // equal residuals neither branch runs and the last probe's state stays.
            if (Math.Abs(mgesm) < Math.Abs(mgesp))
            {
                m_pCS.m_epsC = (epsCm);
                m_pCS.m_X = (xtempm);
                m_pCS.NormalForcesinConcrete(ref m_nErrorCode);
                resNp = m_pCS.NormalForcesinBolts();
            }
            else if (Math.Abs(mgesp) < Math.Abs(mgesm))
            {
                m_pCS.m_epsC = (epsCp);
                m_pCS.m_X = (xtempp);
                resNp = m_pCS.NormalForcesinBolts();
            }

        }

        /// <summary>
        /// Bisection on the compression depth m_X between 0 and 10^6·h at the edge strain already
        /// in m_epsC: each step sets m_X to the midpoint, adds concrete and bolt normal forces and
        /// subtracts Nd. Too much force raises the lower bound, too little lowers the upper one. It
        /// stops when |residual| ≤ 0.1 or m_X moves by at most 1e-10, and m_bEquilibriumN ends
        /// false when the depth test stopped it with the residual still above 0.1.
        /// </summary>
        private void CalculateEquilibriumN(bool bWithSteel, double epsS, double dBolt)
        {
            double xlast = 0.0;
            double x1 = 0.0;
            double x2 = 0.0;
            double xlast2 = 0.0;
            double Ngesx = 0.0;
            double Nerr = 0.0;
            bool bResult = false; // TRUE, wenn GG-Bedin. erfüllt

            Nerr = 0.1;
            x1 = 0.0;
            // The upper bound lies far beyond the section height. Example: h = 400 gives a first
            // trial depth of 2e8.
            x2 = 1.0E06 * m_pCS.m_h;
            xlast2 = 0.0;
            xlast = 1.0E-10;
            m_pCS.m_bEquilibriumN = false;
            int iMaxit = 0; //iter. Schritte
            int iMaxitMax = 10000;
            do
            {
                iMaxit = iMaxit + 1;
                if (iMaxit > iMaxitMax)
                {
                    Debug.Assert(false);
                    break;
                }

                Ngesx = 0.0;
                double Nst = 0.0;
                double Ns = 0.0;
                m_pCS.m_X = (x1 + x2) / 2.0;

                if (bWithSteel)
                {

                    // A trial depth beyond the bolt cuts the upper bound to dBolt and repeats the
                    // step.
                    if ((dBolt - m_pCS.m_X) < 0.0)
                    {
                        x2 = dBolt;
                        continue;
                    }

                    if (!CalcUtils.AreEqual(dBolt, m_pCS.m_X))
                    {
                        // Concrete strain from a straight strain line through the bolt: epsC =
                        // -epsS·X/(dBolt - X). Example: epsS = 0.002, X = 100, dBolt = 300 gives
                        // -0.001. A value below m_epsCu raises the lower depth bound and repeats.
                        m_pCS.m_epsC = -epsS * m_pCS.m_X / (dBolt - m_pCS.m_X);
                        if (m_pCS.m_epsC < m_pCS.m_epsCu)
                        {
                            x1 = m_pCS.m_X;
                            continue;
                        }
                    }
                    else
                    {
                        // A depth equal to dBolt sets bResult, so the loop test ends the search
                        // with m_bEquilibriumN false.
                        bResult = true;
                        m_pCS.m_bEquilibriumN = false;
                        // nicht als Fehler anzeigen, da es durchaus vorkommt, dass dies der Fall ist
                        continue;
                    }
                }

                // m_epsSt = epsC·(1 - dbt/X) for negative strain and epsC·(1 + dbt/X) for positive
                // strain; a zero epsC leaves the earlier value. Example: epsC = -0.002, dbt = 100,
                // X = 50 gives +0.002.
                if (m_pCS.m_epsC < 0.0)
                {
                    m_pCS.m_epsSt = (m_pCS.m_epsC - m_pCS.m_epsC * m_pCS.m_dbt / m_pCS.m_X);
                }
                else if (m_pCS.m_epsC > 0.0)
                {
                    m_pCS.m_epsSt = (m_pCS.m_epsC + m_pCS.m_epsC * m_pCS.m_dbt / m_pCS.m_X);
                }

                // The concrete call runs first and the bolt call second, both on the m_X and
                // strains set above.
                Nst = m_pCS.NormalForcesinConcrete(ref m_nErrorCode);
                Ns = m_pCS.NormalForcesinBolts();
                Ngesx = Nst + Ns - m_pCS.m_Nd;

                // Accepted on a small residual or on a depth that no longer moves; the nested
                // checks only separate the two cases for the flag.
                if ((Math.Abs(Ngesx) <= Nerr) || (Math.Abs(xlast2 - m_pCS.m_X) <= xlast))
                {
                    bResult = true;
                    m_pCS.m_bEquilibriumN = true;
                    if (Math.Abs(xlast2 - m_pCS.m_X) < xlast && Math.Abs(Ngesx) > Nerr)
                    {
                        m_pCS.m_bEquilibriumN = false;
                    }
                    else if (Math.Abs(xlast2 - m_pCS.m_X) < xlast && Math.Abs(Ngesx) < Nerr)
                    {
                        m_pCS.m_bEquilibriumN = true;
                    }
                }
                else if (Ngesx > Nerr && Math.Abs(xlast2 - m_pCS.m_X) > xlast)
                {
                    // Residual above +0.1: the lower depth bound moves up to m_X, and xlast2 keeps
                    // m_X for the step-size test.
                    xlast2 = m_pCS.m_X;
                    x1 = m_pCS.m_X;
                    bResult = false;
                }
                else if (Ngesx < -Nerr && Math.Abs(xlast2 - m_pCS.m_X) > xlast)
                {
                    // Residual below -0.1: the upper depth bound moves down to m_X.
                    xlast2 = m_pCS.m_X;
                    x2 = m_pCS.m_X;
                    bResult = false;
                }
            } while (!bResult);
        }

        /// <summary>
        /// Centric tension: Nd is shared equally and each bolt strain is Ts/(A·Es). Example: Nd =
        /// 80000 on four bolts with A = 84 and Es = 210000 gives Ts = 20000 and epsS ≈ 0.00113. The
        /// concrete strain is set to zero, and with no bolts the loop does nothing.
        /// </summary>
        private void CalculateTensionForceOnly()
        {
            for (int i = 0; i < m_pCS.m_arrBolts.Count; i++)
            {
                m_pCS.m_arrBolts[i].m_Ts = m_pCS.m_Nd / m_pCS.m_arrBolts.Count;
                m_pCS.m_arrBolts[i].m_epsS = m_pCS.m_arrBolts[i].m_Ts / (m_pCS.m_arrBolts[i].m_ABolt * m_pCS.m_Es);
            }
            m_pCS.m_epsC = 0.0;
        }

        private void ClearAll()
        {
            ClearResults();
            m_pCS.ClearAll();
        }

        /// <summary>
        /// Resets only the error code and the bolt values; geometry and loads from Initialize
        /// remain, so MainCalculation can run again on the same input.
        /// </summary>
        public void ClearResults()
        {
            m_nErrorCode = CALCULATION_ERRORS_ENUM.E_NO_ERROR;
            m_pCS.ClearBoltsValues();
        }


        /// <summary>
        /// Turns the solved state of m_pCS into the RS outputs: bolt forces in kN, concrete strain
        /// in permille, concrete stress, depth, concrete resultant and its point, the sum and
        /// maximum of bolt forces, and the resultant tension point with its eccentricity. It reads
        /// m_Ts, m_epsC, m_X and the moment fields as the last calculation left them, and it also
        /// writes m_Nsres and calls MomentsByBolts.
        /// </summary>
        public void GetResultsOfAnchorReactions()
        {
            int nCounterDehnung;

            int nCount = m_pCS.m_arrBolts.Count;
            RSNedList.Clear();
            for (nCounterDehnung = 0; nCounterDehnung < nCount; nCounterDehnung++)
            {
                CBoltCalc pBolt = m_pCS.m_arrBolts[nCounterDehnung];
                // Forces are in N inside m_pCS and divided by 1000 for kN; the list order matches
                // m_arrBolts and is later matched by index with anchorPts.
                RSNedList.Add(pBolt.m_Ts / 1000.0); //kN
            }
            // Concrete values are reported only for a negative (compressive) m_epsC, as a positive
            // permille: epsC = -0.0035 gives 3.5.
            if (m_pCS.m_epsC < 0.0 && m_pCS.m_epsC != 0.0)
            {
                RSEpsilonB = -m_pCS.m_epsC * 1000.0;
                RSSigmaB = -m_pCS.m_epsC * m_pCS.m_Ec;
                RSCompX = m_pCS.m_X;
                RSNedCon = m_pCS.m_Ncres / 1000.0;
                // The concrete resultant point is given relative to midAnchorGr, the plate centre
                // from Initialize, with the y difference taken the other way round.
                RSRCFPt = new Point(m_pCS.rcfPt.X - m_pCS.midAnchorGr.X, m_pCS.midAnchorGr.Y - m_pCS.rcfPt.Y);
            }
            else
            {
                RSEpsilonB = 0.0;
                RSSigmaB = 0.0;
                RSCompX = m_pCS.m_X;
                RSRCFPt = new Point(0.0, 0.0);
            }

            RSNedGroup = 0.0;
            RSNedBoltMax = 0.0;

            double nedTest = 0.0;
            double midAnchorX = 0;
            double midAnchorY = 0;
            int dcountermid = 0;

            //calculate resultant tension force and place
            for (nCounterDehnung = 0; nCounterDehnung < RSNedList.Count; nCounterDehnung++)
            {
                RSNedGroup = RSNedGroup + RSNedList[nCounterDehnung];

                nedTest = nedTest + RSNedList[nCounterDehnung];

                RSNedBoltMax = Math.Max(RSNedBoltMax, RSNedList[nCounterDehnung]);
                // Plain mean position of the bolts with positive force; each counts once whatever
                // its force.
                if (RSNedList[nCounterDehnung] > 0.0)
                {
                    midAnchorX = midAnchorX + m_pCS.anchorPts[nCounterDehnung].X;
                    midAnchorY = midAnchorY + m_pCS.anchorPts[nCounterDehnung].Y;
                    dcountermid = dcountermid + 1;
                }
            }

            // If no bolt is in tension, dcountermid is zero and both coordinates stay zero.
            if (dcountermid > 0)
            {
                midAnchorX = midAnchorX / dcountermid;
                midAnchorY = midAnchorY / dcountermid;
            }
            // The bolt sum goes back in N into m_Nsres before MomentsByBolts, whose moment fields
            // are read in the branch below.
            m_pCS.m_Nsres = RSNedGroup * 1000.0;
            m_pCS.MomentsByBolts();
            // With compressed anchors the tension and compression points are force-weighted
            // centroids of their own bolts. Example: 10 kN at x = 0 and 30 kN at x = 100 give x =
            // (0 + 3000)/40 = 75. A group whose sum is zero gets the point (0, 0).
            if (m_pCS.isAnchorCompressed)
            {
                double sumNed, sumNedCompr;
                double Y1 = 0.0;
                double X1 = 0.0;
                double Y1Compr = 0.0;
                double X1Compr = 0.0;
                sumNed = 0.0;
                sumNedCompr = 0.0;
                for (nCounterDehnung = 0; nCounterDehnung < RSNedList.Count; nCounterDehnung++)
                {
                    if (RSNedList[nCounterDehnung] > 0.0)
                    {
                        sumNed = sumNed + RSNedList[nCounterDehnung];
                        Y1 = Y1 + RSNedList[nCounterDehnung] * m_pCS.anchorPts[nCounterDehnung].Y;
                        X1 = X1 + RSNedList[nCounterDehnung] * m_pCS.anchorPts[nCounterDehnung].X;
                    }
                    else if (RSNedList[nCounterDehnung] < 0.0)
                    {
                        sumNedCompr = sumNedCompr + RSNedList[nCounterDehnung];
                        Y1Compr = Y1Compr + RSNedList[nCounterDehnung] * m_pCS.anchorPts[nCounterDehnung].Y;
                        X1Compr = X1Compr + RSNedList[nCounterDehnung] * m_pCS.anchorPts[nCounterDehnung].X;
                    }
                }

                RSRTFPt = sumNed == 0.0 ? new Point(0.0, 0.0) : new Point(X1 / sumNed, Y1 / sumNed);
                RSRCFPt = sumNedCompr == 0.0 ? new Point(0.0, 0.0) : new Point(X1Compr / sumNedCompr, Y1Compr / sumNedCompr);
                RSeNx = RSRTFPt.X - midAnchorX;
                RSeNy = RSRTFPt.Y - midAnchorY;
            }
            else
            {
                // Otherwise the tension point comes from the bolt moments: x = -Msresy/Nsres, y =
                // Msresx/Nsres. A force sum equal to zero under AreEqual gives a zero point and
                // zero eccentricities, so this division is only reached with a nonzero sum.
                if (!CalcUtils.AreEqual(nedTest, 0))
                {
                    RSRTFPt = new Point(-m_pCS.m_Msresy / m_pCS.m_Nsres, m_pCS.m_Msresx / m_pCS.m_Nsres);
                    RSeNx = RSRTFPt.X - midAnchorX;
                    RSeNy = RSRTFPt.Y - midAnchorY;
                }
                else
                {
                    RSeNx = 0.0;
                    RSeNy = 0.0;
                    RSRTFPt = new Point(0, 0);
                }
            }
        }

        /// <summary>
        /// Stores geometry and loads in m_pCS and builds the first section. anchorPts and platePts
        /// each need at least one point, since their first element seeds the bounding rectangles.
        /// Es defaults to 210000 and Ec to 30000; an Ec of 0 later selects the mounting-stage path
        /// in MainCalculation. m_epsCu is set to -0.1 here on every call.
        /// </summary>
        public void Initialize(System.Collections.Generic.List<System.Windows.Point> anchorPts,
                                System.Collections.Generic.List<System.Windows.Point> platePts, System.Windows.Point loadPt,
                                double loadN, double loadMx, double loadMy, double anchorAs, double Es = 210000.0, double Ec = 30000.0, bool isCircular = false)
        {
            try
            {
                
                Point PlateMidPt = new Point();
                Point midAnchorGr = new Point();
                double deps = 0.000001;
                int nn = anchorPts.Count;
                double dAnchorLast = 0.0;
                double dAnchorLast1 = 0.0;
                double dAnchorLast2 = 0.0;

                double dDx = 0;
                double dDy = 0;
                double dMN = 0;
                double dMX = 0;

                double dMYRes = 0;
                double dMXRes = 0;

                anchorRC = new Rect(anchorPts[0], anchorPts[0]);

                // Coordinate sums for the anchor centroid; anchorRC grows to the bounding box of
                // all anchors.
                for (int j = 0; j < anchorPts.Count; j++)
                {
                    dAnchorLast1 = dAnchorLast1 + anchorPts[j].X;
                    dAnchorLast2 = dAnchorLast2 + anchorPts[j].Y;
                    anchorRC.Union(anchorPts[j]);
                }

                PlateRC = new Rect(platePts[0], platePts[0]);
                for (int j = 0; j < platePts.Count; j++)
                {
                    PlateRC.Union(platePts[j]);
                }


                // ergibt die mitte des steifen Bereiches
                PlateMidPt.X = (PlateRC.Left + PlateRC.Right) / 2.0;
                PlateMidPt.Y = (PlateRC.Top + PlateRC.Bottom) / 2.0;
                // The anchor centroid is the plain mean, with each anchor weighted equally.
                midAnchorGr.X = dAnchorLast1 / nn;
                midAnchorGr.Y = dAnchorLast2 / nn;

                m_pCS.isCircular = isCircular;
                AnchorPts = new List<Point>();
                // A separate list, so later changes to the caller's list do not alter the bolts
                // added again during the angle search.
                AnchorPts.AddRange(anchorPts);

                
                dAnchorLast = 0.0;
                m_pCS.m_Ec = Ec;
                m_pCS.m_epsCu = -0.1;
                m_pCS.m_Es = Es;
                m_pCS.m_Nd = loadN;

                // Load moments about the plate centre: Mx - N·dy and My - N·dx, stored as m_dMx
                // and m_dMy with the magnitude m_Md. Example: N = 100, Mx = 5000, load point 20
                // above the centre in y gives 5000 - 2000 = 3000.
                dDx = (loadPt.X - PlateMidPt.X);
                dDy = (loadPt.Y - PlateMidPt.Y);
                dMN = loadMx - (loadN * dDy);
                dMX = loadMy - (loadN * dDx);

                // The same transfer about the anchor centroid decides the bending mode below.
                dDx = (loadPt.X - midAnchorGr.X);
                dDy = (loadPt.Y - midAnchorGr.Y);
                dMYRes = loadMx - (loadN * dDy);
                dMXRes = loadMy - (loadN * dDx);
                m_pCS.m_dMx = dMN;
                m_pCS.m_dMy = dMX;
                m_pCS.m_Md = Math.Sqrt(Math.Pow(dMN, 2) + Math.Pow(dMX, 2));

                
                // m_pCS.midAnchorGr receives the plate centre and cgAnchorGr the anchor centroid;
                // CalculateEquilibriumM and GetResultsOfAnchorReactions read them with that
                // meaning.
                m_pCS.midAnchorGr = PlateMidPt;
                m_pCS.cgAnchorGr = midAnchorGr;

                // Mode -1: no moment about either point, so a pure normal force.
                if (Math.Abs(dMN) < deps && Math.Abs(dMX) < deps && Math.Abs(dMYRes) < deps && Math.Abs(dMXRes) < deps)
                {
                    nBiegemoment = -1;
                    dAnchorLast = 0.0;
                }

                else if (Math.Abs(dMYRes) < deps && Math.Abs(dMXRes) > deps)
                {
                    // Mode 1: only the My-based part about the anchor centroid is nonzero, and the
                    // start angle is π/2 or 3π/2 by its sign; if plate centre and centroid differ
                    // in y, the case is switched to the biaxial mode 2.
                    nBiegemoment = 1;
                    dAnchorLast = dMXRes > 0.0 ? Math.PI / 2.0 : 3.0 * Math.PI / 2.0;
                    if (Math.Abs(PlateMidPt.Y - midAnchorGr.Y) > deps)
                    {
                        nBiegemoment = 2;
                    }
                }
                else if (Math.Abs(dMYRes) > deps && Math.Abs(dMXRes) < deps)
                {
                    // Mode 0: only the Mx-based part is nonzero, with start angle 0 or π; a plate
                    // centre off the centroid in x switches to mode 2.
                    nBiegemoment = 0;
                    dAnchorLast = dMYRes > 0.0 ? 0.0 : Math.PI;
                    if (Math.Abs(PlateMidPt.X - midAnchorGr.X) > deps)
                    {
                        nBiegemoment = 2;
                    }
                }

                else
                {
                    // Mode 2 for every other combination; the start angle is the direction of
                    // (dMYRes, dMXRes) mapped into [0, 2π) with the usual quadrant corrections.
                    nBiegemoment = 2;
                    if (Math.Abs(dMYRes) < deps && Math.Abs(dMXRes) < deps)
                        dAnchorLast = 0.0;
                    else
                        dAnchorLast = Math.Atan(dMXRes / dMYRes);
                    if ((dMXRes > 0) && (dMYRes < 0))
                        dAnchorLast = dAnchorLast + Math.PI;
                    else if ((dMXRes < 0) && (dMYRes > 0))
                        dAnchorLast = dAnchorLast + 2.0 * Math.PI;
                    else if ((dMXRes < 0) && (dMYRes < 0))
                        dAnchorLast = dAnchorLast + Math.PI;
                }

                // Build the section for the start angle: plate vertices first, then each bolt with
                // the area anchorAs.
                m_pCS.AddVertex(PlateRC, dAnchorLast);
                mDAbs = anchorAs;

                
                m_pCS.ClearBolts();
                for (int j = 0; j < anchorPts.Count; j++)
                {
                    m_pCS.AddBolt(mDAbs, anchorPts[j], dAnchorLast);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Bending mode written by Initialize: -1 for pure normal force, 0 and 1 for a moment in
        /// one direction, 2 for biaxial; it selects probe positions, residual form and angle
        /// corrections in CalculateEquilibriumM.
        /// </summary>
        private int nBiegemoment = 1;
        /// <summary>
        /// Bolt area passed to every AddBolt call; Initialize replaces it with anchorAs.
        /// </summary>
        private double mDAbs = 84.0;
        private List<double> NedList = new List<double>();
        private Point RTFPt = new Point();
        private Point RCFPt = new Point();
        private double eNx;
        private double eNy;
        private double NedGroup;
        private double NedBoltMax;
        private double EpsilonB;
        private double SigmaB;
        private double compX;
        private double NedCon;


        /// <summary>
        /// Path used when Ec is 0: marks the anchors as able to take compression and rejects
        /// moments the anchor layout cannot resist, then runs CalculateEquilibriumM. If every
        /// anchor has y = 0, a nonzero m_dMx throws; if every anchor has x = 0, a nonzero m_dMy
        /// throws.
        /// </summary>
        public void calculateAnchorForcesMountingStage()
        {
            m_pCS.isAnchorCompressed = true;
            bool bx0Geometry = false;
            bool by0Geometry = false;

            for (int i = 0; i < m_pCS.anchorPts.Count; i++)
            {
                if (m_pCS.anchorPts[i].X != 0.0)
                    by0Geometry = true;
                if (m_pCS.anchorPts[i].Y != 0.0)
                    bx0Geometry = true;
            }

            if (!bx0Geometry && (m_pCS.m_dMx != 0.0))
                throw new InvalidOperationException(
                    "this specified anchor group cannot be loaded with Mx.");

            if (!by0Geometry && (m_pCS.m_dMy != 0.0))
                throw new InvalidOperationException(
                    "this specified anchor group cannot be loaded with My.");

            CalculateEquilibriumM();
        }

        /// <summary>
        /// Entry point after Initialize: clears old results, raises m_dbt to the largest bolt m_d,
        /// then dispatches. No load at all sets E_NO_EXTERN_FORCES without throwing; a pure normal
        /// force in mode -1 takes a shortcut by the sign of Nd; any moment or a mode of 0 or more
        /// goes to the mounting-stage path when Ec is 0, otherwise to CalculateEquilibriumM.
        /// </summary>
        public void MainCalculation()
        {
            try
            {
                ClearResults();
                m_pCS.ClearBoltsValues();
                for (int i = 0; i < m_pCS.m_arrBolts.Count; i++)
                {
                    // m_dbt is only ever raised here, never lowered, so it keeps the largest m_d
                    // it has seen.
                    if (m_pCS.m_arrBolts[i].m_d > m_pCS.m_dbt)
                    {
                        m_pCS.m_dbt = m_pCS.m_arrBolts[i].m_d;
                    }
                }

                if (Math.Abs(m_pCS.m_Md) < CalcUtils.DOUBLE_ZERO &&
                         Math.Abs(m_pCS.m_Nd) < CalcUtils.DOUBLE_ZERO)
                {
                    m_pCS.ClearBoltsValues();
                    m_nErrorCode = CALCULATION_ERRORS_ENUM.E_NO_EXTERN_FORCES;
                }
                else if (Math.Abs(m_pCS.m_Md) < CalcUtils.DOUBLE_ZERO &&
                         Math.Abs(m_pCS.m_Nd) > 0.0 && nBiegemoment < 0)
                {
                    // Nd ≤ 0 (compression or zero) takes the compression shortcut, a positive Nd
                    // the tension shortcut.
                    if (m_pCS.m_Nd <= 0.0)
                        CalculateCompressionForceOnly();

                    else
                        CalculateTensionForceOnly();
                }
                else if (Math.Abs(m_pCS.m_Md) > 0.0 || nBiegemoment >= 0)
                {
                    if (m_pCS.m_Ec == 0.0)
                        calculateAnchorForcesMountingStage();
                    else
                        CalculateEquilibriumM();
                }
            }
            catch (Exception exec)
            {

                // Any exception is thrown again as a plain Exception with the same message and the
                // caught exception's InnerException.
                throw new Exception(exec.Message,exec.InnerException);

            }

        }
    }
}
