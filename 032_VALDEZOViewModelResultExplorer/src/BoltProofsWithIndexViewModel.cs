/*
 * Builds the display text for one bolt's proof as markup paragraphs and picks the bolt by a
 * zero-based index set through AnchorIndex. Setting AnchorIndex raises change notifications for
 * both the index and the header, so a bound view re-reads both. Reading Text with a negative index
 * returns an empty string. Otherwise getText fetches the calculation and variable-name services
 * and takes the selected bolt's proof from the per-load list at that index. It then writes the
 * verdict, conditions, tension, shear and interaction sections between InitFlowDocument and
 * ExitFlowDocument, colouring each utilisation red or green against
 * ProgramProperties.MaxStressUtilization.
 */
using SellaVia.Measurement;
using System.Collections.Generic;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// ViewModel, welche für die Anzeige einer Schraubennachweisübersicht verwendet wird
    /// </summary>
    public class BoltProofsWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel {

        #region private fields
        /// <summary>
        /// hält den Index der anzuzeigenden Schraube
        /// </summary>
        private int boltIndex = -1;
        #endregion

        #region public properties
        /// <summary>
        /// Gibt die Überschrift des ViewModels zurück
        /// </summary>
        public override string HeaderText {
            get {
                // The header shows the index one-based: boltIndex 0 gives "1. " followed by the
                // resource text, and the initial -1 gives "0. ".
                return string.Format("{0}. {1}", boltIndex + 1, GeneralResource.ScrewProof);
            }
        }

        /// <summary>
        /// Legt den Index der anzuzeigenden Verankerung fest
        /// bzw gibt diesen zurück
        /// <para>Indiziert bei 0</para>
        /// </summary>
        public int AnchorIndex {
            get { return boltIndex; }
            set {
                boltIndex = value;
                // Both names are raised because HeaderText is derived from the same field; without
                // the second notification a bound header would keep showing the old number.
                firePropertyChangedEvent("AnchorIndex");
                firePropertyChangedEvent("HeaderText");
            }
        }

        #region Text
        /// <summary>
        /// Erzeugt den anzuzeigenden Text und gibt diesen zurück
        /// </summary>
        public string Text {
            get {
                // -1 is the field's starting value, so until AnchorIndex is set, Text yields an
                // empty string and getText is never reached.
                if(boltIndex < 0)
                    return string.Empty;
                return getText();
            }
        }
        #endregion
        #endregion

        #region Methods
        #region getText
        /// <summary>
        /// Erzeugt den anzuzeigenden Text und gibt diesen als String zurück
        /// </summary>
        /// <returns>
        /// Der zusammengebaute Text als String
        /// </returns>
        private string getText() {
            ICalculationService calcService = ApplicationServices.getService<ICalculationService>();

            MeasurementUnit<Linear> unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pUnit = MeasurementService.MainPointloadUnit;
            // The index selects an entry of BoltProofsPerLoad, so an index at or beyond its count
            // throws before anything is written. GetBoltProof then picks the entry for the
            // selected bolt and may return null, which is handled below.
            IBoltProofETAD bp = calcService.BoltProofTotal.getAs<IBoltProofTotalETAD>().BoltProofsPerLoad[boltIndex].GetBoltProof(calcService.SelectedBolt);
            IVarNameService vns = ApplicationServices.getService<IVarNameService>();

            // Without a proof, an empty text is returned before InitFlowDocument, so nothing the
            // builder already holds is handed back.
            if(bp == null)
                return string.Empty;

            InitFlowDocument();

            WriteFLine(string.Format("[{0}]", calcService.SelectedBolt.Name));

            WriteFLine(string.Format("[{0} - {1}]", bp.Bolt.Geometry.Diameter.ToString(unit), GeneralResource.ScrewDiameter));

            // The overall verdict line is coloured green or red only by bp.IsSuccessful,
            // independent of the individual utilisation colours further down.
            if(bp.IsSuccessful)
                WriteFLine(GeneralResource.VerificationOfScrewSuccessful, "Green", true);
            else
                WriteFLine(GeneralResource.VerificationOfScrewNotSuccessful, "Red", true);


            // The same list serves both branches: on success it holds one fixed sentence, and on
            // failure it holds every validation message with XAML special characters replaced.
            List<string> l = new List<string>();
            if(bp.ValidationProof.IsSuccessful) {
                l.Add(GeneralResource.AllNecessaryConditionsAreComplied);
                WriteFTextBlock(GeneralResource.Conditions, l);
            }
            else {
                List<int> errorIndizes = new List<int>();
                // Every message index is collected, so WriteFTextBlock highlights all listed
                // conditions in red, not just some of them.
                for(int i = 0; i < bp.ValidationProof.MessageList.Count; i++) {
                    l.Add(ReplaceXAMLSigns(bp.ValidationProof.MessageList[i].Message));
                    errorIndizes.Add(i);
                }
                WriteFTextBlock(GeneralResource.Conditions, l, errorIndizes, "Red");
            }

            // The first row repeats the one-based index (boltIndex + 1), and the second row prints
            // the proof's x value in the main linear unit.
            WriteFTextBlock(GeneralResource.Verification, new List<string>() {
                string.Format("{1} ({2}) = {0}", boltIndex + 1 , GeneralResource.Index, GeneralResource.LeftSided),
                string.Format("{1} ({2}) = {0}", bp.x.ToString(unit), GeneralResource.Distance, GeneralResource.LeftSided)
            });

            // The partial factor uses the format "0.0##", which prints one to three decimals, so
            // 1.5 prints "1.5" and 1.25 prints "1.25".
            WriteFTextBlock(GeneralResource.TensionProof, new List<string>() {
                string.Format("{0}{1} = {2}", vns["Loads.Nd"].Name, vns["Loads.Nd"].Index, bp.Nd.ToString(pUnit)),
                string.Format("NRd_s_s = {0}", bp.NRdss.ToString(pUnit)),
                string.Format("Gamma_Mss_N = {0:0.0##}", bp.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss)
            });

            // Only a value strictly greater than the limit turns red, so a utilisation exactly
            // equal to MaxStressUtilization still shows green. The raw markup restricts the colour
            // and bold to the number alone.
            string color = (bp.BetaNd_s > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaNd_s  = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", bp.BetaNd_s) + "</Bold></Span></Paragraph>");

            l.Clear();
            // Clear followed by a new list means the old instance is simply replaced; the shear
            // rows start fresh.
            l = new List<string>() {
                string.Format("{0}{1} = {2}", vns["Loads.Vd"].Name, vns["Loads.Vd"].Index, bp.Vd.ToString(pUnit)),
                string.Format("VRd_s_s = {0}", bp.VRdss.ToString(pUnit)),
                string.Format("Gamma_Mss_V = {0:0.0##}", bp.Bolt.ValuesAs<IBoltValuesETA>().GammaMss)
            };
            // Moment rows are added only for a stand-off fixing whose lever arm, read in the main
            // linear unit, exceeds 0.001. Those moments are always printed in kNm whatever units
            // are chosen, and the block title gets the lever-arm suffix.
            if(Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[unit] > 0.001) {
                l.Add(string.Format("M0Rkss = {0:0.0##} kNm", bp.Bolt.ValuesAs<IBoltValuesETA>().M0Rks.Value(PointMoment.kNm)));
                l.Add(string.Format("MRkss = {0:0.0##} kNm", bp.MRkss.Value(PointMoment.kNm)));

                WriteFTextBlock(GeneralResource.ShearProof + " " + GeneralResource.WithLevelArm, l);
            }
            else
                WriteFTextBlock(GeneralResource.ShearProof, l);
            color = (bp.BetaVd_s > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
            WriteLine("<Paragraph>betaVd_s = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", bp.BetaVd_s) + "</Bold></Span></Paragraph>");

            l.Clear();
            // The list was just cleared, so the interaction section consists only of its title,
            // followed by the value paragraph below.
            WriteFTextBlock(GeneralResource.Interaction, l);
            // A combined value of 0.001 or less prints the "not necessary" note instead of a
            // coloured number; above that, the same strictly-greater rule picks red.
            if(bp.BetaNds2_BetaVds2 > 0.001) {
                color = (bp.BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                WriteLine("<Paragraph>betaNds² + betaVds²  = " + string.Format("<Span Foreground=\"{0}\"><Bold>", color) + string.Format("{0:0.0##}", bp.BetaNds2_BetaVds2) + "</Bold></Span></Paragraph>");
            }
            else
                WriteLine("<Paragraph>" + GeneralResource.VerificationNotNecessary + "</Paragraph>");

            // The document is closed before the result is read; the early null return above skips
            // both InitFlowDocument and this call.
            ExitFlowDocument();

            return sb.ToString();
        }
        #endregion

        #endregion

    }
}
