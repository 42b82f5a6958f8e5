/*
 * Builds report documents for anchor bolt checks, one document per proof, laid out as a fixed
 * series of paragraphs. In order: bolt description, conditions, position, tension, shear and
 * interaction. CreateBoltsDetailsProofDocument takes the bolt from the calculation service and the
 * proof from the selected proof on a total result. CreateBoltsProofDocument takes both the bolt
 * and the proof from a per-load result and uses a caller-supplied index. Both read display units
 * from the measurement service. Both decide the shear layout from the current position's bolt.
 * Each returns early with a partial or empty document when a required selection is null.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Collections;
namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota
{
    public class BoltFactory : AbstractDocumentFactory
    {
        public BoltFactory() : base(DocumentVarnameFactory.Eota)
        {
        }

        #region Public Methods

        /// <summary>
        /// Returns an empty document when boltProofTotal is null or no bolt is selected in the
        /// calculation service. It returns a document holding only the description paragraph when
        /// the total has no selected proof. Otherwise it adds all six paragraphs under the
        /// binding-proof header, using the total's own selected proof index.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateBoltsDetailsProofDocument(IBoltProofTotalEOTA boltProofTotal)
        {
            var document = new FentaVan.Documents.Model.Document();
            if (boltProofTotal != null)
            {
                var calcService = CalculationService;
                var linearUnit = MeasurementService.MainLinearUnit;

                if (calcService.SelectedBolt == null) return document;
                var paragraph = CreateDescriptionParagraph(calcService.SelectedBolt.Name, calcService.SelectedBolt.Geometry.Diameter, boltProofTotal.IsSuccessful);
                document.Blocks.Add(paragraph);

                if (boltProofTotal.SelectedBoltProof == null) return document;
                var proof = boltProofTotal.SelectedBoltProof;
                paragraph = CreateConditionParagraph(proof);
                document.Blocks.Add(paragraph);

                // The index passed here is zero-based, and CreateVerificationParagraph shows it
                // plus one.
                paragraph = CreateVerificationParagraph(GeneralResource.BindingProof, boltProofTotal.SelectedBoltProofIndex, proof.x);
                document.Blocks.Add(paragraph);

                paragraph = CreateTensionProofParagraph(proof);
                document.Blocks.Add(paragraph);
                // The tension beta line is written into the tension paragraph after that paragraph
                // is already in the document, so it appears below the tension entries.
                printBetaWithKey("BetaNd_s", proof.BetaNd_s, paragraph);

                // The long shear layout is chosen only for a stand-off fixing whose lever arm,
                // read in the main linear unit, exceeds 0.001. A stand-off fixing with a lever arm
                // of 0.0005 therefore gets the short layout.
                paragraph = CreateShearProofParagraph(proof, Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[linearUnit] > 0.001);
                document.Blocks.Add(paragraph);
                printBetaWithKey("BetaVd_s", proof.BetaVd_s, paragraph);

                paragraph = CreateInteractionParagraph(proof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Unlike the details variant, boltProof itself is not checked for null. The bolt name and
        /// diameter come from the selected proof's bolt rather than the calculation service, and
        /// the header is the general verification text.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateBoltsProofDocument(IBoltProofsPerLoadEOTA boltProof, int index)
        {
            var document = new FentaVan.Documents.Model.Document();
            var linearUnit = MeasurementService.MainLinearUnit;

            // With no selected proof nothing can be described, so the document is returned with no
            // blocks at all.
            if (boltProof.SelectedBoltProof == null) return document;

            var paragraph = CreateDescriptionParagraph(boltProof.SelectedBoltProof.Bolt.Name,
                boltProof.SelectedBoltProof.Bolt.Geometry.Diameter, boltProof.IsSuccessful);
            document.Blocks.Add(paragraph);

            var proof = boltProof.SelectedBoltProof;
            paragraph = CreateConditionParagraph(proof);
            document.Blocks.Add(paragraph);

            // The caller's index is treated as zero-based. Passing 2 displays 3.
            paragraph = CreateVerificationParagraph(GeneralResource.Verification, index, proof.x);
            document.Blocks.Add(paragraph);

            paragraph = CreateTensionProofParagraph(proof);
            document.Blocks.Add(paragraph);
            printBetaWithKey("BetaNd_s", proof.BetaNd_s, paragraph);

            paragraph = CreateShearProofParagraph(proof, Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[linearUnit] > 0.001);
            document.Blocks.Add(paragraph);
            printBetaWithKey("BetaVd_s", proof.BetaVd_s, paragraph);

            paragraph = CreateInteractionParagraph(proof);
            document.Blocks.Add(paragraph);

            return document;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Produces four kinds of lines: the name in brackets, then the diameter formatted in the
        /// main linear unit followed by the screw-diameter label, each followed by a blank line. A
        /// final status line is green for success and red for failure.
        /// </summary>
        private Paragraph CreateDescriptionParagraph(string name, SellaVia.Measurement.Linear diameter, bool isSuccessful)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            var paragraph = new Paragraph();
            paragraph.AddLine(string.Format("[{0}]", name));
            paragraph.AddLine();
            paragraph.AddLine(string.Format("[{0} - {1}]", diameter.ToString(linearUnit), GeneralResource.ScrewDiameter));
            paragraph.AddLine();
            if (isSuccessful)
            {
                paragraph.AddLine(GeneralResource.VerificationOfScrewSuccessful, System.Drawing.Color.Green, true);
            }
            else
            {
                paragraph.AddLine(GeneralResource.VerificationOfScrewNotSuccessful, System.Drawing.Color.Red, true);
            }

            return paragraph;
        }

        /// <summary>
        /// When validation passed, this emits one summary line. Otherwise it emits every validation
        /// message in list order, in red. A failed validation with an empty message list leaves the
        /// paragraph with only its header.
        /// </summary>
        private Paragraph CreateConditionParagraph(IBoltProofEOTA proof)
        {
            var paragraph = createParagraph(GeneralResource.Conditions);
            if (proof.ValidationProof.IsSuccessful)
            {
                paragraph.AddLine(GeneralResource.AllNecessaryConditionsAreComplied);
            }
            else
            {
                for (var i = 0; i < proof.ValidationProof.MessageList.Count; i++)
                    paragraph.AddLine(proof.ValidationProof.MessageList[i].Message, System.Drawing.Color.Red);
            }
            return paragraph;
        }

        /// <summary>
        /// Writes two lines, each in the form "label (left-sided text) = value". The first holds
        /// the one-based index and the second the distance x in the main linear unit.
        /// </summary>
        private Paragraph CreateVerificationParagraph(string header, int index, SellaVia.Measurement.Linear x)
        {
            var linearUnit = MeasurementService.MainLinearUnit;
            var paragraph = createParagraph(header, null);
            paragraph.AddLine(string.Format("{1} ({2}) = {0}", index + 1, GeneralResource.Index, GeneralResource.LeftSided));
            paragraph.AddLine(string.Format("{1} ({2}) = {0}", x.ToString(linearUnit), GeneralResource.Distance, GeneralResource.LeftSided));
            return paragraph;
        }

        /// <summary>
        /// The force values are formatted in the main point-load unit. The partial safety factor is
        /// passed as it is, without unit formatting.
        /// </summary>
        private Paragraph CreateTensionProofParagraph(IBoltProofEOTA proof)
        {
            var pointloadUnit = MeasurementService.MainPointloadUnit;
            return createParagraph(GeneralResource.TensionProof, new System.Collections.DictionaryEntry("Nd", proof.Nd.ToString(pointloadUnit)),
                new System.Collections.DictionaryEntry("NRd_s_s", proof.NRdss.ToString(pointloadUnit)),
                new System.Collections.DictionaryEntry("Gamma_Mss_N", proof.Gamma_MsN));
        }

        /// <summary>
        /// Both layouts start with the same five entries: the two shear components, the resultant,
        /// the resistance and the partial factor. The lever-arm layout appends four more: the
        /// bolt's M0Rks and the proof's MRkss in the main point-moment unit, the lever arm la in
        /// the main linear unit, and AlphaM rounded to two decimals, so 1.234 becomes "1.23".
        /// </summary>
        private Paragraph CreateShearProofParagraph(IBoltProofEOTA proof, bool withLeverArm)
        {
            var forceUnit = MeasurementService.MainPointloadUnit;
            var linearUnit = MeasurementService.MainLinearUnit;
            if (withLeverArm)
            {
                var pointmomentUnit = MeasurementService.MainPointMomentUnit;
                return createParagraph(GeneralResource.ShearProof + " " + GeneralResource.WithLevelArm,
                                                                       new System.Collections.DictionaryEntry("VbEd_x", proof.Vd_x.ToString(forceUnit)),
                                                                       new System.Collections.DictionaryEntry("VbEd_y", proof.Vd_y.ToString(forceUnit)),
                                                                       new System.Collections.DictionaryEntry("VbEd", proof.VbEd.ToString(forceUnit)),
                                                                       new System.Collections.DictionaryEntry("VRd_s_s", proof.VRdss.ToString(forceUnit)),
                                                                       new System.Collections.DictionaryEntry("Gamma_Mss_V", proof.Gamma_MsV),
                                                                       new System.Collections.DictionaryEntry("M0Rkss", proof.Bolt.ValuesAs<IBoltValuesEOTA>().M0Rks.ToString(pointmomentUnit)),
                                                                       new System.Collections.DictionaryEntry("MRkss", proof.MRkss.ToString(pointmomentUnit)),
                                                                       new System.Collections.DictionaryEntry("la", proof.la.ToString(linearUnit)),
                                                                       new System.Collections.DictionaryEntry("AlphaM", proof.AlphaM.ToString("0.00")));
            }
            else
            {
                return createParagraph(GeneralResource.ShearProof,
                                       new System.Collections.DictionaryEntry("VbEd_x", proof.Vd_x.ToString(forceUnit)),
                                       new System.Collections.DictionaryEntry("VbEd_y", proof.Vd_y.ToString(forceUnit)),
                                       new System.Collections.DictionaryEntry("VbEd", proof.VbEd.ToString(forceUnit)),
                                       new System.Collections.DictionaryEntry("VRd_s_s", proof.VRdss.ToString(forceUnit)),
                                       new System.Collections.DictionaryEntry("Gamma_Mss_V", proof.Gamma_MsV));

            }
        }

        /// <summary>
        /// The interaction beta is printed only when it exceeds 0.001. A value of 0 or 0.0008
        /// instead yields the verification-not-necessary line, so a near-zero combined utilisation
        /// is reported as needing no check.
        /// </summary>
        private Paragraph CreateInteractionParagraph(IBoltProofEOTA proof)
        {
            var paragraph = createParagraph(GeneralResource.Interaction, null);
            if (proof.Sqrt_BetaNds2_BetaVds2 > 0.001)
            {
                printBetaWithKey("BetaNds2_BetaVds2",
                                                    proof.Sqrt_BetaNds2_BetaVds2,
                                                    paragraph);
            }
            else
            {
                paragraph.AddLine(GeneralResource.VerificationNotNecessary);
            }

            return paragraph;
        }
        #endregion
    }
}
