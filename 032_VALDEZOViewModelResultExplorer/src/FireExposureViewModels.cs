/*
 * Builds the fire-exposure report for the selected rail as flow-document markup. It uses the proof
 * that the ETAD fire proof total marks as selected, not a bolt index. Each read of Text rebuilds
 * the document: bolt name and diameter, the overall verdict, then the governing position, tension,
 * shear and interaction checks. The steps run between InitFlowDocument and ExitFlowDocument, and
 * the text collected in sb is returned.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class FireExposureViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        public override string HeaderText
        {
            get { return GeneralResource.FireExposure; }
        }

        public string Text
        {
            get{
                return getText();
            }
        }

        private string getText()
        {
            InitFlowDocument();

            var calculationService = ApplicationServices.getService<ICalculationService>();

            if (calculationService.SelectedRail == null)
            {
                // Returns plain empty text here rather than the builder content.
                ExitFlowDocument();
                return string.Empty;
            }
            // Assumes the rail's proof is an ETAD proof; the fire totals are read through that
            // interface.
            IFireExposureRailProofTotal proofTotal = (calculationService.SelectedRail.Proof as IRailProofETAD).FireExposureRailProofTotal;
            MeasurementUnit<Linear> unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> pointLoadUnit = MeasurementService.MainPointloadUnit;
            string verificationText;
            WriteFLine(string.Format("[{0}]", calculationService.SelectedBolt.Name));
            // The diameter comes from the selected bolt's geometry, because no single proof has
            // been picked at this point.
            WriteFLine(string.Format("[{0} - {1}]", calculationService.SelectedBolt.Geometry.Diameter.ToString(unit), GeneralResource.ScrewDiameter));
            // The verdict reflects the whole proof total, not only the selected proof. It is
            // written even when no proof is selected.
            if (proofTotal.IsSuccessful)
            {
                verificationText = GeneralResource.VerificationOfFireExposureSuccessful;
                WriteFLine(verificationText, color: "Green", isBold: true);
            }
            else
            {
                verificationText = GeneralResource.VerificationOfFireExposureNotSuccessful;
                WriteFLine(verificationText, color: "Red", isBold: true);
            }
            // Without a selected proof, the document ends after the verdict. Otherwise the binding
            // block below prints SelectedProofIndex plus one, so index 0 shows as 1.
            if(proofTotal.SelectedProof == null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            //Binding proof
            WriteFTextBlock(GeneralResource.BindingProof, new List<string>()
            {
                string.Format("{1} ({2}) = {0}", proofTotal.SelectedProofIndex + 1, GeneralResource.Index, GeneralResource.LeftSided),
                string.Format("{1} ({2}) = {0}", proofTotal.SelectedProof.x.ToString(unit), GeneralResource.Distance, GeneralResource.LeftSided)
            });

            //TENSION PROOF
            IFireExposureRailProof proof = proofTotal.SelectedProof;
            // Lists the design tension force and the fire resistance in the main point-load unit.
            WriteFTextBlock(GeneralResource.TensionProof, new List<string>()
            {
                string.Format("NEd = {0}", proof.Nd.ToString(pointLoadUnit)),
                string.Format("NRd_fi_l = {0}", proof.NRd_fi_l.ToString(pointLoadUnit))
            });

            // Red only when the tension utilisation is strictly above the limit. The paragraph is
            // raw XAML markup passed straight to WriteLine. The value uses format 0.0##, so 1.05
            // shows as 1.05 and 1 shows as 1.0.
            string color = proof.BetaNRd_fi_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine(string.Format("<Paragraph>betaNRd_fi_l = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>",
               SymbolCodes.beta, Subscript("Nd,fi,l"), color, proof.BetaNRd_fi_l));

            //SHEAR PROOF
            List<string> list = new List<string>()
            {
                string.Format("VEd = {0}", proof.Vd.ToString(pointLoadUnit)),
                string.Format("VRd_fi_l = {0}", proof.VRd_fi_l.ToString(pointLoadUnit))
            };
            // The list is kept and reused, once emptied, for the interaction heading further down.
            WriteFTextBlock(GeneralResource.ShearProof, list);

            color = proof.BetaVRd_fi_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine(string.Format("<Paragraph>betaVRd_fi_l = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>",
                SymbolCodes.beta, Subscript("Vd,fi,l"), color, proof.BetaVRd_fi_l));

            //INTERACTION
            list.Clear();
            // The emptied list writes the interaction heading with no lines beneath it; the result
            // paragraph follows.
            WriteFTextBlock(GeneralResource.Interaction, list);
            // The combined check is shown only when the product of the two utilisations exceeds
            // 0.001. With 0.05 tension and 0.01 shear the product is 0.0005, so
            // VerificationNotNecessary is written instead.
            if(proof.BetaNRd_fi_l*proof.BetaVRd_fi_l>0.001)
            {
                color = proof.BetaNdfil2_BetaVdfil2 > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine(string.Format("<Paragraph>betaNRd_fi_l² + betaVRd_fi_l² = <Span Foreground=\"{5}\"><Bold>{6:0.0##}</Bold></Span></Paragraph>",
                    SymbolCodes.beta, Subscript("Nd,s"), Superscript("2"), Subscript("Vd,s"), Superscript("2"), color, proof.BetaNdfil2_BetaVdfil2));
            }
            else
            {
                WriteLine("<Paragraph>"+GeneralResource.VerificationNotNecessary+"</Paragraph>");
            }

            // Closes the document on the full path; every return after InitFlowDocument calls
            // ExitFlowDocument first.
            ExitFlowDocument();
            return sb.ToString();
        }

    }
}
