/*
 * Builds rich-text documents that report the fire-exposure rail proof for the currently selected
 * bolt. Each document starts with a description block showing the bolt name, the diameter and a
 * colored outcome line, followed by the verification position, the tension proof, the shear proof
 * and the interaction check. Both public entry points share the same private paragraph builders.
 * Values are formatted in the measurement service's main linear or point-load unit, read when each
 * paragraph is built.
 */
using System.Collections;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta
{
    public class FireExposureFactory : AbstractDocumentFactory
    {
        /// <summary>
        /// Passes the Eta document identifier to the base factory.
        /// </summary>
        public FireExposureFactory()
            : base(DocumentVarnameFactory.Eta)
        {
        }
        /// <summary>
        /// Renders a proof total, taking the diameter from the total rather than from the selected
        /// proof, and returns a description-only document when no proof is selected.
        /// </summary>
        public Document CreateFireExposureDetailsDocument(IFireExposureRailProofTotal fireExposureProofTotal)
        {
            var document = new Document();
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            Paragraph paragraph;
            paragraph = CreateDescriptionParagraph(CalculationService.SelectedBolt.Name, fireExposureProofTotal.SelectedProofDiameter, fireExposureProofTotal.IsSuccessful);
            document.Blocks.Add(paragraph);
            // Without a selected proof there is no position, force or ratio to print, so only the
            // overall outcome is shown.
            if (fireExposureProofTotal.SelectedProof == null)
                return document;
            IFireExposureRailProof selectedProof;
            selectedProof = fireExposureProofTotal.SelectedProof;
            // The stored index is zero-based; the verification paragraph shows it one-based.
            paragraph = CreateVerificationParagraph(GeneralResource.Verification, fireExposureProofTotal.SelectedProofIndex, selectedProof.x);
            document.Blocks.Add(paragraph);
            paragraph = CreateTensionProofParagraph(selectedProof);
            document.Blocks.Add(paragraph);
            paragraph = CreateShearProofParagraph(selectedProof);
            document.Blocks.Add(paragraph);
            paragraph = CreateInteractionParagraph(selectedProof);
            document.Blocks.Add(paragraph);

            return document;
        }
        /// <summary>
        /// Renders a single proof with the caller-supplied zero-based index, taking the diameter
        /// from the proof itself, so no null check is made here.
        /// </summary>
        public Document CreateFireExposureDocument(IFireExposureRailProof proof, int index)
        {
            var document = new Document();
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            var paragraph = CreateDescriptionParagraph(CalculationService.SelectedBolt.Name, proof.BoltDiameter, proof.IsSuccessful);
            document.Blocks.Add(paragraph);
            paragraph = CreateVerificationParagraph(GeneralResource.Verification, index, proof.x);
            document.Blocks.Add(paragraph);
            paragraph = CreateTensionProofParagraph(proof);
            document.Blocks.Add(paragraph);
            paragraph = CreateShearProofParagraph(proof);
            document.Blocks.Add(paragraph);
            paragraph = CreateInteractionParagraph(proof);
            document.Blocks.Add(paragraph);
            return document;
        }

        /// <summary>
        /// Lays out the bracketed bolt name, a blank line, the bracketed diameter with its label,
        /// another blank line and then the outcome line.
        /// </summary>
        private Paragraph CreateDescriptionParagraph(string name, Linear diameter, bool isSuccessful)
        {
            MeasurementUnit<Linear> linearUnit  = MeasurementService.MainLinearUnit;
            var paragraph = new Paragraph();
            paragraph.AddLine(string.Format("[{0}]", name));
            paragraph.AddLine();
            paragraph.AddLine(string.Format("[{0} - {1}]", diameter.ToString(linearUnit), GeneralResource.ScrewDiameter));
            paragraph.AddLine();

            // The outcome line is green when the proof succeeded and red when it failed; the other
            // AddLine arguments are identical in both branches.
            if (isSuccessful)
                paragraph.AddLine(GeneralResource.VerificationOfFireExposureSuccessful, Color.Green, true, false, false, false, false);
            else
                paragraph.AddLine(GeneralResource.VerificationOfFireExposureNotSuccessful, Color.Red, true, false, false, false, false);

            return paragraph;
        }
        private Paragraph CreateVerificationParagraph(string header, int index, Linear x)
        {
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            var paragraph = createParagraph(header, null);

            // The argument order differs from the placeholder order, so the label and side come
            // first and the value last, for example index 0 prints as "... = 1".
            paragraph.AddLine(string.Format("{1} ({2}) = {0}", index + 1, GeneralResource.Index, GeneralResource.LeftSided));
            paragraph.AddLine(string.Format("{1} ({2}) = {0}", x.ToString(linearUnit), GeneralResource.Distance, GeneralResource.LeftSided));
            return paragraph;
        }
        private Paragraph CreateTensionProofParagraph(IFireExposureRailProof proof)
        {
            MeasurementUnit<Pointload> pointUnit = MeasurementService.MainPointloadUnit;
            // The keys are printed as labels beside the design force and its fire resistance, both
            // in the main point-load unit.
            var values = new DictionaryEntry[]{
                new DictionaryEntry("Nd", proof.Nd.ToString(pointUnit)),
                new DictionaryEntry("NRd_fi_l", proof.NRd_fi_l.ToString(pointUnit)),
            };
            var paragraph = createParagraph(GeneralResource.TensionProof, values);
            // Appends the tension utilization ratio under its own key.
            printBetaWithKey("BetaNRd_fi_l", proof.BetaNRd_fi_l, paragraph);
            return paragraph;
        }
        private Paragraph CreateShearProofParagraph(IFireExposureRailProof proof)
        {
            MeasurementUnit<Pointload> pointUnit = MeasurementService.MainPointloadUnit;
            MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
            var values = new DictionaryEntry[]{
                new DictionaryEntry("Vd", proof.Vd.ToString(pointUnit)),
                new DictionaryEntry("VRd_fi_l", proof.VRd_fi_l.ToString(pointUnit)),
            };
            var paragraph = createParagraph(GeneralResource.ShearProof, values);
            // Appends the shear utilization ratio, mirroring the tension paragraph.
            printBetaWithKey("BetaVRd_fi_l", proof.BetaVRd_fi_l, paragraph);
            return paragraph;
        }
        private Paragraph CreateInteractionParagraph(IFireExposureRailProof proof)
        {
            Paragraph paragraph = createParagraph(GeneralResource.Interaction, null);
            // The interaction ratio is printed only when the product of the tension and shear
            // ratios exceeds 0.001; for example, 0.5 × 0.001 = 0.0005 prints "verification not
            // necessary", and so does any zero or negative product.
            if (proof.BetaNRd_fi_l * proof.BetaVRd_fi_l > 0.001D)
                printBetaWithKey("BetaNRd_fi_l2_BetaVRd_fi_l2", proof.BetaNdfil2_BetaVdfil2, paragraph);
            else
                paragraph.AddLine(GeneralResource.VerificationNotNecessary);
            return paragraph;
        }
    }
}
