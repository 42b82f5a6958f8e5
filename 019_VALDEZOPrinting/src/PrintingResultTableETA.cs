/*
 * Builds and draws a two-part verification summary for one rail and bolt. The first table holds
 * the governing tension and shear checks, and the second holds the governing tension–shear
 * interaction check. setContent, usually reached through Reset, walks each family of proof results
 * and keeps, for each row, the check with the highest utilisation. It turns every cell into a
 * string through addRow and getCellValue, using the main length and force units read from the
 * measurement service. print then lays those string rows onto the shared PageFrame, starting a new
 * page when too few rows remain, so Reset or setContent must run first.
 */
using FentaVan.Printing.Table;
using SellaVia.Formulas;
using SellaVia.Math;
using SellaVia.Measurement;
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VALDEZO.Printing
{
  /// <summary>
  /// Holds header and body lines as string arrays between setContent and print; all cell markup
  /// goes through the page-frame format provider.
  /// </summary>
  [Obsolete("Durch PrintingProofOverviewEtaD ersetzt.")]
  class PrintingResultTableETA
  {
    /// <summary>
    /// Supplies the markup for cell text; every one-letter helper below except F delegates to it.
    /// </summary>
    protected PageFrameFormatProvider m_formatProvider;
    /// <summary>
    /// Printed in place of null values, NaN numbers and NaN lengths or loads.
    /// </summary>
    const string m_noValue = "---";
    /// <summary>
    /// Source of the main length and force units; these are read again on each setContent call.
    /// </summary>
    IMeasurementService m_measurementService;

    /// <summary>
    /// Takes the measurement service from the container once. The page frame is stored as given,
    /// and print advances its Row and may call NewPage on it.
    /// </summary>
    public PrintingResultTableETA(IApplicationService serviceContainer, SellaVia.PageFrame pageFrame)
    {
      m_formatProvider = new PageFrameFormatProvider();
      this.PageFrame = pageFrame;
      m_measurementService = serviceContainer.GetService<IMeasurementService>();
    }

    protected SellaVia.PageFrame PageFrame { get; set; }

    /// <summary>
    /// Each entry is one printed line: an array of exactly ColumnCountOfTable1 or
    /// ColumnCountOfTable2 cells, as built by addRow. All four lists are null until setContent
    /// runs.
    /// </summary>
    public IList<string[]> HeadersOfTable1 { get; private set; }
    public IList<string[]> HeadersOfTable2 { get; private set; }
    public IList<string[]> RowsOfTable1 { get; private set; }
    public IList<string[]> RowsOfTable2 { get; private set; }
    /// <summary>
    /// Set to 8 and 7 in setContent; print uses them both to loop over cells and to derive column
    /// positions.
    /// </summary>
    protected int ColumnCountOfTable1 { get; private set; }
    protected int ColumnCountOfTable2 { get; private set; }
    /// <summary>
    /// Copied from PageFrame.HeightRow in Reset only; calling setContent directly leaves it
    /// unchanged.
    /// </summary>
    public double RowHeight { get; private set; }

    #region text formatting
    protected string B(string value)
    {
      return m_formatProvider.Bold(value);
    }
    protected string U(string value)
    {
      return m_formatProvider.Underline(value);
    }
    /// <summary>
    /// Unlike the other helpers, this formats directly with string.Format and adds no markup.
    /// </summary>
    protected string F(double value, string format)
    {
      return string.Format(format, value);
    }
    protected string I(string value)
    {
      return m_formatProvider.Italic(value);
    }
    protected string D(string value)
    {
      return m_formatProvider.Down(value);
    }
    /// <summary>
    /// The T overloads differ by argument. A string alone gets the provider's Top markup, used
    /// below for the 2 and 1.5 in the interaction formulas. A number alone yields a tab, and a
    /// string with a number places the text at that tab position, which print does for every cell.
    /// </summary>
    protected string T(string value)
    {
      return m_formatProvider.Top(value);
    }
    protected string T(double tab)
    {
      return m_formatProvider.Tab(tab);
    }
    protected string T(string value, double tab)
    {
      return m_formatProvider.Tab(value, tab);
    }
    protected string S(string value)
    {
      return m_formatProvider.Symbol(value);
    }
    protected string R(string value, int e)
    {
      return m_formatProvider.Root(value, e);
    }
    protected string V(string n, string i)
    {
      return m_formatProvider.Var(n, i);
    }
    protected string C(string v, string c)
    {
      return m_formatProvider.Color(v, c);
    }
    #endregion

    /// <summary>
    /// Defaults that getCellValue uses until setContent replaces them with the measurement
    /// service's main units.
    /// </summary>
    MeasurementUnit<Linear> linearUnit = Linear.mm;
    MeasurementUnit<Pointload> pointloadUnit = Pointload.kN;

    /// <summary>
    /// Entry point before printing: stores the row height, then rebuilds every table.
    /// boltProofTotal must be an IBoltProofTotalETAD; otherwise the cast yields null, and the value
    /// getters then call methods on it.
    /// </summary>
    public void Reset(IRail rail, IBolt bolt, IBoltProofTotal boltProofTotal)
    {
      RowHeight = PageFrame.HeightRow;
      setContent(rail, bolt, boltProofTotal as IBoltProofTotalETAD);
    }

    /// <summary>
    /// Fills both tables in a set order: table 1 headers, its tension and shear rows, then the
    /// interaction values, and only then table 2 headers. The header cell for the interaction
    /// formula comes from the governing interaction check, so the headers must follow. The same out
    /// variables are reused for tension and shear, so each addRow must directly follow its own
    /// getter.
    /// </summary>
    public void setContent(IRail rail, IBolt bolt, IBoltProofTotalETAD boltProofTotal)
    {
      // Units are fixed here for the whole build. getCellValue converts every Linear and Pointload
      // with them, and the unit header cells print their symbols in brackets.
      linearUnit = m_measurementService.MainLinearUnit;
      pointloadUnit = m_measurementService.MainPointloadUnit;

      string results = string.Empty;
      //headers
      int index;
      Linear xs;
      string proofDescription;
      Pointload effect;
      Pointload resistance;
      double utilization;
      bool successfully;

      // Every header and row call for this table must pass at least this many values, or addRow
      // throws.
      ColumnCountOfTable1 = 8;
      HeadersOfTable1 = new List<string[]>();
      addRow(HeadersOfTable1, ColumnCountOfTable1,
        ResultResource.Load,
        string.Format("{0}/", ResultResource.Screw),
        V("xs", "1"),
        GeneralResource.Verification,
        GeneralResource.Effect,
        ResultResource.Resistance,
        GeneralResource.Utilisation,
        GeneralResource.Result);
      // Second header line: the unit objects become bracketed symbols, and S("b") sits above the
      // utilisation column.
      addRow(HeadersOfTable1, ColumnCountOfTable1,
        string.Empty,
        ResultResource.Anchor,
        linearUnit,
        string.Empty,
        pointloadUnit,
        pointloadUnit,
        S("b"),
        string.Empty);

      //rows
      RowsOfTable1 = new List<string[]>();
      // index is zero-based, so index + 1 is printed. An int falls through to ToString in
      // getCellValue; for example, index 2 prints as 3.
      getTensionValues(rail, bolt, boltProofTotal, out index, out xs, out proofDescription, out effect, out resistance, out utilization, out successfully);
      // A failed check prints notOk coloured red. When no proof was found, successfully stays
      // false and utilisation stays -1, so the row shows red notOk with -1 formatted as a number.
      results = successfully ? ResultResource.Ok : C(ResultResource.notOk, "Red");
      addRow(RowsOfTable1, ColumnCountOfTable1,
        ResultResource.Tension,
        (index + 1),
        xs,
        proofDescription,
        effect,
        resistance,
        utilization,
        results);

      // Overwrites the tension results in the shared variables; those values are already stored as
      // strings in the first row.
      getShearValues(rail, bolt, boltProofTotal, out index, out xs, out proofDescription, out effect, out resistance, out utilization, out successfully);
      results = successfully ? ResultResource.Ok : C(ResultResource.notOk, "Red");
      addRow(RowsOfTable1, ColumnCountOfTable1,
        ResultResource.Shear,
        (index + 1),
        xs,
        proofDescription,
        effect,
        resistance,
        utilization,
        results);

      ////headers
      string interactionFormula = string.Empty;
      double ib;
      double iv;
      double interactionValue;

      // Table 2 keeps the load, number, position and result columns. It replaces effect and
      // resistance with the N and V betas and the interaction value, one column fewer than table
      // 1.
      ColumnCountOfTable2 = 7;
      // Called before the headers because interactionFormula becomes a header cell. If no
      // interaction proof applies, the formula stays empty and that header cell is blank.
      getInteractionValues(rail, bolt, boltProofTotal, out index, out xs, out ib, out iv, out interactionFormula, out interactionValue, out successfully);
      results = successfully ? ResultResource.Ok : C(ResultResource.notOk, "Red");
      HeadersOfTable2 = new List<string[]>();
      addRow(HeadersOfTable2, ColumnCountOfTable2,
        ResultResource.Load,
        string.Format("{0}/", ResultResource.Screw),
        V("xs", "1"),
        V(S("b"), "N"),
        V(S("b"), "V"),
        string.Format(interactionFormula),
        GeneralResource.Result);
      addRow(HeadersOfTable2, ColumnCountOfTable2,
        string.Empty,
        ResultResource.Anchor,
        linearUnit,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty);

      ////rows
      RowsOfTable2 = new List<string[]>();
      // ib, iv and interactionValue are doubles, so they take the numeric path in getCellValue,
      // and NaN prints as ---.
      addRow(RowsOfTable2, ColumnCountOfTable2,
        ResultResource.Combined,
        (index + 1),
        xs,
        ib,
        iv,
        interactionValue,
        results);
      // A blank second line with one empty cell per column; it still counts toward the free-row
      // test in print.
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
    /// Draws table 1 and then table 2, starting at the current PageFrame row and advancing Row once
    /// for each header and body line.
    /// </summary>
    public void print(System.Drawing.Graphics g, int page)
    {
      // Needs at least headers + rows + 2 free rows, which is 6 with the lines setContent builds.
      // Otherwise the page frame starts a new page before anything is written.
      if (this.PageFrame.RowDistanceToPageEnd() < (this.HeadersOfTable1.Count + this.RowsOfTable1.Count + 2))
      {
        this.PageFrame.NewPage();
      }

      // A blank line and a bold title go before the first header line.
      this.PageFrame.OutTextRow(false);
      this.PageFrame.OutTextRowf(g, B(GeneralResource.Verification));

      //Tabellenbreite ermitteln            
      double dSpC;
      double[] dSp;

      // dSpC starts as the width split into nine equal parts, one more than the column count, and
      // it grows inside the loop.
      dSpC = this.PageFrame.ClientBound.Width / (this.ColumnCountOfTable1 + 1);
      dSp = new double[this.ColumnCountOfTable1];
      for (int ii = 0; ii < this.ColumnCountOfTable1; ii++)
      {
        // Columns 0–3 sit at plain multiples of dSpC. From column 4 on, dSpC grows by 0.3 before
        // each use, and the multiplier gains a half step. With a width of 180: 0, 20, 40, 60, then
        // 20.3×4.5 = 91.35, 20.6×5.5 = 113.3, 20.9×6.5 = 135.85 and 21.2×7.5 = 159.
        if (ii >= 4) { dSpC += 0.3; }
        dSp[ii] = (double)dSpC * ((ii >= 4) ? (ii + 0.5) : ii);
      }

      // Every cell of a line is written at its tab position without moving on; Row++ then advances
      // once per table line.
      foreach (var cells in this.HeadersOfTable1)
      {
        for (int jj = 0; jj < this.ColumnCountOfTable1; jj++)
        {
          this.PageFrame.OutTextRowf(g, T(cells[jj], dSp[jj]), false);
        }

        this.PageFrame.Row++;
      }

      // Draws a rule between the header lines and the body rows.
      this.PageFrame.LineRow(g);
      for (int ii = 0; ii < this.RowsOfTable1.Count; ii++)
      {
        var cells = this.RowsOfTable1[ii];
        for (int jj = 0; jj < this.ColumnCountOfTable1; jj++)
        {
          this.PageFrame.OutTextRowf(g, T(cells[jj], dSp[jj]), false);
        }

        this.PageFrame.Row++;
      }

      this.PageFrame.OutTextRow(false);

      // Same free-row test for table 2: 2 header lines + 2 rows + 2 = 6.
      if (this.PageFrame.RowDistanceToPageEnd() < (this.HeadersOfTable2.Count + this.RowsOfTable2.Count + 2))
      {
        this.PageFrame.NewPage();
      }

      // Recomputed from scratch, so the growth from table 1 does not carry over. Table 2 uses
      // seven equal slots; with a width of 210, cells start at 0, 30, 60 and so on up to 180.
      dSpC = this.PageFrame.ClientBound.Width / this.ColumnCountOfTable2;

      foreach (var cells in this.HeadersOfTable2)
      {
        for (int jj = 0; jj < this.ColumnCountOfTable2; jj++)
        {
          this.PageFrame.OutTextRowf(g, T(cells[jj], dSpC * jj), false);
        }

        this.PageFrame.Row++;
      }

      this.PageFrame.LineRow(g);
      for (int ii = 0; ii < this.RowsOfTable2.Count; ii++)
      {
        var cells = this.RowsOfTable2[ii];
        for (int jj = 0; jj < this.ColumnCountOfTable2; jj++)
        {
          this.PageFrame.OutTextRowf(g, T(cells[jj], dSpC * jj), false);
        }

        this.PageFrame.Row++;
      }
    }

    /// <summary>
    /// Finds the tension check with the highest utilisation among rail lip, anchor, screw, and rail
    /// fatigue and fire proofs. Each candidate replaces the current result only when its beta is
    /// strictly greater, so on a tie the earlier check in this order is kept, and starting from -1
    /// lets the first available check win. Example: lips 0.40, cone 0.70 and pull-out 0.70 gives
    /// the cone row.
    /// </summary>
    private void getTensionValues(IRail rail, IBolt bolt, IBoltProofTotalETAD boltProofTotal,
      out int index, out Linear xs, out string proofDescription, out Pointload effect, out Pointload resistance, out double utilisation, out bool successfully)
    {
      index = 0;
      xs = Linear.Create();
      proofDescription = string.Empty;
      effect = Pointload.Create();
      resistance = Pointload.Create();
      utilisation = -1;
      successfully = false;

      // The rail proof is cast to its ETAD form, and every group below reads from it.
      IRailProofETAD railProofETAD = rail.Proof as IRailProofETAD;
      Linear diameter = bolt.Geometry.Diameter;

      //ProofLocalArticulationOfLips
      var localArticulationOfLipsProofETADs = railProofETAD.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
      // A negative bolt index means there is no lip proof for this diameter, and the group is
      // skipped. Otherwise the index selects from the per-diameter proof list.
      int nsl_BoltIndex = railProofETAD.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_BoltIndex(diameter);
      if(nsl_BoltIndex >= 0)
      {
        var localArticulationOfLipsProofETAD = localArticulationOfLipsProofETADs[nsl_BoltIndex];
        if (localArticulationOfLipsProofETAD != null)
        {
          if(localArticulationOfLipsProofETAD.BetaNRd_s_l > utilisation)
          {
            index = nsl_BoltIndex;
            xs = localArticulationOfLipsProofETAD.x;
            proofDescription = ResultResource.ChannelLipsFailureShort;
            effect = localArticulationOfLipsProofETAD.Nd;
            resistance = localArticulationOfLipsProofETAD.NRd_s_l;
            utilisation = localArticulationOfLipsProofETAD.BetaNRd_s_l;
            // Passes only when strictly below ProgramProperties.MaxStressUtilization, so a beta
            // equal to the limit counts as failed. The same rule holds for every check below.
            successfully = localArticulationOfLipsProofETAD.BetaNRd_s_l < ProgramProperties.MaxStressUtilization;
          }
        }
      }      

      //AnchorProofsOtherT
      IAnchorProofETAD anchorProofETAD;
      ITensionAnchorProofETAD tensionAnchorProofETAD;
      
      // Anchor checks take the anchor that MaxLoadedAnchor names for each failure mode, then that
      // anchor's own maximum proof of the same mode. A null at any step skips the mode. Here index
      // is the anchor's Index rather than a bolt index, so the second column holds either
      // numbering.
      IAnchor anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.N_c;
      if(anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          tensionAnchorProofETAD = anchorProofETAD.MaxProofs.N_c;
          if(tensionAnchorProofETAD != null)
          {
            if(tensionAnchorProofETAD.Beta_N_c > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.ConcreteConeFailureShort;
              effect = tensionAnchorProofETAD.NaEd;
              resistance = tensionAnchorProofETAD.NRd_c;
              utilisation = tensionAnchorProofETAD.Beta_N_c;
              successfully = tensionAnchorProofETAD.Beta_N_c < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      // Pull-out check. Like every anchor mode, it may refer to a different anchor than the cone
      // check, and it wins only if its beta is higher.
      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.N_cp;
      if (anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if (anchorProofETAD != null)
        {
          tensionAnchorProofETAD = anchorProofETAD.MaxProofs.N_cp;
          if (tensionAnchorProofETAD != null)
          {
            if (tensionAnchorProofETAD.Beta_N_cp > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.PullOutFailure;
              effect = tensionAnchorProofETAD.NaEd;
              resistance = tensionAnchorProofETAD.NRd_cp;
              utilisation = tensionAnchorProofETAD.Beta_N_cp;
              successfully = tensionAnchorProofETAD.Beta_N_cp < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.N_sc;
      if (anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if (anchorProofETAD != null)
        {
          tensionAnchorProofETAD = anchorProofETAD.MaxProofs.N_sc;
          if (tensionAnchorProofETAD != null)
          {
            if (tensionAnchorProofETAD.Beta_N_sc > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.ConnectionBetweenAnchorAndChannelShort;
              effect = tensionAnchorProofETAD.NaEd;
              resistance = tensionAnchorProofETAD.NRd_sc;
              utilisation = tensionAnchorProofETAD.Beta_N_sc;
              successfully = tensionAnchorProofETAD.Beta_N_sc < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      // Fatigue and fire anchor proofs use their own proof types but the same replace-if-greater
      // rule.
      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.DeltaN;
      if (anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if (anchorProofETAD != null)
        {
          IFatigueLoadingAnchorProof fatigueLoadingAnchorProof = anchorProofETAD.MaxProofs.DeltaN;
          if (fatigueLoadingAnchorProof != null)
          {
            if (fatigueLoadingAnchorProof.BetaDeltaNRd_a > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.FatigueLoading;
              effect = fatigueLoadingAnchorProof.DeltaNad;
              resistance = fatigueLoadingAnchorProof.DeltaNRd_a;
              utilisation = fatigueLoadingAnchorProof.BetaDeltaNRd_a;
              successfully = fatigueLoadingAnchorProof.BetaDeltaNRd_a < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.N_fi_a;
      if (anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if (anchorProofETAD != null)
        {
          IFireExposureAnchorProof fireExposureAnchorProof = anchorProofETAD.MaxProofs.N_fi_a;
          if (fireExposureAnchorProof != null)
          {
            if (fireExposureAnchorProof.BetaNRd_fi_a > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.FireExposure;
              effect = fireExposureAnchorProof.Nad;
              resistance = fireExposureAnchorProof.NRd_fi_a;
              utilisation = fireExposureAnchorProof.BetaNRd_fi_a;
              successfully = fireExposureAnchorProof.BetaNRd_fi_a < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      //ProofScrews
      int bolt_nss_BoltIndex = boltProofTotal.GetMaxBeta_Nss_BoltIndex(bolt);
      // Screw check: the bolt index picks the per-load proof set, from which the proof for this
      // diameter and strength class is read.
      if(bolt_nss_BoltIndex >= 0)
      {
        IBoltProofETAD boltProofETAD = boltProofTotal.BoltProofsPerLoad[bolt_nss_BoltIndex].GetBoltProofPerDiameter(diameter, bolt.Values.StrengthClass);
        if (boltProofETAD != null)
        {
          if(boltProofETAD.BetaNd_s > utilisation)
          {
            index = bolt_nss_BoltIndex;
            xs = boltProofETAD.x;
            proofDescription = ResultResource.Screw;
            effect = boltProofETAD.Nd;
            resistance = boltProofETAD.NRdss;
            utilisation = boltProofETAD.BetaNd_s;
            successfully = boltProofETAD.BetaNd_s < ProgramProperties.MaxStressUtilization;
          }
        }
      }

      //ProofsRailCrosssection
      var bendingResistance = railProofETAD.BendingResistance;
            
      // The rail fatigue and fire totals may be null, in which case their checks are skipped.
      IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = railProofETAD.FatigueLoadingRailProofTotal;
      if(fatigueLoadingRailProofTotal != null)
      {
        int bolt_delta_N_BoltIndex = fatigueLoadingRailProofTotal.GetMaxBeta_deltaN_BoltIndex(diameter);
        if(bolt_delta_N_BoltIndex >= 0)
        {
          IFatigueLoadingRailProof fatigueLoadingRailProof = fatigueLoadingRailProofTotal.ProofsPerLoad[bolt_delta_N_BoltIndex].GetProofPerDiameter(diameter);
          if(fatigueLoadingRailProof != null)
          {
            if(fatigueLoadingRailProof.BetaDeltaNRd_l > utilisation)
            {
              index = bolt_delta_N_BoltIndex;
              xs = fatigueLoadingRailProof.x;
              proofDescription = ResultResource.Screw;
              effect = fatigueLoadingRailProof.DeltaNd;
              resistance = fatigueLoadingRailProof.DeltaNRd_l;
              utilisation = fatigueLoadingRailProof.BetaDeltaNRd_l;
              successfully = fatigueLoadingRailProof.BetaDeltaNRd_l < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      IFireExposureRailProofTotal fireExposureRailProofTotal = railProofETAD.FireExposureRailProofTotal;
      if(fireExposureRailProofTotal != null)
      {
        int bolt_nfil_BoltIndex = fireExposureRailProofTotal.GetMaxBeta_Nfil_BoltIndex(diameter);
        if(bolt_nfil_BoltIndex >= 0)
        {
          IFireExposureRailProof fireExposureRailProof = fireExposureRailProofTotal.ProofsPerLoad[bolt_nfil_BoltIndex].GetProofPerDiameter(diameter);
          if(fireExposureRailProof != null)
          {
            if(fireExposureRailProof.BetaNRd_fi_l > utilisation)
            {
              index = bolt_nfil_BoltIndex;
              xs = fireExposureRailProof.x;
              proofDescription = "N_Rd_fi_l";
              effect = fireExposureRailProof.Nd;
              resistance = fireExposureRailProof.NRd_fi_l;
              utilisation = fireExposureRailProof.BetaNRd_fi_l;
              successfully = fireExposureRailProof.BetaNRd_fi_l < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }
    }

    /// <summary>
    /// Mirrors getTensionValues for shear: lips, anchor V_c, pry-out, connection, fire, screw and
    /// rail fire, with the same strictly-greater rule and MaxStressUtilization limit. This path has
    /// no fatigue check.
    /// </summary>
    private void getShearValues(IRail rail, IBolt bolt, IBoltProofTotalETAD boltProofTotal,
      out int index, out Linear xs, out string proofDescription, out Pointload effect, out Pointload resistance, out double utilisation, out bool successfully)
    {
      index = 0;
      xs = Linear.Create();
      proofDescription = string.Empty;
      effect = Pointload.Create();
      resistance = Pointload.Create();
      utilisation = -1;
      successfully = false;

      IRailProofETAD railProofETAD = rail.Proof as IRailProofETAD;
      Linear diameter = bolt.Geometry.Diameter;

      //ProofLocalArticulationOfLips
      var localArticulationOfLipsProofETADs = railProofETAD.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
      int vsl_BoltIndex = railProofETAD.LocalFlexureOfLipsProofTotal.GetMaxBeta_Vsl_BoltIndex(diameter);
      if (vsl_BoltIndex >= 0)
      {
        var localArticulationOfLipsProofETAD = localArticulationOfLipsProofETADs[vsl_BoltIndex];
        if (localArticulationOfLipsProofETAD != null)
        {
          if (localArticulationOfLipsProofETAD.BetaVRd_s_l > utilisation)
          {
            index = vsl_BoltIndex;
            xs = localArticulationOfLipsProofETAD.x;
            proofDescription = ResultResource.ChannelLipsFailureShort;
            effect = localArticulationOfLipsProofETAD.Vd;
            resistance = localArticulationOfLipsProofETAD.VRd_s_l;
            utilisation = localArticulationOfLipsProofETAD.BetaVRd_s_l;
            successfully = localArticulationOfLipsProofETAD.BetaVRd_s_l < ProgramProperties.MaxStressUtilization;
          }
        }
      }

      //AnchorProofsOtherT
      IAnchorProofETAD anchorProofETAD;
      IShearAnchorProofETAD shearAnchorProofETAD;

      IAnchor anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.V_c;
      // The V_c check is considered only when MaxLoadedAnchor has no SupplementaryReinforcement;
      // with reinforcement, the whole group is skipped.
      if(anchoredAnchor != null && railProofETAD.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement == null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          shearAnchorProofETAD = anchorProofETAD.MaxProofs.V_c;
          if(shearAnchorProofETAD != null)
          {
            if(shearAnchorProofETAD.Beta_V_c > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.ConcreteConeFailureShort;
              effect = shearAnchorProofETAD.VaEd;
              resistance = shearAnchorProofETAD.VRd_c;
              utilisation = shearAnchorProofETAD.Beta_V_c;
              successfully = shearAnchorProofETAD.Beta_V_c < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.V_cp;
      if(anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          shearAnchorProofETAD = anchorProofETAD.MaxProofs.V_cp;
          if(shearAnchorProofETAD != null)
          {
            if(shearAnchorProofETAD.Beta_V_cp > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.PryOutFailure;
              effect = shearAnchorProofETAD.VaEd;
              resistance = shearAnchorProofETAD.VRd_cp;
              utilisation = shearAnchorProofETAD.Beta_V_cp;
              successfully = shearAnchorProofETAD.Beta_V_cp < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }
      
      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.V_sc;
      if(anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          shearAnchorProofETAD = anchorProofETAD.MaxProofs.V_sc;
          if(shearAnchorProofETAD != null)
          {
            if(shearAnchorProofETAD.Beta_V_sc > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.ConnectionBetweenAnchorAndChannelShort;
              effect = shearAnchorProofETAD.VaEd;
              resistance = shearAnchorProofETAD.VRd_sc;
              utilisation = shearAnchorProofETAD.Beta_V_sc;
              successfully = shearAnchorProofETAD.Beta_V_sc < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }
      
      anchoredAnchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.V_fi_a;
      if(anchoredAnchor != null)
      {
        anchorProofETAD = anchoredAnchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          IFireExposureAnchorProof fireExposureAnchorProof = anchorProofETAD.MaxProofs.V_fi_a;
          if(fireExposureAnchorProof != null)
          {
            if(fireExposureAnchorProof.BetaVRd_fi_a > utilisation)
            {
              index = anchoredAnchor.Index;
              xs = anchoredAnchor.x;
              proofDescription = ResultResource.FireExposure;
              effect = fireExposureAnchorProof.Vad;
              resistance = fireExposureAnchorProof.VRd_fi_a;
              utilisation = fireExposureAnchorProof.BetaVRd_fi_a;
              successfully = fireExposureAnchorProof.BetaVRd_fi_a < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      //ProofScrews
      int bolt_vss_BoltIndex = boltProofTotal.GetMaxBeta_Vss_BoltIndex(bolt);
      if(bolt_vss_BoltIndex >= 0)
      {
        IBoltProofETAD boltProofETAD = boltProofTotal.BoltProofsPerLoad[bolt_vss_BoltIndex].GetBoltProofPerDiameter(diameter, bolt.Values.StrengthClass);
        if (boltProofETAD != null)
        {
          if(boltProofETAD.BetaVd_s > utilisation)
          {
            index = bolt_vss_BoltIndex;
            xs = boltProofETAD.x;
            proofDescription = ResultResource.Screw;
            effect = boltProofETAD.Vd;
            resistance = boltProofETAD.VRdss;
            utilisation = boltProofETAD.BetaVd_s;
            successfully = boltProofETAD.BetaVd_s < ProgramProperties.MaxStressUtilization;
          }
        }
      }

      //ProofsRailCrosssection
      var bendingResistance = railProofETAD.BendingResistance;
      
      IFireExposureRailProofTotal fireExposureRailProofTotal = railProofETAD.FireExposureRailProofTotal;
      if(fireExposureRailProofTotal != null)
      {
        int bolt_vfil_BoltIndex = fireExposureRailProofTotal.GetMaxBeta_Vfil_BoltIndex(diameter);
        if(bolt_vfil_BoltIndex >= 0)
        {
          IFireExposureRailProof fireExposureRailProof = fireExposureRailProofTotal.ProofsPerLoad[bolt_vfil_BoltIndex].GetProofPerDiameter(diameter);
          if(fireExposureRailProof != null)
          {
            if(fireExposureRailProof.BetaVRd_fi_l > utilisation)
            {
              index = bolt_vfil_BoltIndex;
              xs = fireExposureRailProof.x;
              proofDescription = "V_Rd_fi_l";
              effect = fireExposureRailProof.Vd;
              resistance = fireExposureRailProof.VRd_fi_l;
              utilisation = fireExposureRailProof.BetaVRd_fi_l;
              successfully = fireExposureRailProof.BetaVRd_fi_l < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }
    }

    /// <summary>
    /// Finds the governing tension–shear interaction. interactionValue starts at -1, and each
    /// candidate replaces it only when strictly greater, carrying along its tension and shear betas
    /// and a formula string for the header. If nothing applies, betaN and betaV stay 0 and the
    /// formula stays empty.
    /// </summary>
    private void getInteractionValues(IRail rail, IBolt bolt, IBoltProofTotalETAD boltProofTotal,
      out int index, out Linear xs, out double betaN, out double betaV, out string interactionFormula, out double interactionValue, out bool successfully)
    {
      index = 0;
      xs = Linear.Create();
      betaN = 0;
      betaV = 0;
      interactionFormula = string.Empty;
      interactionValue = -1;
      successfully = false;

      IRailProofETAD railProofETAD = rail.Proof as IRailProofETAD;
      Linear diameter = bolt.Geometry.Diameter;

      //ProofLocalArticulationOfLips
      var localArticulationOfLipsProofETADs = railProofETAD.LocalFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
      int lip_nsl_vsl_inter_BoltIndex = railProofETAD.LocalFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(diameter);
      if(lip_nsl_vsl_inter_BoltIndex >= 0)
      {
        var localArticulationOfLipsProofETAD = localArticulationOfLipsProofETADs[lip_nsl_vsl_inter_BoltIndex];
        if (localArticulationOfLipsProofETAD != null)
        {
          if (localArticulationOfLipsProofETAD.inter_s_l > interactionValue)
          {
            index = lip_nsl_vsl_inter_BoltIndex;
            xs = localArticulationOfLipsProofETAD.x;
            betaN = localArticulationOfLipsProofETAD.BetaNRd_s_l;
            betaV = localArticulationOfLipsProofETAD.BetaVRd_s_l;
            // Format index 2 is used twice, so the Top-formatted 2 follows both the N term and the
            // V term.
            interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
            interactionValue = localArticulationOfLipsProofETAD.inter_s_l;
            successfully = localArticulationOfLipsProofETAD.inter_s_l < ProgramProperties.MaxStressUtilization;
          }
        }
      }
      

      //AnchorProofsOtherT
      IAnchorProofETAD anchorProofETAD;
      IAnchorProofETADTensionShearInteraction anchorInteractions;
      IAnchor anchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.Nsc_Vsc_Interaction;
      if(anchor != null)
      {
        anchorProofETAD = anchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          anchorInteractions = anchorProofETAD.MaxProofs.Nsc_Vsc_Interaction;
          if(anchorInteractions != null)
          {
            if (anchorInteractions.BetaNsc2_BetaVsc2 > interactionValue)
            {
              index = anchor.Index;
              xs = anchor.x;
              betaN = anchorInteractions.TensionAnchorProof.Beta_N_sc;
              betaV = anchorInteractions.ShearAnchorProof.Beta_V_sc;
              interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
              interactionValue = anchorInteractions.BetaNsc2_BetaVsc2;
              successfully = anchorInteractions.BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      anchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.Nc_Vc_Interaction;
      // As with V_c in getShearValues, the Nc_Vc interaction is skipped when MaxLoadedAnchor has
      // SupplementaryReinforcement.
      if(anchor != null && railProofETAD.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement == null)
      {
        anchorProofETAD = anchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          anchorInteractions = anchorProofETAD.MaxProofs.Nc_Vc_Interaction;
          if(anchorInteractions != null)
          {
            if(anchorInteractions.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 > interactionValue)
            {
              // Chooses the formula text. When BetaNc15_BetaVc15 exceeds BetaNc_BetaVc_Div_1dot2,
              // the sum divided by 1.2 is shown; otherwise the 1.5-exponent form is shown.
              // Example: 0.9 against 0.8 gives the /1.2 text. The printed value is the Minimum
              // property read below either way.
              bool z1_greater_z2 = anchorInteractions.BetaNc15_BetaVc15 > anchorInteractions.BetaNc_BetaVc_Div_1dot2;
              index = anchor.Index;
              xs = anchor.x;
              betaN = anchorInteractions.TensionAnchorProof.Beta_N_c;
              betaV = anchorInteractions.ShearAnchorProof.Beta_V_c;
              if (z1_greater_z2)
              {
                // 1.2 and 1.5 are formatted with "0.0", which follows the current culture's
                // decimal separator.
                interactionFormula = string.Format("({0} + {1})/{2}", V(S("b"), "N"), V(S("b"), "V"), 1.2.ToString("0.0"));
              }
              else
              {
                interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T(1.5.ToString("0.0")));
              }
              interactionValue = anchorInteractions.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2;
              successfully = anchorInteractions.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2 < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      // Same formula choice for the pry-out pairing, but without the SupplementaryReinforcement
      // condition.
      anchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.Nc_Vcp_Interaction;
      if(anchor != null)
      {
        anchorProofETAD = anchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          anchorInteractions = anchorProofETAD.MaxProofs.Nc_Vcp_Interaction;
          if(anchorInteractions != null)
          {
            if(anchorInteractions.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 > interactionValue)
            {
              var z1_greater_z2 = anchorInteractions.BetaNc15_BetaVcp15 > anchorInteractions.BetaNc_BetaVcp_Div_1dot2;
              index = anchor.Index;
              xs = anchor.x;
              betaN = anchorInteractions.TensionAnchorProof.Beta_N_cp;
              betaV = anchorInteractions.ShearAnchorProof.Beta_V_cp;
              if (z1_greater_z2)
              {
                interactionFormula = string.Format("({0} + {1})/{2}", V(S("b"), "N"), V(S("b"), "V"), 1.2.ToString("0.0"));
              }
              else
              {
                interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T(1.5.ToString("0.0")));
              }
              interactionValue = anchorInteractions.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2;
              successfully = anchorInteractions.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2 < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      // The anchor fire interaction reads both fire betas from the same fire-exposure proof.
      anchor = railProofETAD.AnchorProofTotal.MaxLoadedAnchor.N_V_fi_a_Interaction;
      if(anchor != null)
      {
        anchorProofETAD = anchor.Proof as IAnchorProofETAD;
        if(anchorProofETAD != null)
        {
          IFireExposureAnchorProof fireExposureAnchorProof = anchorProofETAD.MaxProofs.N_V_fi_a_Interaction;
          if(fireExposureAnchorProof != null)
          {
            if(fireExposureAnchorProof.BetaNdfia2_BetaVdfia2 > interactionValue)
            {
              index = anchor.Index;
              xs = anchor.x;
              betaN = fireExposureAnchorProof.BetaNRd_fi_a;
              betaV = fireExposureAnchorProof.BetaVRd_fi_a;
              interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
              interactionValue = fireExposureAnchorProof.BetaNdfia2_BetaVdfia2;
              successfully = fireExposureAnchorProof.BetaNdfia2_BetaVdfia2 < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }

      //ProofScrews
      int bolt_nss_vss_BoltIndex = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(bolt);
      // The screw interaction uses the bolt index from the total, then the proof for this diameter
      // and strength class, as in the single checks.
      if(bolt_nss_vss_BoltIndex >= 0)
      {
        IBoltProofETAD boltProofETAD = boltProofTotal.BoltProofsPerLoad[bolt_nss_vss_BoltIndex].GetBoltProofPerDiameter(diameter, bolt.Values.StrengthClass);
        if(boltProofETAD != null)
        {
          if(boltProofETAD.BetaNds2_BetaVds2 > interactionValue)
          {
            index = bolt_nss_vss_BoltIndex;
            xs = boltProofETAD.x;
            betaN = boltProofETAD.BetaNd_s;
            betaV = boltProofETAD.BetaVd_s;
            interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
            interactionValue = boltProofETAD.BetaNds2_BetaVds2;
            successfully = boltProofETAD.BetaNds2_BetaVds2 < ProgramProperties.MaxStressUtilization;
          }
        }
      }

      //ProofsRailCrosssection
      var bendingResistance = railProofETAD.BendingResistance;
      
      // The rail fire interaction is skipped when the rail has no fire-exposure total.
      IFireExposureRailProofTotal fireExposureRailProofTotal = railProofETAD.FireExposureRailProofTotal;
      if(fireExposureRailProofTotal != null)
      {
        int bolt_nfil_vfil_BoltIndex = fireExposureRailProofTotal.GetMaxBeta_Nfil_Vfil_Interaction_BoltIndex(diameter);
        if(bolt_nfil_vfil_BoltIndex >= 0)
        {
          IFireExposureRailProof fireExposureRailProof = fireExposureRailProofTotal.ProofsPerLoad[bolt_nfil_vfil_BoltIndex].GetProofPerDiameter(diameter);
          if(fireExposureRailProof != null)
          {
            if(fireExposureRailProof.BetaNdfil2_BetaVdfil2 > interactionValue)
            {
              index = bolt_nfil_vfil_BoltIndex;
              xs = fireExposureRailProof.x;
              betaN = fireExposureRailProof.BetaNRd_fi_l;
              betaV = fireExposureRailProof.BetaVRd_fi_l;
              interactionFormula = string.Format("{0}{2} + {1}{2}", V(S("b"), "N"), V(S("b"), "V"), T("2"));
              interactionValue = fireExposureRailProof.BetaNdfil2_BetaVdfil2;
              successfully = fireExposureRailProof.BetaNdfil2_BetaVdfil2 < ProgramProperties.MaxStressUtilization;
            }
          }
        }
      }      
    }

    /// <summary>
    /// Turns the first columnCount values into cell strings and appends them as one line. A null
    /// array or fewer values throws ArgumentException; values beyond columnCount are ignored.
    /// </summary>
    protected void addRow(IList<string[]> collection, int columnCount, params object[] @params)
    {
      if (@params == null || @params.Length < columnCount)
      {
        throw new ArgumentException("Invalid @params");
      }

      var values = new string[columnCount];

      for (int i = 0; i < columnCount; i++)
      {
        values[i] = getCellValue(@params[i]);
      }

      collection.Add(values);
    }

    /// <summary>
    /// Type tests run in a fixed order: double, unit, Linear, Pointload, then anything else through
    /// ToString. Linear and Pointload are read in the units stored by setContent, so the same
    /// object prints differently if the main unit changes.
    /// </summary>
    protected string getCellValue(object obj)
    {
      // Plain doubles such as utilisations and betas use MathPlus.FormatString(value, 0, 2), the
      // same call as for loads; lengths pass 0, 0 instead.
      if (obj is double)
      {
        var value = (double)obj;

        if (double.IsNaN(value))
        {
          return m_noValue;
        }

        return MathPlus.FormatString(value, 0, 2);
      }

      // Unit cells print their symbol in square brackets; this is how the second header line shows
      // units.
      if (obj is MeasurementUnit) { return string.Format("[{0}]", (obj as MeasurementUnit).Symbol); }

      if (obj is Linear)
      {
        var value = ((Linear)obj).get_Value(linearUnit);
        if (double.IsNaN(value))
        {
          return m_noValue;
        }

        return MathPlus.FormatString(value, 0, 0);
      }

      if (obj is Pointload)
      {
        var value = ((Pointload)obj).get_Value(pointloadUnit);
        if (double.IsNaN(value))
        {
          return m_noValue;
        }

        return MathPlus.FormatString(value, 0, 2);
      }

      // Strings, ints and other objects use ToString, so strings from the format provider keep
      // their markup.
      if (obj != null)
      {
        return obj.ToString();
      }

      // Only null reaches here.
      return m_noValue;
    }
  }
}
