/*
 * Builds the fatigue-loading report for one bolt of the selected rail as flow-document markup.
 * Setting BoltIndex picks an entry in the ETAD fatigue proofs per load and renumbers the header.
 * Each read of Text rebuilds the whole document from the calculation service. All writing goes
 * through the base-class helpers between InitFlowDocument and ExitFlowDocument, and the result is
 * the text gathered in sb.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using SellaVia.Measurement;
using VALDEZO.Services;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class FatigueLoadingWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        /// <summary>
        /// Zero-based. The value -1 means no bolt is chosen yet: Text is then empty and the header
        /// reads "0. " followed by the title.
        /// </summary>
        private int boltIndex = -1;

        public override string HeaderText
        {
            get { return string.Format("{0}. {1}", boltIndex + 1, GeneralResource.FatigueLoading); }
        }

        public int BoltIndex
        {
            get{return boltIndex;}
            // Also raises a change for HeaderText, because the header number is derived from this
            // index; index 2 shows as "3. ".
            set
            {
                boltIndex = value;
                firePropertyChangedEvent("BoltIndex");
                firePropertyChangedEvent("HeaderText");
            }
        }

        public string Text
        {
            get{
                // Skips all document building while no bolt is chosen, so the proof lookup is
                // never made with a negative index.
                if(boltIndex<0)
                    return string.Empty;
                return getText();
            }
        }

        private string getText()
        {
            InitFlowDocument();

            var calculationService = ApplicationServices.getService<ICalculationService>();

            if (calculationService.SelectedRail == null)
            {
                // On this path the caller gets plain empty text, not the builder content, even
                // though the document was opened and closed.
                ExitFlowDocument();
                return string.Empty;
            }

            // Takes the ETAD proof set of the selected rail, then the per-load entry at boltIndex,
            // then the proof for the selected bolt's diameter. A null result means there is no
            // proof for that diameter.
            var proof = (calculationService.SelectedRail.Proof as IRailProofETAD).FatigueLoadingRailProofTotal.ProofsPerLoad[boltIndex].GetProofPerDiameter(calculationService.SelectedBolt.Geometry.Diameter);
            MeasurementUnit<Linear> unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLoadUnit = MeasurementService.MainPointloadUnit;

            // With no proof, returns only what InitFlowDocument and ExitFlowDocument left in the
            // builder, with no bolt lines.
            if(proof==null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            WriteFLine(string.Format("[{0}]", calculationService.SelectedBolt.Name));
            WriteFLine(string.Format("[{0} - {1}]", proof.BoltDiameter.ToString(unit), GeneralResource.ScrewDiameter));

            string verificationText;
            if (proof.IsSuccessful)
            {
                verificationText = GeneralResource.VerificationOfFatigueLoadingSuccessful;
                WriteFLine(verificationText, color: "Green", isBold: true);
            }
            else
            {
                verificationText = GeneralResource.VerificationOfFatigueLoadingNotSuccessful;
                WriteFLine(verificationText, color: "Red", isBold: true);
            }

            // The format arguments are reordered so the label comes first. For boltIndex 0 the
            // first line prints the Index label with LeftSided and the value 1, so bolts are
            // counted from one.
            WriteFTextBlock(GeneralResource.Verification, new List<string>()
            {
                string.Format("{1} ({2}) = {0}", boltIndex + 1, GeneralResource.Index, GeneralResource.LeftSided),
                string.Format("{1} ({2}) = {0}", proof.x.ToString(unit), GeneralResource.Distance, GeneralResource.LeftSided)
            });

            WriteFTextBlock(GeneralResource.TensionProof, new List<string>()
            {
                string.Format("DeltaNEd = {0}", proof.DeltaNd.ToString(pointLoadUnit)),
                string.Format("DeltaNRd_l = {0}", proof.DeltaNRd_l.ToString(pointLoadUnit))
            });

            // Red only when the utilisation is strictly above the program limit; a value equal to
            // the limit stays green. The value is printed with format 0.0##, so 0.84567 shows as
            // 0.846 and 2 shows as 2.0.
            string color = proof.BetaDeltaNRd_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine(

                "<Paragraph>betaDeltaNRd_l  = " +
                string.Format(@"<Span Foreground=""{0}""><Bold>", color) +
                string.Format("{0:0.0##}", proof.BetaDeltaNRd_l) + "</Bold></Span></Paragraph>"
            );

            ExitFlowDocument();
            return sb.ToString();
        }
    }
}
