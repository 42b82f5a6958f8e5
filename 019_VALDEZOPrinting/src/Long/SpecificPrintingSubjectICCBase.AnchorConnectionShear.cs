/*
 * Prints anchor shear proof results for a rail as a heading line followed by a one-row,
 * nine-column table. There are two variants: the separate V_sa and V_sc shear checks, and a
 * combined tension and shear interaction check. Both methods read the most loaded anchor from the
 * selected rail's ICC proof and return without output when the proof entry they need is absent.
 * Otherwise they reserve page space, print a heading with the anchor number and load position, and
 * add a red warning line when the utilisation limit is exceeded. They then build the table at
 * PageFrame's current row and draw it, sharing PageFrame's row cursor and the class's unit and
 * format fields.
 */
namespace VALDEZO.Printing.Long
{
    using System;
    using System.Drawing;
    using System.Linq;
    using FentaVan.Formula;
    using FentaVan.Printing.Table;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using VALDEZO.Printing.Extensions;
    using VALDEZO.Printing.Resources;
    using VALDEZO.Printing.TableCells;

    internal partial class SpecificPrintingSubjectICCBase: ASpecificPrintingSubjectBase
    {
        /// <summary>
        /// Reports whichever of the V_sa and V_sc checks has the higher utilisation Beta. Nothing
        /// is printed unless both entries exist and carry IAnchorProofICC proofs.
        /// </summary>
        protected virtual void printTableVsa_Vsc(Graphics g)
        {
            // The most loaded anchor holds separate V_sc and V_sa entries, each with its own Proof
            // and Index, so the two results can belong to different anchors.
            var maxAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor;

            // Two units come off the client width so the columns match the table drawn below at
            // Left + 1 with the same width, leaving one unit of margin on each side. The nine
            // fractions add up to exactly 1.00, so the columns fill that width; the 0.02 column
            // holds only the comparison sign.
            double fullWidth = PageFrame.ClientBound.Width - 2;
            double[] ColWidth =
            {
                fullWidth * 0.12,
                fullWidth * 0.16,
                fullWidth * 0.12,
                fullWidth * 0.12,
                fullWidth * 0.10,
                fullWidth * 0.15,
                fullWidth * 0.02,
                fullWidth * 0.12,
                fullWidth * 0.09,
            };

            // Starting with false lets every condition begin with ||. Because the casts use as, a
            // proof of another type yields null and ends the method before anything is printed,
            // instead of throwing further down.
            if (false
                || maxAnchor.V_sc == null
                || maxAnchor.V_sa == null
                || ((maxAnchor.V_sc.Proof as IAnchorProofICC) == null)
                || ((maxAnchor.V_sa.Proof as IAnchorProofICC) == null)
                )
            {
                return;
            }

            var V_sc = (maxAnchor.V_sc.Proof as IAnchorProofICC).MaxProofs.V_sc;
            var V_sa = (maxAnchor.V_sa.Proof as IAnchorProofICC).MaxProofs.V_sa;
            // Reserves room for five rows before any text is written, and only once the data is
            // known to be present.
            this.CheckPagination(5);
            // The check with the larger Beta decides which proof and anchor index are reported; on
            // a tie the V_sc side wins. Example: Vsa.Beta 0.82 and Vsc.Beta 0.91 select V_sc and
            // maxAnchor.V_sc.Index.
            var maxProof = V_sa.Vsa.Beta > V_sc.Vsc.Beta ? V_sa : V_sc;
            var anchorIndex = V_sa.Vsa.Beta > V_sc.Vsc.Beta
                ? maxAnchor.V_sa.Index
                : maxAnchor.V_sc.Index;

            // The absolute load position is the x of the first point load plus the proof's offset
            // dx, both read in _linearUnit. Example: a load at 100 with dx 25 gives 125.
            // Pointloads must hold at least one entry or the indexing throws.
            var loadPosition = Linear.Create(
                Position.Loads.Pointloads[0].x[this._linearUnit] + maxProof.dx[this._linearUnit],
                this._linearUnit);


            // The anchor index is zero-based and is printed one-based. The last argument is true
            // only when the larger Beta is strictly below MaxStressUtilization.
            PageFrame.OutTextRowf(g,
                $"{ResultResource.mostUnfavourableAnchor}: {anchorIndex + 1}," +
                $" {ResultResource.loadPosition} " +
                $"{this.V("x", "chb.1")} = " +
                $"{loadPosition.ToString(this._linearUnit)}, " +
                $"V{this.D("sa")} V{this.D("sc")} " +
                $"{ResultResource.AccordingToESR1008}",
                Math.Max(maxProof.Vsa.Beta, maxProof.Vsc.Beta) < ProgramProperties.MaxStressUtilization);
            // The red warning appears only when the larger Beta is strictly above the limit. It is
            // written at the current X on the row just reached.
            if (Math.Max(maxProof.Vsa.Beta, maxProof.Vsc.Beta) > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
                    true, Color.Red);
            }

