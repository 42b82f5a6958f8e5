/*
 * Builds markup text for the channel-lip proof of the currently selected bolt diameter. getText
 * opens the flow document and fetches the selected rail's lip proofs for that diameter. It then
 * writes a green or red overall verdict and one group of spacing, influence, tension, shear and
 * interaction values per matching proof, and closes the document. Text has no guard, so each read
 * rebuilds the whole text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.Measurement;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// ViewModel für die Anzeige des Nachweises der Schienensteghaltung
    /// </summary>
    public class ChannelLipsViewModels : ResultViewModelBase, IFlowDocumentTextViewModel {

        #region Properties
        /// <summary>
        /// Gibt die Überschrift des ViewModels zurück
        /// </summary>
        public override string HeaderText {
            get {
                return GeneralResource.ProofOfChannelLips;
            }
        }

        #region Text
        /// <summary>
        /// Erzeugt den anzuzeigenden Text und gibt diesen zurück
        /// </summary>
        public string Text {
            get {
                return getText();
            }
        }
        #endregion
        #endregion

        #region methods
                #region getText
        /// <summary>
        /// Erzeugt den anzuzeigenden Text und gibt diesen als String zurück
        /// </summary>
        /// <returns>
        /// Der zusammengebaute Text als String
        /// </returns>
        private string getText() {
            // InitFlowDocument runs before anything else, so the document is opened even when no
            // proofs exist. The text then holds only the diameter line and the red verdict.
            InitFlowDocument();
            ICalculationService calcService = ApplicationServices.getService<ICalculationService>();

            IList<ILocalFlexureOfLipsBoltProofETAD> diameterProofs = calcService.SelectedRail.Proof.getAs<IRailProofETAD>().LocalFlexureOfLipsProofTotal.GetProofOfDiameter(calcService.SelectedBolt.Geometry.Diameter);
            MeasurementUnit<Linear> unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pUnit = MeasurementService.MainPointloadUnit;
            IVarNameService vns = ApplicationServices.getService<IVarNameService>();

            WriteFLine(string.Format("[{0} - {1}]", calcService.SelectedBolt.Geometry.Diameter.ToString(unit), GeneralResource.ScrewDiameter));
            // Starts as true only when there is at least one proof. An empty proof list
            // therefore reports the channel lips as not successful.
            bool kl_lips = diameterProofs.Count > 0 ? true : false;

            // The loop stops at the first failed proof, so one failure among, for example, three
            // proofs makes the overall verdict red.
            for(int i = 0; i < diameterProofs.Count; i++) {
                if(diameterProofs[i].IsSuccessful == false) {
                    kl_lips = false;
                    break;
                }
            }

            if(kl_lips)
                WriteFLine(GeneralResource.VerificationOfChannelLipsSuccessful, "Green", true);
            else
                WriteFLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, "Red", true);

            for(int i = 0; i < diameterProofs.Count; i++) {
                ILocalFlexureOfLipsBoltProofETAD p = diameterProofs[i];

                // Proofs whose bolt diameter differs from the selected one by more than 0.0001 mm
                // are skipped. The comparison is done in millimetres, so the display unit has no
                // effect. Skipped entries still advance i, so load numbers stay tied to the list
                // position.
                if(Math.Abs(calcService.SelectedBolt.Geometry.Diameter.Value(Linear.mm) - p.BoltDiameter.Value(Linear.mm)) > 0.0001)
                    continue;

                WriteFLine(string.Format("[{0} - {1}]", p.BoltDiameter.ToString(unit), GeneralResource.ScrewDiameter));
                // The load number is i + 1. The unit symbol after s_sl is appended only when i >
                // 0, and after s_sr only when the proof is not the last one. With three proofs,
                // the first row's s_sl and the last row's s_sr appear without a symbol.
                WriteFTextBlock(string.Format("[{0}]", string.Format(GeneralResource.Load, i + 1)), new List<string>() {
                    string.Format("s_sl = {0} {1}", p.s_sl.ToString(unit, false), (i > 0 ? unit.Symbol : "")),
                    string.Format("s_sr = {0} {1}", p.s_sr.ToString(unit, false), (i < diameterProofs.Count -1 ? unit.Symbol : "")),
                    string.Format("min_s_s = {0}", p.min_s_s.ToString(unit)),
                    string.Format("s_slb = {0}", p.s_slb.ToString(unit))
                });
                // When the distance check fails, each side that falls below min_s_s gets its own
                // red line. The "<" sign is written escaped because the text ends up as markup.
                if(p.IsBoltDistanceSuccessful == false) {
                    if(p.s_sl.Value(Linear.mm) < p.min_s_s.Value(Linear.mm))
                        WriteFLine(string.Format("s_sl = {0} &lt; {1} = min_s_s", p.s_sl.ToString(unit), p.min_s_s.ToString(unit)), "Red", true);
                    if(p.s_sr.Value(Linear.mm) < p.min_s_s.Value(Linear.mm))
                        WriteFLine(string.Format("s_sr = {0} &lt; {1} = min_s_s", p.s_sr.ToString(unit), p.min_s_s.ToString(unit)), "Red", true);
                }
                WriteFTextBlock(GeneralResource.Influence, new List<string>() {
                    string.Format("{0}{1} = {2}", vns["Loads.Nd"].Name, vns["Loads.Nd"].Index, p.Nd.ToString(pUnit)),
                    string.Format("{0}{1} = {2}", vns["Loads.Vd"].Name, vns["Loads.Vd"].Index,  p.Vd.ToString(pUnit))
                });


                WriteFTextBlock(GeneralResource.TensionProof, new List<string>() {
                    string.Format("NRk_s_c = {0}", p.NRk_s_c.ToString(pUnit)),
                    string.Format("NRk_s_l = {0}", p.NRk_s_l.ToString(pUnit)),
                    string.Format("GammaMs_l = {0:0.0##}", p.GammaMs_l),
                    string.Format("NRd_s_l = {0}", p.NRd_s_l.ToString(pUnit))
                });
                // Strictly greater than the limit is red, so a value equal to MaxStressUtilization
                // shows green.
                string color = (p.BetaNRd_s_l > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>betaNRd_s_l  = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", p.BetaNRd_s_l) + "</Bold></Span></Paragraph>");

                WriteFTextBlock(GeneralResource.ShearProof, new List<string>() {
                    string.Format("VRk_s_l = {0}", p.VRk_s_l.ToString(pUnit)),
                    string.Format("GammaMs_l = {0:0.0##}", p.GammaMs_l),
                    string.Format("VRd_s_l = {0}", p.VRd_s_l.ToString(pUnit))
                });
                color = (p.BetaVRd_s_l > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>betaVRd_s_l  = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", p.BetaVRd_s_l) + "</Bold></Span></Paragraph>");

                // The colour for inter_s_l is chosen first. The interaction block is then written
                // with an empty row list, so only its title precedes the value paragraph.
                color = (p.inter_s_l > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteFTextBlock(GeneralResource.Interaction, new List<string>() { });
                WriteLine("<Paragraph>inter_s_l  = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", p.inter_s_l) + "</Bold></Span></Paragraph>");
            }

            // The document is closed once all proofs have been written, after the loop and never
            // inside it.
            ExitFlowDocument();

            return sb.ToString();
        }
        #endregion

        #endregion
    }
}
