/*
 * Prints the longitudinal shear checks of an anchor channel into a paged report. The sections
 * cover steel shear of the anchor and of the anchor-to-channel connection, their combined ratio,
 * shear on the channel lips, concrete pry-out, and concrete edge failure (normal and parallel to
 * the edge). Each section reads the EOTA-typed proof of the selected rail from
 * _calculationService, picks the governing anchor or bolt entry, and returns early when that entry
 * is absent or shows no utilisation. Output goes through the shared PageFrame row cursor: a
 * heading with a right-aligned AS 5216 clause reference, an optional red failure note, LaTeX
 * formula rows, then one-row tables. Each call reads the cursor the previous call left, so the
 * order of CheckPagination, row moves and Table.Draw decides the layout.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Drawing;
using System.Linq;
using static SellaVia.Measurement.Distributedload;
using ResultResources = VALDEZO.Printing.Resources.ResultResource;

namespace VALDEZO.Printing.Long
{
	/// <summary>
	/// Specialises the printing subject it derives from by overriding its longitudinal
	/// channel-proof sections. Some overrides call the base section first and append to it; the
	/// others replace the base output completely.
	/// </summary>
	internal class SpecificPrintingSubjectEOTAAUSHZA : SpecificPrintingSubjectEOTAAUSHTA
	{
		/// <summary>
		/// Hands the service container, page frame and print options straight to the base class and
		/// adds no state. The methods below rely on fields the base sets up, such as
		/// _calculationService, Position, the unit fields and the table row height.
		/// </summary>
		public SpecificPrintingSubjectEOTAAUSHZA(IServiceProvider serviceContainer, SellaVia.PageFrame pageFrame, IPrintOption printOptions)
			: base(serviceContainer, pageFrame, printOptions)
		{
		}

		#region Temporarily override methods

		/// <summary>
		/// Prints the steel shear check of the most loaded anchor in x, as V*a,x ≤ φMs·VRk,s,a,x.
		/// It replaces the base output rather than adding to it.
		/// </summary>
		protected override void PrintAnchor_ConnectionAnchorChannel_Vsa_x(Graphics g)
		{
			// The rail proof is cast with getAs to the EOTA interface. MaxLoadedAnchor holds one
			// entry per check, and Vsa_x is the steel-shear one used here.
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

			// Two units are taken off the client width, and the table is placed at
			// ClientBound.Left + 1, which leaves one unit of margin on each side.
			var w = PageFrame.ClientBound.Width - 2;
			// Six columns: resistance, φ, action, the comparison sign, design resistance and β.
			// The fractions add up to 0.61 of w, so the table does not span the full width. For w
			// = 180 the value columns are 21.6 wide and the sign column is 1.8 wide.
			var widths = new[] { .12 * w, .12 * w, .12 * w, .01 * w, .12 * w, .12 * w };
			var anchorProof = proof.Vsa_x;

			// The section is skipped when the entry is null or its Proof does not implement
			// IAnchorProofEOTA. This keeps the cast on the next line from producing null.
			if (anchorProof == null || !(anchorProof.Proof is IAnchorProofEOTA))
				return;

			var item = (anchorProof.Proof as IAnchorProofEOTA).MaxProofs.Vsa_x;

			var max = item;
			// Anchors are stored zero-based and printed one-based, so index 0 appears as "Anchor
			// 1".
			var anchorIndex = anchorProof.Index + 1;

			// A utilisation of exactly zero means there is nothing to report, and the whole
			// section, heading included, is left out.
			if (max.Beta == 0d)
				return;

			// Writes a spacer row without top space to separate this section from the previous
			// output.
			PageFrame.OutTextRow(topSpace: false);

			// The row counts passed to CheckPagination follow the size of the block that comes
			// next: 6 before the heading block, 2 before a single formula and 5 before a table.
			CheckPagination(6);
			var dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + max.dx.Value(_linearUnit), _linearUnit);
			PageFrame.OutTextRowf(g, $"{ResultResources.ShearLoad} {ResultResources.Longitudinal}, {ResultResources.Anchor} {anchorIndex}", nextRow: false);
			// The </TAB/…/> tag positions the clause reference at distanceToRightEdge from the
			// right edge. The heading above was written with nextRow: false, so both texts share
			// one row.
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.2"}");

			CheckPagination(2);
			// The extra top-space row is added only when the cursor stands on the first row of a
			// page.
			if (PageFrame.RowOfPage == 1)
				PageFrame.OutTextRow(topSpace: true);

			// The doubled braces in these interpolated strings produce single LaTeX braces; for
			// example, {{a,x}} becomes {a,x} in the formula.
			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{a,x}} \\le \\phi_{{Ms}}V_{{Rk,s,a,x}} ");
			// The red note appears only when β is strictly greater than
			// ProgramProperties.MaxStressUtilization. A β equal to the limit prints no note.
			if (max.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			CheckPagination(5);

			// The top edge is set 1.5 units above the current cursor Y. Only row 0 of the table is
			// filled below.
			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			// Header cells lose their full frame here, and each one then gets only a bottom rule
			// through FrameCell = bottom. The result is a single line under the header.
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Header and cell contents are assigned only when the current row falls on the page
			// being drawn. Table.Draw below is called either way.
			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				// Each unit-bearing header adds _pointloadUnitSymbol after the symbol, so the
				// number cells can be printed without units (the last ToString argument is false).
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,s,a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Ms}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\phi_{{Ms}}V_{{Rk,s,a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\beta=\\frac{{V^\\star_{{a,x}}}}{{\\phi_{{Ms}}V_{{Rk,s,a,x}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				// Data cells are drawn without frames, so only the bottom rule of the header is
				// visible.
				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.VRksa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// φ is shown as the reciprocal of the partial factor with two decimals. For
				// GammaMsa_x = 1.5 the cell reads "1/1.50".
				table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{item.GammaMsa_x.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(item.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// getCompareSign receives the design action and the design resistance as SI
				// values, so the sign does not depend on the display unit. Its text fills the
				// narrow column between them.
				table.Cells[0, 3].Content = new TableCells.FormatCell(getCompareSign(item.VaEd_x.ValueSI, item.VRdsa_x.ValueSI), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.FormatCell(item.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// GetStressText formats β against the same utilisation limit that controls the red
				// note above.
				table.Cells[0, 5].Content = new TableCells.FormatCell(GetStressText(item.Beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);
			}

			// The table is drawn at the cursor position fixed when it was constructed.
			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Prints the interaction row of the anchor and connection steel shear checks as a bare
		/// table with no heading or formula. It replaces the base output.
		/// </summary>
		protected override void PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(Graphics g)
		{
			// The interaction entry of the most loaded anchor provides both the anchor result
			// (Vsa_x) and the connection result (Vsc_x) through AnchorRail.
			var railProof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
			var proof = railProof.Nsac_Vsac_Interaction;

			if (proof == null || !(proof.Proof is IAnchorProofEOTA))
				return;

			var relaiProof = (proof.Proof as IAnchorProofEOTA).MaxProofs.Nsac_Vsac_Interaction;
			// Because of ?., a null relaiProof makes the whole chain null, so it returns here as
			// well. The row is also skipped when both β values are below 1e-05. For β values
			// 0.00002 and 0 the maximum passes the check and the row is printed.
			if (relaiProof?.AnchorRail.Vsa_x == null || relaiProof?.AnchorRail.Vsc_x == null || Math.Max(relaiProof.AnchorRail.Vsa_x.Beta, relaiProof.AnchorRail.Vsc_x.Beta) < 1e-05)
				return;

			var w = PageFrame.ClientBound.Width - 2;
			// Four columns; the last one, at 0.36 of w, is three times as wide as the others
			// because it holds the two-fraction max() header.
			var widths = new[] { .12 * w, .12 * w, .12 * w, .36 * w };
			// Moves the row cursor back by one so the table follows the preceding output directly,
			// as no heading of its own is printed.
			PageFrame.Row -= 1;
			CheckPagination(6);

			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Cells are filled only when the current row is on the page being drawn. Otherwise an
			// empty table is drawn.
			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Ms}}V_{{Rk,s,a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,ca}}V_{{Rk,s,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// The header shows the ratio as the larger of the anchor and connection quotients,
				// and cell 3 below prints that maximum.
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"max\\left(\\frac{{V ^\\star_{{a,x}}}}{{\\phi_{{Ms}}V_{{Rk,s,a,x}}}};\\frac{{V ^\\star_{{a,x}}}}{{\\phi_{{Ms,ca}}V_{{Rk,s,c,x}}}}\\right)", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(relaiProof.AnchorRail.Vsa_x == null ? "N/A" : relaiProof.AnchorRail.Vsa_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(relaiProof.AnchorRail.Vsa_x == null ? "N/A" : relaiProof.AnchorRail.Vsa_x.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(relaiProof.AnchorRail.Vsc_x == null ? "N/A" : relaiProof.AnchorRail.Vsc_x.VRdsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// The ratio cell prints Math.Max of the two β values with two decimals. For 0.62
				// and 0.71 the cell reads "0.71".
				table.Cells[0, 3].Content = new TableCells.ValueCell(relaiProof.AnchorRail.Vsa_x == null ? "N/A" : Math.Max(relaiProof.AnchorRail.Vsa_x.Beta, relaiProof.AnchorRail.Vsc_x.Beta).ToString("0.00"), PageFrame.Font);
			}

			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Appends the anchor-to-channel connection steel check in x, V*a,x ≤ φMs,ca·VRk,s,c,x, to
		/// whatever the base section prints.
		/// </summary>
		protected override void PrintConnectionAnchorChannel(Graphics g)
		{
			// The base section runs first, so this block always follows the base output on the
			// page.
			base.PrintConnectionAnchorChannel(g);
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

			var w = PageFrame.ClientBound.Width - 2;
			var widths = new[] { .12 * w, .12 * w, .12 * w, .01 * w, .12 * w, .12 * w };
			// Takes the connection entry Vsc_x of the most loaded anchor. The guards below match
			// those of the anchor steel section: no entry, a non-EOTA proof or β of zero.
			var anchorProof = proof.Vsc_x;

			if (anchorProof == null || !(anchorProof.Proof is IAnchorProofEOTA))
				return;
			var item = (anchorProof.Proof as IAnchorProofEOTA).MaxProofs.Vsc_x;

			var max = item;
			var anchorIndex = anchorProof.Index + 1;

			if (max.Beta == 0d)
				return;

			PageFrame.OutTextRow(topSpace: false);

			CheckPagination(6);
			var dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + max.dx.Value(_linearUnit), _linearUnit);

			PageFrame.OutTextRowf(g, $"{ResultResources.ShearLoad} {ResultResources.Longitudinal}, {ResultResources.Anchor} {anchorIndex}", nextRow: false);
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.2"}");

			// Here the red note comes before the formula. In the anchor steel section it comes
			// after.
			if (max.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			// The top-space row is always written here, not only on the first row of a page.
			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);

			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{a,x}} \\le \\phi_{{Ms,ca}} V_{{Rk,s,c,x}}");

			CheckPagination(5);

			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Unlike the other sections, this one fills header and cells without checking which
			// page the current row is on.
			table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,s,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
			table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,ca}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
			table.HeaderCells[2].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
			table.HeaderCells[3].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
			table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,ca}}V_{{Rk,s,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

			table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\beta=\\frac{{V^\\star_{{a,x}}}}{{\\phi_{{Ms,ca}}V_{{Rk,s,c,x}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

			for (var i = 0; i < table.Colums; i++)
				table.Cells[0, i].IsDrawCellFrame = false;

			table.Cells[0, 0].Content = new TableCells.ValueCell(item.VRksc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
			// φMs,ca is printed as the reciprocal of GammaMsc_x with two decimals, following the
			// same convention as the anchor steel table.
			table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{item.GammaMsc_x.ToString("0.00")}", PageFrame.Font);
			table.Cells[0, 2].Content = new TableCells.ValueCell(item.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
			table.Cells[0, 3].Content = new TableCells.FormatCell(getCompareSign(item.VaEd_x.ValueSI, item.VRdsc_x.ValueSI), PageFrame.Font);
			table.Cells[0, 4].Content = new TableCells.FormatCell(item.VRdsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
			table.Cells[0, 5].Content = new TableCells.FormatCell(GetStressText(item.Beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);

			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Appends the lip shear check in x for the bolt with the highest utilisation, V*cb,x ≤
		/// φMs,l,x·VRk,s,l,x, to the base lip section.
		/// </summary>
		protected override void PrintChannelProofs_LipsShear(Graphics g)
		{
			// The base lip output is printed first, and this block follows it.
			base.PrintChannelProofs_LipsShear(g);
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
			// Bolt proofs are grouped by diameter, and only those matching the selected bolt's
			// diameter are used.
			var boltProofs = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
			// The returned index selects the bolt with the largest β in x. It is used both to
			// index boltProofs and, plus one, as the screw number in the heading.
			var boltIndex = proof.GetMaxBeta_Vsl_x_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
			var boltProof = boltProofs[boltIndex];

			// A β of zero skips the section. Unlike the anchor sections, this one has no null
			// guard, so boltProofs and the index must be valid.
			if (boltProof.BetaVsl_x == 0)
				return; 

			var w = PageFrame.ClientBound.Width - 2;
			// Eight columns summing to 0.77 of w. Column 5 (0.01 of w) holds the comparison sign,
			// and the two 0.14 columns take the wider design-resistance and β headers.
			var widths = new[] { .10 * w, .10 * w, .10 * w, .10 * w, .08 * w, .01 * w, .14 * w, .14 * w };

			PageFrame.OutTextRow(topSpace: false);

			CheckPagination(8);
			// The heading names the governing bolt one-based; bolt index 2 prints as "Screw 3".
			PageFrame.OutTextRowf(g, $"{ResultResources.MaximumShearloadBolt} {ResultResources.Longitudinal}: {ResultResources.Screw} {boltIndex + 1}", nextRow: false);
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.2"}");
			PageFrame.OutTextRow(topSpace: false);

			if (boltProof.BetaVsl_x > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			CheckPagination(2);
			// The top-space row is added only when the cursor is on the first row of a page, the
			// same as in the anchor steel section.
			if (PageFrame.RowOfPage == 1)
				PageFrame.OutTextRow(topSpace: true);

			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{cb,x}} \\le \\phi_{{Ms,l}} V_{{Rk,s,l,x}}");

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);

			// The second formula shows that the effective factor is the product of φinst and
			// φMs,l, which the table reports in columns 1 to 3.
			PageFrame.Formulas.OutTextRow(g, $"\\phi_{{Ms,l,x}} = \\phi_{{inst}} \\cdot \\phi_{{Ms,l}}");

			CheckPagination(5);

			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,s,l,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,l}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"\\phi_{{inst}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,l,x}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"V^\\star_{{cb,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\phi_{{Ms,l,x}} V_{{Rk,s,l,x}}{ _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[7].Content = new TableCells.LaTeXCell($"\\beta=\\frac{{V^\\star_{{cb,x}}}}{{\\phi_{{Ms,l,x}} V_{{Rk,s,l,x}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(boltProof.VRksl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{boltProof.GammaMs_l.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell($"1/{boltProof.GammaInst.ToString("0.00")}", PageFrame.Font);
				// The combined factor is printed as the reciprocal of the product of both gammas.
				// For GammaMs_l = 1.8 and GammaInst = 1.2 the cell reads "1/2.16".
				table.Cells[0, 3].Content = new TableCells.ValueCell($"1/{(boltProof.GammaMs_l * boltProof.GammaInst).ToString("0.00")}", PageFrame.Font);

				table.Cells[0, 4].Content = new TableCells.FormatCell(boltProof.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// The comparison uses the bolt's design action Vcb_Ed_x against the design lip
				// resistance VRdsl_x, both in SI.
				table.Cells[0, 5].Content = new TableCells.FormatCell(getCompareSign(boltProof.Vcb_Ed_x.ValueSI, boltProof.VRdsl_x.ValueSI), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.FormatCell(boltProof.VRdsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 7].Content = new TableCells.FormatCell(GetStressText(boltProof.BetaVsl_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);
			}

			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Appends the concrete pry-out check in x to the base output. It prints the check table
		/// and then a second table of the factors behind NRk,c.
		/// </summary>
		protected override void PrintConcretePryOutFailure(Graphics g)
		{
			// The base pry-out output is printed first.
			base.PrintConcretePryOutFailure(g);
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
			// No section is printed when the most loaded anchor has no Vcp_x entry or that entry
			// is not an EOTA proof.
			if (proof.Vcp_x == null || !(proof.Vcp_x.Proof is IAnchorProofEOTA))
				return;

			var w = PageFrame.ClientBound.Width - 2;
			// Seven columns summing to 0.69 of w. Column 2 stays empty, column 3 (0.08) holds the
			// action and column 4 (0.01) the sign.
			var widths = new[] { .12 * w, .12 * w, .12 * w, .08 * w, .01 * w, .12 * w, .12 * w };

			var anchorProof = proof.Vcp_x.Proof as IAnchorProofEOTA;
			var item = anchorProof.MaxProofs.Vcp_x;
			if (item.Beta == 0d)
				return;

			PageFrame.OutTextRow(topSpace: false);
			// B(...) wraps the section title; the clause reference is placed on the same row
			// through the TAB tag.
			PageFrame.OutTextRowf(g, B($"{ResultResources.ShearLoad} - {ResultResources.ConcretePryOutFailure}"), nextRow: false);
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.4"}");

			PageFrame.OutTextRow(topSpace: false);

			// The printed load position is the x of the first point load plus the proof's offset
			// dx, in _linearUnit. Pointloads must therefore contain at least one entry. For x =
			// 250 and dx = 50 the text shows 300.
			var x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProof.MaxProofs.Vcp_x.dx.Value(_linearUnit), _linearUnit);
			// The boolean passed is true only when β is below the limit. When β is above the
			// limit, the red note below is placed on the same PageFrame.Row at the current X.
			PageFrame.OutTextRowf(g, $"{ResultResources.ShearLoad} {ResultResources.Longitudinal}, {ResultResources.Anchor} {proof.Vcp_x.Index + 1}, {ResultResources.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}", item.Beta < ProgramProperties.MaxStressUtilization);

			// The strict comparison means β equal to the limit yields neither a row advance from
			// the call above nor a red note.
			if (item.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);
			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{a,x}} \\le \\phi_{{Mc}}V_{{Rk,cp,x}}");

			CheckPagination(5);
			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,cp,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// Header 2 is an empty LaTeX cell, and cell 2 is never filled, so this column only
				// adds space.
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}V_{{Rk,cp,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\beta=\\frac{{V^\\star_{{a,x}}}}{{\\phi_{{Mc}}V_{{Rk,cp,x}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.VRk_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// φMc is printed as 1/GammaM_c with two decimals.
				table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{item.GammaM_c.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.FormatCell(getCompareSign(item.VaEd_x.ValueSI, item.VRd_cp_x.ValueSI), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// The concrete checks call the one-argument GetStressText, without passing the
				// utilisation limit.
				table.Cells[0, 6].Content = new TableCells.FormatCell(GetStressText(item.Beta), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			// The second table has eight columns summing to 0.92 of w, for k8, NRk,c, the four ψ
			// factors and the two edge distances.
			var widths2 = new[] { .12 * w, .12 * w, .12 * w, .12 * w, .08 * w, .12 * w, .12 * w, .12 * w };
			// Moves back one row before the second table so it sits directly under the first one.
			PageFrame.Row -= 1;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths2);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"k_8", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"N_{{Rk,c}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"\\psi_{{ch,s,N}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell("\\psi_{ch,e,N}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"c_{{2,1}} { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"c_{{2,2}} { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\psi_{{ch,c,N}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[7].Content = new TableCells.LaTeXCell($"\\psi_{{re,N}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.k8.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(item.NRkc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell($"{item.Psi_sN_x.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell($"{item.Psi_eN_x.ToString("0.00")}", PageFrame.Font);

				// The edge distances c2,1 and c2,2 are printed only when the matching geometry
				// flag EdgeE1 or EdgeE2 is set, and "N/A" otherwise.
				table.Cells[0, 4].Content = new TableCells.ValueCell($"{(Position.Geometry.EdgeE1 ? item.c21.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell($"{(Position.Geometry.EdgeE2 ? item.c22.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.ValueCell($"{item.Psi_cN_x.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 7].Content = new TableCells.ValueCell($"{item.Psi_reV.ToString("0.00")}", PageFrame.Font);
			}

			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Prints the concrete edge failure check in x for the most loaded anchor. It consists of
		/// the check, the formula chain for VRk,c,x and four stacked tables of the values used. It
		/// replaces the base output.
		/// </summary>
		protected override void PrintConcreteEdgeFailure_longitudinalLoad(Graphics g)
		{
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
			if (proof.Vc_x == null || !(proof.Vc_x.Proof is IAnchorProofEOTA))
				return;

			var w = PageFrame.ClientBound.Width - 2;
			// All four tables share seven columns of 0.12 of w each, which is 0.84 of w.
			var widths = new[] { .12 * w, .12 * w, .12 * w, .12 * w, .12 * w, .12 * w, .12 * w };

			var anchorProof = proof.Vc_x.Proof as IAnchorProofEOTA;
			var item = anchorProof.MaxProofs.Vc_x;

			if (item.Beta == 0d)
				return;

			PageFrame.OutTextRow(topSpace: false);

			// The position printed in the heading is the first point load x plus the Vc_x offset
			// dx. For example, 400 + (−100) mm prints 300 mm.
			var x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProof.MaxProofs.Vc_x.dx.Value(_linearUnit), _linearUnit);
			PageFrame.OutTextRowf(g, $"{ResultResources.ShearLoad} {ResultResources.Longitudinal}, {ResultResources.Anchor} {proof.Vc_x.Index + 1}, {ResultResources.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}", nextRow: false);
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.3"}");

			if (item.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);

			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{a,x}} \\le \\phi_{{Mc}}V_{{Rk,c,x}} ");

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);

			// The formula rows run from the check itself to the factored resistance, the basic
			// resistance, the areas and then the ψ factors. The tables below list the values in
			// roughly that order.
			PageFrame.Formulas.OutTextRow(g, $"V_{{Rk,c,x}} = V^0_{{Rk,c,x}} \\cdot \\frac{{A_{{c,V}} }}{{ A^0_{{c,V}}}} \\cdot \\psi_{{s,V}} \\cdot \\psi_{{h,V,}} \\cdot \\psi_{{re,V}}");
			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);
			// With nextRow: false, the α/β definition on the next line is written on the same row,
			// starting at _tabs[2]. This string is not interpolated, so it uses single braces.
			PageFrame.Formulas.OutTextRow(g, "V^{0}_{Rk,c,x}=k_{9} \\cdot d_{a} ^{\\alpha} \\cdot l_{f} ^{\\beta} \\cdot \\sqrt{f'_c} \\cdot c_{2}^{1,5}   ", nextRow: false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2], "\\alpha = 0,1 \\cdot \\left( \\frac {l_{f}} {c_{2}} \\right)^{0,5}  \\beta = 0,1 \\cdot \\left( \\frac {d_{a}} {c_{2}} \\right)^{0,2}");
			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);
			// The reference area and the actual area share one row, with the second formula
			// starting at _tabs[1].
			PageFrame.Formulas.OutTextRow(g, "A_{c,V}^{0}=4,5 \\cdot c_{2}^{2}", nextRow: false);
			PageFrame.Formulas.OutTextRow(g, _tabs[1], "A_{c,V} =\\left [ { \\left( min(c_{1,1}; \\, 1,5 \\cdot  c_{2} \\right)  +  min \\left( c_{1,2}; \\, 1,5 \\cdot  c_{2} \\right) }  \\right ]\\cdot  min \\left( h; \\, 1,5 \\cdot  c_{2} \\right)");

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);
			PageFrame.Formulas.OutTextRow(g, "\\psi_{s,V} = 0,7+0,3 \\cdot \\frac {c_{1}} {1,5 \\cdot c_{2}} \\leq 1");
			PageFrame.OutTextRow(topSpace: true);
			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);
			PageFrame.Formulas.OutTextRow(g, "\\psi_{h,V} = \\left( \\frac {1,5 \\cdot c_{2}} {h} \\right)^{0,5} \\geq 1");

			CheckPagination(5);
			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// Column 2 has an empty header and no cell, the same spacing column used in the
				// pry-out table.
				table.HeaderCells[2].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\beta=\\frac {{V^\\star_{{a,x}}}}{{\\phi_{{Mc}}V_{{Rk,c,x}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				// The resistance column uses the VRk_c_xx / VRd_c_xx pair, and β compares VaEd_x
				// with VRd_c_xx.
				table.Cells[0, 0].Content = new TableCells.ValueCell(item.VRk_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{item.GammaM_c.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.FormatCell(getCompareSign(item.VaEd_x.ValueSI, item.VRd_c_xx.ValueSI), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.FormatCell(GetStressText(item.Beta), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			// Each following table steps back one row first so the four tables stack without blank
			// rows between them.
			PageFrame.Row -= 1;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"k_9", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"l_f { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"d_a { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"c_{{2}} \\,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\alpha", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\beta", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// The header shows the MPa symbol while the value is formatted in N_mm2 (from the
				// static import of Distributedload). Since 1 MPa = 1 N/mm², the number matches the
				// header.
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"f'_c [{Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.k9.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(item.lf.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(item.da.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.c1.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.ValueCell(item.Alfa_xx.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.Beta_xx.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.ValueCell(item.fck_cyl.ToString(N_mm2, false), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row -= 1;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V^0_{{Rk,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"c_{{1,1}} \\,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"c_{{1,2}} \\,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"h { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"A_{{c,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"A^0_{{c,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\psi_{{s,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.V0Rkc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// c1,1 and c1,2 come from the position geometry, not from the proof item, and
				// print "N/A" when EdgeC11 or EdgeC12 is false.
				table.Cells[0, 1].Content = new TableCells.ValueCell(Position.Geometry.EdgeC11 ? Position.Geometry.c11.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(Position.Geometry.EdgeC12 ? Position.Geometry.c12.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.h.ToString(_linearUnit, false), PageFrame.Font);
				// Areas are always printed in mm², whatever linear unit the rest of the table
				// uses.
				table.Cells[0, 4].Content = new TableCells.ValueCell(item.Ac_V_xx.ToString(Surface.mm2, false), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.A0c_V_xx.ToString(Surface.mm2, false), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.ValueCell(item.Psi_sV.ToString("0.00"), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row -= 1;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"\\psi_{{h,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\psi_{{re,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// In the last table only the first two columns carry data; the other headers are
				// empty format cells, so the table keeps the shared seven-column grid.
				table.HeaderCells[2].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.Psi_hV.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(item.Psi_reV.ToString("0.00"), PageFrame.Font);
			}

			table.Draw(g, PageFrame);
		}

		/// <summary>
		/// Prints the concrete edge check for a load parallel to the edge (the 90° case) in x. Its
		/// structure matches the perpendicular edge section, with the 90° resistance, areas and
		/// factors. It replaces the base output.
		/// </summary>
		protected override void PrintConcreteEdge90Failure_longitudinalLoad(Graphics g)
		{
			var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
			if (proof.Vc90_x == null || !(proof.Vc90_x.Proof is IAnchorProofEOTA))
				return;

			var w = PageFrame.ClientBound.Width - 2;
			// Seven columns summing to 0.84 of w. Column 4 (0.07) holds the sign and the last
			// column is 0.17 wide for the β header.
			var widths = new[] { .12 * w, .12 * w, .12 * w, .12 * w, .07 * w, .12 * w, .17 * w };

			var anchorProof = proof.Vc90_x.Proof as IAnchorProofEOTA;
			var item = anchorProof.MaxProofs.Vc90_x;
			if (item.Beta == 0d)
				return;

			PageFrame.OutTextRow(topSpace: false);
			// The load position is first point load x plus the Vc90_x offset. In this section it
			// is printed on its own row rather than in the heading.
			var x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProof.MaxProofs.Vc90_x.dx.Value(_linearUnit), _linearUnit);
			PageFrame.OutTextRowf(g, $"{ResultResources.ShearLoad} {ResultResources.Longitudinal}, {ResultResources.ParallelToEdge}, {ResultResources.Anchor} {proof.Vc90_x.Index + 1}", nextRow: false);
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.3"}");

			// This call has no nextRow argument, and the heading above uses nextRow: false. The
			// position text therefore starts a row of its own after the heading row.
			PageFrame.OutTextRowf(g, $"{ResultResources.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}");


			PageFrame.OutTextRow(topSpace: false);

			if (item.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResources.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

			CheckPagination(2);
			// The extra top space is added only on the first row of a page. A spacer row follows
			// the formula in every case.
			if (PageFrame.RowOfPage == 1)
				PageFrame.OutTextRow(topSpace: true);
			PageFrame.Formulas.OutTextRow(g, $"V^\\star_{{a,x}} \\le \\phi_{{Mc}}V_{{Rk,c,x,90^{{\\circ}}}}");
			PageFrame.OutTextRow(topSpace: true);

			CheckPagination(2);
			PageFrame.OutTextRow(topSpace: true);

			// The resistance formula adds a factor of 2, ψch and a 1/na term compared with the
			// perpendicular case. The tables print the computed 90° values.
			PageFrame.Formulas.OutTextRow(g, $"V_{{Rk,c,x}} = 2 \\cdot V^0_{{Rk,c,x}} \\cdot \\frac{{A_{{c,V}} }}{{ A^0_{{c,V}}}} \\cdot \\psi_{{s,V}} \\cdot \\psi_{{h,V}} \\cdot \\psi_{{ch}}, \\cdot \\psi_{{re,V}} \\cdot \\frac1 {{ n_a}}");

			CheckPagination(5);
			var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V_{{Rk,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"V^\\star_{{a,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				// The design resistance and β columns use the 90° pair VRkc_x90 / VRdc_x90.
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,x,90^{{\\circ}}}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\beta=\\frac{{V^\\star_{{a,x}}}}{{\\phi_{{Mc}}V_{{Rk,c,x,90^{{\\circ}}}}}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.VRkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell($"1/{item.GammaM_c.ToString("0.00")}", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.FormatCell(getCompareSign(item.VaEd_x.ValueSI, item.VRdc_x90.ValueSI), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.FormatCell(GetStressText(item.Beta), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			// Steps back one row so the parameter table follows the check table without a gap, as
			// in the other chained tables.
			PageFrame.Row -= 1;
			CheckPagination(5);

			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"k_9", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"l_f { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"d_a { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"c_1 { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"\\alpha", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"\\beta", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"f'_c [{Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.k9.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(item.lf.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(item.da.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.c1.ToString(_linearUnit, false), PageFrame.Font);
				table.Cells[0, 4].Content = new TableCells.ValueCell(item.Alfa_xx.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.Beta_xx.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.ValueCell(item.fck_cyl.ToString(N_mm2, false), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row -= 1;
			CheckPagination(5);

			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"V^0_{{Rk,c,x}} { _pointloadUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"c_{{2,1}} { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.LaTeXCell($"c_{{2,2}} { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				table.HeaderCells[3].Content = new TableCells.LaTeXCell($"h { _linearUnitSymbol}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.LaTeXCell($"A_{{c,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.LaTeXCell($"A^0_{{c,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.LaTeXCell($"\\psi_{{s,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new TableCells.ValueCell(item.V0Rkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
				// In this section the edge distances come from the proof item (c21, c22) and are
				// controlled by EdgeE1 and EdgeE2, printing "N/A" when a flag is false.
				table.Cells[0, 1].Content = new TableCells.ValueCell(Position.Geometry.EdgeE1 ? item.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
				table.Cells[0, 2].Content = new TableCells.ValueCell(Position.Geometry.EdgeE2 ? item.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
				table.Cells[0, 3].Content = new TableCells.ValueCell(item.h.ToString(_linearUnit, false), PageFrame.Font);
				// The 90° areas are printed in mm², like the areas in the perpendicular section.
				table.Cells[0, 4].Content = new TableCells.ValueCell(item.Acv90.ToString(Surface.mm2, false), PageFrame.Font);
				table.Cells[0, 5].Content = new TableCells.ValueCell(item.A0cv90.ToString(Surface.mm2, false), PageFrame.Font);
				table.Cells[0, 6].Content = new TableCells.ValueCell(item.Psi_sv90.ToString("0.00"), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row -= 1;
			CheckPagination(5);

			table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new TableCells.LaTeXCell($"\\psi_{{h,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[1].Content = new TableCells.LaTeXCell($"\\psi_{{re,V}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[2].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[3].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[4].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[5].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
				table.HeaderCells[6].Content = new TableCells.FormatCell($"", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };

				for (var i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				// The last table reports the 90° height factor Psi_hV90 together with Psi_reV,
				// which is the same field the perpendicular section uses.
				table.Cells[0, 0].Content = new TableCells.ValueCell(item.Psi_hV90.ToString("0.00"), PageFrame.Font);
				table.Cells[0, 1].Content = new TableCells.ValueCell(item.Psi_reV.ToString("0.00"), PageFrame.Font);
			}

			table.Draw(g, PageFrame);
		}

		#endregion Temporarily override methods
	}
}
