/*
 * Prints the supplementary reinforcement section of a rail's ETA-type proof onto a PageFrame: a
 * heading, a block of reinforcement data and checks, then an embedded reinforcement image. Print
 * walks a chain of type tests from the rail's proof down to the most loaded anchor's supplementary
 * reinforcement, and it prints nothing unless every link matches. The reinforcement's type then
 * selects PrintReinforcementETAD, PrintReinforcementCEN, or both if it implements both interfaces.
 * Row and page position live in the shared PageFrame, which the image placement advances by hand.
 * The formatting helpers wrap PageFrameFormatProvider markup, and compareChar chooses the relation
 * sign between two rounded values.
 */
using System.Drawing;
using System.Drawing.Imaging;

using SellaVia;
using SellaVia.Measurement;

using VALDEZO.Contracts;

using VALDEZO.Printing.Resources;
using FentaVan.Extensions;

namespace VALDEZO.Printing
{
    /// <summary>
    /// ETA Verankerungen Stirrup
    /// </summary>
    class PrintingReinforcementETA
    {
        /// <summary>
        /// Tab position where the value column starts after each label, used in the TAB markers of
        /// the data rows.
        /// </summary>
        protected const double tabEquals = 60;

        protected PageFrameFormatProvider _formatProvider;

        public PrintingReinforcementETA(PageFrame pageFrame)
        {
            PageFrame = pageFrame;

            _formatProvider = new PageFrameFormatProvider();
        }

        protected PageFrame PageFrame { get; set; }

        public void Print(Graphics g, int page, IRail rail)
        {
            // Each is pattern rejects null as well as other types, so a missing or differently
            // typed link anywhere in the chain skips the whole section.
            if(rail != null && rail.Proof is IRailProofETAD railProof && railProof.AnchorProofTotal is IAnchorProofTotalETAD anchorProofTotal && anchorProofTotal.MaxLoadedAnchor is IAnchorMaxProofsETADTotal anchorMaxProofs && anchorMaxProofs.SupplementaryReinforcement is IAnchor anchor && anchor.Proof is IAnchorProofETAD anchorProof)
            {
                PageFrame.OutTextRow(false);

                // The section starts on a new page when fewer than 16 rows remain before the page
                // end.
                if(PageFrame.RowDistanceToPageEnd() < 16)
                {
                    PageFrame.NewPage();
                }

                PageFrame.OutTextRowf(g, U(Resources.ResultResource.SupplementaryReinforcementForShearLoads));

                if(anchorProof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementETAD supplementaryReinforcementETA)
                {
                    // The supplementary reinforcement's Index is passed on and printed one-based
                    // as the decisive anchor.
                    PrintReinforcementETAD(g, anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementETAD, railProof.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement.Index);
                }

                if(anchorProof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCEN supplementaryReinforcementCEN)
                {
                    PrintReinforcementCEN(g, anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN, railProof.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement.Index);
                }

                PageFrame.OutTextRow(false);

                // The resource name is the assembly's simple name (the text before the first comma
                // of FullName) followed by ".Images.VALDEZO-Reinforcement.png". For an assembly
                // named X this gives "X.Images.VALDEZO-Reinforcement.png".
                string path = typeof(PrintingItem).Assembly.FullName.Split(',')[0].Trim() + ".Images.VALDEZO-Reinforcement.png";

                Bitmap bitmap = new Bitmap(typeof(PrintingItem).Assembly.GetManifestResourceStream(path));

                // Pixel size divided by dpi gives inches, and multiplying by 25.4 gives
                // millimetres, so page coordinates are taken as millimetres. For example, 600 px
                // at 150 dpi gives 4 in, which is 101.6 and truncates to 101.
                Rectangle rectangle = new Rectangle((int)PageFrame.ClientBound.X,
                                                    (int)PageFrame.Current.Y,
                                                    (int)(bitmap.Width / bitmap.HorizontalResolution * 25.4),
                                                    (int)(bitmap.Height / bitmap.VerticalResolution * 25.4));

                // Remaining rows times row height is the space left on the page. If that space is
                // not larger than the image, the image moves to the top of a new page. For
                // example, 10 rows × 5 = 50 ≤ 101, so a new page is started.
                if(PageFrame.RowDistanceToPageEnd() * PageFrame.HeightRow <= rectangle.Height)
                {
                    PageFrame.NewPage();

                    rectangle.Y = (int)PageFrame.Current.Y;
                }
                // The image is drawn only when its starting row lies on the page being rendered.
                // The row advance below runs on every call, so later rows land in the same place
                // whichever page is requested.
                if(page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    g.DrawImage(bitmap, rectangle, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                }

                // Rows are advanced by the truncated quotient of image height and row height, plus
                // one. For example, 101 / 5 gives 20, so 21 rows are advanced.
                PageFrame.Row += (int)(rectangle.Height / PageFrame.HeightRow) + 1;
            }
        }

        /// <summary>
        /// Writes the shear variant. It prints the spacing, the one-based decisive anchor, the
        /// stirrup count, the diameter in mm and fyk in MN/m². It then prints the resistances, the
        /// resistance check and four ratios, each compared with 1.
        /// </summary>
        private void PrintReinforcementETAD(Graphics g, ISupplementaryReinforcementETAD reinforcement, int anchorIndex)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(ResultResource.ETAReinforcement + ":"));
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumStirrupSpacing}:</TAB/{tabEquals}/>{"a = "}{reinforcement.a.ToString(Linear.mm)}");

