/*
 * Builds and prints two result tables for an IRail, IBolt and bolt proof total. The first table
 * has one tension row and one shear row, each showing the check with the highest utilisation among
 * lip bending, the three anchor checks and the screw check. The second table shows the governing
 * beta N / beta V interaction. setContent, usually reached through Reset, gathers the values
 * through getTensionValues, getShearValues and getInteractionValues and turns them into string
 * cells with addRow and getCellValue, storing them in the header and row list properties. print
 * then lays those cells out on the shared PageFrame, starting a new page when a table would not
 * fit. Lengths and loads are converted with the measurement service's main units, which setContent
 * reads into fields before any cell is built, so print must follow setContent or Reset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SellaVia;
using SellaVia.Math;
using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing
{
    /// <summary>
    /// Usage order: construct with a service container and page frame, call Reset (or setContent)
    /// to fill the tables, then call print; calling print first fails because the header and row
    /// lists are still null.
    /// </summary>
    [Obsolete("Durch PrintingProofOverviewIcc ersetzt.")]
    class PrintingResultTableICC
    {
        #region Private Constantes

        /// <summary>
        /// Placeholder written into a cell for null objects and for values that are NaN in the
        /// current unit.
        /// </summary>
        private const string m_noValue = "---";

        #endregion Private Constantes

        #region Member
        /// <summary>
        /// Created in the constructor and used by the one-letter helpers below to apply bold,
        /// italic, tab, colour and similar formatting to cell text.
        /// </summary>
        protected PageFrameFormatProvider m_formatProvider;
        IMeasurementService m_measurementService;
        /// <summary>
        /// These mm and kN defaults hold only until setContent overwrites both units with the
        /// measurement service's main units. getCellValue reads these fields when each cell is
        /// built, so conversions use whichever units are current at addRow time.
        /// </summary>
        private MeasurementUnit<Linear> linearUnit = Linear.mm;
        private MeasurementUnit<Pointload> pointloadUnit = Pointload.kN;
        #endregion Member

        #region Konstructoren
        /// <summary>
        /// The container must supply an IMeasurementService; the page frame is kept and shared with
        /// print, which advances its row position.
        /// </summary>
        public PrintingResultTableICC(IApplicationService serviceContainer, PageFrame pageFrame)
        {
            m_formatProvider = new PageFrameFormatProvider();
            PageFrame = pageFrame;
            m_measurementService = serviceContainer.GetService<IMeasurementService>();            
        }
        #endregion Konstructoren

        #region Properties
        /// <summary>
        /// Each entry is one row of cells already converted to strings; table 1 has two header rows
        /// (captions, then units) and two data rows (tension, then shear).
        /// </summary>
        public IList<string[]> HeadersOfTable1
        { get; private set; }
        /// <summary>
        /// Table 2 also has two header rows and two data rows, the second data row consisting only
        /// of blank cells.
        /// </summary>
        public IList<string[]> HeadersOfTable2
        { get; private set; }

        public IList<string[]> RowsOfTable1
        { get; private set; }
        public IList<string[]> RowsOfTable2
        { get; private set; }

        /// <summary>
        /// Set by setContent to 8 and 7. addRow and print both use these counts, so every row array
        /// has exactly this many cells.
        /// </summary>
        protected int ColumnCountOfTable1
        { get; private set; }
        protected int ColumnCountOfTable2
        { get; private set; }

        protected PageFrame PageFrame
        { get; set; }

        /// <summary>
        /// Copied from the page frame only in Reset; calling setContent directly leaves it
        /// unchanged.
        /// </summary>
        public double RowHeight
        { get; private set; }        

        #endregion Properties

        #region Formatting
        /// <summary>
        /// B, U, I, D, S, R, V and C each pass their arguments straight to the matching method of
        /// m_formatProvider; F applies string.Format with value as argument 0.
        /// </summary>
        protected string B(string value)
        { return m_formatProvider.Bold(value); }
        protected string U(string value)
        { return m_formatProvider.Underline(value); }
        protected string F(double value, string format)
        { return string.Format(format, value); }
        protected string I(string value)
        { return m_formatProvider.Italic(value); }
        protected string D(string value)
        { return m_formatProvider.Down(value); }
        protected string T(string value)
        { return m_formatProvider.Top(value); }
        /// <summary>
        /// The T overloads work as follows: the string form applies Top formatting, the double form
        /// produces a tab at that position, and the two-argument form places a value at a tab
        /// position, which print uses to align columns.
        /// </summary>
        protected string T(double tab)
        { return m_formatProvider.Tab(tab); }
        protected string T(string value, double tab)
        { return m_formatProvider.Tab(value, tab); }
        protected string S(string value)
        { return m_formatProvider.Symbol(value); }
        protected string R(string value, int e)
        { return m_formatProvider.Root(value, e); }
        protected string V(string n, string i)
        { return m_formatProvider.Var( n, i); }
        protected string C(string v, string c)
        {  return m_formatProvider.Color(v, c); }

        #endregion Formatting

        /// <summary>
        /// Precondition: boltProofTotal must implement IBoltProofTotalICC. Otherwise the as-cast
        /// yields null and the screw lookups in the value-gathering methods throw a
        /// NullReferenceException.
        /// </summary>
        public void Reset(IRail rail, IBolt bolt, IBoltProofTotal boltProofTotal)
        {
            RowHeight = PageFrame.HeightRow;            

            setContent(rail, bolt, boltProofTotal as IBoltProofTotalICC);
        }
                
        /// <summary>
        /// rail.Proof must likewise be an IRailProofICC. The units are read first because every
        /// Linear or Pointload cell below is converted with them.
        /// </summary>
        public void setContent(IRail rail, IBolt bolt, IBoltProofTotalICC boltProofTotal)
        {            
            linearUnit = m_measurementService.MainLinearUnit;
            pointloadUnit = m_measurementService.MainPointloadUnit;

            int index;
            Linear xs;
            string proofDescription;
            Pointload effect, resistance;
            double utilisation;
            bool successfully;
            string result = string.Empty;

            ColumnCountOfTable1 = 8;
            HeadersOfTable1 = new List<string[]>();            
            // This first header row holds the captions; the second header row holds unit symbols
            // aligned under the same eight columns.
            addRow(HeadersOfTable1, ColumnCountOfTable1, 
                Resources.ResultResource.Load,
                string.Format("{0}/", Resources.ResultResource.Screw),
                V("xs","1"),                
                Resources.GeneralResource.Verification,
                Resources.GeneralResource.Effect,
                Resources.ResultResource.Resistance,
                Resources.GeneralResource.Utilisation,
                Resources.GeneralResource.Result);

            addRow(HeadersOfTable1, ColumnCountOfTable1,
                string.Empty,
                Resources.ResultResource.Anchor,
                linearUnit,                
                string.Empty,
                pointloadUnit,
                pointloadUnit,
                S("b"),
                string.Empty);

            // Rows are rebuilt from scratch on every call, so repeated calls replace the tables
            // rather than append to them.
            RowsOfTable1 = new List<string[]>();

            // The getter reinitialises every out value before searching, so each call starts from
            // the defaults rather than from earlier results.
            getTensionValues(rail, bolt, boltProofTotal, out index,
                out xs, out proofDescription, out effect, out resistance, out utilisation, out successfully);

            // A failing check shows notOk wrapped in red colour markup; a passing one shows plain
            // Ok.
            result = successfully ? Resources.ResultResource.Ok : C(Resources.ResultResource.notOk, "Red");

            // The index is incremented before display, so an index of 0 prints as 1. When no check
            // qualified, index stays 0 and the row shows 1 with the getter's defaults, including
            // utilisation -1 and a red notOk.
            addRow(RowsOfTable1, ColumnCountOfTable1,
                Resources.ResultResource.Tension,
                ++index,
                xs,                                
                proofDescription,
                effect,
                resistance,
                utilisation,                
                result);
            
            // The same out variables are reused; getShearValues resets all of them first, so
            // nothing from the tension row carries into the shear row.
            getShearValues(rail, bolt, boltProofTotal, out index,
                out xs, out proofDescription, out effect, out resistance, out utilisation, out successfully);

            result = successfully ? Resources.ResultResource.Ok : C(Resources.ResultResource.notOk, "Red");

            addRow(RowsOfTable1, ColumnCountOfTable1,
                Resources.ResultResource.Shear,
                ++index,
                xs,                
                proofDescription,
                effect,
                resistance,
                utilisation,                
                result);

            int interactionIndex;
            Linear interactionXs;
            double betaN, betaV;
            string interactionFormula;
            double interactionValue;
            bool interactionSuccessfully;
            string interactionResult = string.Empty;

            // Table 2 has one column fewer than table 1 because beta N, beta V and the interaction
            // value replace description, effect, resistance and utilisation.
            ColumnCountOfTable2 = 7;

            // Interaction values are gathered before the headers because the formula text returned
            // here becomes a header caption.
            getInteractionValues(rail, bolt, boltProofTotal, out interactionIndex, out interactionXs,
                out betaN, out betaV, out interactionFormula, out interactionValue, out interactionSuccessfully);

            interactionResult = interactionSuccessfully ? Resources.ResultResource.Ok : C(Resources.ResultResource.notOk, "Red");

            HeadersOfTable2 = new List<string[]>();
            // The sixth caption is the formula from getInteractionValues; when no candidate
            // qualified, that formula is empty and so is the caption.
            addRow(HeadersOfTable2, ColumnCountOfTable2,
                Resources.ResultResource.Load,
                string.Format("{0}/", Resources.ResultResource.Screw),
                V("xs", "1"),
                V(S("b"), "N"),
                V(S("b"), "V"),
                string.Format(interactionFormula),
                Resources.GeneralResource.Result);

            addRow(HeadersOfTable2, ColumnCountOfTable2,
                string.Empty,
                Resources.ResultResource.Anchor,
                linearUnit,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            RowsOfTable2 = new List<string[]>();

            // Both betas and the interaction value are doubles, so getCellValue formats them the
            // same way as the utilisation in table 1.
            addRow(RowsOfTable2, ColumnCountOfTable2,
                 Resources.ResultResource.Combined,
                 ++interactionIndex,
                 interactionXs,
                 betaN,
                 betaV,
                 interactionValue,                 
                 interactionResult);

            // A row of blank cells that print outputs as an empty line below the combined row.
            addRow(RowsOfTable2, ColumnCountOfTable2,
                "",
                string.Empty,
                string.Empty,
                string.Empty,                
                string.Empty,                
                string.Empty,
                string.Empty);
            
        }        

        /// <summary>
        /// Requires setContent or Reset to have run. Each table is kept together: if fewer rows
        /// remain than its headers plus rows plus two, a new page starts first; with two headers
        /// and two rows the threshold is six rows.
        /// </summary>
        public void print(Graphics g, int page)
        {
            // Tabelle1   

            if (PageFrame.RowDistanceToPageEnd() < HeadersOfTable1.Count + RowsOfTable1.Count + 2)            
                PageFrame.NewPage();
            
            // Verification
            PageFrame.OutTextRow(false);
            // The blank row above and this bold caption use two of the rows reserved by the page
            // check.
            PageFrame.OutTextRowf(g, B(Resources.GeneralResource.Verification));                        

            // Zeilenüberschrift            
            double columnWidth = PageFrame.ClientBound.Width / (ColumnCountOfTable1 + 1);
            // Table 1 uses width / (8 + 1) as its base column width. From column 4 on, the loop
            // widens that width by 0.3 per column and shifts each start half a column right, which
            // widens column 3. Example with a client width of 900: columns 0 to 3 start at 0, 100,
            // 200 and 300; column 4 at 100.3 × 4.5 = 451.35, column 5 at 100.6 × 5.5 = 553.3,
            // column 6 at 655.85 and column 7 at 101.2 × 7.5 = 759.
            double[] leftTab = new double[ColumnCountOfTable1];
            for (int i = 0; i < ColumnCountOfTable1; i++)
            {
                if (i >= 4)
                    columnWidth += 0.3;
                leftTab[i] = columnWidth * (i >= 4 ? i + 0.5 : i);
            }

            foreach (string[] headerValues in HeadersOfTable1)
            {
                for (int c = 0; c < ColumnCountOfTable1; c++)
                    PageFrame.OutTextRowf(g, T(headerValues[c], leftTab[c]), false);

                // Cells are written with false passed, and the row counter is advanced explicitly
                // once all columns of a row are out.
                PageFrame.Row++;
            }

            // Zeilenlinie 
            PageFrame.LineRow(g);

            // Daten            
            for (int r = 0; r < RowsOfTable1.Count; r++)
            {                
                // Data rows reuse the header tab positions, so values line up under their
                // captions.
                string[] rowValues = RowsOfTable1[r];
                for (int c = 0; c < ColumnCountOfTable1; c++)                
                    PageFrame.OutTextRowf(g, T(rowValues[c], leftTab[c]), false);
                                
                PageFrame.Row++;                
            }

            // Tabelle2
            PageFrame.OutTextRow(false);
            // The same keep-together rule applies to table 2, checked after the blank separator
            // row.
            if (PageFrame.RowDistanceToPageEnd() < HeadersOfTable2.Count + RowsOfTable2.Count + 2)            
                PageFrame.NewPage();            

            // Zeilenüberschrift            
            columnWidth = PageFrame.ClientBound.Width / ColumnCountOfTable2;

            // Table 2 uses equal columns of width / 7 with no offsets; for a width of 700, columns
            // start at 0, 100, …, 600.
            foreach (string[] headerValues in HeadersOfTable2)
            {
                for (int c = 0; c < ColumnCountOfTable2; c++)
                    PageFrame.OutTextRowf(g, T(headerValues[c], columnWidth * c), false);

                PageFrame.Row++;
            }
                        
            // Zeilenlinie
            PageFrame.LineRow(g);
            
            // Daten
            for (int r = 0; r < RowsOfTable2.Count; r++)
            {
                string[] rowValues = RowsOfTable2[r];
                for (int c = 0; c < ColumnCountOfTable2; c++)                
                    PageFrame.OutTextRowf(g, T(rowValues[c], columnWidth * c), false);                                

                PageFrame.Row++;               
            } 
        }
        
        /// <summary>
        /// Ermittelt nach dem höchsten Auslastung den xs-Wert für die Zugbeanspruchungen und die dazugehörigen Werte:
        ///     - Beschreibung
        ///     - Normalkraft N beim Bemessungslastfall
        ///     - Widerstand
        ///     - Auslastungsgrad
        ///     - Ergebnis
        /// </summary>
        private void getTensionValues(IRail rail, IBolt bolt, IBoltProofTotalICC boltProofTotal, out int index, out Linear xs, out string proofDescription,
            out Pointload effect, out Pointload resistance, out double utilisation, out bool successfully)
        {
            // These defaults are returned when no check qualifies. Utilisation starts at -1 so
            // that any candidate, even one with utilisation 0, replaces them.
            index = 0;
            xs = Linear.Create();
            proofDescription = string.Empty;
            effect = Pointload.Create();
            resistance = Pointload.Create();
            utilisation = -1;
            successfully = false;

            // Candidates are compared in a fixed order (lip bending, N_cb, N_p, N_sc, screw). Each
            // replaces the current choice only if its utilisation is strictly greater, so on a tie
            // the earlier check stays. Example: lips 0.4, N_cb 0.7, N_p 0.7 and screw 0.5 leave
            // N_cb selected.
            IRailProofICC railProofICC = rail.Proof as IRailProofICC;
            Linear diameter = bolt.Geometry.Diameter;

            // lokale Biegung
            IList<ILocalFlexureOfLipsBoltProofICC> localFlexureOfLipsBoltProofs = railProofICC.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            // The returned index selects an entry in the list fetched for the bolt diameter; a
            // negative value means no entry and skips the branch.
            int index_beta_Nsl = railProofICC.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_BoltIndex(diameter);
            if (index_beta_Nsl >= 0)
            {
                ILocalFlexureOfLipsBoltProofICC beta_Nsl = localFlexureOfLipsBoltProofs[index_beta_Nsl];
                if (beta_Nsl != null && beta_Nsl.BetaNsl > utilisation)
                {
                    index = index_beta_Nsl;
                    xs = beta_Nsl.x;
                    proofDescription = ResultResource.ChannelLipsFailureShort;
                    effect = beta_Nsl.Nua;
                    resistance = beta_Nsl.Nsl;
                    utilisation = beta_Nsl.BetaNsl;
                    successfully = ((IProof)beta_Nsl).IsSuccessful;
                }
            }

            // N_CB
            IAnchor anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.N_cb;
            // Each anchor branch takes the anchor MaxLoadedAnchor reports for that check. The
            // branch is skipped if that anchor is null, its proof is not an IAnchorProofICC, or
            // the check's proof is null.
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    ITensionAnchorProofICC n_cb = proof.MaxProofs.N_cb;
                    if (n_cb != null && n_cb.Ncb.Beta > utilisation)
                    {
                        // In the anchor branches, index is the anchor's own Index and xs its x,
                        // whereas the lip and screw branches use a list index.
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.ConcreteConeFailureShort;
                        effect = n_cb.Ncb.Nua;
                        resistance = n_cb.Ncb.Ncb;
                        utilisation = n_cb.Ncb.Beta;
                        successfully = ((IProof)n_cb.Ncb).IsSuccessful;
                    }
                }
            }

            // N_PR
            anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.N_p;
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    ITensionAnchorProofICC n_p = proof.MaxProofs.N_p;
                    if (n_p != null && n_p.Npn.Beta > utilisation)
                    {
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.PullOutFailure;
                        effect = n_p.Npn.Nua;
                        resistance = n_p.Npn.Npn;
                        utilisation = n_p.Npn.Beta;
                        successfully = ((IProof)n_p.Npn).IsSuccessful;
                    }
                }
            }

            // N_SC
            anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.N_sc;
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    ITensionAnchorProofICC n_sc = proof.MaxProofs.N_sc;
                    if (n_sc != null && n_sc.Nsc.Beta > utilisation)
                    {
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.ConnectionBetweenAnchorAndChannelShort;
                        effect = n_sc.Nsc.Nua;
                        resistance = n_sc.Nsc.Nsc;
                        utilisation = n_sc.Nsc.Beta;
                        successfully = ((IProof)n_sc.Nsc).IsSuccessful;
                    }
                }
            }

            // Schraube
            int index_beta_Nss = boltProofTotal.GetMaxBeta_Nss_BoltIndex(bolt);
            // The index points into BoltProofsPerLoad, and the proof for this bolt is then taken
            // from that entry.
            if (index_beta_Nss >= 0)
            {
                IBoltProofICC beta_NSS = boltProofTotal.BoltProofsPerLoad[index_beta_Nss].GetBoltProof(bolt);
                if (beta_NSS != null && beta_NSS.BetaN_ss > utilisation)
                {                    
                    index = index_beta_Nss;
                    xs = ((IBoltProof)beta_NSS).x;
                    proofDescription = ResultResource.Screw;
                    effect = beta_NSS.Nua;
                    resistance = beta_NSS.Nss;
                    utilisation = beta_NSS.BetaN_ss;
                    // The screw passes only when its utilisation is strictly below
                    // ProgramProperties.MaxStressUtilization; a value equal to the limit is
                    // reported as failed.
                    successfully = beta_NSS.BetaN_ss < ProgramProperties.MaxStressUtilization;
                }
            }
        }

        /// <summary>
        /// Ermittelt nach dem höchsten Auslastungsgrad den xs-Wert für die Querbeanspruchungen und die dazugehörigen Werte:
        ///     - Beschreibung
        ///     - Querkraft V beim Bemessungslastfall
        ///     - Widerstand
        ///     - Auslastungsgrad
        ///     - Ergebnis
        /// </summary>
        private void getShearValues(IRail rail, IBolt bolt, IBoltProofTotalICC boltProofTotal, out int index, out Linear xs, out string proofDescription,
            out Pointload effect, out Pointload resistance, out double utilisation, out bool successfully)
        {
            // Uses the same defaults and the same strictly-greater selection as getTensionValues,
            // over lip bending, V_cb, V_cp, V_sc and screw, in that order.
            index = 0;
            xs = Linear.Create();
            proofDescription = string.Empty;
            effect = Pointload.Create();
            resistance = Pointload.Create();
            utilisation = -1;
            successfully = false;

            IRailProofICC railProofICC = rail.Proof as IRailProofICC;
            Linear diameter = bolt.Geometry.Diameter;

            // lokale Biegung
            IList<ILocalFlexureOfLipsBoltProofICC> localFlexureOfLipsBoltProofs = railProofICC.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            int index_beta_Vsl = railProofICC.LocalFlexureOfLipsProofTotal.GetMaxBeta_Vsl_BoltIndex(diameter);
            if (index_beta_Vsl >= 0)
            {
                // The lip proof list is indexed directly with the returned index, so that index
                // must lie within the list fetched for this diameter.
                ILocalFlexureOfLipsBoltProofICC beta_Vsl = localFlexureOfLipsBoltProofs[index_beta_Vsl];
                if (beta_Vsl != null && beta_Vsl.BetaVsl > utilisation)
                {
                    index = index_beta_Vsl;
                    xs = beta_Vsl.x;
                    proofDescription = ResultResource.ChannelLipsFailureShort;
                    effect = beta_Vsl.Vua;
                    resistance = beta_Vsl.Vsl;
                    utilisation = beta_Vsl.BetaVsl;
                    successfully = ((IProof)beta_Vsl).IsSuccessful;
                }
            }

            // V_CB
            IAnchor anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.V_cb;
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    IShearAnchorProofICC n_cb = proof.MaxProofs.V_cb;
                    if (n_cb != null && n_cb.Vcb.Beta > utilisation)
                    {
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.ConcreteConeFailureShort;
                        effect = n_cb.Vcb.Vua;
                        resistance = n_cb.Vcb.Vcb;
                        utilisation = n_cb.Vcb.Beta;
                        successfully = ((IProof)n_cb.Vcb).IsSuccessful;
                    }
                }
            }

            // V_CP
            anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.V_cp;
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    IShearAnchorProofICC v_cp = proof.MaxProofs.V_cp;
                    if (v_cp != null && v_cp.Vcp.Beta > utilisation)
                    {
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.PryOutFailure;
                        effect = v_cp.Vcp.Vua;
                        resistance = v_cp.Vcp.Vcp;
                        utilisation = v_cp.Vcp.Beta;
                        successfully = ((IProof)v_cp.Vcp).IsSuccessful;
                    }
                }
            }

            // V_SC
            anchor = railProofICC.AnchorProofTotal.MaxLoadedAnchor.V_sc;
            if (anchor != null)
            {
                IAnchorProofICC proof = anchor.Proof as IAnchorProofICC;
                if (proof != null)
                {
                    IShearAnchorProofICC v_sc = proof.MaxProofs.V_sc;
                    if (v_sc != null && v_sc.Vsc.Beta > utilisation)
                    {
                        index = anchor.Index;
                        xs = anchor.x;
                        proofDescription = ResultResource.ConnectionBetweenAnchorAndChannelShort;
                        effect = v_sc.Vsc.Vua;
                        resistance = v_sc.Vsc.Vsc;
                        utilisation = v_sc.Vsc.Beta;
                        successfully = ((IProof)v_sc.Vsc).IsSuccessful;
                    }
                }
            }

            // Schraube            
            int index_beta_vss = boltProofTotal.GetMaxBeta_Vss_BoltIndex(bolt);
            if (index_beta_vss >= 0)
            {
                // For the screw in shear, success comes from the proof's IsSuccessful flag.
                IBoltProofICC beta_VSS = boltProofTotal.BoltProofsPerLoad[index_beta_vss].GetBoltProof(bolt);
                if (beta_VSS != null && beta_VSS.BetaV_ss > utilisation)
                {                    
                    index = index_beta_vss;
                    xs = ((IBoltProof)beta_VSS).x;
                    proofDescription = ResultResource.Screw;
                    effect = beta_VSS.Vua;
                    resistance = beta_VSS.Vss;
                    utilisation = beta_VSS.BetaV_ss;
                    successfully = ((IProof)beta_VSS).IsSuccessful;
                }
            }

            //Biegung
            IBendingResistanceChannelProofICC resistanceBending_fdi = railProofICC.BendingResistance;
        }

        /// <summary>
        /// Ermittelt nach dem höchsten Auslastungsgrad den xs-Wert für die lokale Biegung und Schraube (Interaktion) und die dazugehörigen Werte:
        ///     - Berechnung
        ///     - Beta_N
        ///     - Beta_V
        ///     - Interaktion
        ///     - Ergebnis
        /// </summary>
        private void getInteractionValues(IRail rail, IBolt bolt, IBoltProofTotalICC boltProofTotal, out int index, out Linear xs, out double betaN, out double betaV,
            out string interactionFormula, out double interactionValue, out bool successfully)
        {
            // When neither candidate qualifies, the combined row carries betaN 0, betaV 0,
            // interaction value -1, an empty formula and a failed result.
            index = 0;
            xs = Linear.Create();
            betaN = 0;
            betaV = 0;
            interactionFormula = string.Empty;
            interactionValue = -1;
            successfully = false;

            IRailProofICC proof = rail.Proof as IRailProofICC;
            Linear diameter = bolt.Geometry.Diameter;

            // lokale Biegung
            IList<ILocalFlexureOfLipsBoltProofICC> localFlexureOfLipsBoltProofs = proof.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            // Two candidates are compared by interaction value, lip bending first and then screw;
            // the screw wins only with a strictly greater value.
            int index_beta_Nsl = proof.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(diameter);
            if (index_beta_Nsl >= 0)
            {
                ILocalFlexureOfLipsBoltProofICC beta_Nsl = localFlexureOfLipsBoltProofs[index_beta_Nsl];
                if (beta_Nsl != null && beta_Nsl.BetaNsl2Vsl2 > interactionValue)
                {
                    index = index_beta_Nsl;
                    xs = beta_Nsl.x;
                    betaN = beta_Nsl.BetaNsl;
                    betaV = beta_Nsl.BetaVsl;
                    // {0} and {1} are the symbol with N and V indices built by V(S("b"), …), and
                    // {2} is "2" passed through Top formatting, appended to each term of the sum.
                    interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
                    interactionValue = beta_Nsl.BetaNsl2Vsl2;
                    successfully = ((IProof)beta_Nsl).IsSuccessful;
                }
            }

            // Schraube            
            int index_beta_Nss = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(bolt);
            if (index_beta_Nss >= 0)
            {
                IBoltProofICC beta_NSS = boltProofTotal.BoltProofsPerLoad[index_beta_Nss].GetBoltProof(bolt);
                if (beta_NSS != null && beta_NSS.BetaNss2_BetaVss2 > interactionValue)
                {
                    index = index_beta_Nss;
                    xs = ((IBoltProof)beta_NSS).x;
                    betaN = beta_NSS.BetaN_ss;
                    betaV = beta_NSS.BetaV_ss;
                    interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
                    interactionValue = beta_NSS.BetaNss2_BetaVss2;
                    successfully = ((IProof)beta_NSS).IsSuccessful;
                }
            }

            // Biegung
            IBendingResistanceChannelProofICC resistanceBending_fdi = proof.BendingResistance;
        }

        #region Hilfsfunktionen

        #region HandleCells                
        
        /// <summary>
        /// Converts the first columnCount params into string cells through getCellValue and appends
        /// them. Null params, or fewer params than columns, throw ArgumentException; extra params
        /// are ignored.
        /// </summary>
        protected void addRow(IList<string[]> collection, int columnCount, params object[] @params)
        {
            if (@params == null || @params.Length < columnCount)            
                throw new ArgumentException("Invalid @params");            

            string[] cells = new string[columnCount];
            for (int i = 0; i < columnCount; i++)
                cells[i] = getCellValue(@params[i]);

            collection.Add(cells);
        }

        /// <summary>
        /// Type tests run in order: double, MeasurementUnit, Linear, Pointload, then any other
        /// non-null object via ToString. So ints such as the displayed index fall to ToString, and
        /// null gives the placeholder.
        /// </summary>
        protected string getCellValue(object obj)
        {
            if (obj is double)
            {
                double value = (double)obj;
                // NaN doubles print as the placeholder; other doubles are formatted by
                // MathPlus.FormatString with 0 and 2 as further arguments.
                if (double.IsNaN(value))
                    return m_noValue;
                else
                    return MathPlus.FormatString(value, 0, 2);
            }
            else if (obj is MeasurementUnit)
            {
                MeasurementUnit unit = obj as MeasurementUnit;
                // Unit objects become their symbol in square brackets, which is how the unit
                // header row is filled.
                return string.Format("[{0}]", unit.Symbol.ToString());
            }
            else if (obj is Linear)
            {
                Linear length = (Linear)obj;
                // Lengths are converted to the current linearUnit and formatted with 0 and 0; NaN
                // after conversion gives the placeholder.
                if (double.IsNaN(length.Value(linearUnit)))
                    return m_noValue;

                return MathPlus.FormatString(length.Value(linearUnit), 0, 0);
            }

            else if (obj is Pointload)
            {
                Pointload load = (Pointload)obj;
                // Loads are converted to the current pointloadUnit and formatted with 0 and 2,
                // matching the precision of plain doubles.
                if (double.IsNaN(load.Value(pointloadUnit)))
                    return m_noValue;

                return MathPlus.FormatString(load.Value(pointloadUnit), 0, 2);
            }

            else if (obj != null)
                return obj.ToString();
            else
                return m_noValue;
        }

        #endregion

        #endregion Hilfsfunktionen
    }
}
