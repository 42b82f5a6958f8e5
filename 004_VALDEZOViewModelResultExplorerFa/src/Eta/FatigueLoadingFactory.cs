/*
 * Builds ETA fatigue-loading documents, either from a proof total that holds a selected proof or
 * from one proof whose index the caller supplies. Both entry points call the same three private
 * paragraph builders in a fixed order: a description with bolt name, diameter and verdict; a
 * verification block with the 1-based index and left-sided distance; and the tension proof with
 * its utilization. The bolt name comes from CalculationService.SelectedBolt, and all values use
 * the main units from MeasurementService at call time.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Collections;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta
{
    public class FatigueLoadingFactory : AbstractDocumentFactory
    {
        public FatigueLoadingFactory() : base(DocumentVarnameFactory.Eta) { }

        /// <summary>
        /// The diameter and verdict come from the total, not from the selected proof, and the index
        /// comes from SelectedProofIndex.
        /// </summary>
        public Document CreateFatigueLoadingDetailsDocument(IFatigueLoadingRailProofTotal fatigueLoadingProofTotal)
        {
            Document document = new Document();
            var linearUnit = MeasurementService.MainLinearUnit;

            Paragraph paragraph = CreateDescriptionParagraph(CalculationService.SelectedBolt.Name, fatigueLoadingProofTotal.SelectedProofDiameter, fatigueLoadingProofTotal.IsSuccessful);
            document.Blocks.Add(paragraph);
            // With no selected proof, the document holds only the description paragraph.
            if (fatigueLoadingProofTotal.SelectedProof == null)
            {
                return document;
            }
            var proof = fatigueLoadingProofTotal.SelectedProof;
            paragraph = CreateVerificationParagraph(GeneralResource.Verification, fatigueLoadingProofTotal.SelectedProofIndex, proof.x);
            document.Blocks.Add(paragraph);

            paragraph = CreateTensionProofParagraph(proof);
            document.Blocks.Add(paragraph);

            return document;
        }

        /// <summary>
        /// Uses the same layout as the details document, but the diameter and verdict are read from
        /// this single proof and the index comes from the caller.
        /// </summary>
        public Document CreateFatigueLoadingDocument(IFatigueLoadingRailProof proof, int index)
        {
            Document document = new Document();
            var linearUnit = MeasurementService.MainLinearUnit;

            Paragraph paragraph = CreateDescriptionParagraph(CalculationService.SelectedBolt.Name, proof.BoltDiameter, proof.IsSuccessful);
            document.Blocks.Add(paragraph);

            paragraph = CreateVerificationParagraph(GeneralResource.Verification, index, proof.x);
            document.Blocks.Add(paragraph);

            paragraph = CreateTensionProofParagraph(proof);
            document.Blocks.Add(paragraph);

            return document;
        }

        /// <summary>
        /// The bolt name and the diameter each get a bracketed heading followed by a blank line,
        /// then a green or red verdict line.
        /// </summary>
        private Paragraph CreateDescriptionParagraph(string name, Linear diameter, bool isSuccessful)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            Paragraph paragraph = new Paragraph();

            paragraph.AddLine(string.Format("[{0}]", name));
            paragraph.AddLine();

            paragraph.AddLine(string.Format("[{0} - {1}]", diameter.ToString(linearUnit), GeneralResource.ScrewDiameter));
            paragraph.AddLine();

            if (isSuccessful == true)
            {
                paragraph.AddLine(GeneralResource.VerificationOfFatigueLoadingSuccessful, Color.Green);
            }
            else
            {
                paragraph.AddLine(GeneralResource.VerificationOfFatigueLoadingNotSuccessful, Color.Red);
            }

            return paragraph;
        }

        private Paragraph CreateVerificationParagraph(string header, int index, Linear x)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            Paragraph paragraph = createParagraph(header, null);
            // The index is shown 1-based, so index 0 prints as 1. The format places argument {0}
            // last, so the line reads as label, then the left-sided note, then the value.
            paragraph.AddLine(string.Format("{1} ({2}) = {0}",
                                            index + 1,
                                            GeneralResource.Index,
                                            GeneralResource.LeftSided));
            paragraph.AddLine(string.Format("{1} ({2}) = {0}",
                                            x.ToString(linearUnit),
                                            GeneralResource.Distance,
                                            GeneralResource.LeftSided));

            return paragraph;
        }

        private Paragraph CreateTensionProofParagraph(IFatigueLoadingRailProof proof)
        {
            var pointloadUnit = MeasurementService.MainPointloadUnit;
            // DeltaNd is shown under the key DeltaNEd, and the utilization line for BetaDeltaNRd_l
            // is appended to the same paragraph.
            Paragraph paragraph = createParagraph(GeneralResource.TensionProof,
                                            new DictionaryEntry("DeltaNEd", proof.DeltaNd.ToString(pointloadUnit)),
                                            new DictionaryEntry("DeltaNRdl", proof.DeltaNRd_l.ToString(pointloadUnit)));
            printBetaWithKey("BetaDeltaNRdl", proof.BetaDeltaNRd_l, paragraph);

            return paragraph;
        }


    }
}
