namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota_Aus
{
    using FentaVan.Documents.Extensions;
    using FentaVan.Documents.Model;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using System.Collections;
    using System.Drawing;
    using Res = VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources.GeneralResource;

    /// <summary>	
    /// Creates templated documents for <see cref="IBoltProof"/>	
    /// </summary>	
    public class BoltFactory : AbstractDocumentFactory
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltFactory"/> class.
        /// </summary>
        public BoltFactory() : base(DocumentVarnameFactory.EotaAus) { }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Creates the bolts details proof document.
        /// </summary>
        /// <param name="boltProofTotal">The bolt proof total.</param>
        /// <returns>
        ///  <see cref="Document"/> that represents the document model
        /// </returns>
        public Document CreateBoltsDetailsProofDocument(IBoltProofTotalEOTA boltProofTotal)
        {
            // create document
            Document result = new Document();

            // check if proof exists
            if (boltProofTotal != null)
            {
                // proof process needs to be stored local
                var bolt   = CalculationService;
                var linearUnit = MeasurementService.MainLinearUnit;
                var proof  = boltProofTotal;

                // check if necessary data exists
                if (bolt.SelectedBolt == null)
                {
                    // Without a selected screw no description can be built, so the document is
                    // returned empty.
                    return result;
                }

                // add description paragraphs to document
                var description = CreateDescriptionParagraph(bolt.SelectedBolt.Name, bolt.SelectedBolt.Geometry.Diameter, proof.IsSuccessful);

                // The description goes first and is added before the proof check, so a missing
                // selected proof still yields the screw name and overall pass or fail.
                result.Blocks.Add(description);

                // check if necessary data exists
                if (proof.SelectedBoltProof == null)
                {
                    // Only the description is kept when no single proof is selected; condition,
                    // verification and resistance sections all need it.
                    return result;
                }

                // get submodel node. Necessary for type cast
                var boltProof = proof.SelectedBoltProof;

                var condition = CreateConditionParagraph(boltProof);

                result.Blocks.Add(condition);

                // The verification index comes from the proof total's own selected index rather
                // than from a caller-supplied index as in the per-load document.
                var verification = CreateVerificationParagraph(Res.BindingProof, proof.SelectedBoltProofIndex, proof.SelectedBoltProof.x);

                result.Blocks.Add(verification);

                var tensProof = CreateTensionProofParagraph(boltProof);

                result.Blocks.Add(tensProof);

                // Called after the tension paragraph is added to the document, so the beta line
                // lands inside the block already placed there.
                printBetaWithKey("BetaNd_s", boltProof.BetaNd_s, tensProof);

                // from here 2 possibilities

                bool withLeverArm = Position.Bolt.IsStandOffFixing &&
                                    Position.Bolt.LeverArm[linearUnit] > 0.001;

                var shearProof = CreateShearProofParagraph(boltProof, withLeverArm);

                result.Blocks.Add(shearProof);

                // Appends the shear utilisation to the shear paragraph, whichever of the two shear
                // layouts was built.
                printBetaWithKey("BetaVd_s", boltProof.BetaVd_s, shearProof);

                var interaction = CreateInteractionParagraph(boltProof);

                result.Blocks.Add(interaction);
            }
            // A null proof total gives an empty document rather than an exception.
            return result;
        }

        /// <summary>
        /// Creates the bolt proof document.
        /// </summary>
        /// <param name="boltProof">The bolt proof.</param>
        /// <param name="index">The index.</param>
        /// <returns>
        /// <see cref="Document" /> that represents the document model
        /// </returns>
        public Document CreateBoltsProofDocument(IBoltProofsPerLoadEOTA boltProof, int index)
        {
            // create document
            Document result = new Document();

            // al length units
            var linearUnit = MeasurementService.MainLinearUnit;

            // check if necessary data exists
            if (boltProof.SelectedBoltProof == null)
            {
                return result;
            }

            // add description paragraphs to document
            var description = CreateDescriptionParagraph(boltProof.SelectedBoltProof.Bolt.Name,
                                                         boltProof.SelectedBoltProof.Bolt.Geometry.Diameter,
                                                         boltProof.IsSuccessful);

            result.Blocks.Add(description);

            // get submodel node. Necessary for type cast
            var proof = boltProof.SelectedBoltProof;

            var condition = CreateConditionParagraph(proof);

            result.Blocks.Add(condition);

            // The index passed in by the caller is shown as is, apart from the one-based shift in
            // the verification paragraph.
            var verification = CreateVerificationParagraph(Res.Verification, index, proof.x);

            result.Blocks.Add(verification);

            var tensProof = CreateTensionProofParagraph(proof);

            result.Blocks.Add(tensProof);

            printBetaWithKey("BetaNd_s", proof.BetaNd_s, tensProof);

            // from here 2 possibilities

            bool withLeverArm = Position.Bolt.IsStandOffFixing &&
                                Position.Bolt.LeverArm[linearUnit] > 0.001;

            var shearProof = CreateShearProofParagraph(proof, withLeverArm);

            result.Blocks.Add(shearProof);

            printBetaWithKey("BetaVd_s", proof.BetaVd_s, shearProof);

            var interaction = CreateInteractionParagraph(proof);

            result.Blocks.Add(interaction);

            return result;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Creates the interaction paragraph.
        /// </summary>
        /// <param name="proof">The proof.</param>
        /// <returns>
        /// <see cref="Paragraph" /> that represents a text section
        /// </returns>
        private Paragraph CreateInteractionParagraph(IBoltProofEOTA proof)
        {
            var result = createParagraph(Res.Interaction, null);

            // A combined value of 0.001 or less is treated as no combined load, so the paragraph
            // states that the check is not necessary instead of printing a near-zero value.
            if (proof.Sqrt_BetaNds2_BetaVds2 > 0.001)
            {
                printBetaWithKey("BetaNds2_BetaVds2", proof.Sqrt_BetaNds2_BetaVds2, result);
            }
            else
            {
                result.AddLine(Res.VerificationNotNecessary);
            }

            return result;
        }

        /// <summary>
        /// Creates the proof description paragraph.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="diameter">The diameter.</param>
        /// <param name="isSuccessful">if set to <c>true</c> [is successful].</param>
        /// <returns>
        /// <see cref="Paragraph" /> that represents a text section
        /// </returns>
        private Paragraph CreateDescriptionParagraph(string name, Linear diameter, bool isSuccessful)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            var result = new Paragraph();

            // add line
            result.AddLine($"[{name}]");
            // Blank lines separate the name, the diameter and the verdict in the rendered text.
            result.AddLine();

            result.AddLine($"[{diameter.ToString(linearUnit)} - {Res.ScrewDiameter}]");
            result.AddLine();

            if (isSuccessful)
            {
                // Pass is shown in green and fail in red so the outcome stands out at the top of
                // the section.
                result.AddLine(Res.VerificationOfScrewSuccessful, Color.Green, true, false, false, false, false);
            }
            else
            {
                result.AddLine(Res.VerificationOfScrewNotSuccessful, Color.Red, true, false, false, false, false);
            }

            return result;
        }

        /// <summary>
        /// Creates the condition paragraph.
        /// </summary>
        /// <param name="proof">The proof.</param>
        /// <returns>
        /// <see cref="Paragraph" /> that represents a text section
        /// </returns>
        private Paragraph CreateConditionParagraph(IBoltProofEOTA proof)
        {
            // An empty entry array, not null, is passed here, so the heading is built with no key
            // lines before the condition messages.
            var result = createParagraph(Res.Conditions, new DictionaryEntry[] { });

            if (proof.ValidationProof.IsSuccessful)
            {
                result.AddLine(Res.AllNecessaryConditionsAreComplied);
            }
            else
            {
                // Each failed validation message becomes its own red line, in list order; an empty
                // list under a failed validation adds no lines.
                for (int i = 0; i < proof.ValidationProof.MessageList.Count; i++)
                {
                    // The remaining style flags are all false, so messages are coloured but not
                    // emphasised like the pass or fail line.
                    result.AddLine(proof.ValidationProof.MessageList[i].Message, Color.Red, false, false, false, false, false);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the verification paragraph.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="index">The index.</param>
        /// <param name="x">The x.</param>
        /// <returns>
        /// <see cref="Paragraph" /> that represents a text section
        /// </returns>
        private Paragraph CreateVerificationParagraph(string header, int index, Linear x)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            var result = createParagraph(header, null);

            // The index is shown one-based, so a proof at index 0 is listed as 1.
            result.AddLine($"{Res.Index} ({Res.LeftSided}) = {index + 1}");
            // Distance x is printed in the main linear unit, the same unit used for the lever-arm
            // test.
            result.AddLine($"{Res.Distance} ({Res.LeftSided}) = {x.ToString(linearUnit)}");

            return result;
        }

        private Paragraph CreateShearProofParagraph(IBoltProofEOTA proof, bool withLeverArm)
        {
            var pointloadUnit       = MeasurementService.MainPointloadUnit;
            var linearUnit          = MeasurementService.MainLinearUnit;

            if (withLeverArm)
            {
                var pointMomentUnit = MeasurementService.MainPointMomentUnit;

                // The lever-arm layout repeats the five plain shear entries and adds the moment
                // resistances, the lever arm and AlphaM, so both layouts stay in the same order
                // for their common rows.
                return createParagraph($"{Res.ShearProof} {Res.WithLevelArm}", new DictionaryEntry[]
                {
                new DictionaryEntry("VbEd_x", proof.Vd_x.ToString(pointloadUnit)),
                new DictionaryEntry("VbEd_y", proof.Vd_y.ToString(pointloadUnit)),
                new DictionaryEntry("VbEd"  , proof.VbEd.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_s_s", proof.VRdss.ToString(pointloadUnit)),
                new DictionaryEntry("Gamma_Mss_V", $"1/{proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss}"),
                new DictionaryEntry("M0Rkss", proof.Bolt.ValuesAs<IBoltValuesEOTA>().M0Rks.ToString(pointMomentUnit)),
                new DictionaryEntry("MRkss", proof.MRkss.ToString(pointMomentUnit)),
                new DictionaryEntry("la", proof.la.ToString(linearUnit)),
                new DictionaryEntry("AlphaM", proof.AlphaM.ToString( "0.00"))
               });
            }
            else
            {
                return createParagraph($"{Res.ShearProof}", new DictionaryEntry[]
                {
                new DictionaryEntry("VbEd_x", proof.Vd_x.ToString(pointloadUnit)),
                new DictionaryEntry("VbEd_y", proof.Vd_y.ToString(pointloadUnit)),
                new DictionaryEntry("VbEd"  , proof.VbEd.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_s_s", proof.VRdss.ToString(pointloadUnit)),
                new DictionaryEntry("Gamma_Mss_V", $"1/{proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss}")
               });
            }
        }

        /// <summary>
        /// Creates the tension proof paragraph.
        /// </summary>
        /// <param name="proof">The proof.</param>
        /// <returns>
        /// <see cref="Paragraph" /> that represents a text section
        /// </returns>
        private Paragraph CreateTensionProofParagraph(IBoltProofEOTA proof)
        {
            var pointloadUnit   = MeasurementService.MainPointloadUnit;

            return createParagraph(Res.TensionProof, new DictionaryEntry[]
            {
                new DictionaryEntry("Nd", proof.Nd.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_s_s", proof.NRdss.ToString(pointloadUnit)),
                new DictionaryEntry("Gamma_Mss_N", $"1/{proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaNMss}")
            });
        }
        #endregion Private Methods
    }
}
