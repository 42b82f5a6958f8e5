/*
 * Prints two report sections: the combined tension and shear check of the most heavily loaded
 * anchor, and the steel checks of the screw. PrintCombinedHeader writes a bold heading and sets
 * _isCombinedHeader. PrintCombinedLoading reads the anchor interaction result from the selected
 * rail's proof and prints two formulas, a value table and a final interaction row.
 * PrintSteelProofs calls four table printers in a fixed order: tension, shear, their interaction,
 * then moment. The tension and shear printers each find the bolt index with the highest
 * utilization and draw a one-row table of its values.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Common;
using SellaVia.Formulas;
using SellaVia.Globalization;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Short;
using VALDEZO.Printing.TableCells;
using VALDEZO.Services;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
  internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
  {
    /// <summary>
    /// Writes a blank row and checks pagination for 8 rows, so the heading is not left alone at the
    /// bottom of a page. It then prints the heading and sets _isCombinedHeader.
    /// </summary>
    protected void PrintCombinedHeader(Graphics g)
    {
      PageFrame.OutTextRow(false);
      this.CheckPagination(8);
      this.PageFrame.OutTextRowf(g, this.B(string.Format("{0}", Printing.Resources.ResultResource.CombinedLoading)));
      this._isCombinedHeader = true;
    }

    /// <summary>
    /// Prints nothing unless the governing anchor has an interaction result whose Proof is an
    /// IAnchorProofICC. Every printed value comes from proof.MaxProofs.Nnc_Vncy_VncxInteraction of
    /// that anchor.
    /// </summary>
    protected virtual void PrintCombinedLoading(Graphics g)
    {
      IAnchorMaxProofsICCTotal anchorMaxProofsIccTotal = ((this._calculationService.SelectedRail.Proof as IRailProofICC).AnchorProofTotal as IAnchorProofTotal<IAnchorMaxProofsICCTotal>).MaxLoadedAnchor;
      double interactionBeta = 0.0;
      // Both conditions are needed. The cast on the next line would give null if Proof were some
      // other type.
      if (anchorMaxProofsIccTotal.Nnc_Vncy_VncxInteraction != null && anchorMaxProofsIccTotal.Nnc_Vncy_VncxInteraction.Proof is IAnchorProofICC)
      {
        IAnchorProofICC proof = anchorMaxProofsIccTotal.Nnc_Vncy_VncxInteraction.Proof as IAnchorProofICC;
        interactionBeta = proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta;
        this.PageFrame.OutTextRow(false);
        // Checks pagination for 12 rows, more than the header method's 8, to hold the heading, the
        // formulas and the first table together.
        this.CheckPagination(12);
        this.PageFrame.OutTextRowf(g, this.B(string.Format("{0}", this.ToTitleCase(Printing.Resources.ResultResource.CombinedLoading))));
        this.PageFrame.OutTextRow(false);
                   // Adds the interaction offset dx to the x of the first point load, both read in
                   // _linearUnit. For example, x = 1.20 and dx = 0.35 give a printed position of
                   // 1.55.
                   Linear loadPos =MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(
                    Position.Loads.Pointloads[0].x[this._linearUnit] + 
                    proof.MaxProofs.Nnc_Vncy_VncxInteraction.dx.get_Value(this._linearUnit), 
                    this._linearUnit);

                // Placeholder {4} appears before {1}..{3}, so the anchor number comes right after
                // the label. Index is zero-based, so index 0 prints as anchor 1. The boolean
                // argument is true when interactionBeta is below MaxStressUtilization.
                this.PageFrame.OutTextRowf
        (
          g, 
          string.Format
          (
            "{0}: {4}, {1} {2} = {3}", 
            /*0*/Printing.Resources.ResultResource.mostUnfavourableAnchor,
            /*1*/Printing.Resources.ResultResource.loadPosition,
            /*2*/this.V("x", "chb.1"),
            /*3*/loadPos.ToString(this._linearUnit),
            /*4*/(int) (anchorMaxProofsIccTotal.Nnc_Vncy_VncxInteraction.Index + 1)),
            (interactionBeta < ProgramProperties.MaxStressUtilization)
        );
        // interactionBeta holds the interaction utilization of the governing anchor, so this
        // branch and the flag passed above depend on that utilization.
        if (interactionBeta > ProgramProperties.MaxStressUtilization)
        {
          // Writes the red bold message at the current X and row, so it lands on the same line as
          // the anchor text above.
          this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("  </BOLD/{0}/>", Printing.Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
        }
        this.PageFrame.OutTextRow(false);
        // Prints the formulas for the combined tension load and then the combined shear load,
        // ahead of the table that lists their values.
        this.PageFrame.OutTextRowf(g, this.GetConcreteCombinedLoadsNncFormula().ToPrintableString());
        this.PageFrame.OutTextRowf(g, this.GetConcreteCombinedLoadsVncFormula(false, false).ToPrintableString());
        this.PageFrame.OutTextRow(false);
        // Builds a new helper on PageFrame with nine tab stops. The six headers and six values
        // below fill only the first six. The first two stops come from tabProofDescription and
        // tabProofValue; the rest are fixed numbers.
        PrintTableHelper t = new PrintTableHelper(this.PageFrame)
        {
          Tabs = new double[9]
          {
            0.0,
            tabProofDescription,
            tabProofValue,
            55.0,
            70.0,
            90.0,
            105.0,
            125.0,
            145.0
          }
        };
        // The first array holds the headers and the second holds the matching values: tension
        // capacity, tension load and tension utilization, then the same three for shear. Only the
        // Y-direction shear values are shown.
        t.Print(g, new string[6]
        {
          this.Phi_Nnc.ToPrintableString(),
          this.N_a_ua + " " + this._pointloadUnitSymbol,
          this.Beta_N.ToPrintableString(),
          this.Phi_Vnc.ToPrintableString(),
          this.V_a_ua + " " + this._pointloadUnitSymbol,
          this.Beta_V.ToPrintableString()
        }, new string[6]
        {
          (MeasurementBase<Pointload, MeasurementUnit<Pointload>>) proof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_Nnc == (MeasurementBase<Pointload, MeasurementUnit<Pointload>>) null ? "0" : proof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_Nnc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false),
          proof.MaxProofs.Nnc_Vncy_VncxInteraction.Na_ua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false),
          this.GetStressText(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta_Nnc, new double?()),
          (MeasurementBase<Pointload, MeasurementUnit<Pointload>>) proof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncY == (MeasurementBase<Pointload, MeasurementUnit<Pointload>>) null ? "0" : proof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncY.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false),
          proof.MaxProofs.Nnc_Vncy_VncxInteraction.Va_uaY.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false),
          this.GetStressText(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta_VncY, new double?())
        });
        this.PageFrame.OutTextRow(false);

        // Picks the form of the interaction check. If AlphaExponent differs from 1 by 0.001 or
        // more, it prints the exponent form βN^α + βV^α. Otherwise it prints the linear form (βN +
        // βV) / 1.20. For example, α = 1.5 gives the exponent row, while α = 1.0004 gives the
        // linear row.
        if (Math.Abs(proof.MaxProofs.Nnc_Vncy_VncxInteraction.AlphaExponent - 1) >= 0.001)
        {
          // Uses the m_tableHelper field, not the local t, so this row follows that helper's own
          // tab layout. The exponent is printed with format "0.0##", so 1.5 shows as "1.5" and
          // 1.6667 as "1.667".
          m_tableHelper.Print(g, 
            new string[] { this.S("a"), this.Beta_N.ToPrintableString() + this.TS("a") 
            + "+" + this.Beta_V.ToPrintableString() + this.TS("a"), this.S("#163"), 1.ToString("0.0")
             }, 
            new string[] { 
              proof.MaxProofs.Nnc_Vncy_VncxInteraction.AlphaExponent.ToString("0.0##"), 
              this.GetStressText(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta, new double?()),
              this.getCompareSign(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta, 1), 
              1.ToString("0.0") });
        }
        else
        {
          // Uses three columns, one fewer than the exponent form, because there is no exponent
          // value. The result Beta is still compared with 1.0.
          m_tableHelper.Print(g, 
            new string[] { "(" + this.Beta_N.ToPrintableString() + "+" + this.Beta_V.ToPrintableString() + ") / 1.20", this.S("#163"), 1.ToString("0.0") }, 
            new string[] { 
              this.GetStressText(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta, new double?()),
              this.getCompareSign(proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta, 1), 
              1.ToString("0.0") }
          );
        }
        this.PageFrame.OutTextRow(false);
      }
    }

    /// <summary>
    /// The order of these calls sets the order of the tables on the page.
    /// </summary>
    private void PrintSteelProofs(Graphics g)
    {
      this.printTableNss(g);
      this.printTableVss(g);
      this.printTableNssVss(g);
      this.printTableM0ss(g);
    }

    /// <summary>
    /// SelectedBoltProof serves only as a null guard. When it is non-null, the printed values come
    /// from the bolt proof at the index with the highest tension utilization.
    /// </summary>
    protected virtual void printTableNss(Graphics g)
    {
      IBoltProofTotalICC boltProofTotal = this._calculationService.BoltProofTotal as IBoltProofTotalICC;
      IBoltProofICC proof = boltProofTotal.SelectedBoltProof;
      if (proof != null)
      {
        double width = (double) this.PageFrame.ClientBound.Width - 2.0;
        // The nine fractions add up to exactly 1.0, so together the columns span width, which is
        // the table width given to Table. For example, width 180 gives columns of 21.6, 28.8,
        // 21.6, 21.6, 18, 27, 3.6, 21.6 and 16.2. Columns 2 to 4 stay empty. The narrow column 6
        // holds the comparison sign.
        double[] tabs = new double[9]
        {
          0.12 * width,
          0.16 * width,
          0.12 * width,
          0.12 * width,
          0.1 * width,
          0.15 * width,
          0.02 * width,
          0.12 * width,
          0.09 * width
        };
        // Checks pagination for 12 rows so the heading, the label row and the table stay on one
        // page.
        this.CheckPagination(12);
        PageFrame.OutTextRowf(g, this.B(Printing.Resources.ResultResource.SpecialScrew));
        IBolt selectedBolt = this._calculationService.SelectedBolt;
        // One index does two jobs: it picks the entry in BoltProofsPerLoad and is printed, plus
        // one, as the screw number.
        int boltProofIndex = boltProofTotal.GetMaxBeta_Nss_BoltIndex(selectedBolt);
        proof = boltProofTotal.BoltProofsPerLoad[boltProofIndex].GetBoltProof(selectedBolt);
        this.PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", 
          /*0*/Printing.Resources.ResultResource.maxScrewTensionLoad,
          /*1*/Printing.Resources.ResultResource.Screw,
          /*2*/(boltProofIndex + 1)), (proof.BetaN_ss < ProgramProperties.MaxStressUtilization));

        // The red message goes at the current X and row, on the same line as the label just
        // written.
        if (proof.BetaN_ss > ProgramProperties.MaxStressUtilization)
        {
          this.PageFrame.OutTextRowf(
            g, 
            this.PageFrame.Current.X, 
            this.PageFrame.Row, 
            string.Format("    </BOLD/{0}/>", Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled), 
            true, 
            Color.Red);
        }
        // Steps the row counter back one before building the table. The table's top edge is taken
        // from Current.Y minus 1.5.
        --this.PageFrame.Row;
        var tableCalc = new Table(this.PageFrame.ClientBound.Left + 1f, this.PageFrame.Current.Y - 1.5, (double) (this.PageFrame.ClientBound.Width - 2f), 1, tabs)
        {
        };
        // Turns off frames on every header cell first. Each header below then gets FrameCell
        // bottom, so only a rule under the header row is drawn.
        tableCalc.HeaderCells.ToList<ICell>().ForEach(n =>
        {
          n.IsDrawCellFrame = false;
        });
        tableCalc.HeaderHeight = tableRowHeight;
        tableCalc.RowHeight = tableRowHeight;
        tableCalc.HeaderCells[0].Content = new FormatCell(this.V("N", "ss") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[1].Content = new FormatCell(this.V(Phi), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        // Headers 2 to 4 are empty spacer columns, and no body cell is set for them.
        tableCalc.HeaderCells[2].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[3].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[4].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[5].Content = new FormatCell(this.V(Phi) + this.Dot + this.V("N", "ss") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[6].Content = new FormatCell(this.S("#179"), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[7].Content = new FormatCell(this.V("N", "b", "ua") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[8].Content = new FormatCell(this.Beta_N.ToPrintableString(), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        // Turns off frames on the single body row, so only the rule under the header separates it.
        for (int index = 0; index < tableCalc.Colums; ++index)
          tableCalc.Cells[0, index].IsDrawCellFrame = false;
        tableCalc.Cells[0, 0].Content = new ValueCell(proof.Nss.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        tableCalc.Cells[0, 1].Content = new ValueCell(proof.Phi_Nss.ToString(this.m_phiFormatString), this.PageFrame.Font);
        tableCalc.Cells[0, 5].Content = new ValueCell(proof.Phi_x_Nss.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        // The comparison sign is based on the factored resistance Phi_x_Nss and the load Nua, both
        // read as plain numbers in _pointloadUnit.
        tableCalc.Cells[0, 6].Content = new FormatCell(this.getCompareSign(proof.Phi_x_Nss.get_Value(this._pointloadUnit), proof.Nua.get_Value(this._pointloadUnit)), this.PageFrame.Font);
        tableCalc.Cells[0, 7].Content = new ValueCell(proof.Nua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        // Unlike the combined table, this passes 1.0 as the second argument to GetStressText.
        tableCalc.Cells[0, 8].Content = new FormatCell(this.GetStressText(proof.BetaN_ss, new double?(1.0)), this.PageFrame.Font);
        tableCalc.Draw(g, this.PageFrame);
        // Steps the row back again after drawing, so the next output is positioned relative to the
        // table just drawn.
        --this.PageFrame.Row;
      }
    }

    /// <summary>
    /// Works like printTableNss, but uses shear values and the bolt index with the highest shear
    /// utilization. Unlike printTableNss, it does no pagination check and prints no section
    /// heading, so its label follows the tension table directly.
    /// </summary>
    protected virtual void printTableVss(Graphics g)
    {
      IBoltProofTotalICC boltProofTotal = this._calculationService.BoltProofTotal as IBoltProofTotalICC;
      IBoltProofICC proof = boltProofTotal.SelectedBoltProof;
      if (proof != null)
      {
        double width = (double) this.PageFrame.ClientBound.Width - 2.0;
        double[] tabs = new double[9]
        {
          0.12 * width,
          0.16 * width,
          0.12 * width,
          0.12 * width,
          0.1 * width,
          0.15 * width,
          0.02 * width,
          0.12 * width,
          0.09 * width
        };

        IBolt selectedBolt = this._calculationService.SelectedBolt;
        // As with tension, this index picks the entry in BoltProofsPerLoad and is printed, plus
        // one, as the screw number.
        int maxBeta_VssBoltIndex = boltProofTotal.GetMaxBeta_Vss_BoltIndex(selectedBolt);
        proof = boltProofTotal.BoltProofsPerLoad[maxBeta_VssBoltIndex].GetBoltProof(selectedBolt);
        this.PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", 
          /*0*/Printing.Resources.ResultResource.MaximumShearLoadWithoutLeverArmBolt, 
          /*1*/Printing.Resources.ResultResource.Screw, 
          /*2*/(maxBeta_VssBoltIndex + 1)), (proof.BetaV_ss < ProgramProperties.MaxStressUtilization));

        if (proof.BetaV_ss > ProgramProperties.MaxStressUtilization)
        {
          this.PageFrame.OutTextRowf(
            g, 
            this.PageFrame.Current.X, 
            this.PageFrame.Row, 
            string.Format("    </BOLD/{0}/>", Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled),
            true, 
            Color.Red);
        }
        // Same row adjustment as the tension table, so this table's top edge is also taken from
        // Current.Y minus 1.5.
        --this.PageFrame.Row;
        var tableCalc = new Table(this.PageFrame.ClientBound.Left + 1f, this.PageFrame.Current.Y - 1.5, (double) (this.PageFrame.ClientBound.Width - 2f), 1, tabs)
        {

        };
        tableCalc.HeaderCells.ToList<ICell>().ForEach(n =>
        {
          n.IsDrawCellFrame = false;
        });
        tableCalc.HeaderHeight = tableRowHeight;
        tableCalc.RowHeight = tableRowHeight;
        tableCalc.HeaderCells[0].Content = new FormatCell(this.V("V", "ss") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[1].Content = new FormatCell(this.V(Phi), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[2].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[3].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[4].Content = new ValueCell(string.Empty, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[5].Content = new FormatCell(this.V(Phi) + this.Dot + this.V("V", "ss") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[6].Content = new FormatCell(this.S("#179"), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[7].Content = new FormatCell(this.V("V", "b", "ua") + " " + this._pointloadUnitSymbol, this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        tableCalc.HeaderCells[8].Content = new FormatCell(this.Beta_V.ToPrintableString(), this.PageFrame.Font)
        {
          FrameCell = EFrameCell.bottom
        };
        // Turns off frames on the body row. The bottom rule set on each header is the only line
        // drawn.
        for (int index = 0; index < tableCalc.Colums; ++index)
          tableCalc.Cells[0, index].IsDrawCellFrame = false;
        tableCalc.Cells[0, 0].Content = new ValueCell(proof.Vss.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        tableCalc.Cells[0, 1].Content = new ValueCell(proof.Phi_Vss.ToString(this.m_phiFormatString), this.PageFrame.Font);
        tableCalc.Cells[0, 5].Content = new ValueCell(proof.Phi_x_Vss.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        // Compares the factored shear resistance Phi_x_Vss with the load Vua in _pointloadUnit to
        // choose the sign shown between them.
        tableCalc.Cells[0, 6].Content = new FormatCell(this.getCompareSign(proof.Phi_x_Vss.get_Value(this._pointloadUnit), proof.Vua.get_Value(this._pointloadUnit)), this.PageFrame.Font);
        tableCalc.Cells[0, 7].Content = new ValueCell(proof.Vua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
        tableCalc.Cells[0, 8].Content = new FormatCell(this.GetStressText(proof.BetaV_ss, new double?(1.0)), this.PageFrame.Font);
        tableCalc.Draw(g, this.PageFrame);
        --this.PageFrame.Row;
      }
    }

  }
}
