/*
 * Builds the fire-exposure report for one bolt position of the selected rail as flow-document
 * markup. BoltIndex selects the per-load entry of the ETAD fire proof total and also supplies the
 * header number. Each read of Text rebuilds the document from the proof that matches the selected
 * bolt's diameter. The body lists bolt name and diameter, the verdict, the position, tension,
 * shear and the interaction check. Everything is written between InitFlowDocument and
 * ExitFlowDocument and returned from sb.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class FireExposureWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        /// <summary>
        /// Zero-based. The value -1 means no bolt is chosen, which keeps Text empty and makes the
        /// header start with "0. ".
        /// </summary>
        private int boltIndex = -1;

        public override string HeaderText
        {
            get { return string.Format("{0}. {1}", boltIndex + 1, GeneralResource.FireExposure); }
        }

        public int BoltIndex
        {
            get{return boltIndex;}
            // HeaderText is also announced as changed, because its leading number is the index
            // plus one; index 4 shows as "5. ".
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
                // Keeps a negative index away from the ProofsPerLoad lookup in getText.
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
                // The missing-rail path returns plain empty text, not the builder content.
                ExitFlowDocument();
                return string.Empty;
            }

            // Walks from the selected rail's ETAD proof to the per-load entry at boltIndex, then
            // to the proof for the selected bolt's diameter, which may be null.
            var proof = (calculationService.SelectedRail.Proof as IRailProofETAD).FireExposureRailProofTotal.ProofsPerLoad[boltIndex].GetProofPerDiameter(calculationService.SelectedBolt.Geometry.Diameter);
            MeasurementUnit<Linear> unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLoadUnit = MeasurementService.MainPointloadUnit;

            // With no proof for that diameter, only the bare opened and closed document is
            // returned.
            if(proof==null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            WriteFLine(string.Format("[{0}]", calculationService.SelectedBolt.Name));
            // The diameter printed here is the proof's own BoltDiameter, in the main linear unit.
            WriteFLine(string.Format("[{0} - {1}]", proof.BoltDiameter.ToString(unit), GeneralResource.ScrewDiameter));

            string verificationText;
            // The verdict covers only this bolt's proof; green means successful, red means not.
            if (proof.IsSuccessful)
            {
                verificationText = GeneralResource.VerificationOfFireExposureSuccessful;
                WriteFLine(verificationText, color: "Green", isBold: true);
            }
            else
            {
                verificationText = GeneralResource.VerificationOfFireExposureNotSuccessful;
                WriteFLine(verificationText, color: "Red", isBold: true);
            }

            // Prints the index counted from one, so boltIndex 0 reads 1. The distance x follows in
            // the main linear unit.
            WriteFTextBlock(GeneralResource.Verification, new List<string>()
            {
                string.Format("{1} ({2}) = {0}", boltIndex + 1, GeneralResource.Index, GeneralResource.LeftSided),
                string.Format("{1} ({2}) = {0}", proof.x.ToString(unit), GeneralResource.Distance, GeneralResource.LeftSided)
            });

            WriteFTextBlock(GeneralResource.TensionProof, new List<string>()
            {
                string.Format("NEd = {0}", proof.Nd.ToString(pointLoadUnit)),
                string.Format("NRd_fi_l = {0}", proof.NRd_fi_l.ToString(pointLoadUnit))
            });

            // Red only when the tension utilisation is strictly above the limit. The value is
            // shown with format 0.0##, e.g. 0.5 as 0.5 and 0.12345 as 0.123.
            string color = proof.BetaNRd_fi_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine(
                "<Paragraph>betaNRd_fi_l  = " +
                string.Format(@"<Span Foreground=""{0}""><Bold>", color) +
                string.Format("{0:0.0##}", proof.BetaNRd_fi_l) + "</Bold></Span></Paragraph>"
            );

            // This list is reused below: after the shear block it is cleared and passed again for
            // the interaction heading.
            List<string> list = new List<string>()
            {
                string.Format("VEd = {0}", proof.Vd.ToString(pointLoadUnit)),
                string.Format("VRd_fi_l = {0}", proof.VRd_fi_l.ToString(pointLoadUnit))
            };
            WriteFTextBlock(GeneralResource.ShearProof, list);

            // Same colour rule as tension, applied to the shear utilisation.
            color = proof.BetaVRd_fi_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine(
                "<Paragraph>betaVRd_fi_l = " +
                string.Format(@"<Span Foreground=""{0}""><Bold>", color) +
                string.Format("{0:0.0##}", proof.BetaVRd_fi_l) + "</Bold></Span></Paragraph>"
            );

            list.Clear();
            // The emptied list makes the interaction heading appear with no lines of its own.
            WriteFTextBlock(GeneralResource.Interaction, list);
            // The summed check is printed only when the product of the two utilisations exceeds
            // 0.001. For example, 0.02 times 0.03 is 0.0006, so the not-necessary paragraph is
            // written.
            if(proof.BetaNRd_fi_l*proof.BetaVRd_fi_l>0.001)
            {
                color = proof.BetaNdfil2_BetaVdfil2 > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine
                (
                    "<Paragraph>betaNRd_fi_l² + betaVRd_fi_l²  = " +
                    string.Format(@"<Span Foreground=""{0}""><Bold>", color) +
                    string.Format("{0:0.0##}", proof.BetaNdfil2_BetaVdfil2) + "</Bold></Span></Paragraph>"
                );
            }
            else
                WriteLine("<Paragraph>"+GeneralResource.VerificationNotNecessary+"</Paragraph>");


            // Every return after InitFlowDocument calls ExitFlowDocument first, as this one does.
            ExitFlowDocument();
            return sb.ToString();
        }
    }
}
