/*
 * Builds the formatted proof text for one anchor of the selected rail, chosen by AnchorIndex, as
 * paragraph markup for a flow document view. Text checks that a calculation service exists and an
 * index has been set, then getText loads the current main length, point-load and area units into
 * fields, looks up the anchor's ICC proof and opens the document. It writes an overall pass or
 * fail line and then three fixed groups (tension, shear, combined tension and shear), calling one
 * helper for each sub-proof that is present. Each helper writes a titled block of formatted values
 * followed by a utilization line, coloured red or green against
 * ProgramProperties.MaxStressUtilization. The unit fields are shared by all helpers, so they are
 * only valid while getText runs, and the document must be opened before any helper writes and
 * closed before the text is returned.
 */
using System;
using System.Collections.Generic;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Services;

using RERes = VALDEZO.ViewModel.ResultExplorer.Resources.GeneralResource;
using SellaVia;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Bestimmt den Proof-Text für eine indexierte Ankerprüfung einer Schienen-Schienen-Verbindung 
    /// </summary>
    public class AnchorProofsWithIndexICCViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        public AnchorProofsWithIndexICCViewModel() :
            base() { }

        /// <summary>
        /// Numbers the header from one. AnchorIndex 0 gives "1. " followed by the AnchorProof
        /// resource text, and the unset default of -1 gives "0. ".
        /// </summary>
        public override string HeaderText 
        { 
            get {
                return string.Format("{0}. {1}", anchorIndex + 1, RERes.AnchorProof); 
            } 
        }

        /// <summary>
        /// Zero-based position in the selected rail's Anchors list. The default of -1 means no
        /// anchor is chosen yet, and Text then returns an empty string.
        /// </summary>
        int anchorIndex = -1;
        /// <summary>
        /// The setter does not compare against the old value, so every assignment raises change
        /// notifications, even when the index is unchanged.
        /// </summary>
        public int AnchorIndex
        {
            get
            {
                return anchorIndex;
            }
            set
            {
                anchorIndex = value;
                firePropertyChangedEvent(nameof(AnchorIndex));
                // HeaderText is computed from anchorIndex, so bindings on the header must be told
                // to refresh as well whenever the index changes.
                firePropertyChangedEvent(nameof(HeaderText));
            }
        }

        #region Measurement units
        /// <summary>
        /// Set at the start of each getText run and read by every helper when it formats lengths,
        /// loads and areas. A helper called outside getText would see whatever units the last run
        /// left here.
        /// </summary>
        MeasurementUnit<Linear> linearUnit;
        MeasurementUnit<Pointload> pointloadUnit;
        MeasurementUnit<Surface> surfaceUnit;
        #endregion Measurement units



        /// <summary>
        /// Not cached: each read rebuilds the whole document, reloads the units from
        /// MeasurementService and reads the proof again, so the result always reflects the current
        /// calculation state.
        /// </summary>
        public string Text
        {
            get
            {
                // Guards the indexing in getText. With no calculation service, or with the default
                // index of -1, nothing is built and an empty string is returned.
                if (CalculationService == null || anchorIndex < 0)
                    return string.Empty;
                else
                    return getText();
            }
        }

        /// <summary>
        /// Returns the Proof text.
        /// </summary>
        /// <returns></returns>
        string getText()
        {
            // The service is fetched again here instead of reusing the CalculationService property
            // checked in Text. The selected rail's anchor list comes from this instance.
            ICalculationService calculationService = ApplicationServices.getService<ICalculationService>();
            // The main units are loaded on every call so that a change of display units between
            // reads appears in the next text.
            linearUnit = MeasurementService.MainLinearUnit;
            pointloadUnit = MeasurementService.MainPointloadUnit;
            surfaceUnit = MeasurementService.MainSurfaceUnit;


            // Reads the proof of the anchor at anchorIndex on the selected rail and casts it to
            // the ICC proof interface. All later output comes from its MaxProofs member.
            IAnchorProofICC proof = calculationService.SelectedRail.Anchors[anchorIndex].Proof as IAnchorProofICC;

            // Must run before any Write call, because every helper below appends to the open
            // document.
            InitFlowDocument();


            // The headline depends only on the overall IsSuccessful flag, not on the individual
            // utilization values written later. The colour is passed as a colour name string.
            if (proof.MaxProofs.IsSuccessful)
                WriteFLine(RERes.VerificationOfAnchorSuccessful, "Green");
            else
                WriteFLine(RERes.VerificationOfAnchorNotSuccessful, "Red");

            // Group headings are framed by bullet symbols on both sides. They are written
            // unconditionally, so a group heading appears even when none of its sub-proofs are
            // present.
            WriteFTextBlock(SymbolCodes.Bullet + RERes.VerificationsForAnchorChannelsUnderTensionLoading + SymbolCodes.Bullet);

            //Nsa
            if (proof.MaxProofs.N_sa != null)
                Nsa_Text(proof);
            //Nsc
            if (proof.MaxProofs.N_sc != null)
                Nsc_Text(proof);
            //Np
            if (proof.MaxProofs.N_p != null)
                Np_Text(proof);
            //Ncb        
            if (proof.MaxProofs.N_cb != null)
                Ncb_Text(proof);
            //Nsb
            if (proof.MaxProofs.N_sb != null)
                Nsb_Text(proof);
            //Nsb90
            if (proof.MaxProofs.N_sb90 != null)
                Nsb90_Text(proof);


            // Shear blocks follow all tension blocks. The y-direction proofs and their x-direction
            // counterparts are interleaved in pairs.
            WriteFTextBlock(SymbolCodes.Bullet + RERes.VerificationsForAnchorChannelsLoadedInShear + SymbolCodes.Bullet);
            //Vsa
            if (proof.MaxProofs.V_sa != null)
                Vsa_Text(proof);
            //Vsax
            if (proof.MaxProofs.Vsa_x != null)
                Vsa_X_Text(proof);
            //Vsc
            if (proof.MaxProofs.V_sc != null)
                Vsc_Text(proof);
            //Vscx
            if (proof.MaxProofs.Vsc_x != null)
                Vsc_X_Text(proof);
            //Vcp
            if (proof.MaxProofs.V_cp != null)
                Vcp_Text(proof);
            //Vcpx
            if (proof.MaxProofs.Vcp_x != null)
                Vcp_X_Text(proof);
            //Vcb
            if (proof.MaxProofs.V_cb != null)
                Vcb_Text(proof);
            //Vcbx
            if (proof.MaxProofs.Vcb_x != null)
                Vcb_X_Text(proof);
            //Vcbx1
            if (proof.MaxProofs.Vcb_x1 != null)
                Vcb_X1_Text(proof);

            // The combined group holds only the two interaction checks. Each prints the
            // utilizations that feed it and then its own overall beta.
            WriteFTextBlock(SymbolCodes.Bullet + RERes.CombinationOfTensionAndShearLoading + SymbolCodes.Bullet);
            //NsaNscVsaVscVsaxVscxInteraction
            if (proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
                NsaNsc_VsaVsc_VsaxVscxInteraction_Text(proof);
            //NncVncyVncxInteraction
            if (proof.MaxProofs.Nnc_Vncy_VncxInteraction != null)
                Nnc_Vncy_VncxInteraction_Text(proof);

            // Closes the document before the text is produced, so whatever ExitFlowDocument writes
            // is part of the returned string.
            ExitFlowDocument();

            return sb.ToString();
        }

        /// <summary>
        /// Writes the pry-out check in the x direction. Unlike the y-direction helpers, it has no
        /// inner null check and relies on the caller having found Vcp_x non-null.
        /// </summary>
        void Vcp_X_Text(IAnchorProofICC proof)
        {
            var tension_x = proof.MaxProofs.Vcp_x;
            WriteFTextBlock(RERes.PryOutFailure + " (x)", new List<string>() {
                string.Format("{0}{1} = {2}", "N", Subscript("b"), tension_x.Nb.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "N", Subscript("cb,x"), tension_x.Ncb_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2:0.0##}", "k", Subscript("cp"), tension_x.kcp),
                string.Format("{0}{1} = {2:0.0##}", "Φ", Subscript("cN"), tension_x.Phi_cN),
                string.Format("{0}{1} = {2}","V",Subscript("cp,x"),tension_x.Vcp_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}","Φ V",Subscript("cp,x"),tension_x.Phi_x_Vcp_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("sN"),tension_x.Psi_sN_x),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("sN"),tension_x.Psi_coN_x),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("cN"),tension_x.Psi_cN),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("edN"),tension_x.Psi_edN_x)
            });
            // Utilization above the limit is red, and a value equal to the limit is still green.
            // For example, with a limit of 1.0, Beta 1.0 is green and Beta 1.05 is red.
            string color_Vcpx = tension_x.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            // The utilization line is assembled as raw markup: a Paragraph with a bold Span whose
            // Foreground is the colour name. Format "0.0##" keeps one to three decimals, so 2
            // prints as "2.0" and 1.23456 as "1.235".
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcp,x") + " = <Span Foreground=\"" + color_Vcpx + "\"><Bold>" + tension_x.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Steel failure of the anchor in the x direction: the acting shear, the characteristic
        /// resistance, the reduction factor, their product and then the utilization.
        /// </summary>
        void Vsa_X_Text(IAnchorProofICC proof)
        {
            var shear_x = proof.MaxProofs.Vsa_x;
            // Uses the same title resource as the channel connection check, with " (x)" appended.
            // The four lines show loads in the main point-load unit and the factor with "0.0##".
            WriteFTextBlock(RERes.SteelFailureConnectionBetweenAnchorAndChannel + " (x)", new List<string>() {
                string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), shear_x.Vua_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "V", Subscript("sa,x"), shear_x.Vsa_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2:0.0##}", "Φ", Subscript("Vsa,x"), shear_x.Phi_Vsa_x),
                string.Format("{0}{1} = {2}", "Φ V", Subscript("sa,x"), shear_x.Phi_x_Vsa_x.ToString(pointloadUnit))
                

            });
            string color_Vsax = shear_x.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsa,x") + " = <Span Foreground=\"" + color_Vsax + "\"><Bold>" + shear_x.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Same layout as Vsa_X_Text, but it takes its values from the Vsc_x proof and uses the
        /// "sc,x" subscripts.
        /// </summary>
        void Vsc_X_Text(IAnchorProofICC proof)
        {
            var shear_x = proof.MaxProofs.Vsc_x;
            WriteFTextBlock(RERes.SteelFailureConnectionBetweenAnchorAndChannel + " (x)", new List<string>() {
                string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), shear_x.Vua_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "V", Subscript("sc,x"), shear_x.Vsc_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2:0.0##}", "Φ", Subscript("Vsc,x"), shear_x.Phi_Vsc_x),
                string.Format("{0}{1} = {2}", "Φ V", Subscript("sc,x"), shear_x.Phi_x_Vsc_x.ToString(pointloadUnit))            
            });
            string color_Vscx = shear_x.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsc,x") + " = <Span Foreground=\"" + color_Vscx + "\"><Bold>" + shear_x.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Steel failure of the anchor under tension. The MaxProofs entry was checked by the
        /// caller, but its inner Nsa result may still be null, and then nothing at all is written.
        /// </summary>
        void Nsa_Text(IAnchorProofICC proof)
        {
            var nsa = proof.MaxProofs.N_sa.Nsa;
            if (nsa != null)
            {
                string title = RERes.SteelFailureAnchor;
                List<string> list = new List<string>();
                // Loads are formatted with the main point-load unit read in getText. The phi
                // factor is a plain number shown with one to three decimals.
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("sa"), nsa.Nsa.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nsa"), nsa.Phi_Nsa));
                // Shows the design resistance as phi, point operator and N with subscript sa, so
                // the product reads like the formula in the text.
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Nsa"), SymbolCodes.pointOperator, "N", Subscript("sa"), nsa.Phi_x_Nsa.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                // Colour is chosen from Beta alone, using the same greater-than rule as every
                // other block.
                string color_Nsa = nsa.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nsa") + " = <Span Foreground=\"" + color_Nsa + "\"><Bold>" + nsa.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Tension check of the connection between anchor and channel, built like Nsa_Text from the
        /// inner Nsc result, which may be null.
        /// </summary>
        void Nsc_Text(IAnchorProofICC proof)
        {
            var nsc = proof.MaxProofs.N_sc.Nsc;
            if (nsc != null)
            {
                string title = RERes.SteelFailureConnectionBetweenAnchorAndChannel;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("sc"), nsc.Nsc.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nsc"), nsc.Phi_Nsc));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Nsc"), SymbolCodes.pointOperator, "N", Subscript("sc"), nsc.Phi_x_Nsc.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Nsc = nsc.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nsc") + " = <Span Foreground=\"" + color_Nsc + "\"><Bold>" + nsc.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Pull-out check: the basic resistance Np, the cracking factor psi with subscript cP, the
        /// nominal resistance Npn, its phi factor and the design value, followed by the utilization
        /// labelled Npn.
        /// </summary>
        void Np_Text(IAnchorProofICC proof)
        {
            var npn = proof.MaxProofs.N_p.Npn;
            if (npn != null)
            {
                string title = RERes.PullOutFailure;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("p"), npn.Np.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cP"), npn.Psi_cp));
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("pn"), npn.Npn.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Npn"), npn.Phi_pn));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Npn"), SymbolCodes.pointOperator, "N", Subscript("pn"), npn.Phi_x_Npn.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Np = npn.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Npn") + " = <Span Foreground=\"" + color_Np + "\"><Bold>" + npn.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Concrete cone check. The psi modification factors and the critical edge distance and
        /// spacing come first, then the resistances.
        /// </summary>
        void Ncb_Text(IAnchorProofICC proof)
        {
            var ncb = proof.MaxProofs.N_cb.Ncb;
            if (ncb != null)
            {
                string title = RERes.ConcreteConeFailure;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cN"), ncb.Psi_cN));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("edN"), ncb.Psi_edN));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("sN"), ncb.Psi_sN));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("coN"), ncb.Psi_coN));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cpN"), ncb.Psi_cpN));
                // Critical edge distance and spacing are lengths, so they use the main linear
                // unit, not the point-load unit.
                list.Add(string.Format("{0}{1} = {2}", "c", Subscript("crN"),  ncb.C_cr_N.ToString(linearUnit)));
                list.Add(string.Format("{0}{1} = {2}", "s", Subscript("crN"), ncb.S_cr_N.ToString(linearUnit)));
                // The empty string adds a blank line inside the block, separating the modification
                // factors from the load values below.
                list.Add("");

                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("b"), ncb.Nb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("cb"), ncb.Ncb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Ncb"), ncb.Phi_Ncb));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Ncb"), SymbolCodes.pointOperator, "N", Subscript("cb"), ncb.Phi_x_Ncb.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Ncb = ncb.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Ncb") + " = <Span Foreground=\"" + color_Ncb + "\"><Bold>" + ncb.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Side-face blowout check, built like the cone check: five psi factors, the critical
        /// distances, a blank line, then the basic and nominal resistances and the design value.
        /// </summary>
        void Nsb_Text(IAnchorProofICC proof)
        {
            var nsb = proof.MaxProofs.N_sb.Nsb;
            if (nsb != null)
            {
                string title = RERes.ConcreteSideFaceBlowout;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cNb"), nsb.Psi_c_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("coNb"), nsb.Psi_co_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("gNb"), nsb.Psi_g_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("hNb"), nsb.Psi_h_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("sNb"), nsb.Psi_s_Nb));
                list.Add(string.Format("{0}{1} = {2}", "c", Subscript("crNb"), nsb.c_cr_Nb.ToString(linearUnit)));
                list.Add(string.Format("{0}{1} = {2}", "s", Subscript("crNb"), nsb.s_cr_Nb.ToString(linearUnit)));
                list.Add("");

                // The basic blowout resistance is shown as N with superscript 0 and subscript sb,
                // placing both marks after the letter.
                list.Add(string.Format("{0}{1}{2} = {3}", "N", Superscript("0"), Subscript("sb"), nsb.N0sb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("sb"), nsb.Nsb.ToString(pointloadUnit)));
                // The phi value shown is taken from the Phi_Nc member but is labelled with
                // subscript Nsb.
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nsb"), nsb.Phi_Nc));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Nsb"), SymbolCodes.pointOperator, "N", Subscript("sb"), nsb.Phi_x_Nsb.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Nsb = nsb.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nsb") + " = <Span Foreground=\"" + color_Nsb + "\"><Bold>" + nsb.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Variant of the blowout block for the 90 result. It lists three psi factors instead of
        /// five, adds " 90" to the title and keeps the Nsb labels for the resistance and beta
        /// lines.
        /// </summary>
        void Nsb90_Text(IAnchorProofICC proof)
        {
            var nsb90 = proof.MaxProofs.N_sb90.Nsb90;
            if (nsb90 != null)
            {
                string title = RERes.ConcreteSideFaceBlowout + " 90";
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cNb"), nsb90.Psi_c_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("coNb"), nsb90.Psi_co_Nb));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("hNb"), nsb90.Psi_h_Nb));
                list.Add(string.Format("{0}{1} = {2}", "c", Subscript("crNb"), nsb90.c_cr_Nb.ToString(linearUnit)));
                list.Add(string.Format("{0}{1} = {2}", "s", Subscript("crNb"), nsb90.s_cr_Nb.ToString(linearUnit)));
                list.Add("");

                list.Add(string.Format("{0}{1}{2} = {3}", "N", Superscript("0"), Subscript("sb"), nsb90.N0sb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("sb"), nsb90.Nsb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nsb"), nsb90.Phi_Nc));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Nsb"), SymbolCodes.pointOperator, "N", Subscript("sb"), nsb90.Phi_x_Nsb.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Nsb90 = nsb90.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nsb") + " = <Span Foreground=\"" + color_Nsb90 + "\"><Bold>" + nsb90.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Steel failure of the anchor in shear in the y direction. Which of two layouts is written
        /// depends on how the shear resistance compares with the tension resistance.
        /// </summary>
        void Vsa_Text(IAnchorProofICC proof)
        {
            var vsa = proof.MaxProofs.V_sa.Vsa;
            if (vsa != null)
            {
                // Compares the SI values, so the choice does not depend on the display unit. For
                // example, Vsa 10 kN against Nsa 12 kN takes this single-beta layout, and 15 kN
                // against 12 kN takes the reduced layout below.
                if (vsa.Vsa.ValueSI <= vsa.Nsa.ValueSI)
                {
                    string t = RERes.SteelFailureConnectionBetweenAnchorAndChannel;
                    List<string> list = new List<string>();
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,y"), vsa.Vua.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sa,y"), vsa.Vsa.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsa,y"), vsa.Phi_Vsa));
                    // The format string uses indices 0 to 4, index 2 a second time and index 7, so
                    // only those arguments appear in the line.
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsa,y"), SymbolCodes.pointOperator, "V", Subscript("sa,y"), SymbolCodes.lambda, Subscript("Vsa,y"), vsa.Phi_x_Vsa.ToString(pointloadUnit),pointloadUnit.Symbol));
                    WriteFTextBlock(t, list);
                    // In this layout a single utilization, Beta, is coloured and shown.
                    string color_Vsa = vsa.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsa,y") + " = <Span Foreground=\"" + color_Vsa + "\"><Bold>" + vsa.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
                }
                else
                {
                    // Reduced layout: shows both the normal and the reduced resistance with their
                    // design values, then two separately coloured utilizations, Beta_Vsa and
                    // Beta_Vsa_red, instead of Beta.
                    string t = RERes.SteelFailureConnectionBetweenAnchorAndChannel;
                    List<string> list = new List<string>();
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sa,y"), vsa.Vsa.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sa,red"), vsa.Vsa_red.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsa,y"), vsa.Phi_Vsa));
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsa,y"), SymbolCodes.pointOperator, "V", Subscript("sc,y"), SymbolCodes.lambda, Subscript("Vsa,y"), vsa.Phi_x_Vsa.ToString(pointloadUnit),pointloadUnit.Symbol));
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsa,y"), SymbolCodes.pointOperator, "V", Subscript("sc,y,red"), SymbolCodes.lambda, Subscript("Vsa,y"), vsa.Phi_x_Vsa_red.ToString(pointloadUnit),pointloadUnit.Symbol));
                    WriteFTextBlock(t, list);
                    string color_Vsa = vsa.Beta_Vsa > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsa,y") + " = <Span Foreground=\"" + color_Vsa + "\"><Bold>" + vsa.Beta_Vsa.ToString("0.0##") + "</Bold></Span></Paragraph>");
                    // The colour variable is reused for the second line, so each utilization gets
                    // its own red or green based only on its own value.
                    color_Vsa = vsa.Beta_Vsa_red > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsa,y,red") + " = <Span Foreground=\"" + color_Vsa + "\"><Bold>" + vsa.Beta_Vsa_red.ToString("0.0##") + "</Bold></Span></Paragraph>");
                }
            }
        }

        /// <summary>
        /// Connection shear check in the y direction, with the same branch rule as Vsa_Text,
        /// comparing the Vsc and Nsc SI values.
        /// </summary>
        void Vsc_Text(IAnchorProofICC proof)
        {
            var vsc = proof.MaxProofs.V_sc.Vsc;
            if (vsc != null)
            {
                // At or below the tension resistance, one design value and Beta are shown. Above
                // it, the reduced resistance and both Beta_Vsc and Beta_Vsc_red follow.
                if (vsc.Vsc.ValueSI <= vsc.Nsc.ValueSI)
                {
                    string t = RERes.SteelFailureConnectionBetweenAnchorAndChannel;
                    List<string> list = new List<string>();
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,y"), vsc.Vua.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sc,y"), vsc.Vsc.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsc,y"), vsc.Phi_Vsc));
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsc,y"), SymbolCodes.pointOperator, "V", Subscript("sc,y"), SymbolCodes.lambda, Subscript("Vsc"), vsc.Phi_x_Vsc.ToString(pointloadUnit),pointloadUnit.Symbol));
                    WriteFTextBlock(t, list);
                    string color_Vsc = vsc.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsc,y") + " = <Span Foreground=\"" + color_Vsc + "\"><Bold>" + vsc.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
                }
                else
                {
                    string t = RERes.SteelFailureConnectionBetweenAnchorAndChannel;
                    List<string> list = new List<string>();
                    // Unlike the anchor variant, the reduced layout here still lists the acting
                    // shear Vua before the resistances.
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,y"), vsc.Vua.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sc,y"), vsc.Vsc.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2}", "V", Subscript("sc,red"), vsc.Vsc_red.ToString(pointloadUnit)));
                    list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi,  Subscript("Vsc,y"), vsc.Phi_Vsc));
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsc,y"), SymbolCodes.pointOperator, "V", Subscript("sc,y"), SymbolCodes.lambda, Subscript("Vsc,y"), vsc.Phi_x_Vsc.ToString(pointloadUnit),pointloadUnit.Symbol));
                    list.Add(string.Format("{0}{1}{2}{3}{4}{2} = {7}", SymbolCodes.phi, Subscript("Vsc,y"), SymbolCodes.pointOperator, "V", Subscript("sc,y,red"), SymbolCodes.lambda, Subscript("Vsc,y"), vsc.Phi_x_Vsc_red.ToString(pointloadUnit),pointloadUnit.Symbol));
                    WriteFTextBlock(t, list);
                    string color_Vsc = vsc.Beta_Vsc > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsc,y") + " = <Span Foreground=\"" + color_Vsc + "\"><Bold>" + vsc.Beta_Vsc.ToString("0.0##") + "</Bold></Span></Paragraph>");
                    color_Vsc = vsc.Beta_Vsc_red > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vsc,y,red") + " = <Span Foreground=\"" + color_Vsc + "\"><Bold>" + vsc.Beta_Vsc_red.ToString("0.0##") + "</Bold></Span></Paragraph>");
                }
            }
        }

        /// <summary>
        /// Pry-out check in the y direction: the resistance, its factor, the kcp factor, the cone
        /// resistance it is based on and the design value, skipped if the inner Vcp result is null.
        /// </summary>
        void Vcp_Text(IAnchorProofICC proof)
        {
            var vcp = proof.MaxProofs.V_cp.Vcp;
            if (vcp != null)
            {
                string t = RERes.PryOutFailure;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2}", "V", Subscript("cp"), vcp.Vcp.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vcp"), vcp.Phi_Vcp));
                list.Add(string.Format("{0}{1} = {2:0.0##}", "k", Subscript("cp"), vcp.kcp));
                list.Add(string.Format("{0}{1} = {2:0.0##}", "N", Subscript("cb"), vcp.Ncb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vcp"), SymbolCodes.pointOperator, "V", Subscript("cp"), vcp.Phi_x_Vcp.ToString(pointloadUnit)));
                WriteFTextBlock(t, list);
                string color_Vcp = vcp.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcp") + " = <Span Foreground=\"" + color_Vcp + "\"><Bold>" + vcp.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Concrete edge failure in the y direction. Four psi factors, a blank line, then the basic
        /// resistance, phi factor and design value, and the Vcb utilization.
        /// </summary>
        void Vcb_Text(IAnchorProofICC proof)
        {
            var vcb = proof.MaxProofs.V_cb.Vcb;
            if (vcb != null)
            {
                string title = RERes.ConcreteEdgeFailure;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cv"), vcb.Psi_cV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("hv"), vcb.Psi_hV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("sv"), vcb.Psi_sV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cov"), vcb.Psi_coV));
                list.Add("");

                list.Add(string.Format("{0}{1} = {2:0.0##}", "V", Subscript("b"), vcb.Vb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vcb"), vcb.Phi_Vcb));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vcb"), SymbolCodes.pointOperator, "V", Subscript("cb"), vcb.Phi_x_Vcb.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Vcb = vcb.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcb") + " = <Span Foreground=\"" + color_Vcb + "\"><Bold>" + vcb.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Edge-failure block for the 90 result, with the same title as Vcb_Text and no blank
        /// separator line. It ends with the acting shear shown as V with superscript a and
        /// subscript ua after the design value.
        /// </summary>
        void Vcb90_Text(IAnchorProofICC proof)
        {
            var vcb90 = proof.MaxProofs.V_cb90.Vcb90;
            if (vcb90 != null)
            {
                string title = RERes.ConcreteEdgeFailure;
                List<string> list = new List<string>();
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cv"), vcb90.Psi_cV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("hv"), vcb90.Psi_hV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("sv"), vcb90.Psi_sV));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("cov"), vcb90.Psi_coV));

                list.Add(string.Format("{0}{1} = {2:0.0##}", "V", Subscript("b"), vcb90.Vb.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vcb90"), vcb90.Phi_Vcb));
                list.Add(string.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vcb90"), SymbolCodes.pointOperator, "V", Subscript("cb90"), vcb90.Phi_x_Vcb90.ToString(pointloadUnit)));
                list.Add(string.Format("{0}{1}{2} = {3:0.0##}", "V", Superscript("a"), Subscript("ua"), vcb90.Vua.ToString(pointloadUnit)));
                WriteFTextBlock(title, list);
                string color_Vcb = vcb90.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcb") + " = <Span Foreground=\"" + color_Vcb + "\"><Bold>" + vcb90.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
            }
        }

        /// <summary>
        /// Concrete edge failure in the x direction. It lists the acting shear, the projected
        /// areas, the reduced edge distance, the modification factors and the resistances, and it
        /// relies on the caller's null check of Vcb_x.
        /// </summary>
        void Vcb_X_Text(IAnchorProofICC proof)
        {
            var shear_x = proof.MaxProofs.Vcb_x;
            WriteFTextBlock(RERes.ConcreteEdgeFailure + " (x)", new List<string>() {
                string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), shear_x.Vua_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "A", Subscript("Vc"), shear_x.AVc.Value(surfaceUnit).ToString(MeasurementService.Format(surfaceUnit)) + " " + surfaceUnit.Symbol),
                string.Format("{0}{1} = {2}", "A", Subscript("Vco"), shear_x.AVco.Value(surfaceUnit).ToString(MeasurementService.Format(surfaceUnit)) + " " + surfaceUnit.Symbol),
                string.Format("{0}{1} = {2}", "c", Subscript("a2,red"),shear_x.ca2_red.ToString(linearUnit)),
                string.Format("{0}{1} = {2:0.0##}", "Ψ", Subscript("sV"), shear_x.Psi_cV),
                string.Format("{0}{1} = {2:0.0##}", "Ψ", Subscript("edV"), shear_x.Psi_edV),
                string.Format("{0}{1} = {2:0.0##}", "Ψ", Subscript("hV"), shear_x.Psi_hV),
                string.Format("{0}{1} = {2:0.0##}", "Φ", Subscript("cV"), shear_x.Phi_cV),
                string.Format("{0}{1} = {2}", "V", Subscript("b,x"), shear_x.Vb_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "V", Subscript("cb,x"), shear_x.Vcb_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "Φ V", Subscript("cb,x"), shear_x.Phi_cV_x_Vcb_x.ToString(pointloadUnit))
            });
            string color_Vcbx = shear_x.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcb,x") + " = <Span Foreground=\"" + color_Vcbx + "\"><Bold>" + shear_x.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Companion x1 check with one projected area, the reduced distance ca1_red and x1
        /// subscripts, laid out like Vcb_X_Text otherwise.
        /// </summary>
        void Vcb_X1_Text(IAnchorProofICC proof)
        {
            var shear_x1 = proof.MaxProofs.Vcb_x1;
            WriteFTextBlock(RERes.ConcreteEdgeFailure + " (x1)", new List<string>() {
                string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), shear_x1.Vua_x.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}", "A", Subscript("Vco,x1"), shear_x1.AVco_x1.Value(surfaceUnit).ToString(MeasurementService.Format(surfaceUnit)) + " " + surfaceUnit.Symbol),
                string.Format("{0}{1} = {2}", "c",Subscript("a1,red"),shear_x1.ca1_red.ToString(linearUnit)),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("sV"),shear_x1.Psi_cV),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("edV"),shear_x1.Psi_edV),
                string.Format("{0}{1} = {2:0.0##}","Ψ",Subscript("hV"),shear_x1.Psi_hV),
                string.Format("{0}{1} = {2:0.0##}","Φ",Subscript("cV"),shear_x1.Phi_cV),
                string.Format("{0}{1} = {2}","V",Subscript("b,x1"),shear_x1.Vb_x1.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}","V",Subscript("cb,x1"),shear_x1.Vcb_x1.ToString(pointloadUnit)),
                string.Format("{0}{1} = {2}","Φ V",Subscript("cb,x1"),shear_x1.Phi_cV_x_Vcb_x1.ToString(pointloadUnit))
            });
            string color_Vcbx1 = shear_x1.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Vcb,x1") + " = <Span Foreground=\"" + color_Vcbx1 + "\"><Bold>" + shear_x1.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Combined steel check of the anchor and the connection. It lists the acting forces and
        /// the individual utilizations that are available, then colours the combined Beta.
        /// </summary>
        void NsaNsc_VsaVsc_VsaxVscxInteraction_Text(IAnchorProofICC proof)
        {
            var nsa_nsc_vsa_vsc_vsax_vscx = proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;
            // Each line below is added only if its source value exists, so missing tension, shear
            // or x-direction parts simply shorten the list. If none exist, the block carries only
            // its title.
            List<string> list = new List<string>();
            //Na_ua
            if (nsa_nsc_vsa_vsc_vsax_vscx?.TensionAnchorProof?.Na_ua != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("ua"), nsa_nsc_vsa_vsc_vsax_vscx.TensionAnchorProof.Na_ua.ToString(pointloadUnit)));
            }
            //Va_ua
            if (nsa_nsc_vsa_vsc_vsax_vscx?.ShearAnchorProof?.Va_ua != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua"), nsa_nsc_vsa_vsc_vsax_vscx.ShearAnchorProof.Va_ua.ToString(pointloadUnit)));
            }
            //Vua_x
            if (nsa_nsc_vsa_vsc_vsax_vscx?.Vsa_x?.Vua_x != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), nsa_nsc_vsa_vsc_vsax_vscx.Vsa_x.Vua_x.ToString(pointloadUnit)));
            }
            //Nsa-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.TensionAnchorProof?.Nsa != null)
            {
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Nsa"), nsa_nsc_vsa_vsc_vsax_vscx.TensionAnchorProof.Nsa.Beta));
            }
            //Nsc-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.TensionAnchorProof?.Nsc != null)
            {
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Nsc"), nsa_nsc_vsa_vsc_vsax_vscx.TensionAnchorProof.Nsc.Beta));
            }
            //Vsa-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.ShearAnchorProof?.Vsa != null)
            {
                // For the shear parts the Beta_Vsa and Beta_Vsc values are listed, not the Beta
                // members used by the single-beta layouts of Vsa_Text and Vsc_Text.
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Vsa"), nsa_nsc_vsa_vsc_vsax_vscx.ShearAnchorProof.Vsa.Beta_Vsa));
            }
            //Vsc-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.ShearAnchorProof?.Vsc != null)
            {
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Vsc"), nsa_nsc_vsa_vsc_vsax_vscx.ShearAnchorProof.Vsc.Beta_Vsc));
            }
            //Vsax-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.Vsa_x != null)
            {
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Vsa,x"), nsa_nsc_vsa_vsc_vsax_vscx.Vsa_x.Beta));
            }
            //Vscx-Beta
            if (nsa_nsc_vsa_vsc_vsax_vscx?.Vsc_x != null)
            {
                list.Add(string.Format("{0}{1} = {2:0.0##}", SymbolCodes.beta, Subscript("Vsc,x"), nsa_nsc_vsa_vsc_vsax_vscx.Vsc_x.Beta));
            }
            // The title joins the anchor steel failure and connection steel failure resource texts
            // with " + ".
            WriteFTextBlock(RERes.SteelFailureAnchor + " + " + RERes.SteelFailureConnectionBetweenAnchorAndChannel, list);
            // Reads Beta without a null-conditional. The interaction object is non-null here
            // because getText calls this method only after checking it.
            string color_NsaNscVsaVscVsaxVscx = nsa_nsc_vsa_vsc_vsax_vscx.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nsa,Nsc,Vsa,Vsc,Vsax,Vscx") + " = <Span Foreground=\"" + color_NsaNscVsaVscVsaxVscx + "\"><Bold>" + nsa_nsc_vsa_vsc_vsax_vscx.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

        /// <summary>
        /// Combined concrete check for tension and shear in both directions, showing each acting
        /// force and design resistance that is present, then the combined Beta.
        /// </summary>
        void Nnc_Vncy_VncxInteraction_Text(IAnchorProofICC proof)
        {
            var nnc_vncy_vncx = proof.MaxProofs.Nnc_Vncy_VncxInteraction;
            List<string> list = new List<string>();
            //Na_ua
            if (nnc_vncy_vncx?.Na_ua != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "N", Subscript("ua"), nnc_vncy_vncx.Na_ua.ToString(pointloadUnit)));
            }
            //Va_uaY
            if (nnc_vncy_vncx?.Va_uaY != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,y"), nnc_vncy_vncx.Va_uaY.ToString(pointloadUnit)));
            }
            //Va_uaX
            if (nnc_vncy_vncx?.Va_uaX != null)
            {
                list.Add(string.Format("{0}{1} = {2}", "V", Subscript("ua,x"), nnc_vncy_vncx.Va_uaX.ToString(pointloadUnit)));
            }
            //Phi_x_Nnc
            if (nnc_vncy_vncx?.Phi_x_Nnc != null)
            {
                // The multiplication dot is written directly in the format string here rather than
                // taken from SymbolCodes.pointOperator as the other blocks do.
                list.Add(string.Format("{0}⋅{1}{2} = {3:0.0##}",SymbolCodes.phi,"N",Subscript("nc"),nnc_vncy_vncx.Phi_x_Nnc.ToString(pointloadUnit)));
            }
            //Phi_x_VncY
            if (nnc_vncy_vncx?.Phi_x_VncY != null)
            {
                list.Add(string.Format("{0}⋅{1}{2} = {3:0.0##}",SymbolCodes.phi,"V",Subscript("nc,y"),nnc_vncy_vncx.Phi_x_VncY.ToString(pointloadUnit)));
            }
            //Phi_x_VncX
            if (nnc_vncy_vncx?.Phi_x_VncX != null)
            {
                list.Add(string.Format("{0}⋅{1}{2} = {3:0.0##}",SymbolCodes.phi,"V",Subscript("nc,x"),nnc_vncy_vncx.Phi_x_VncX.ToString(pointloadUnit)));
            }

            // Falls back to an empty title if the ConcreteCollapse resource returns null, so the
            // block is still written.
            WriteFTextBlock(RERes.ConcreteCollapse ?? "", list);
            // Like the steel interaction, the combined Beta is read directly because the caller
            // has already checked the interaction object for null.
            string color_NncVncyVncx = nnc_vncy_vncx.Beta > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine("<Paragraph>" + SymbolCodes.beta + Subscript("Nnc,Vnc,y,Vnc,x") + " = <Span Foreground=\"" + color_NncVncyVncx + "\"><Bold>" + nnc_vncy_vncx.Beta.ToString("0.0##") + "</Bold></Span></Paragraph>");
        }

    }
}