            --PageFrame.Row;
            var tableCellY = PageFrame.Row;


            // The table has one data row. It starts 1.5 units above Current.Y and spans the same
            // width used for ColWidth.
            var layoutTable = new Table(
                PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, ColWidth);

            // Cell frames are switched off in both header and body, and each header cell draws
            // only its bottom edge through EFrameCell.bottom, giving a single rule under the
            // headings.
            layoutTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            layoutTable.HeaderHeight = tableRowHeight;
            layoutTable.RowHeight = tableRowHeight;

            layoutTable.HeaderCells[0].Content =
                new FormatCell(string.Concat(this.V("V", "sa"), " ", this._pointloadUnitSymbol), PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[1].Content =
                new FormatCell(this.V(this.Phi), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[2].Content =
                new FormatCell(string.Concat(this.V("V", "sc"), " ", this._pointloadUnitSymbol), PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[3].Content =
                new FormatCell(this.V(this.Phi), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            // Column 4 is an empty spacer in both header and data row, separating the two
            // resistance pairs from the comparison columns.
            layoutTable.HeaderCells[4].Content =
                new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[5].Content =
                new FormatCell(this.V(this.Phi) + this.Dot + this.V("V", "sa,sc") + $" {this._pointloadUnitSymbol}",
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[6].Content =
                new FormatCell(this.S("#179"), PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[7].Content =
                new FormatCell(this.V("V", "a", "ua") + $" {this._pointloadUnitSymbol}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[8].Content = new FormatCell(this.Beta_V.ToPrintableString(), PageFrame.Font)
            { FrameCell = EFrameCell.bottom };

            for (int n = 0; n < layoutTable.Colums; n++)
            {
                layoutTable.Cells[0, n].IsDrawCellFrame = false;
            }

            // Columns 0 and 1 come from the V_sa proof, and columns 2 and 3 from the V_sc proof.
            // Forces use _pointloadUnit with the main format, and factors use m_phiFormatString.
            layoutTable.Cells[0, 0].Content =
                new ValueCell(V_sa.Vsa.Vsa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
            layoutTable.Cells[0, 1].Content = new ValueCell(V_sa.Vsa.Phi_Vsa.ToString(this.m_phiFormatString), PageFrame.Font);
            layoutTable.Cells[0, 2].Content =
                new ValueCell(V_sc.Vsc.Vsc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
            layoutTable.Cells[0, 3].Content = new ValueCell(V_sc.Vsc.Phi_Vsc.ToString(this.m_phiFormatString), PageFrame.Font);
            // Columns 5 to 8 compare Phi_x_Vsa with Va_ua and show Vsa.Beta against 1, all taken
            // from the V_sa proof whichever proof was selected above. The sign is computed from
            // both forces in _pointloadUnit, the same unit as the printed numbers.
            layoutTable.Cells[0, 5].Content =
                new ValueCell(V_sa.Vsa.Phi_x_Vsa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat),
                    PageFrame.Font);
            layoutTable.Cells[0, 6].Content =
                new FormatCell(getCompareSign(V_sa.Vsa.Phi_x_Vsa[this._pointloadUnit], V_sa.Va_ua[this._pointloadUnit]), PageFrame.Font);
            layoutTable.Cells[0, 7].Content =
                new ValueCell(V_sa.Va_ua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat),
                    PageFrame.Font);
            layoutTable.Cells[0, 8].Content = new FormatCell(GetStressText(V_sa.Vsa.Beta, 1d), PageFrame.Font);

            layoutTable.Draw(g, PageFrame);
            --PageFrame.Row;
        }

        /// <summary>
        /// Prints the combined tension and shear interaction check for the most loaded anchor,
        /// comparing Beta_NV with 1.0. It uses the same column widths and table layout as
        /// printTableVsa_Vsc.
        /// </summary>
        protected virtual void printTableVsa_VscETA16(Graphics g)
        {
            var maxAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor;

            double fullWidth = PageFrame.ClientBound.Width - 2;
            double[] ColWidth =
            {
                fullWidth * 0.12,
                fullWidth * 0.16,
                fullWidth * 0.12,
                fullWidth * 0.12,
                fullWidth * 0.10,
                fullWidth * 0.15,
                fullWidth * 0.02,
                fullWidth * 0.12,
                fullWidth * 0.09,
            };

            // Only the interaction entry is needed here; a missing entry or a proof of another
            // type ends the method with no output.
            if (false
                || maxAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction == null
                || ((maxAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof as IAnchorProofICC) == null)
                )
            {
                return;
            }


            var maxProof = (maxAnchor
                .NsaNsc_VsaVsc_VsaxVscxInteraction.Proof as IAnchorProofICC).MaxProofs
                .NsaNsc_VsaVsc_VsaxVscxInteraction;

            this.CheckPagination(5);

            var loadPosition = Linear.Create(
                Position.Loads.Pointloads[0].x[this._linearUnit] + maxProof.dx[this._linearUnit],
                this._linearUnit);

            // Because && binds tighter than ||, this reads beta_NV1 <= limit OR (shear Beta <=
            // limit AND Beta_NV1 <= limit). The second branch also requires Beta_NV1 within the
            // limit, so the result depends on beta_NV1 alone. Example: beta_NV1 of 1.05 against a
            // lower limit gives false whatever the shear Betas are.
            var beta_NV1 = maxProof.Beta_NV1;
            bool appropriateResult = false
                || beta_NV1 <= ProgramProperties.MaxStressUtilization
                || Math.Max(maxProof.ShearAnchorProof.Vsa.Beta, maxProof.ShearAnchorProof.Vsc.Beta) <= ProgramProperties.MaxStressUtilization
                && maxProof.Beta_NV1 <= ProgramProperties.MaxStressUtilization;


            // appropriateResult drives both the flag passed to the heading and the red warning
            // below, so the two agree.
            PageFrame.OutTextRowf(g,
                $"{ResultResource.CombinedLoading}, {ResultResource.mostUnfavourableAnchor}: {maxAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction.Index + 1}," +
                $" {ResultResource.loadPosition} " +
                $"{this.V("x", "chb.1")} = {loadPosition.ToString(this._linearUnit)}, " +
                $"V{this.D("sa")}, V{this.D("sc")} " +
                $"{ResultResource.AccordingToESR1008}",
                appropriateResult);
            if (!appropriateResult)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
                    true, Color.Red);
            }

            --PageFrame.Row;
            var tableCellY = PageFrame.Row;


            var layoutTable = new Table(
                PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, ColWidth);

            layoutTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            layoutTable.HeaderHeight = tableRowHeight;
            layoutTable.RowHeight = tableRowHeight;

            layoutTable.HeaderCells[0].Content =
                new FormatCell(this.V("N", "a", "ua") + $" {this._pointloadUnitSymbol}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            // The header texts spell out the ratios: Beta_N is N_a,ua over phi N, and Beta_V is
            // V_a,ua over phi V. Column 5 shows Beta_NV as the sum of both raised to the exponent
            // a listed in column 4.
            layoutTable.HeaderCells[1].Content =
                new FormatCell(
                        this.Beta_N.ToPrintableString()
                        + "="
                        + this.V("N", "a", "ua")
                        + "/"
                        + this.V(this.Phi)
                        + this.V("N", "sa,sc"),
                        PageFrame.Font)
                    { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[2].Content =
                new FormatCell(
                        this.V("V", "a", "ua") + $" {this._pointloadUnitSymbol}",
                        PageFrame.Font)
                    { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[3].Content =
                new FormatCell(
                        this.Beta_V.ToPrintableString()
                        + "="
                        + this.V("V", "a", "ua")
                        + "/"
                        + this.V(this.Phi)
                        + this.V("V", "sa,sc")
                    , PageFrame.Font)
                    { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[4].Content =
                new FormatCell(this.S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[5].Content = new FormatCell(
                    this.Beta_NV.ToPrintableString() + "=" + this.Beta_N.ToPrintableString()
                    + this.TS("a") + "+" + this.Beta_V.ToPrintableString()
                    + this.TS("a")
                , PageFrame.Font)
            { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[6].Content =
                new FormatCell(this.S("#163"), PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            // 1.ToString("0.0") formats with the current culture, so the decimal separator follows
            // it (1.0 or 1,0), just as in the data cell in column 7.
            layoutTable.HeaderCells[7].Content = new FormatCell(
                    1.ToString("0.0"),
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
            layoutTable.HeaderCells[8].Content = new FormatCell(
                    this.Beta_NV.ToPrintableString(),
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };

            for (int n = 0; n < layoutTable.Colums; n++)
            {
                layoutTable.Cells[0, n].IsDrawCellFrame = false;
            }

            // Tension is taken from the Nsc part of the interaction proof, and shear from its Vsc
            // part.
            layoutTable.Cells[0, 0].Content =
                new ValueCell(
                    maxProof.TensionAnchorProof.Nsc.Nua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat),
                    PageFrame.Font);
            layoutTable.Cells[0, 1].Content = new ValueCell(maxProof.Beta_N.ToString(this.m_betaFormatString), PageFrame.Font);
            layoutTable.Cells[0, 2].Content = new ValueCell(
                maxProof.ShearAnchorProof.Vsc.Vua.ToString(this._pointloadUnit, this._mainPointloadUnitFormat),
                PageFrame.Font);
            layoutTable.Cells[0, 3].Content = new ValueCell(maxProof.Beta_V1.ToString(this.m_betaFormatString), PageFrame.Font);
            // The "0" format rounds the exponent to a whole number for display.
            layoutTable.Cells[0, 4].Content = new FormatCell(maxProof.AlphaExponent_NV1.ToString("0"), PageFrame.Font);
            // Re-reads the same property used for appropriateResult above, so the table and the
            // heading verdict rest on the same value.
            beta_NV1 = maxProof.Beta_NV1;
            layoutTable.Cells[0, 5].Content = new FormatCell(
                GetStressText(beta_NV1), PageFrame.Font);
            // Columns 5 and 8 both show beta_NV1. The sign between them compares it with 1.0, not
            // with MaxStressUtilization.
            layoutTable.Cells[0, 6].Content =
                new FormatCell(this.getCompareSign(beta_NV1, 1d), PageFrame.Font);
            layoutTable.Cells[0, 7].Content = new FormatCell(
                    1.ToString("0.0"), PageFrame.Font);
            layoutTable.Cells[0, 8].Content = new FormatCell(
                GetStressText(beta_NV1),
                PageFrame.Font);

            layoutTable.Draw(g, PageFrame);
            --PageFrame.Row;
        }
    }
}