            PageFrame.OutTextRowf(g, $"{ResultResource.DecisivedAnchor}:</TAB/{tabEquals}/>{anchorIndex + 1}");
            PageFrame.OutTextRowf(g, $"{ResultResource.NumberStirrups}:</TAB/{tabEquals}/>{"n = "}{reinforcement.neff}");
            PageFrame.OutTextRowf(g, $"{ResultResource.Diameter}:</TAB/{tabEquals}/>{"ds = "}{reinforcement.ds.ToString(Linear.mm)}");
            PageFrame.OutTextRowf(g, $"{ResultResource.YieldPoint}:</TAB/{tabEquals}/>{"fyk = "}{reinforcement.fyk.get_Value(Distributedload.MN_m2)} {Distributedload.MN_m2.Symbol}");

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, $"{V("V", "Rk,re")} = {reinforcement.VRk_re.ToString(Pointload.kN)}");
            PageFrame.OutTextRowf(g, $"{V(S("g"), "Ms,re")} = {reinforcement.GammaMs_re}");
            // The right-hand value is VRd_re times BetaV_re, printed under the max(VEd, VaEd)
            // label and compared with VRd_re. For example, VRd_re = 20 kN and BetaV_re = 0.75 give
            // 15 and the sign ">".
            PageFrame.OutTextRowf(g, $"{V("V", "Rd,re")} = {reinforcement.VRd_re.ToString(Pointload.kN)} {compareChar(reinforcement.VRd_re.get_Value(Pointload.kN), reinforcement.VRd_re.get_Value(Pointload.kN) * reinforcement.BetaV_re, 2)} {"max(" + V("V", "Ed") + "," + V("Va", "Ed") + ")"} = {(reinforcement.VRd_re.get_Value(Pointload.kN) * reinforcement.BetaV_re).ToString("#0.##")}");

            // All four ratios are shown to two decimals, and compareChar uses the same precision.
            // For example, 0.996 shows as 1.00 and gets "=".
            PageFrame.OutTextRowf(g, $"{V(S("b"), "V")} = {reinforcement.BetaV:0.00} {compareChar(reinforcement.BetaV, 1, 2)} {1:0.00}" +
                                     $";   {V(S("b"), "N") + "+" + V(S("b"), "V")} = {reinforcement.BetaN_BetaV:0.00} {compareChar(reinforcement.BetaN_BetaV, 1, 2)} {1:0.00}" +
                                     $";   {V(S("b"), "V,re")} = {reinforcement.BetaV_re:0.00} {compareChar(reinforcement.BetaV_re, 1, 2)} {1:0.00}" +
                                     $";   {V(S("b"), "N") + "+" + V(S("b"), "V,re")} = {reinforcement.BetaN_BetaV_re:0.00} {compareChar(reinforcement.BetaN_BetaV_re, 1, 2)} {1:0.00}");
        }

        /// <summary>
        /// Writes the tension variant. It prints the same data rows as ETAD, then NRd,re and NRd,a,
        /// each compared with NhEd_re. After that come BetaA and the combined BetaN+BetaA checks,
        /// and finally the edge reinforcement area in mm² without decimals.
        /// </summary>
        private void PrintReinforcementCEN(Graphics g, ISupplementaryReinforcementCEN reinforcement, int anchorIndex)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(ResultResource.CENReinforcement + ":"));

            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumStirrupSpacing}:</TAB/{tabEquals}/>{"a = "}{reinforcement.a.ToString(Linear.mm)}");

            PageFrame.OutTextRowf(g, $"{ResultResource.DecisivedAnchor}:</TAB/{tabEquals}/>{anchorIndex + 1}");
            PageFrame.OutTextRowf(g, $"{ResultResource.NumberStirrups}:</TAB/{tabEquals}/>{"n = "}{reinforcement.neff}");
            PageFrame.OutTextRowf(g, $"{ResultResource.Diameter}:</TAB/{tabEquals}/>{"ds = "}{reinforcement.ds.ToString(Linear.mm)}");
            PageFrame.OutTextRowf(g, $"{ResultResource.YieldPoint}:</TAB/{tabEquals}/>{"fyk = "}{reinforcement.fyk.get_Value(Distributedload.MN_m2)} {Distributedload.MN_m2.Symbol}");

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, $"{V("N", "Rk,re")} = {reinforcement.NRk_re.ToString(Pointload.kN)}");
            PageFrame.OutTextRowf(g, $"{V(S("g"), "Ms,re")} = {reinforcement.GammaMs_re}");
            // "#0.##" drops trailing zeros, so 12.5 prints as "12.5" and 12 prints as "12".
            PageFrame.OutTextRowf(g, $"{V("N", "Rd,re")} = {reinforcement.NRd_re.get_Value(Pointload.kN).ToString("#0.##")} {Pointload.kN.Symbol} {compareChar(reinforcement.NRd_re.get_Value(Pointload.kN), reinforcement.NhEd_re.get_Value(Pointload.kN), 2)} {V("N", "Ed,re")} = {reinforcement.NhEd_re.get_Value(Pointload.kN).ToString("#0.##")} {Pointload.kN.Symbol}");
            PageFrame.OutTextRowf(g, $"{V("N", "Rd,a")} = {reinforcement.NRd_a.get_Value(Pointload.kN).ToString("#0.##")} {Pointload.kN.Symbol} {compareChar(reinforcement.NRd_a.get_Value(Pointload.kN), reinforcement.NhEd_re.get_Value(Pointload.kN), 2)} {V("N", "Ed,re")} = {reinforcement.NhEd_re.get_Value(Pointload.kN).ToString("#0.##")} {Pointload.kN.Symbol}");

            PageFrame.OutTextRowf(g, $"{V(S("b"), "a")} = {reinforcement.BetaA:0.00} {compareChar(reinforcement.BetaA, 1, 2)} {1:0.00}" +
                                     $";   {V(S("b"), "N") + "+" + V(S("b"), "a")} = {reinforcement.BetaN_BetaA:0.00} {compareChar(reinforcement.BetaN_BetaA, 1, 2)} {1:0.00}");

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, ResultResource.EdgeReinforcement);

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, $"{V("A", "s,edge")} = {reinforcement.As_edge.get_Value(Surface.mm2):0} {Surface.mm2.Symbol}");
        }

        #region " formatting "

        protected string B(string value)
        {
            return _formatProvider.Bold(value);
        }

        /// <summary>
        /// Underline
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string U(string value)
        {
            return _formatProvider.Underline(value);
        }

        protected string F(double value, string format)
        {
            return string.Format(format, value);
        }

        /// <summary>
        /// Italic 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string I(string value)
        {
            return _formatProvider.Italic(value);
        }

        /// <summary>
        /// Down
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string D(string value)
        {
            return _formatProvider.Down(value);
        }

        /// <summary>
        /// Top
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string T(string value)
        {
            return _formatProvider.Top(value);
        }

        /// <summary>
        /// TAB[d]
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        protected string T(double tab)
        {
            return _formatProvider.Tab(tab);
        }

        /// <summary>
        /// TAB[d]
        /// </summary>
        /// <param name="value"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        protected string T(string value, double tab)
        {
            return _formatProvider.Tab(value, tab);
        }

        /// <summary>
        /// Symbol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string S(string value)
        {
            return _formatProvider.Symbol(value);
        }

        protected string R(string value, int e)
        {
            return _formatProvider.Root(value, e);
        }

        protected string V(string n, string i)
        {
            return _formatProvider.Var(n, i);
        }

        protected string C(string v, string c)
        {
            return _formatProvider.Color(v, c);
        }

        /// <summary>
        /// Both values are rounded to the given number of digits with the default to-even midpoint
        /// rule. Only a difference beyond ±0.001 yields "&lt;" or "&gt;". With two digits, 1.004
        /// against 1 gives 1.00 and 1.00, so "="; 1.006 rounds to 1.01, a difference of 0.01, so
        /// "&gt;".
        /// </summary>
        protected string compareChar(double value1, double value2, int digits)
        {
            value1 = System.Math.Round(value1, digits);

            value2 = System.Math.Round(value2, digits);

            if(value1 - value2 < -0.001)
            {
                return "<";
            }
            else if(value1 - value2 > 0.001)
            {
                return ">";
            }

            return "=";
        }

        #endregion
    }
}
