/*
 * Builds the text shown in a result detail view for one anchor of the selected rail. A caller sets
 * an anchor index and a detail view type; reading Text then looks up that anchor and its proof,
 * writes the anchor position, and adds one proof section as markup paragraphs. Text returns an
 * empty string until a calculation service exists and the index is zero or more; otherwise getText
 * stores the anchor and proof in fields and passes control to one section writer per view type.
 * Each writer lists the load offset, the acting forces, the resistances and one or more
 * utilisation ratios, each coloured red or green against the program's utilisation limit. Two
 * helpers list the supplementary reinforcement values for the ETA and CEN variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.Measurement;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer {
    /// <summary>
    /// The proof text is rebuilt from the current calculation results each time Text is read, so
    /// the view model holds no copy of the results beyond the anchor and proof references taken
    /// during the last build.
    /// </summary>
    public class AnchorMaximumProofViewModel : ResultViewModelBase, IFlowDocumentTextViewModel {

        // Private
        private int anchorIndex = -1;
        /// <summary>
        /// Chooses which proof section getText writes. It keeps the enum's default value until a
        /// caller assigns one, and a value no case handles yields only the anchor position line.
        /// </summary>
        private DetailViewIDType detailViewType;
        /// <summary>
        /// Set by getText from the anchor's proof through an "as" cast, so it is null when that
        /// proof is not an IAnchorProofETAD. Every section writer reads MaxProofs from it, so those
        /// writers depend on getText having assigned it first.
        /// </summary>
        private IAnchorProofETAD _proof;
        /// <summary>
        /// Set by getText on every build and read only for the position line, so its value always
        /// reflects the anchor at the last index that was rendered.
        /// </summary>
        private IAnchor _anchor;

        // Properties
        public override string HeaderText => $"{ anchorIndex +1}. {GeneralResource.AnchorProof}";

        /// <summary>
        /// Index into the selected rail's anchor list. The initial -1 keeps Text empty. HeaderText
        /// adds one to it, so index 0 shows as "1." and the initial -1 as "0.".
        /// </summary>
        public int AnchorIndex {
            get => anchorIndex;
            set {
                anchorIndex = value;
                // HeaderText is computed from anchorIndex, so its change is raised here as well.
                // Text is not raised here, so a bound view picks up a new index only after
                // DetailViewType is set or Text is read again.
                firePropertyChangedEvent("AnchorIndex");
                firePropertyChangedEvent("HeaderText");
            }
        }

        /// <summary>
        /// Selects the proof section. Setting it raises a change for Text, which makes a bound view
        /// read Text again and so rebuild the whole document for the current index and type.
        /// </summary>
        public DetailViewIDType DetailViewType {
            get => detailViewType;
            set {
                detailViewType = value;
                firePropertyChangedEvent("DetailViewType");
                firePropertyChangedEvent("Text");
            }
        }

        // IFlowDocumentTextViewModel implementation
        public string Text {
            // The guard checks the CalculationService property and the index before any lookup.
            // Without the index check, -1 would reach the anchor list indexer inside getText.
            get {
                if ((CalculationService == null) || (anchorIndex < 0)) {
                    return string.Empty;
                }
                return getText();
            }
        }

        // Methods
        private string getText() {
            // The service used for the lookup is fetched from ApplicationServices here, separately
            // from the CalculationService property that the Text getter checks.
            ICalculationService calcService = ApplicationServices.getService<ICalculationService>();
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;
            // Taking the anchor and its proof again on every call means a new calculation is shown
            // the next time Text is read. No range check is made beyond the non-negative test in
            // Text.
            _anchor = calcService.SelectedRail.Anchors[anchorIndex];
            _proof = _anchor.Proof as IAnchorProofETAD;

            // Every write between InitFlowDocument and ExitFlowDocument adds to the markup that
            // sb.ToString() returns, so all section writers must run between these two calls.
            InitFlowDocument();
            WriteFLine($"{GeneralResource.AnchorPosition}: x = {_anchor.x.ToString(linearUnit)}");

            // Each view type maps to exactly one writer. The two interaction types for
            // reinforcement (N_V_re and N_A) reuse the plain reinforcement writers, so they show
            // the same text as AnchorProof_V_re and AnchorProof_A.
            switch (DetailViewType) {
                case DetailViewIDType.AnchorProof_N_cp:
                    getNcp();
                    break;
                case DetailViewIDType.AnchorProof_N_sc:
                    getNsc();
                    break;
                case DetailViewIDType.AnchorProof_N_c:
                    getNc();
                    break;
                case DetailViewIDType.AnchorProof_V_cp:
                    getVcp();
                    break;
                case DetailViewIDType.AnchorProof_V_sc:
                    getVsc();
                    break;
                case DetailViewIDType.AnchorProof_V_c:
                    getVc();
                    break;
                case DetailViewIDType.AnchorProof_Nc_Vcp_Interaction:
                    getNcVcpInteraction();
                    break;
                case DetailViewIDType.AnchorProof_Nc_Vc_Interaction:
                    getNcVcInteraction();
                    break;
                case DetailViewIDType.AnchorProof_Nsc_Vsc_Interaction:
                    getNscVscInteraction();
                    break;
                case DetailViewIDType.AnchorProof_V_c_90:
                    getVc90();
                    break;
                case DetailViewIDType.AnchorProof_Nc_Vc90_Interaction:
                    getNcVc90Interaction();
                    break;
                case DetailViewIDType.AnchorProof_N_fi_a:
                    getNfia();
                    break;
                case DetailViewIDType.AnchorProof_V_fi_a:
                    getVfia();
                    break;
                case DetailViewIDType.AnchorProof_N_V_fi_a_Interaction:
                    getNVfiaInteraction();
                    break;
                case DetailViewIDType.AnchorProof_DeltaN:
                    getDeltaN();
                    break;
                case DetailViewIDType.AnchorProof_V_re:
                    getVre();
                    break;
                case DetailViewIDType.AnchorProof_N_V_re_Interaction:
                    getNVreInteraction();
                    break;
                case DetailViewIDType.AnchorProof_A:
                    getA();
                    break;
                case DetailViewIDType.AnchorProof_N_A_Interaction:
                    getNAInteraction();
                    break;
                // An unhandled view type still produces a valid document that holds only the
                // anchor position line.
                default:
                    break;
            }


            // ExitFlowDocument runs after the switch so that the section output is inside the
            // document before sb is read.
            ExitFlowDocument();
            return sb.ToString();
        }

        /// <summary>
        /// The N–A interaction view shows exactly the same content as the A view, because the CEN
        /// reinforcement writer already prints the combined ratio Beta N + Beta a.
        /// </summary>
        private void getNAInteraction() {
            getA();
        }
     
        /// <summary>
        /// Writes the CEN supplementary reinforcement check: load offset, acting forces, the list
        /// from SetSupplementaryReinforcementCENText, then two ratios printed with three fixed
        /// decimals ("0.000"), so 0.8 shows as "0.800".
        /// </summary>
        private void getA() {
            ISupplementaryReinforcementCEN supplementaryReinforcement = _proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // The reinforcement is read through an "as" cast, so an ETA reinforcement or none at
            // all gives null here. The method then returns without writing anything, leaving only
            // the position line in the view.
            if (supplementaryReinforcement == null) {
                return;
            }

            WriteDxLine(supplementaryReinforcement.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {supplementaryReinforcement.NaEd.ToString(pointLUnit)}" ,
                $"VaEd = {supplementaryReinforcement.VaEd.ToString(pointLUnit)}"
            });

            // The list starts with an empty string, which puts a blank line between the heading
            // and the reinforcement values.
            List<string> tb2 = SetSupplementaryReinforcementCENText(supplementaryReinforcement);
            WriteFTextBlock(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, tb2);
            // The ratios are compared with the utilisation limit. A value equal to the limit still
            // shows green, because only values strictly above it turn red.
            string clr = (supplementaryReinforcement.BetaA > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta a = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaA:0.000}" + "</Bold></Span></Paragraph>");
            clr = (supplementaryReinforcement.BetaN_BetaA > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta N + Beta a = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaN_BetaA:0.000}" + "</Bold></Span></Paragraph>");

        }

     
        /// <summary>
        /// The N–V,re interaction view delegates to getVre, which already prints both the single
        /// and the combined ratios.
        /// </summary>
        private void getNVreInteraction() {
            getVre();
        }

        /// <summary>
        /// Writes the ETA supplementary reinforcement check. Unlike getA it prints four ratios
        /// (Beta V, Beta N + Beta V, and their ",re" counterparts) in the "0.0##" format, where
        /// 1.23456 shows as "1.235" and 0.8 as "0.8".
        /// </summary>
        private void getVre() {
            ISupplementaryReinforcementETAD supplementaryReinforcement = _proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // A CEN reinforcement or a missing one fails the "as" cast, so the method writes
            // nothing and the view holds only the position line.
            if (supplementaryReinforcement == null) {
                return;
            }

            WriteDxLine(supplementaryReinforcement.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {supplementaryReinforcement.NaEd.ToString(pointLUnit)}" ,
                $"VaEd = {supplementaryReinforcement.VaEd.ToString(pointLUnit)}"
            });

            List<string> tb2 = SetSupplementaryReinforcementETADText(supplementaryReinforcement);
            WriteFTextBlock(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, tb2);
            // Each ratio gets its own colour, so one red ratio does not change the colour of the
            // others in the same block.
            string clr = (supplementaryReinforcement.BetaV > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta_V = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaV:0.0##}" + "</Bold></Span></Paragraph>");
            clr = (supplementaryReinforcement.BetaN_BetaV > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta N + Beta V = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaN_BetaV:0.0##}" + "</Bold></Span></Paragraph>");

            // The ",re" ratios follow the plain ones in the same order, tension and shear first,
            // then the combined value.
            clr = (supplementaryReinforcement.BetaV_re > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta V,re = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaV_re:0.0##}" + "</Bold></Span></Paragraph>");
            clr = (supplementaryReinforcement.BetaN_BetaV_re > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>Beta N + Beta V,re = " + $"<Span Foreground=\"{ clr }\"><Bold>" + $"{ supplementaryReinforcement.BetaN_BetaV_re:0.0##}" + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the fatigue tension check from the DeltaN proof: the load offset, the acting and
        /// resisting tension ranges, and one ratio.
        /// </summary>
        private void getDeltaN() {
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.DeltaN.dx);
            IFatigueLoadingAnchorProof bruchlast = _proof.MaxProofs.DeltaN;
            WriteFTextBlock(GeneralResource.FatigueLoading, new List<string> {
                $"DeltaNed_a = {bruchlast.DeltaNad.ToString(pointLUnit)}",
                $"DeltaNRd_a = {bruchlast.DeltaNRd_a.ToString(pointLUnit)}"
            });
            // The colour follows BetaDeltaNRd_a alone. The two force values above it are printed
            // for reference and are not compared here.
            string clr = (bruchlast.BetaDeltaNRd_a > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaDeltaNRd_a " + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaDeltaNRd_a:0.0##}" + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the fire exposure interaction. The combined ratio is printed only when both
        /// single ratios are large enough to interact; otherwise a "not necessary" note takes its
        /// place.
        /// </summary>
        private void getNVfiaInteraction() {
            
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // The offset, the forces and the ratios all come from the same N_V_fi_a_Interaction
            // proof, so they describe one governing load position.
            WriteDxLine(_proof.MaxProofs.N_V_fi_a_Interaction.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NRd_fi_a = {_proof.MaxProofs.N_V_fi_a_Interaction.Nad.ToString(pointLUnit)}" ,
                $"VRd_fi_a = {_proof.MaxProofs.N_V_fi_a_Interaction.Vad.ToString(pointLUnit)}"
            });

            IFireExposureAnchorProof bruchlast = _proof.MaxProofs.N_V_fi_a_Interaction;
            string clr = (bruchlast.BetaNRd_fi_a > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaNRd_fi_a " + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaNRd_fi_a:0.0##}" + "</Bold></Span></Paragraph>");
            clr = (bruchlast.BetaVRd_fi_a > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaVRd_fi_a" + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaVRd_fi_a:0.0##}" + "</Bold></Span></Paragraph>");

            // The product test has no Math.Abs and uses 0.001. For example 0.02 × 0.04 = 0.0008 is
            // not above it, so the note is written instead of the combined ratio, while 0.1 × 0.2
            // = 0.02 prints the combined value.
            if (bruchlast.BetaNRd_fi_a * bruchlast.BetaVRd_fi_a > 0.001) {
                clr = (bruchlast.BetaNdfia2_BetaVdfia2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>betaNRd_fi_a² + betaVRd_fi_a² " + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaNdfia2_BetaVdfia2:0.0##}" + "</Bold></Span></Paragraph>");
            } else {
                WriteLine($"<Paragraph>{GeneralResource.VerificationNotNecessary}</Paragraph>");
            }
        }

        /// <summary>
        /// Writes the fire exposure shear check: offset, design shear resistance and one ratio, all
        /// from the V_fi_a proof.
        /// </summary>
        private void getVfia() {
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.V_fi_a.dx);
            IFireExposureAnchorProof bruchlast = _proof.MaxProofs.V_fi_a;
            List<string> tb2 = new List<string> {
                $"VRd_fi_a = {bruchlast.VRd_fi_a.ToString(pointLUnit)}"
            };
            WriteFTextBlock(GeneralResource.ShearProof, tb2);
            string clr = (bruchlast.BetaVRd_fi_a > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaVRd_fi_a" + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaVRd_fi_a:0.0##}" + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the fire exposure tension check. Unlike the shear writer it first adds a heading
        /// block of the fire exposure label framed by bullet symbols.
        /// </summary>
        private void getNfia() {
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.N_fi_a.dx);
            IFireExposureAnchorProof bruchlast = _proof.MaxProofs.N_fi_a;
            // This call passes only a heading with no value list, so the block adds a title line
            // for the section.
            WriteFTextBlock(SymbolCodes.Bullet + GeneralResource.FireExposure + SymbolCodes.Bullet);
            WriteFTextBlock(GeneralResource.TensionProof, new List<string> {
                $"NRd_fi_a = {bruchlast.NRd_fi_a.ToString(pointLUnit)}"
            });
            string clr = (bruchlast.BetaNRd_fi_a > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaNRd_fi_a " + " = " + $"<Span Foreground=\"{clr}\"><Bold>" + $"{bruchlast.BetaNRd_fi_a:0.0##}" + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the concrete edge failure check for the 90° shear case: offset, shear force, the
        /// alpha and psi factors, the characteristic and design resistance and the ratio.
        /// </summary>
        private void getVc90() {
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // V_c_90 is checked for null, unlike most other proofs here. When it is absent the
            // section stays empty and the view shows only the anchor position.
            if (_proof.MaxProofs.V_c_90 != null) {
                WriteDxLine(_proof.MaxProofs.V_c_90.dx);
                WriteFTextBlock(GeneralResource.Influence, new List<string> {
                    $"VaEd = {_proof.MaxProofs.V_c_90.VaEd.ToString(pointLUnit)}"
                });

                WriteFTextBlock(GeneralResource.ConcreteEdgeFailure, new List<string> {
                    $"alpha_p = {_proof.MaxProofs.V_c_90.Alfa_p:0.0##}",
                    $"alpha_cV = {_proof.MaxProofs.V_c_90.Alfa_cV:0.0##}",
                    $"alpha_hV = {_proof.MaxProofs.V_c_90.Alfa_hV:0.0##}",
                    $"alpha_sV = {_proof.MaxProofs.V_c_90.Alfa_sV:0.0##}",
                    $"alpha_90V = {_proof.MaxProofs.V_c_90.Alfa_90V:0.0##}",
                    $"Psi_reV = {_proof.MaxProofs.V_c_90.Psi_reV:0.0##}",
                    "",
                    $"VRk_c = {_proof.MaxProofs.V_c_90.VRk_c.ToString(pointLUnit)}",
                    $"GammaM_c = {_proof.MaxProofs.V_c_90.GammaM_c:0.0##}",
                    $"VRd_c = {_proof.MaxProofs.V_c_90.VRd_c.ToString(pointLUnit)}"
                });
                string clr = (_proof.MaxProofs.V_c_90.Beta_V_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine($"<Paragraph>beta_V_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.V_c_90.Beta_V_c:0.0##}</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Writes the steel interaction between the anchor connection and the channel, using
        /// separate tension and shear sub-proofs under one interaction proof.
        /// </summary>
        private void getNscVscInteraction() {
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.Nsc_Vsc_Interaction.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.NaEd.ToString(pointLUnit)}",
                $"VaEd = {_proof.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel);
            string clr = (_proof.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.Beta_N_sc > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine($"<Paragraph>beta_N_sc " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.Beta_N_sc:0.0##}</Bold></Span></Paragraph>");
            clr = (_proof.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.Beta_V_sc > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine($"<Paragraph>beta_V_sc " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.Beta_V_sc:0.0##}</Bold></Span></Paragraph>");
            // The combined ratio appears only when the absolute product of the two single ratios
            // exceeds 0.0001. For example 0.005 × 0.01 = 0.00005 prints nothing more, with no
            // note, while 0.3 × 0.4 = 0.12 prints the squared sum.
            if (Math.Abs(_proof.MaxProofs.Nsc_Vsc_Interaction.TensionAnchorProof.Beta_N_sc * _proof.MaxProofs.Nsc_Vsc_Interaction.ShearAnchorProof.Beta_V_sc) > 0.0001d) {
                clr = (_proof.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine($"<Paragraph>[(Beta N,sc)^2+(Beta V,sc)^2] " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2:0.0##}</Bold></Span></Paragraph>");
            }
        }
        /// <summary>
        /// Writes the concrete cone and edge interaction. When the combined check is printed it
        /// shows the two combined forms and then their minimum, which decides the final colour.
        /// </summary>
        private void getNcVcInteraction() {
            // Concrete: Cone & Edge
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // Any supplementary reinforcement in the max proofs triggers an orange warning line
            // before the section. The check only tests for presence, not for a particular variant.
            if (_proof.MaxProofs.SupplementaryReinforcement != null) {
                WriteWarningFLine(GeneralResource.ProofNotSuccessfulWarning, "Orange", false);
            }
            WriteDxLine(_proof.MaxProofs.Nc_Vc_Interaction.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.Nc_Vc_Interaction.TensionAnchorProof.NaEd.ToString(pointLUnit)}",
                $"VaEd = {_proof.MaxProofs.Nc_Vc_Interaction.ShearAnchorProof.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock($"{GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure}");
            string clr = (_proof.MaxProofs.Nc_Vc_Interaction.TensionAnchorProof.Beta_N_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc_Interaction.TensionAnchorProof.Beta_N_c:0.0##}</Bold></Span></Paragraph>");
            clr = (_proof.MaxProofs.Nc_Vc_Interaction.ShearAnchorProof.Beta_V_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_V_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc_Interaction.ShearAnchorProof.Beta_V_c:0.0##}</Bold></Span></Paragraph>");
            // The same 0.0001 product threshold as in the steel interaction applies. Below it only
            // the two single ratios are shown.
            if (Math.Abs(_proof.MaxProofs.Nc_Vc_Interaction.TensionAnchorProof.Beta_N_c * _proof.MaxProofs.Nc_Vc_Interaction.ShearAnchorProof.Beta_V_c) > 0.0001d) {
                clr = (_proof.MaxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>(Beta N,c)^1.5 + (Beta V,c)^1.5 " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15:0.0##}</Bold></Span></Paragraph>");
                clr = (_proof.MaxProofs.Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>Beta N,c + Beta V,c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc_Interaction.BetaNc_BetaVc:0.0##}</Bold></Span></Paragraph>");
                // The smaller of the two combined forms governs. For example, if the divided sum
                // is 0.917 and the power sum is 0.818, the line shows 0.818 and is coloured by
                // that value.
                double val = Math.Min(_proof.MaxProofs.Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2, _proof.MaxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15);
                clr = (val > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                   WriteLine($"<Paragraph>MIN[(Beta N,c + Beta V,c) / 1.2; (Beta N,c)^1.5 + (Beta V,c)^1.5]" + $" = <Span Foreground=\"{clr}\"><Bold>{val:0.0##}</Bold></Span></Paragraph>");
            }
        }
        /// <summary>
        /// Writes the concrete cone and pry-out interaction. The structure matches
        /// getNcVcInteraction, with the pry-out shear ratio Beta_V_cp in place of the edge ratio
        /// and no reinforcement warning.
        /// </summary>
        private void getNcVcpInteraction() {
            // Concrete: Cone & Pry out
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;
            WriteDxLine(_proof.MaxProofs.Nc_Vcp_Interaction.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.Nc_Vcp_Interaction.TensionAnchorProof.NaEd.ToString(pointLUnit)}",
                $"VaEd = {_proof.MaxProofs.Nc_Vcp_Interaction.ShearAnchorProof.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock($"{GeneralResource.ConcreteConeFailure} - {GeneralResource.PryOutFailure}");
            string clr = (_proof.MaxProofs.Nc_Vcp_Interaction.TensionAnchorProof.Beta_N_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vcp_Interaction.TensionAnchorProof.Beta_N_c:0.0##}</Bold></Span></Paragraph>");
            clr = (_proof.MaxProofs.Nc_Vcp_Interaction.ShearAnchorProof.Beta_V_cp > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_V_cp " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vcp_Interaction.ShearAnchorProof.Beta_V_cp:0.0##}</Bold></Span></Paragraph>");
            // The combined lines are skipped when the absolute product of Beta_N_c and Beta_V_cp
            // is 0.0001 or less, for instance when either ratio is zero.
            if (Math.Abs(_proof.MaxProofs.Nc_Vcp_Interaction.TensionAnchorProof.Beta_N_c * _proof.MaxProofs.Nc_Vcp_Interaction.ShearAnchorProof.Beta_V_cp) > 0.0001d) {
                clr = (_proof.MaxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>(Beta N,c)^1.5 + (Beta V,cp)^1.5 " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15:0.0##}</Bold></Span></Paragraph>");
                clr = (_proof.MaxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>Beta N,c + Beta V,cp " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp:0.0##}</Bold></Span></Paragraph>");
                // The minimum of the divided sum and the power sum is shown last and coloured on
                // its own. For example, 0.75 and 0.70 give 0.70.
                double val = Math.Min(_proof.MaxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2, _proof.MaxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15);
                clr = (val > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                   WriteLine($"<Paragraph>MIN[(Beta N,c + Beta V,cp) / 1.2; (Beta N,c)^1.5 + (Beta V,cp)^1.5]" + $" = <Span Foreground=\"{clr}\"><Bold>{val:0.0##}</Bold></Span></Paragraph>");
            }
        }


        /// <summary>
        /// Writes the cone and 90° edge interaction. The values come from the Nc_Vc90_Interaction
        /// proof, whose shear sub-proof still exposes its ratio as Beta_V_c, while the printed
        /// labels call it c90.
        /// </summary>
        private void getNcVc90Interaction() {
            // Concrete: Cone & Edge
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;
            WriteDxLine(_proof.MaxProofs.Nc_Vc90_Interaction.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.Nc_Vc90_Interaction.TensionAnchorProof.NaEd.ToString(pointLUnit)}",
                $"VaEd = {_proof.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock($"{GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure}");
            string clr = (_proof.MaxProofs.Nc_Vc90_Interaction.TensionAnchorProof.Beta_N_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc90_Interaction.TensionAnchorProof.Beta_N_c:0.0##}</Bold></Span></Paragraph>");
            clr = (_proof.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Beta_V_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            // The label says beta_V_c90, but the value is the shear sub-proof's Beta_V_c of this
            // interaction proof, not the V_c_90 proof used by getVc90.
            WriteLine("<Paragraph>beta_V_c90 " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Beta_V_c:0.0##}</Bold></Span></Paragraph>");
            // The same absolute-product threshold of 0.0001 decides whether the three combined
            // lines are written.
            if (Math.Abs(_proof.MaxProofs.Nc_Vc90_Interaction.TensionAnchorProof.Beta_N_c * _proof.MaxProofs.Nc_Vc90_Interaction.ShearAnchorProof.Beta_V_c) > 0.0001d) {
                clr = (_proof.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>(Beta N,c)^1.5 + (Beta V,c90)^1.5 " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15:0.0##}</Bold></Span></Paragraph>");
                clr = (_proof.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>Beta N,c + Beta V,c90 " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc:0.0##}</Bold></Span></Paragraph>");
                double val = Math.Min(_proof.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2, _proof.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15);
                clr = (val > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                   WriteLine($"<Paragraph>MIN[(Beta N,c + Beta V,c90) / 1.2; (Beta N,c)^1.5 + (Beta V,c90)^1.5]" + $" = <Span Foreground=\"{clr}\"><Bold>{val:0.0##}</Bold></Span></Paragraph>");
            }
        }


        /// <summary>
        /// Writes the concrete edge failure check under shear, with the same factor list as getVc90
        /// but taken from the V_c proof and without a null guard.
        /// </summary>
        private void getVc() {
            // Concrete: Edge failure
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // As in getNcVcInteraction, the orange warning appears whenever any supplementary
            // reinforcement exists in the max proofs.
            if (_proof.MaxProofs.SupplementaryReinforcement != null) {
                WriteWarningFLine(GeneralResource.ProofNotSuccessfulWarning, "Orange", false);
            }
            WriteDxLine(_proof.MaxProofs.V_c.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"VaEd = {_proof.MaxProofs.V_c.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.ConcreteEdgeFailure, new List<string> {
                $"alpha_p = {_proof.MaxProofs.V_c.Alfa_p:0.0##}",
                $"alpha_cV = {_proof.MaxProofs.V_c.Alfa_cV:0.0##}",
                $"alpha_hV = {_proof.MaxProofs.V_c.Alfa_hV:0.0##}",
                $"alpha_sV = {_proof.MaxProofs.V_c.Alfa_sV:0.0##}",
                $"alpha_90V = {_proof.MaxProofs.V_c.Alfa_90V:0.0##}",
                $"Psi_reV = {_proof.MaxProofs.V_c.Psi_reV:0.0##}",
                "",
                $"VRk_c = {_proof.MaxProofs.V_c.VRk_c.ToString(pointLUnit)}",
                $"GammaM_c = {_proof.MaxProofs.V_c.GammaM_c:0.0##}",
                $"VRd_c = {_proof.MaxProofs.V_c.VRd_c.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.V_c.Beta_V_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_V_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.V_c.Beta_V_c:0.0##}</Bold></Span></Paragraph>");
        }
        /// <summary>
        /// Writes the steel failure check of the anchor–channel connection under shear: shear
        /// force, characteristic resistance, partial factor, design resistance and the ratio.
        /// </summary>
        private void getVsc() {
            //Shear (V) Steel failure

            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.V_sc.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"VaEd = {_proof.MaxProofs.V_sc.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel, new List<string> {
                $"VRk_sc = {_proof.MaxProofs.V_sc.VRk_sc.ToString(pointLUnit)}",
                $"GammaM_sc = {_proof.MaxProofs.V_sc.GammaM_sc:0.0##}",
                $"VRd_sc = {_proof.MaxProofs.V_sc.VRd_sc.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.V_sc.Beta_V_sc > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_V_sc " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.V_sc.Beta_V_sc:0.0##}</Bold></Span></Paragraph>");
        }
        /// <summary>
        /// Writes the pry-out failure check under shear. The k5 factor is printed before the
        /// resistances, in the "0.0##" format.
        /// </summary>
        private void getVcp() {
            //Shear (V Pry Out)

            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.V_cp.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"VaEd = {_proof.MaxProofs.V_cp.VaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.PryOutFailure, new List<string> {
                $"k5 = {_proof.MaxProofs.V_cp.K5:0.0##}",
                $"VRk_cp = {_proof.MaxProofs.V_cp.VRk_cp.ToString(pointLUnit)}",
                $"GammaM_cp = {_proof.MaxProofs.V_cp.GammaM_cp:0.0##}",
                $"VRd_cp = {_proof.MaxProofs.V_cp.VRd_cp.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.V_cp.Beta_V_cp > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_V_cp " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.V_cp.Beta_V_cp:0.0##}</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the concrete cone failure check under tension, listing the alpha and psi factors
        /// before the characteristic resistance, the partial factor and the design resistance.
        /// </summary>
        private void getNc() {
            //Tension (N) Concrete: Cone

            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.N_c.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.N_c.NaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.ConcreteConeFailure, new List<string> {
                $"alpha_cN = {_proof.MaxProofs.N_c.Alfa_cN:0.0##}",
                $"alpha_eN = {_proof.MaxProofs.N_c.Alfa_eN:0.0##}",
                $"alpha_sN = {_proof.MaxProofs.N_c.Alfa_sN:0.0##}",
                $"Psi_reN = {_proof.MaxProofs.N_c.Psi_reN:0.0##}",
                $"Psi_ucr_N = {_proof.MaxProofs.N_c.Psi_ucr_N:0.0##}",
                "",
                $"NRk_c = {_proof.MaxProofs.N_c.NRk_c.ToString(pointLUnit)}",
                $"GammaM_c = {_proof.MaxProofs.N_c.GammaM_c:0.0##}",
                $"NRd_c = {_proof.MaxProofs.N_c.NRd_c.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.N_c.Beta_N_c > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_c " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.N_c.Beta_N_c:0.0##}</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the steel failure check of the anchor–channel connection under tension, which
        /// mirrors getVsc with tension values.
        /// </summary>
        private void getNsc() {
            //Tension (N) Steel failure

            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.N_sc.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.N_sc.NaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel, new List<string> {
                $"NRk_sc = {_proof.MaxProofs.N_sc.NRk_sc.ToString(pointLUnit)}",
                $"GammaM_sc = {_proof.MaxProofs.N_sc.GammaM_sc:0.0##}",
                $"NRd_sc = {_proof.MaxProofs.N_sc.NRd_sc.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.N_sc.Beta_N_sc > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_sc " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.N_sc.Beta_N_sc:0.0##}</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the pull-out failure check under tension: tension force, characteristic
        /// resistance, partial factor, design resistance and one ratio.
        /// </summary>
        private void getNcp() {
            //Tension (N) Concrete: Pull out failure
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            WriteDxLine(_proof.MaxProofs.N_cp.dx);
            WriteFTextBlock(GeneralResource.Influence, new List<string> {
                $"NaEd = {_proof.MaxProofs.N_cp.NaEd.ToString(pointLUnit)}"
            });
            WriteFTextBlock(GeneralResource.PullOutFailure, new List<string> {
                $"NRk_cp = {_proof.MaxProofs.N_cp.NRk_cp.ToString(pointLUnit)}",
                $"GammaM_cp = {_proof.MaxProofs.N_cp.GammaM_cp:0.0##}",
                $"NRd_cp = {_proof.MaxProofs.N_cp.NRd_cp.ToString(pointLUnit)}"
            });
            string clr = (_proof.MaxProofs.N_cp.Beta_N_cp > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>beta_N_cp " + $" = <Span Foreground=\"{clr}\"><Bold>{_proof.MaxProofs.N_cp.Beta_N_cp:0.0##}</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Writes the load offset line that starts each section. Every proof writer calls it with
        /// the dx of the proof it shows, so the offset always belongs to the displayed check.
        /// </summary>
        private void WriteDxLine(Linear dx) {
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // Without point loads there is no reference position, so only dx is printed and xs1 is
            // left out.
            if (Position.Loads.Pointloads.Count == 0) {
                WriteFLine($"{GeneralResource.LoadOffset}: dx = {dx.ToString(linearUnit)}");
                return;
            }

            // xs1 is the first point load's x plus dx, both in the main linear unit. For example,
            // a load at 1200 mm with dx = -50 mm gives xs1 = 1150 mm. Only the first point load is
            // used, and the sum is printed as a plain number followed by the unit symbol.
            WriteFLine($"{GeneralResource.LoadOffset}: dx = {dx.ToString(linearUnit)}; xs1 = {Position.Loads.Pointloads[0].x[linearUnit] + dx.Value(linearUnit)} {linearUnit.Symbol}");
        }

        /// <summary>
        /// Builds the ETA reinforcement value list that getVre places under the shear reinforcement
        /// heading. Lengths and forces follow the main units, while As is always given in mm² and
        /// fyk always in MPa, whatever units are selected.
        /// </summary>
        private List<string> SetSupplementaryReinforcementETADText(ISupplementaryReinforcementETAD supplementaryReinforcementETAD) {
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            // es/z+1 is computed here from es and z in the same unit, so the unit cancels; for
            // example es = 50 and z = 200 give "1.250", and a z of zero gives a non-finite double
            // rather than an exception. Psi 1 and Psi 2 are printed as fixed values, not read from
            // the reinforcement object. Psi 3 is (dsL/ds)^(2/3); for example dsL = 8 and ds = 12
            // give about 0.763. The literal names inside braces just print as text such as "ds".
            return new List<string> {
    "",
    string.Format(GeneralResource.VerificationAccordingTo0Format, "ETA"),
    $"{"ds"} = {supplementaryReinforcementETAD.ds.ToString(linearUnit)}",
    $"{"dsL"} = {supplementaryReinforcementETAD.dsL.ToString(linearUnit)}",
    $"{"As"} = {supplementaryReinforcementETAD.As.Value(Surface.mm2):0.0} mm²",
    $"{"fyk"} = {supplementaryReinforcementETAD.fyk.Value(Distributedload.MPa):0} MPa",
    $"{"GammaMs,re"} = {(supplementaryReinforcementETAD.GammaMs_re):0.00}",
    "",
    $"{"cc"} = {supplementaryReinforcementETAD.cc.ToString(linearUnit)}",
    $"{"es"} = {supplementaryReinforcementETAD.es.ToString(linearUnit)}",
    $"{"d"} = {supplementaryReinforcementETAD.d.ToString(linearUnit)}",
    $"{"z"} = {supplementaryReinforcementETAD.z.ToString(linearUnit)}",
    $"{"es/z+1"} = {supplementaryReinforcementETAD.es.Value(linearUnit) / supplementaryReinforcementETAD.z.Value(linearUnit) + 1d:0.000}",
    "",
    $"{"a max"} = {supplementaryReinforcementETAD.aMax.ToString(linearUnit)}",
    $"{"e max"} = {supplementaryReinforcementETAD.eMax.ToString(linearUnit)}",
    $"{"a"} = {supplementaryReinforcementETAD.a.ToString(linearUnit)}",
    $"{"n eff"} = {supplementaryReinforcementETAD.neff:0}",
    "",
    $"{"Psi 1"} = {0.67:0.0##}",
    $"{"Psi 2"} = {0.11:0.0##}",
    $"{"Psi 3"} = {Math.Pow(supplementaryReinforcementETAD.dsL.Value(linearUnit) / supplementaryReinforcementETAD.ds.Value(linearUnit), 2d / 3d):0.0##}",
    "",
    $"{"VRk,c,re,max"} = {supplementaryReinforcementETAD.VRk_c_re_max.ToString(pointLUnit)}",
    $"{"VRk,c,re,as,max"} = {supplementaryReinforcementETAD.VRk_c_re_max_As.ToString(pointLUnit)}",
    $"{"VRk,c,hook"} = {supplementaryReinforcementETAD.VRk_c_hook.ToString(pointLUnit)}",
    $"{"VRk,c,bond"} = {supplementaryReinforcementETAD.VRk_c_bond.ToString(pointLUnit)}",

    $"{"VRk,c,re"} = {supplementaryReinforcementETAD.VRk_c_re.ToString(pointLUnit)}",
    $"{"VRk,re"} = {supplementaryReinforcementETAD.VRk_re.ToString(pointLUnit)}",
    $"{"VRd,re"} = {supplementaryReinforcementETAD.VRd_re.ToString(pointLUnit)}",
            };
        }

        /// <summary>
        /// Builds the CEN reinforcement value list for getA. The first three groups match the ETA
        /// list, including the fixed mm² and MPa units and the es/z+1 value, but there are no psi
        /// factors or shear resistance lines. The list ends with NhEd,re and NRd,a instead.
        /// </summary>
        private List<string> SetSupplementaryReinforcementCENText(ISupplementaryReinforcementCEN supplementaryReinforcementCEN) {
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLUnit = MeasurementService.MainPointloadUnit;

            return new List<string> {
    "",
    string.Format(GeneralResource.VerificationAccordingTo0Format,"CEN"),
    $"{"ds"} = {supplementaryReinforcementCEN.ds.ToString(linearUnit)}",
    $"{"dsL"} = {supplementaryReinforcementCEN.dsL.ToString(linearUnit)}",
    $"{"As"} = {supplementaryReinforcementCEN.As.Value(Surface.mm2):0.0} mm²",
    $"{"fyk"} = {supplementaryReinforcementCEN.fyk.Value(Distributedload.MPa):0} MPa",
    $"{"GammaMs,re"} = {(supplementaryReinforcementCEN.GammaMs_re):0.00}",
    "",
    $"{"cc"} = {supplementaryReinforcementCEN.cc.ToString(linearUnit)}",
    $"{"es"} = {supplementaryReinforcementCEN.es.ToString(linearUnit)}",
    $"{"d"} = {supplementaryReinforcementCEN.d.ToString(linearUnit)}",
    $"{"z"} = {supplementaryReinforcementCEN.z.ToString(linearUnit)}",
    $"{"es/z+1"} = {supplementaryReinforcementCEN.es.Value(linearUnit) / supplementaryReinforcementCEN.z.Value(linearUnit) + 1d:0.000}",
    "",
    $"{"a max"} = {supplementaryReinforcementCEN.aMax.ToString(linearUnit)}",
    $"{"e max"} = {supplementaryReinforcementCEN.eMax.ToString(linearUnit)}",
    $"{"a"} = {supplementaryReinforcementCEN.a.ToString(linearUnit)}",
    $"{"n eff"} = {supplementaryReinforcementCEN.neff:0}",
    "",
    $"{"NhEd,re"} = {supplementaryReinforcementCEN.NhEd_re.ToString(pointLUnit)}",
    $"{"NRd,a"} = {supplementaryReinforcementCEN.NRd_a.ToString(pointLUnit)}"
            };
        }
    }
}
