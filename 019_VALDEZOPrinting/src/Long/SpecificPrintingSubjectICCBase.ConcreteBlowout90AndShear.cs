/*
 * Prints four concrete-failure sections of the long-rail ICC result printout: side-face blowout in
 * direction X under tension, pry-out under shear, and concrete edge failure under shear in a plain
 * and a 90 form. Each method reads the maximum-loaded anchor from the selected rail's ICC proof
 * and picks the entry for its failure mode. When that entry or its ICC anchor proof is missing,
 * the method writes nothing. Otherwise it writes a heading, the formula, the governing anchor with
 * its load position, a red not-fulfilled note when needed, and two tables of results and factors.
 * All output goes through the shared PageFrame, so each section moves the same row cursor as the
 * rest of the printout.
 */
#region Using Directives

using FentaVan.Formula;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Services;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        /// <summary>
        /// Prints the side-face blowout check for direction X. When the N_sb90 entry or its ICC
        /// anchor proof is absent, the method returns without writing anything, not even the
        /// leading blank row.
        /// </summary>
        protected virtual void PrintConcreteSideFaceBlowout90(Graphics g)
        {
            // Requires the selected rail's proof to be an IRailProofICC. MaxLoadedAnchor holds one
            // entry per failure mode, and each entry carries the governing anchor's proof and its
            // Index.
            IAnchorMaxProofsICCTotal maxAnchor = (_calculationService.SelectedRail.Proof as IRailProofICC).AnchorProofTotal.MaxLoadedAnchor;
            if (maxAnchor.N_sb90 != null && (maxAnchor.N_sb90.Proof as IAnchorProofICC) != null)
            {
                // The component values come from the governing anchor's own MaxProofs.N_sb90, not
                // from the total entry itself.
                IAnchorProofICC anchor = (maxAnchor.N_sb90.Proof as IAnchorProofICC);
                var proofComponents = anchor.MaxProofs.N_sb90;
                PageFrame.OutTextRow(false);
                // Pagination is checked after the spacing row and before the heading, so any page
                // break falls before the section starts rather than inside it.
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.BlowOutFailure}, {ResultResource.DirectionX}"));
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, GetConcreteBlowoutFormula().ToPrintableString());
                PageFrame.OutTextRow(false);
                // The printed load position is the first point load's x plus the governing
                // anchor's offset dx, both read in _linearUnit. For example, x = 100 mm and dx =
                // 25 mm prints as x = 125 mm. At least one point load must exist.
                Linear effectiveLoadPositionFromEdge = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proofComponents.dx.Value(_linearUnit), _linearUnit);
                // Index is zero-based, so Index 0 prints as anchor 1. The row only advances when
                // the utilisation Beta is below the limit; otherwise the row stays open for the
                // red note.
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxAnchor.N_sb90.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {effectiveLoadPositionFromEdge.ToString(_linearUnit)}", nextRow: proofComponents.Nsb90.Beta < ProgramProperties.MaxStressUtilization);
                if (proofComponents.Nsb90.Beta > ProgramProperties.MaxStressUtilization)
                {
                    // Draws the bold red not-fulfilled note at the current X on the row left open
                    // above.
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                // States that the single C_2 value in the factor table applies to all anchors.
                PageFrame.OutTextRowf(g, $"{ResultResource.ToTheEdge} {C_2.ToPrintableString()} ({ResultResource.ForAllAnchors})");
                // A fresh helper with its own tab stops prints the five-column result table, so
                // the shared m_tableHelper's tabs are not changed by this section.
                PrintTableHelper tableHelper = new PrintTableHelper(PageFrame);
                tableHelper.Tabs = new double[] { 0d, tabProofDescription, tabProofValue, 55d, 70d, 80d, 100d };
                // Under seismic design, the third header is prefixed with 0.75 before φ·Nsb;
                // otherwise the prefix is empty. Here Beta is formatted with m_betaFormatString,
                // while the shear sections pass it through GetStressText.
                tableHelper.Print(g, new[] { $"{m_proofProvider.Nsb.ToPrintableString()} {_pointloadUnitSymbol}", $"{V(Phi, "")}", $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : "")}{V(Phi, "")}{Dot}{m_proofProvider.Nsb.ToPrintableString()} {_pointloadUnitSymbol}", $"{N_a_ua} {_pointloadUnitSymbol}", $"{Beta_N.ToPrintableString()}" },
                    new[] { $"{proofComponents.Nsb90.Nsb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Nsb90.Phi_Nc.ToString(m_phiFormatString)}", $"{proofComponents.Nsb90.Phi_x_Nsb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Nsb90.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Nsb90.Beta.ToString(m_betaFormatString)}" });
                PageFrame.OutTextRow(false);
                // C_2 is taken from the position geometry's c12, not from the proof. N0sb, both
                // critical distances and both Psi factors come from the Nsb90 components.
                m_tableHelper.Print(g, new[] { $"{C_2.ToPrintableString()} {_linearUnitSymbol}", $"{N0_sb.ToPrintableString()} {_pointloadUnitSymbol}", $"{s_crNb.ToPrintableString()} {_linearUnitSymbol}", $"{c_crNb.ToPrintableString()} {_linearUnitSymbol}", $"{Psi_coNb.ToPrintableString()}", $"{Psi_cNb.ToPrintableString()}" },
                    new[] { $"{Position.Geometry.c12.ToString(_linearUnit, false)}", $"{(proofComponents.Nsb90.N0sb.ToString(_pointloadUnit, false))}", $"{(proofComponents.Nsb90.s_cr_Nb.ToString(_linearUnit, false))}", $"{(proofComponents.Nsb90.c_cr_Nb.ToString(_linearUnit, false))}", $"{proofComponents.Nsb90.Psi_co_Nb.ToString(m_psiFormatString)}", $"{proofComponents.Nsb90.Psi_c_Nb.ToString(m_psiFormatString)}" });
                PageFrame.OutTextRow(false);
            }
        }
        /// <summary>
        /// Prints the shear pry-out check in the same order as the blowout section. Here the shared
        /// m_tableHelper prints the result table, and a fresh helper prints the longer factor
        /// table.
        /// </summary>
        protected virtual void PrintConcretePryOutFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal maxAnchor = (_calculationService.SelectedRail.Proof as IRailProofICC).AnchorProofTotal.MaxLoadedAnchor;
            // The is test is false for a null Proof as well as for a proof of another type, so
            // either case skips the whole section.
            if (maxAnchor.V_cp != null && maxAnchor.V_cp.Proof is IAnchorProofICC)
            {
                IAnchorProofICC anchor = maxAnchor.V_cp.Proof as IAnchorProofICC;
                IShearAnchorProofICC proofComponents = anchor.MaxProofs.V_cp;
                PageFrame.OutTextRow(false);
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcretePryOutFailure}"));
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, GetConcretePryOutFailureFormula().ToPrintableString());
                PageFrame.OutTextRow(false);
                // The same position rule as the blowout section applies, using this proof's dx.
                Linear effectiveLoadPositionFromEdge = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proofComponents.dx.Value(_linearUnit), _linearUnit);
                // The open-row rule is the same: the row advances only while Vcp.Beta is below the
                // limit.
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxAnchor.V_cp.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {effectiveLoadPositionFromEdge.ToString(_linearUnit)}", nextRow: proofComponents.Vcp.Beta < ProgramProperties.MaxStressUtilization);
                if (proofComponents.Vcp.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                // Beta goes through GetStressText rather than a fixed format string, so this
                // section controls the utilisation text the same way as both edge sections.
                m_tableHelper.Print(g, new[] { $"{m_proofProvider.Vcp.ToPrintableString()} {_pointloadUnitSymbol}", $"{V(Phi, "")}", $"{V(Phi, "")}{Dot}{m_proofProvider.Vcp.ToPrintableString()} {_pointloadUnitSymbol}", $"{V_a_ua} {_pointloadUnitSymbol}", $"{Beta_V.ToPrintableString()}" },
                    new[] { $"{proofComponents.Vcp.Vcp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcp.Phi_Vcp.ToString(m_phiFormatString)}", $"{proofComponents.Vcp.Phi_x_Vcp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcp.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{GetStressText(proofComponents.Vcp.Beta)}" });
                PageFrame.OutTextRow(false);
                // The nine-column factor table needs tab stops out to 145. It gets its own helper
                // so the shared m_tableHelper keeps its layout for later sections.
                PrintTableHelper tableHelper = new PrintTableHelper(PageFrame);
                tableHelper.Tabs = new double[] { 0d, tabProofDescription, tabProofValue, 55d, 70d, 90d, 105d, 125d, 145d };
                // Lists the tension breakout values behind the pry-out result. S_cr_N and Psi_sN
                // are read from NcbValues, and the other values are read directly from Vcp. kcp is
                // printed with three decimals.
                tableHelper.Print(g, new[] { $"{N_b.ToPrintableString()} {_pointloadUnitSymbol}", $"{s_crN.ToPrintableString()} {_linearUnitSymbol}", $"{Psi_sN.ToPrintableString()}", $"{Psi_edN.ToPrintableString()}", $"{Psi_coN.ToPrintableString()}", $"{Psi_cN.ToPrintableString()}", $"{Psi_cpN.ToPrintableString()}", $"{m_proofProvider.Ncb.ToPrintableString()} {_pointloadUnitSymbol}", $"{k_cp.ToPrintableString()}" },
                    new[] { $"{(proofComponents.Vcp.Nb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false))}", $"{(proofComponents.Vcp.NcbValues.S_cr_N.ToString(_linearUnit, false))}", $"{(proofComponents.Vcp.NcbValues.Psi_sN.ToString(m_psiFormatString))}", $"{(proofComponents.Vcp.Psi_edN.ToString(m_psiFormatString))}", $"{(proofComponents.Vcp.Psi_coN.ToString(m_psiFormatString))}", $"{(proofComponents.Vcp.Psi_cN.ToString(m_psiFormatString))}", $"{(proofComponents.Vcp.Psi_cpN.ToString(m_psiFormatString))}", $"{(proofComponents.Vcp.Ncb.ToString(_pointloadUnit, false))}", $"{(proofComponents.Vcp.kcp.ToString("0.000"))}" });
                PageFrame.OutTextRow(false);
            }
        }
        /// <summary>
        /// Prints the plain concrete edge failure check under shear.
        /// </summary>
        protected virtual void PrintConcreteEdgeFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal maxAnchor = (_calculationService.SelectedRail.Proof as IRailProofICC).AnchorProofTotal.MaxLoadedAnchor;
            if (maxAnchor.V_cb != null && maxAnchor.V_cb.Proof is IAnchorProofICC)
            {
                IAnchorProofICC anchor = maxAnchor.V_cb.Proof as IAnchorProofICC;
                // When the edge failure type is CalculatedReinforcement, nothing is printed, even
                // if a V_cb proof exists.
                if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    var proofComponents = anchor.MaxProofs.V_cb;
                    PageFrame.OutTextRow(false);
                    CheckPagination(11);
                    PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcreteEdgeFailure}"));
                    PageFrame.OutTextRow(false);
                    // false selects the plain edge-failure formula; the 90 section passes true.
                    PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(false).ToPrintableString());
                    PageFrame.OutTextRow(false);
                    // The load position uses the first point load's x plus this proof's dx, as in
                    // the other sections.
                    Linear effectiveLoadPositionFromEdge = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proofComponents.dx.Value(_linearUnit), _linearUnit);
                    // The row advances only while Vcb.Beta is below the limit, leaving room for
                    // the red note otherwise.
                    PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxAnchor.V_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {effectiveLoadPositionFromEdge.ToString(_linearUnit)}", nextRow: proofComponents.Vcb.Beta < ProgramProperties.MaxStressUtilization);
                    if (proofComponents.Vcb.Beta > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }
                    // The result table uses empty Phi subscripts, unlike the 90 section, which
                    // uses "vcb".
                    m_tableHelper.Print(g, new[] { $"{m_proofProvider.Vcb.ToPrintableString()} {_pointloadUnitSymbol}", $"{V(Phi, "")}", $"{V(Phi, "")}{Dot}{m_proofProvider.Vcb.ToPrintableString()} {_pointloadUnitSymbol}", $"{V_a_ua} {_pointloadUnitSymbol}", $"{Beta_V.ToPrintableString()}" },
                        new[] { $"{proofComponents.Vcb.Vcb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcb.Phi_Vcb.ToString(m_phiFormatString)}", $"{proofComponents.Vcb.Phi_x_Vcb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcb.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{GetStressText(proofComponents.Vcb.Beta)}" });
                    PageFrame.OutTextRow(false);
                    // Both edge sections share this eight-column factor layout and the shared
                    // helper's tabs. A change to headers or columns here should be matched in
                    // PrintConcreteEdge90Failure.
                    m_tableHelper.Print(g, new[] { $"{V_b.ToPrintableString()} {_pointloadUnitSymbol}", $"{Psi_coV.ToPrintableString()}", $"{Psi_cV.ToPrintableString()}", $"{Psi_hV.ToPrintableString()}", $"{Psi_sV.ToPrintableString()}", $"{s_crV.ToPrintableString()} {_linearUnitSymbol}", $"{c_crV.ToPrintableString()} {_linearUnitSymbol}", $"{h_crV.ToPrintableString()} {_linearUnitSymbol}" },
                        new[] { $"{(proofComponents.Vcb.Vb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false))}", $"{(proofComponents.Vcb.Psi_coV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb.Psi_cV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb.Psi_hV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb.Psi_sV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb.S_cr_V.ToString(_linearUnit, false))}", $"{(proofComponents.Vcb.C_cr_V.ToString(_linearUnit, false))}", $"{(proofComponents.Vcb.h_cr_V.ToString(_linearUnit, false))}" });
                    PageFrame.OutTextRow(false);
                }
            }
        }
        /// <summary>
        /// Prints the 90 form of concrete edge failure. Unlike PrintConcreteEdgeFailure, it does
        /// not check the edge failure type, so it prints whenever a V_cb90 ICC proof exists.
        /// </summary>
        protected virtual void PrintConcreteEdge90Failure(Graphics g)
        {
            IAnchorMaxProofsICCTotal maxAnchor = (_calculationService.SelectedRail.Proof as IRailProofICC).AnchorProofTotal.MaxLoadedAnchor;
            if (maxAnchor.V_cb90 != null && maxAnchor.V_cb90.Proof is IAnchorProofICC)
            {
                IAnchorProofICC anchor = maxAnchor.V_cb90.Proof as IAnchorProofICC;
                // The components are typed as IShearAnchorProofICC, and their values sit under
                // Vcb90.
                IShearAnchorProofICC proofComponents = anchor.MaxProofs.V_cb90;
                PageFrame.OutTextRow(false);
                CheckPagination(11);
                // The heading appends the literal Vcb90 in parentheses to set it apart from the
                // plain edge failure heading, which uses the same resource text.
                PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcreteEdgeFailure} ({"Vcb90"})"));
                PageFrame.OutTextRow(false);
                // true selects the 90 variant of the edge-failure formula.
                PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(true).ToPrintableString());
                PageFrame.OutTextRow(false);
                Linear effectiveLoadPositionFromEdge = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proofComponents.dx.Value(_linearUnit), _linearUnit);
                // The load position and open-row rule match the other sections, here driven by
                // Vcb90.Beta.
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxAnchor.V_cb90.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {effectiveLoadPositionFromEdge.ToString(_linearUnit)}", nextRow: proofComponents.Vcb90.Beta < ProgramProperties.MaxStressUtilization);
                if (proofComponents.Vcb90.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                // The Phi symbol carries the subscript "vcb" in both the second and third headers.
                // The values come from Phi_Vcb and Phi_x_Vcb90 of the 90 proof.
                m_tableHelper.Print(g, new[] { $"{m_proofProvider.Vcb90.ToPrintableString()} {_pointloadUnitSymbol}", $"{V(Phi, "vcb")}", $"{V(Phi, "vcb")}{Dot}{m_proofProvider.Vcb90.ToPrintableString()} {_pointloadUnitSymbol}", $"{V_a_ua} {_pointloadUnitSymbol}", $"{Beta_V.ToPrintableString()}" },
                    new[] { $"{proofComponents.Vcb90.Vcb90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcb90.Phi_Vcb.ToString(m_phiFormatString)}", $"{proofComponents.Vcb90.Phi_x_Vcb90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{proofComponents.Vcb90.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", $"{GetStressText(proofComponents.Vcb90.Beta)}" });
                PageFrame.OutTextRow(false);
                // The headers are the same as in the plain edge section. Only the value source
                // changes to the Vcb90 components.
                m_tableHelper.Print(g, new[] { $"{V_b.ToPrintableString()} {_pointloadUnitSymbol}", $"{Psi_coV.ToPrintableString()}", $"{Psi_cV.ToPrintableString()}", $"{Psi_hV.ToPrintableString()}", $"{Psi_sV.ToPrintableString()}", $"{s_crV.ToPrintableString()} {_linearUnitSymbol}", $"{c_crV.ToPrintableString()} {_linearUnitSymbol}", $"{h_crV.ToPrintableString()} {_linearUnitSymbol}" },
                    new[] { $"{(proofComponents.Vcb90.Vb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false))}", $"{(proofComponents.Vcb90.Psi_coV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb90.Psi_cV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb90.Psi_hV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb90.Psi_sV.ToString(m_psiFormatString))}", $"{(proofComponents.Vcb90.S_cr_V.ToString(_linearUnit, false))}", $"{(proofComponents.Vcb90.C_cr_V.ToString(_linearUnit, false))}", $"{(proofComponents.Vcb90.h_cr_V.ToString(_linearUnit, false))}" });
                PageFrame.OutTextRow(false);
            }
        }
    }
}
