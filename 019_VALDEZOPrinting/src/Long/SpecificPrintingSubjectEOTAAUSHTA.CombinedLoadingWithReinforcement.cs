/*
 * Prints the combined tension and shear interaction check for the most heavily loaded anchor of
 * the selected rail, as a heading, a formula and a run of seven-column tables. All values come
 * from the concrete interaction proof of that anchor. Output goes through the shared PageFrame
 * cursor, so each block starts at the row where the previous one ended. Every table follows the
 * same steps: check pagination, build the table at the current Y, fill the headers and body row 0
 * only while the current row is still on the current page, then draw. Five tables always follow
 * the formula; three more follow only when the anchor has edge c21 or c22.
 */
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
	partial class SpecificPrintingSubjectEOTAAUSHTA
	{
		/// <summary>
		/// Writes everything for the combined loading block in one pass. It reads its data from
		/// _calculationService, Position and interactionConcrete and changes no proof data. It only
		/// moves PageFrame's row and page cursor.
		/// </summary>
		protected void PrintCombinedLoading_With_Reinforcement( Graphics g )
		{
			// Assumes the selected rail's proof implements IRailProofEOTA. Otherwise the as-cast
			// yields null and the member access throws a NullReferenceException.
			var anchor = ( _calculationService.SelectedRail.Proof as IRailProofEOTA )
				.AnchorProofTotal.MaxLoadedAnchor;

			// With no interaction result the method prints nothing at all, not even the heading.
			if( anchor.Nc_p_sp_Vc_cp_Interaction == null )
			{
				return;
			}

			// The tables are two units narrower than the client area and start one unit in from
			// its left edge, so they sit inside the page frame.
			var width = PageFrame.ClientBound.Width - 2;
			// Seven equal columns of 0.14 width each add up to 0.98 of the table width. With width
			// 100, each column is 14 and together they take 98.
			var columnWidths = new[]
			{
				0.14*width,
				0.14*width,
				0.14*width,
				0.14*width,
				0.14*width,
				0.14*width,
				0.14*width,
			};

			// Uses the same as-cast precondition as the rail proof above. The interaction proof
			// must implement IAnchorProofEOTA, or the next line throws.
			var maxProof = anchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
			// interactionConcrete feeds every value in the tables below. Its Beta decides the pass
			// or fail marking of the heading row.
			var interactionConcrete = maxProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;

			// Leaves an empty row, then prints the bold section title.
			PageFrame.OutTextRow( false );
			PageFrame.OutTextRowf( g, B( $"{ResultResource.CombinedLoading}" ), false );

			//Заголовок
			PageFrame.OutTextRowf( g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 8.2.2"}" );

			//Расстояние между анкером и точкой результирующей сдвигающей силы
			var dx =
				SellaVia.Measurement.MeasurementBase<SellaVia.Measurement.Linear, SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear>>.Create(
					Position.Loads.Pointloads[ 0 ].x[ _linearUnit ]
					+ maxProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx.Value( _linearUnit ),
					_linearUnit );

			// The anchor index is zero-based in the proof and printed one-based, so index 0 prints
			// as anchor 1. The final argument is true only when Beta is strictly below
			// MaxStressUtilization.
			PageFrame.OutTextRowf( g
				, $"{ResultResource.ShearLoad}, " +
				 $"{ResultResource.Anchor} {( anchor.Nc_p_sp_Vc_cp_Interaction.Index + 1 )}, " +
				 $"{ResultResource.loadPosition} {V( "x", "cb,1" )} = {dx.ToString( _linearUnit )}"
				 , interactionConcrete.Beta < ProgramProperties.MaxStressUtilization );

			// Beta above the limit adds a bold red failure note on the same row, at the current X.
			// When Beta exactly equals the limit, the flag above is false and no note is printed
			// either.
			if( interactionConcrete.Beta > ProgramProperties.MaxStressUtilization )
			{
				PageFrame.OutTextRowf( g
					, PageFrame.Current.X
					, PageFrame.Row
					, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>"
					, true
					, System.Drawing.Color.Red );
			}

			// Called before each block with a row count (2, 5 or 6 here) that differs per block.
			CheckPagination( 2 );

			PageFrame.OutTextRow( true );

			// The interaction formula is rendered as LaTeX through PageFrame.Formulas, above the
			// tables that list its terms.
			PageFrame.Formulas.OutTextRow( g, "\\left(\\frac{N^\\star_a }{\\phi_i N_{Rk,i}}\\right) + \\left(\\frac{N^\\star_{re,y} }{\\phi_{re} N_{st}}\\right) + \\left(\\frac{V^\\star_{a, x} }{\\phi_i V_{Rk, x,i}}\\right) \\le 1" );

			CheckPagination( 5 );
			// Each table is placed 1.5 units above the current Y, so it hugs the text above. Only
			// body row 0 is ever filled.
			var table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2 , 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			// Header cells draw no frame of their own; each header content sets FrameCell bottom
			// instead, so only a rule under the headings shows.
			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Headers and values are filled only while the current row is still on the current
			// page. Otherwise Draw runs on an empty table. All later tables use the same check.
			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				// Headers are assigned out of index order. The resulting layout is: 0 load, 1
				// concrete cone, 2 pull-out, 3 splitting, 4 blow-out, 5 governing resistance, 6
				// ratio. The body row below follows the same order.
				table.HeaderCells[ 0 ].Content = new LaTeXCell( "N^\\star_a " + _pointloadUnitSymbol, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_{{Mc}}N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_{{Mc}}N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new LaTeXCell( $"\\phi_{{Mc}}N_{{Rk,sp}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new LaTeXCell( $"\\phi_{{Mc}}N_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"\\phi_{{Mc}}N_{{Rk}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{N^\\star_a}{\\phi_{Mc}N_{Rk}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				// Removes the frames of the single body row, so only the header's bottom rule
				// separates headings from values.
				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				table.Cells[ 0, 0 ].Content = new ValueCell( interactionConcrete.TensionAnchorProof.NaEd.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 2 ].Content = new ValueCell( interactionConcrete.TensionAnchorProof.NRd_p.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 1 ].Content = new ValueCell( interactionConcrete.TensionAnchorProof.NRd_c.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				// Splitting is optional. Without an Nsp proof the cell reads "N/A" and splitting
				// takes no part in the governing values below.
				table.Cells[ 0, 3 ].Content = new ValueCell( interactionConcrete.TensionAnchorProof.Nsp != null
					? interactionConcrete.TensionAnchorProof.Nsp.NRd_sp.ToString( _pointloadUnit, _mainPointloadUnitFormat, false )
					: "N/A", PageFrame.Font );
				// The blow-out column of this table always shows "N/A".
				table.Cells[ 0, 4 ].Content = new ValueCell( "N/A", PageFrame.Font );

				// The governing resistance is the smallest of NRd_p, NRd_c and, when present,
				// NRd_sp. For p = 20, c = 15 and sp = 12 it is 12. When p equals c, the ternary
				// takes NRd_c.
				SellaVia.Measurement.Pointload NRd_min = interactionConcrete.TensionAnchorProof.NRd_p < interactionConcrete.TensionAnchorProof.NRd_c ? interactionConcrete.TensionAnchorProof.NRd_p : interactionConcrete.TensionAnchorProof.NRd_c;

				if( interactionConcrete.TensionAnchorProof.Nsp != null &&
					interactionConcrete.TensionAnchorProof.Nsp.NRd_sp < NRd_min )
				{
					NRd_min = interactionConcrete.TensionAnchorProof.Nsp.NRd_sp;
				}

				table.Cells[ 0, 5 ].Content = new ValueCell( NRd_min.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );

				// Despite its name, Beta_N_min holds the largest tension ratio among pull-out,
				// cone and, when present, splitting. For 0.4, 0.6 and sp 0.5 it is 0.6. The
				// governing ratio is the highest utilization, while the governing resistance above
				// is the lowest.
				double Beta_N_min = interactionConcrete.TensionAnchorProof.Beta_N_p > interactionConcrete.TensionAnchorProof.Beta_N_c ? interactionConcrete.TensionAnchorProof.Beta_N_p : interactionConcrete.TensionAnchorProof.Beta_N_c;

				if( interactionConcrete.TensionAnchorProof.Nsp != null && interactionConcrete.TensionAnchorProof.Nsp.Beta > Beta_N_min )
				{
					Beta_N_min = interactionConcrete.TensionAnchorProof.Nsp.Beta;
				}

				table.Cells[ 0, 6 ].Content = new FormatCell( GetStressText( Beta_N_min ), PageFrame.Font );

			}

			// The table is drawn even when its cells were left empty by the page check.
			table.Draw( g, PageFrame );

			// The c11 edge label appears only when the shear proof has that edge. It takes one row
			// plus an empty row.
			if( interactionConcrete.ShearAnchorProof.HasEdgeC11 )
			{
				CheckPagination( 6 );

				PageFrame.OutTextRowf( g, $"{ResultResource.Edge} {V( "c", "11" )}" );

				PageFrame.OutTextRow( false );
			}

			// Steps the row cursor back by one before the next table is positioned. Each later
			// table uses the same step.
			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The second table lists shear in y with the cone and pry-out resistances. Columns 3
			// and 4 stay blank.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new LaTeXCell( $"V^\\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_{{Mc}} V_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_{{Mc}} V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"V_{{Rk,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{V^\\star_{a,y}}{\\phi_{Mc} V_{Rk,y}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				// Load, cone and pry-out values fill columns 0 to 2 in the same order as their
				// headers.
				table.Cells[ 0, 0 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VaEd.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 1 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VRd_c.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 2 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VRd_cp.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );

				// The governing column prints VRd_cp, matching the ratio shown, which is
				// Beta_V_cp.
				table.Cells[ 0, 5 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VRd_cp.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 6 ].Content = new FormatCell( GetStressText(
					interactionConcrete.ShearAnchorProof.Beta_V_cp
				) , PageFrame.Font );
			}

			table.Draw( g, PageFrame );

			PageFrame.Row -= 1;
			CheckPagination( 5 );

			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				// The third table shows the supplementary reinforcement values in the same
				// seven-column grid.
				table.HeaderCells[ 0 ].Content = new LaTeXCell( $"N^\\star_{{re,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_{{re}}N_{{st}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{V^\\star_{a,y}}{\\phi_{Mc}V_{Rk,y}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				// When the reinforcement is missing or not of the EOTA AUS type, the headers are
				// printed over an empty body row.
				var supplementaryReinforcement = interactionConcrete.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
				if( supplementaryReinforcement != null )
				{					
					table.Cells[ 0, 0 ].Content = new ValueCell( supplementaryReinforcement.Nre.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
					table.Cells[ 0, 1 ].Content = new ValueCell( supplementaryReinforcement.Phi_re_Sum_Nstj.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
					
					// Phi_re is a plain number with two decimals, so 0.8 prints as "0.80".
					table.Cells[ 0, 2 ].Content = new ValueCell( supplementaryReinforcement.Phi_re.ToString( "0.00" ), PageFrame.Font );

					table.Cells[ 0, 5 ].Content = new ValueCell( supplementaryReinforcement.VaEd.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
					// A reinforcement ratio of zero or below prints "N/A" instead of a formatted
					// utilization.
					table.Cells[ 0, 6 ].Content = new FormatCell( supplementaryReinforcement.Beta_re > 0 ? GetStressText( supplementaryReinforcement.Beta_re ) : "N/A", PageFrame.Font );
				}
			}

			table.Draw( g, PageFrame );
						
			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The fourth table shows pry-out shear in x, taken from Vcp_x.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new LaTeXCell( $"V^\\star_{{a,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_Mc V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_Mc V_{{Rk,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"\\phi_{{Mc}} V_{{Rk,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{V^\\star_{a,x}}{\\phi_{Mc}V_{Rk,x}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				// Without a Vcp_x proof, columns 0, 1, 2 and 5 read "N/A".
				table.Cells[ 0, 0 ].Content = new ValueCell( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.VaEd_x.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );
				table.Cells[ 0, 1 ].Content = new ValueCell( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.VRd_cp_x.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );
				table.Cells[ 0, 2 ].Content = new ValueCell( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.VRk_cp_x.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );

				// The null-conditional access leaves VRd null when Vcp_x is absent, which the next
				// line turns into "N/A".
				var VRd = interactionConcrete.Vcp_x?.VRd_cp_x;
				table.Cells[ 0, 5 ].Content = new ValueCell( VRd != null ? VRd.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );

				// A missing Vcp_x counts as ratio 0, which prints "N/A" below, the same as a ratio
				// that is not positive.
				var beta = ( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.Beta : 0 );
				
				table.Cells[ 0, 6 ].Content = new FormatCell( beta > 0 ? GetStressText( beta ) : "N/A", PageFrame.Font );

			}

			table.Draw( g, PageFrame );

			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The fifth table shows the summed interaction with exponent 1.5 for edge c11. It has
			// a formula in the header and the computed sum and utilization in the body.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Computed before the page check, because both the sum cell and the utilization cell
			// use it to choose highlighted or plain text.
			var compareXY_c11 = ( interactionConcrete.Utilization_Beta_comp_c11_HAL_Exp_15 >
					ProgramProperties.MaxStressUtilization );

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };				
				table.HeaderCells[ 2 ].Content = new LaTeXCell( "\\left(\\frac{N^\\star_{a}}{\\phi_i N_{Rk,i}}\\right)^{1,5}+\\left(\\frac{V^\\star_{a,y}}{\\phi_i V_{Rk,y,i}}\\right)^{1,5} \\left(\\frac{V^\\star_{a,x}}{\\phi_i V_{Rk,x,i}}\\right)^{1,5}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new LaTeXCell( "\\le", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				// "N1" follows the current culture, so the limit may print as "1.0" or "1,0".
				table.HeaderCells[ 5 ].Content = new ValueCell( 1.0.ToString("N1"), PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\beta", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				// The sum goes through GetStressText with the limit when the utilization exceeds
				// it. Otherwise it is a plain "0.00" number. For example, 0.734 prints as "0.73".
				table.Cells[ 0, 2 ].Content = new FormatCell(
					 compareXY_c11 ? GetStressText( interactionConcrete.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization ) : interactionConcrete.Beta_comp_c11_HAL_Exp_15.ToString( "0.00" )
					, PageFrame.Font );

				// The comparison sign between the sum and the limit comes from getCompareSign with
				// MaxStressUtilization.
				table.Cells[ 0, 4 ].Content = new ValueCell( getCompareSign( interactionConcrete.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization ), PageFrame.Font );
				table.Cells[ 0, 5 ].Content = new ValueCell( 1.00.ToString("N1"), PageFrame.Font );
				
				// The utilization column uses the same flag as the sum cell, so both are
				// highlighted together or printed plain together.
				table.Cells[ 0, 6 ].Content = new FormatCell(
					 compareXY_c11 ? GetStressText( interactionConcrete.Utilization_Beta_comp_c11_HAL_Exp_15 ) : interactionConcrete.Utilization_Beta_comp_c11_HAL_Exp_15.ToString( "0.00" )
					, PageFrame.Font );
			}

			table.Draw( g, PageFrame );

			// Without edge c21 or c22 the block ends here, after the five tables above.
			if( !interactionConcrete.ShearAnchorProof.HasEdgeC21 && !interactionConcrete.ShearAnchorProof.HasEdgeC22 )
			{
				return;
			}

			// Verify if there is only edge c21 or if c21 utilisation ratio is greater than c22 utilisation ratio.
			bool useEdgeRatio21 = interactionConcrete.ShearAnchorProof.HasEdgeC21 && !interactionConcrete.ShearAnchorProof.HasEdgeC22
				|| interactionConcrete.ShearAnchorProof.HasEdgeC21 && interactionConcrete.ShearAnchorProof.HasEdgeC22 && interactionConcrete.Utilization_Beta_comp_c21_HAL >= interactionConcrete.Utilization_Beta_comp_c22_HAL;

			// Only one of the two flags can be true. With both edges present, c21 at 0.7 and c22
			// at 0.9, useEdgeRatio22 is set. With only c22, it is set as well.
			var useEdgeRatio22 = interactionConcrete.ShearAnchorProof.HasEdgeC22 && !useEdgeRatio21;

			// The c21 or c22 label is printed only when HasEdgeC11 is set. Its number follows
			// useEdgeRatio21.
			if( interactionConcrete.ShearAnchorProof.HasEdgeC11 )
			{
				CheckPagination( 6 );

				PageFrame.OutTextRowf( g, $"{ResultResource.Edge} {V( "c", useEdgeRatio21 ? "21" : "22" )}" );

				PageFrame.OutTextRow( false );
			}

			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The sixth table repeats the y shear check with the cone resistance for load parallel
			// to the edge.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new LaTeXCell( $"V^\\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,c,y,90^{{\\circ}}}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,y}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{V^\\star_{a,y}}{ \\phi_{Mc}V_{Rk,y}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				table.Cells[ 0, 0 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VaEd.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				table.Cells[ 0, 1 ].Content = new ValueCell( interactionConcrete.ShearAnchorProof.VRd_cp.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				// Without a parallel-to-edge proof, the 90° cone column reads "N/A".
				table.Cells[ 0, 2 ].Content = new ValueCell( interactionConcrete.ShearParallelToEdgeAnchorProof == null ? "N/A" : interactionConcrete.ShearParallelToEdgeAnchorProof.VRd_c.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );
				// Takes the smaller of pry-out VRd_cp and the parallel cone VRd_c, or VRd_cp alone
				// when no parallel proof exists. When the two are equal, the parallel value is
				// used.
				var VRd_HAL = ( interactionConcrete.ShearParallelToEdgeAnchorProof == null ||
					interactionConcrete.ShearAnchorProof.VRd_cp < interactionConcrete.ShearParallelToEdgeAnchorProof.VRd_c )
					? interactionConcrete.ShearAnchorProof.VRd_cp
					: interactionConcrete.ShearParallelToEdgeAnchorProof.VRd_c;


				table.Cells[ 0, 5 ].Content = new ValueCell( VRd_HAL.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ), PageFrame.Font );

				// Takes the larger of the pry-out and parallel cone ratios, falling back to
				// Beta_V_cp without a parallel proof. For 0.5 and 0.8 it shows 0.8.
				var beta_HAL = ( interactionConcrete.ShearParallelToEdgeAnchorProof == null || interactionConcrete.ShearAnchorProof.Beta_V_cp > interactionConcrete.ShearParallelToEdgeAnchorProof.Beta_V_c )
					? interactionConcrete.ShearAnchorProof.Beta_V_cp
					: interactionConcrete.ShearParallelToEdgeAnchorProof.Beta_V_c;

				table.Cells[ 0, 6 ].Content = new FormatCell( GetStressText( beta_HAL ), PageFrame.Font );
			}

			table.Draw( g, PageFrame );

			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The seventh table repeats the x shear check with both pry-out (Vcp_x) and cone
			// (Vc_x) resistances.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new LaTeXCell( $"V^\\star_{{a,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( $"\\phi_{{Mc}}V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new LaTeXCell( $"V_{{Rk,x}} {_pointloadUnitSymbol}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\frac{V^\\star_{a,x}}{V_{Rk,x}}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				table.Cells[ 0, 0 ].Content = new ValueCell( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.VaEd_x.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );
				table.Cells[ 0, 1 ].Content = new ValueCell( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.VRd_cp_x.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );
				table.Cells[ 0, 2 ].Content = new ValueCell( interactionConcrete.Vc_x != null ? interactionConcrete.Vc_x.VRd_c_xx.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );

				// Starts from the pry-out resistance and keeps it null when Vcp_x is absent. In
				// that case column 5 prints "N/A" even if Vc_x exists.
				var VRd_HAL = ( interactionConcrete.Vcp_x?.VRd_cp_x );

				// Replaces it with the cone resistance only when both exist and the cone value is
				// smaller. For 30 and 22 the result is 22.
				if( interactionConcrete.Vc_x != null && VRd_HAL != null && VRd_HAL > interactionConcrete.Vc_x.VRd_c_xx )
				{
					VRd_HAL = interactionConcrete.Vc_x.VRd_c_xx;
				}

				table.Cells[ 0, 5 ].Content = new ValueCell( VRd_HAL != null ? VRd_HAL.ToString( _pointloadUnit, _mainPointloadUnitFormat, false ) : "N/A", PageFrame.Font );

				// The ratio starts from pry-out (or 0 when Vcp_x is absent) and is raised to
				// Vc_x's ratio when that is larger. For 0.3 and 0.5 it is 0.5. A result of 0
				// prints "N/A".
				var beta = ( interactionConcrete.Vcp_x != null ? interactionConcrete.Vcp_x.Beta : 0 );

				beta = interactionConcrete.Vc_x != null && interactionConcrete.Vc_x.Beta > beta ? interactionConcrete.Vc_x.Beta : beta;

				table.Cells[ 0, 6 ].Content = new FormatCell( beta > 0 ? GetStressText( beta ) : "N/A", PageFrame.Font );
			}

			table.Draw( g, PageFrame );

			PageFrame.Row -= 1;
			CheckPagination( 5 );

			// The eighth table shows the summed interaction with exponent 1.5 for whichever of c21
			// or c22 was selected above.
			table = new FentaVan.Printing.Table.Table( PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths );
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach( n => n.IsDrawCellFrame = false );

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			var aligmentCenter = new StringFormat
			{
				LineAlignment = StringAlignment.Center,
				Alignment = StringAlignment.Near,
			};

			// Only the selected edge's utilization is compared with the limit, so an exceeded but
			// unselected edge does not set the highlight.
			var compareXY_c21_c22 = ( ( useEdgeRatio21 &&
				interactionConcrete.Utilization_Beta_comp_c21_HAL_Exp_15 >
					ProgramProperties.MaxStressUtilization ) ||
				( useEdgeRatio22 &&
					interactionConcrete.Utilization_Beta_comp_c22_HAL_Exp_15 >
						ProgramProperties.MaxStressUtilization ) );

			if( PageFrame.Page == PageFrame.PageOfRow( PageFrame.Row ) )
			{
				table.HeaderCells[ 0 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 1 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 2 ].Content = new LaTeXCell( "\\left(\\frac{N^\\star_{a}}{\\phi_i N_{Rk,i}}\\right)^{1,5}+\\left(\\frac{V^\\star_{a,y}}{\\phi_i V_{Rk,y,i,90^{\\circ}}}\\right)^{1,5}+\\left(\\frac{V^\\star_{a,x}}{\\phi_i V_{Rk,x,i}}\\right)^{1,5}", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 3 ].Content = new FormatCell( string.Empty, PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 4 ].Content = new LaTeXCell( "\\le", PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 5 ].Content = new ValueCell( 1.0.ToString( "N1" ), PageFrame.Font ) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[ 6 ].Content = new LaTeXCell( "\\beta", PageFrame.Font ) { FrameCell = EFrameCell.bottom };

				for( var i = 0; i < table.Colums; i++ )
				{
					table.Cells[ 0, i ].IsDrawCellFrame = false;
				}

				// The sum and utilization below come from c21 when useEdgeRatio21 is set, and from
				// c22 otherwise.
				var value = useEdgeRatio21 ? interactionConcrete.Beta_comp_c21_HAL_Exp_15 : interactionConcrete.Beta_comp_c22_HAL_Exp_15;
				table.Cells[ 0, 2 ].Content = new FormatCell(
					 compareXY_c21_c22 ? GetStressText( value ) : value.ToString( "0.00" )
					, PageFrame.Font );
				// Unlike the c11 table, the sum cell here calls GetStressText without the limit
				// argument.
				table.Cells[ 0, 4 ].Content = new ValueCell( getCompareSign( value, ProgramProperties.MaxStressUtilization ), PageFrame.Font );
				table.Cells[ 0, 5 ].Content = new ValueCell( 1.0.ToString( "N1" ), PageFrame.Font );

				var value2 = ( useEdgeRatio21 ? interactionConcrete.Utilization_Beta_comp_c21_HAL_Exp_15 : interactionConcrete.Utilization_Beta_comp_c22_HAL_Exp_15 );
				table.Cells[ 0, 6 ].Content = new FormatCell(
					 compareXY_c21_c22 ? GetStressText( value2 ) : value2.ToString( "0.00" )
					, PageFrame.Font );
			}

			// Draws the last table. The method leaves PageFrame's row after this table for the
			// caller's next output.
			table.Draw( g, PageFrame );
		}
	}
}
