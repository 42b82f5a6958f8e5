/*
 * Prints the calculation section of a report for the selected rail. It starts with the decisive
 * utilization and the proof overview. A new page then holds the steel checks, the concrete failure
 * checks, the reinforcement and the quality marks. Every block writes through PageFrame, which
 * keeps the current row, so the call order sets the layout. Each concrete subsection takes the
 * most heavily loaded anchor for its failure mode from the rail's ICC proof. It prints a heading,
 * the formula, that anchor's number and load position, and label/value tables, and skips the mode
 * when there is no ICC anchor proof for it.
 */
using System.Drawing;
using FentaVan.Formula;
using FentaVan.Printing;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Long;
using VALDEZO.Printing.Overview;
using VALDEZO.Printing.Resources;
using System;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        #region Main calculation method
        /// <summary>
        /// Entry point for the calculation pages. The page number is only passed on to the
        /// reinforcement and quality-mark printers, and the other blocks lay out rows on PageFrame
        /// in sequence.
        /// </summary>
        public override void printCalculation(Graphics g, Int32 page)
        {
            // With no calculation service or no selected rail the method returns before writing
            // anything, so the section is left empty.
            if (_calculationService?.SelectedRail == null)
                return;

            // The check above means rail is set from here on. It is handed to the reinforcement
            // and quality-mark printers, which are the only ones that take it as an argument.
            IRail rail = _calculationService?.SelectedRail;

            // The decisive utilization line comes first so it sits above the proof overview on the
            // first page.
            PrintUtilization(g);

            PageFrame.OutTextRow();

            // ProofOverview is optional, and when it is null the overview is silently skipped.
            ProofOverview?.Print(g);

            // The verifications always start on a fresh page, whatever space is left after the
            // overview.
            PageFrame.NewPage();

            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, U(GeneralResource.Verifications + ":"));
            PageFrame.OutTextRow();

            // Steel, concrete, reinforcement and quality marks follow one another on the same
            // PageFrame. Reordering these calls reorders the printed sections.
            PrintSteel(g);

            PrintConcrete(g);

            Reinforcement.Print(g, page, rail);

            PrintQualityMarks(g, page, rail);
        }

        /// <summary>
        /// Prints one row with the decisive proof's formatted utilization and a success or failure
        /// text. Nothing is printed when the provider returns no decisive proof.
        /// </summary>
        private void PrintUtilization(Graphics g)
        {
            IUtilizationProof proof = m_proofProvider.GetDecisiveProof();

            if (proof != null)
            {
                // The IsSuccessful flag alone picks the result text. The utilization figure itself
                // comes from UtilizationFormater.
                String proofResult = proof.IsSuccessful ? ResultResource.ProofSuccessful : ResultResource.ProofNotSuccessful;
                String utilizationText = UtilizationFormater.Format(proof);

                PageFrame.OutTextRowf(g, $"{ResultResource.Utilisation}: {utilizationText} - {proofResult}");
            }
        }

        /// <summary>
        /// Prints the steel heading, the steel and channel proofs, and then any validation
        /// messages.
        /// </summary>
        private void PrintSteel(Graphics g)
        {
            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, U(ResultResource.Steel));
            PageFrame.OutTextRow();

            PrintSteelProofs(g);

            PrintChannelProofs(g);

            // SelectedRail is used without a null check here, which relies on the guard in
            // printCalculation. The rail's proof is read as an IRailProofICC.
            IRailValidationProof validationProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().ValidationProof;
            // Validation messages appear only when the validation proof failed. Each message gets
            // its own red row after a blank line.
            if (!validationProof.IsSuccessful)
            {
                PageFrame.OutTextRow();
                for (Int32 i = 0; i < validationProof.MessageList.Count; i++)
                    PageFrame.OutTextRowf(g, C(validationProof.MessageList[i].Message, "Red"));
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change the list or order of the concrete checks. Each check
        /// prints only when its own proof exists.
        /// </summary>
        protected virtual void PrintConcrete(Graphics g)
        {
            PageFrame.OutTextRow();
            PageFrame.OutTextRow();
            // CheckPagination is called before the concrete heading so the heading and the first
            // check can be kept together.
            CheckPagination(13);
            PageFrame.OutTextRowf(g, U(GeneralResource.Concrete));
            PageFrame.OutTextRow();


            PrintPulloutFailure(g);

            PrintConcreteConeFailure(g);

            PrintConcreteSideFaceBlowout(g);

            PrintConcreteSideFaceBlowout90(g);

            PrintConcretePryOutFailure(g);

            PrintConcreteEdgeFailure(g);

            PrintConcreteEdge90Failure(g);

            PrintCombinedLoading(g);
        }
        #endregion

        #region Calculations Subpages
        /// <summary>
        /// Prints the pull-out failure check for the anchor that governs that mode.
        /// </summary>
        protected virtual void PrintPulloutFailure(Graphics g)
        {
            // MaxLoadedAnchor holds one entry per failure mode. Each entry has the governing
            // anchor's zero-based Index and its Proof.
            IAnchorMaxProofsICCTotal maxLoaded = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor;

            // The block prints only when a pull-out entry exists and its proof is an
            // IAnchorProofICC. Otherwise the whole subsection is omitted.
            if (maxLoaded.N_p != null && maxLoaded.N_p.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxLoadedAnchor = maxLoaded.N_p.Proof as IAnchorProofICC;

                CheckPagination(11);

                PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.PullOutFailure}"));
                PageFrame.OutTextRow();
                PageFrame.OutTextRowf(g, GetPullOutFailureFormula().ToPrintableString());
                PageFrame.OutTextRow();
                // The load position is the first point load's x plus the anchor's dx, both in the
                // linear unit. For example, x = 100 and dx = 25 give 125. At least one point load
                // is needed.
                Linear loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxLoadedAnchor.MaxProofs.N_p.dx.Value(_linearUnit), _linearUnit);
                // The index is shown 1-based, so anchor 0 prints as 1. The boolean argument is
                // true only when Beta is below ProgramProperties.MaxStressUtilization.
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxLoaded.N_p.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {loadPosition.ToString(_linearUnit)}", 
                    maxLoadedAnchor.MaxProofs.N_p.Npn.Beta < ProgramProperties.MaxStressUtilization);
                // When Beta exceeds the limit, a bold, red, underlined note is written at the
                // current X and row after the anchor line. When Beta equals the limit, the flag
                // above is false and no note is printed.
                if (maxLoadedAnchor.MaxProofs.N_p.Npn.Beta > ProgramProperties.MaxStressUtilization)
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
                
                // Header and value arrays are matched by position, so both must keep the same
                // order and length. With seismic design the label gets a "0.75" prefix, while the
                // value is Phi_x_Npn exactly as computed.
                m_tableHelper.Print(g, 
                                    new string[]
                                    {
                                        $"{N_pn.ToPrintableString()} {_pointloadUnitSymbol}",                            
                                        $"{V(Phi, String.Empty)}",                            
                                        $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : String.Empty)}{V(Phi, String.Empty)}{Dot}{N_pn.ToPrintableString()} {_pointloadUnitSymbol}",
                                        $"{N_a_ua} {_pointloadUnitSymbol}",
                                        $"{Beta_N.ToPrintableString()}"
                                    }, 
                                    new string[]
                                    {
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Npn.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Phi_pn.ToString(m_phiFormatString),
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Phi_x_Npn.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                        GetStressText(maxLoadedAnchor.MaxProofs.N_p.Npn.Beta)
                                    });
                PageFrame.OutTextRow();

                // Second table for the bearing area, Np and Psi_cp. Abrg is converted to the
                // surface unit but formatted with the format of the main linear unit.
                m_tableHelper.Print(g, 
                                    new String[]
                                    {
                                        $"{V("A", "brg")} {_surfaceUnitSymbol}",
                                        $"{m_proofProvider.Np.ToPrintableString()} {_pointloadUnitSymbol}",
                                        $"{Psi_cp.ToPrintableString()}"
                                    }, 
                                    new String[]
                                    {
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Abrg.Value(_surfaceUnit).ToString(_measurementService.Format(_measurementService.MainLinearUnit)), 
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Np.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                                        maxLoadedAnchor.MaxProofs.N_p.Npn.Psi_cp.ToString(m_psiFormatString)
                                    });
            }
        }

        /// <summary>
        /// Prints the concrete cone failure check in the same pattern as pull-out, for the anchor
        /// governing the cone mode.
        /// </summary>
        protected virtual void PrintConcreteConeFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal maxLoaded = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor;
            
            if (maxLoaded.N_cb != null && maxLoaded.N_cb.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxLoadedAnchor = maxLoaded.N_cb.Proof as IAnchorProofICC;

                // A leading blank row separates this block from the previous subsection. Pull-out
                // has no such row because PrintConcrete already wrote one.
                PageFrame.OutTextRow();

                CheckPagination(11);

                PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.ConcreteConeFailure}"));
                PageFrame.OutTextRow();
                PageFrame.OutTextRowf(g, GetConcreteConeFailureFormula().ToPrintableString());
                PageFrame.OutTextRow();
                Linear loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxLoadedAnchor.MaxProofs.N_cb.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxLoaded.N_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {loadPosition.ToString(_linearUnit)}", 
                    maxLoadedAnchor.MaxProofs.N_cb.Ncb.Beta < ProgramProperties.MaxStressUtilization);
                if (maxLoadedAnchor.MaxProofs.N_cb.Ncb.Beta > ProgramProperties.MaxStressUtilization)
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
                
                // Headers use the Ncb symbol from m_proofProvider. The values come from the
                // governing anchor's Ncb proof and follow the same five-column layout as pull-out.
                m_tableHelper.Print(g, 
                                    new String[]
                                    {
                                        $"{m_proofProvider.Ncb.ToPrintableString()} {_pointloadUnitSymbol}",                            
                                        $"{V(Phi, String.Empty)}",                            
                                        $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : String.Empty)}{V(Phi, String.Empty)}{Dot}{m_proofProvider.Ncb.ToPrintableString()} {_pointloadUnitSymbol}",
                                        $"{N_a_ua} {_pointloadUnitSymbol}",
                                        $"{Beta_N.ToPrintableString()}"
                                    }, 
                                    new String[]
                                    {
                                        maxLoadedAnchor.MaxProofs.N_cb.Ncb.Ncb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                        maxLoadedAnchor.MaxProofs.N_cb.Ncb.Phi_Ncb.ToString(m_phiFormatString),
                                        maxLoadedAnchor.MaxProofs.N_cb.Ncb.Phi_x_Ncb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                                        maxLoadedAnchor.MaxProofs.N_cb.Ncb.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                        GetStressText(maxLoadedAnchor.MaxProofs.N_cb.Ncb.Beta)
                                    });
                PageFrame.OutTextRow();

                // A separate helper with nine tab stops is used because this table has nine
                // columns. The first two stops come from the shared tabProofDescription and
                // tabProofValue, and the rest are fixed positions.
                PrintTableHelper tableHelper = new PrintTableHelper(PageFrame);
                tableHelper.Tabs = new Double[] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };
                // h_ef is read from the rail properties rather than from the anchor proof, and
                // prints as "-" when it is null. All other values come from the governing anchor's
                // Ncb proof.
                tableHelper.Print(g, 
                              new String[]
                              {
                                  $"{h_ef.ToPrintableString()} {_linearUnitSymbol}", 
                                  $"{N_b.ToPrintableString()} {_pointloadUnitSymbol}",
                                  $"{s_crN.ToPrintableString()} {_linearUnitSymbol}",
                                  $"{Psi_sN.ToPrintableString()}", 
                                  $"{c_crN.ToPrintableString()} {_linearUnitSymbol}", 
                                  $"{Psi_edN.ToPrintableString()}", $"{Psi_coN.ToPrintableString()}", 
                                  $"{Psi_cN.ToPrintableString()}", $"{Psi_cpN.ToPrintableString()}"
                              }, 
                              new String[]
                              {
                                  _calculationService.SelectedRail.Properties.hef != null ? _calculationService.SelectedRail.Properties.hef.ToString(_linearUnit, false) : "-", 
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Nb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.S_cr_N.ToString(_linearUnit, false),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Psi_sN.ToString(m_psiFormatString),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.C_cr_N.ToString(_linearUnit, false),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Psi_edN.ToString(m_psiFormatString),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Psi_coN.ToString(m_psiFormatString),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Psi_cN.ToString(m_psiFormatString),
                                  maxLoadedAnchor.MaxProofs.N_cb.Ncb.Psi_cpN.ToString(m_psiFormatString),
                              });
                PageFrame.OutTextRow();
            }
        }

        /// <summary>
        /// Prints the side-face blowout check in the Y direction for the anchor governing that
        /// mode.
        /// </summary>
        protected virtual void PrintConcreteSideFaceBlowout(Graphics g)
        {
            IAnchorMaxProofsICCTotal maxLoaded = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor;
            
            if (maxLoaded.N_sb != null && maxLoaded.N_sb.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxLoadedAnchor = maxLoaded.N_sb.Proof as IAnchorProofICC;

                PageFrame.OutTextRow();

                CheckPagination(11);

                // The heading adds the Y-direction label to tell this block apart from the
                // 90-degree blowout variant.
                PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.BlowOutFailure}, {ResultResource.DirectionY}"));
                PageFrame.OutTextRow();
                PageFrame.OutTextRowf(g, GetConcreteBlowoutFormula().ToPrintableString());
                PageFrame.OutTextRow();
                Linear loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxLoadedAnchor.MaxProofs.N_sb.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{ResultResource.mostUnfavourableAnchor}: {maxLoaded.N_sb.Index + 1}, {ResultResource.loadPosition} {V("x", "chb.1")} = {loadPosition.ToString(_linearUnit)}", 
                    maxLoadedAnchor.MaxProofs.N_sb.Nsb.Beta < ProgramProperties.MaxStressUtilization);
                if (maxLoadedAnchor.MaxProofs.N_sb.Nsb.Beta > ProgramProperties.MaxStressUtilization)
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
                
                // The edge distance line applies to all anchors, so it is printed once and not per
                // anchor.
                PageFrame.OutTextRowf(g, $"{ResultResource.ToTheEdge} {C_1.ToPrintableString()} ({ResultResource.ForAllAnchors})");
                PrintTableHelper tableHelper = new PrintTableHelper(PageFrame);
                // This table has five columns but seven tab stops are given, so only the first
                // stops are used.
                tableHelper.Tabs = new Double[] { 0, tabProofDescription, tabProofValue, 55, 70, 80, 100 };
                // Unlike pull-out and cone, Beta here is formatted directly with
                // m_betaFormatString and not through GetStressText. Phi is taken from Phi_Nc.
                tableHelper.Print(g, 
                              new String[]
                              {
                                  $"{m_proofProvider.Nsb.ToPrintableString()} {_pointloadUnitSymbol}",                            
                                  $"{V(Phi, String.Empty)}",                            
                                  $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : String.Empty)}{V(Phi, String.Empty)}{Dot}{m_proofProvider.Nsb.ToPrintableString()} {_pointloadUnitSymbol}",
                                  $"{N_a_ua} {_pointloadUnitSymbol}",
                                  $"{Beta_N.ToPrintableString()}"
                              }, 
                              new String[]
                              {
                                  maxLoadedAnchor.MaxProofs.N_sb.Nsb.Nsb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), 
                                  maxLoadedAnchor.MaxProofs.N_sb.Nsb.Phi_Nc.ToString(m_phiFormatString),
                                  maxLoadedAnchor.MaxProofs.N_sb.Nsb.Phi_x_Nsb.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                                  maxLoadedAnchor.MaxProofs.N_sb.Nsb.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                                  maxLoadedAnchor.MaxProofs.N_sb.Nsb.Beta.ToString(m_betaFormatString),
                              });
                PageFrame.OutTextRow();
                // Edge distance C_1 is taken from Position.Geometry.c11. N0sb is formatted without
                // _mainPointloadUnitFormat, unlike the other load values.
                m_tableHelper.Print(g, 
                                    new String[]{
                                        $"{C_1.ToPrintableString()} {_linearUnitSymbol}", 
                                        $"{N0_sb.ToPrintableString()} {_pointloadUnitSymbol}",
                                        $"{s_crNb.ToPrintableString()} {_linearUnitSymbol}",
                                        $"{Psi_sNb.ToPrintableString()}", 
                                        $"{Psi_gNb.ToPrintableString()}", 
                                        $"{c_crNb.ToPrintableString()} {_linearUnitSymbol}",
                                        $"{Psi_coNb.ToPrintableString()}",
                                        $"{Psi_cNb.ToPrintableString()}"
                                    }, 
                                    new String[]{
                                        Position.Geometry.c11.ToString(_linearUnit, false), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.N0sb.ToString(_pointloadUnit, false), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.s_cr_Nb.ToString(_linearUnit, false), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.Psi_s_Nb.ToString(m_psiFormatString), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.Psi_g_Nb.ToString(m_psiFormatString), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.c_cr_Nb.ToString(_linearUnit, false), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.Psi_co_Nb.ToString(m_psiFormatString), 
                                        maxLoadedAnchor.MaxProofs.N_sb.Nsb.Psi_c_Nb.ToString(m_psiFormatString)
                                    });
                // The trailing blank row separates this block from the next concrete check.
                PageFrame.OutTextRow();
            }
        }
        #endregion
    }
}
