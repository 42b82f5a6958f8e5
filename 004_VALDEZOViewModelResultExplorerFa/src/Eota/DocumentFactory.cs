/*
 * Builds report documents for the EOTA result variant. Anchor proof documents are requested
 * through the explicitly implemented IAnchorDocumentFactory<IAnchorProofEOTA> interface and passed
 * on unchanged to the AnchorFactory created in the constructor. The rail-validation, channel-lip
 * and bending methods build their documents here instead. Each of these starts with an empty
 * Document, appends Paragraph blocks in reading order, and formats lengths, loads and moments in
 * the main units that MeasurementService reports when the call is made. In two of them, missing
 * proof data gives an empty document instead of an exception.
 */
namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota
{
    using System;
    using System.Collections;
    using System.Linq;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
    using FentaVan.Documents.Model;
    using FentaVan.Documents.Extensions;

    public class DocumentFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofEOTA>
    {
        /// <summary>
        /// The EOTA variable-name set goes to the base class, so this factory's paragraphs are
        /// built with that set of variable names.
        /// </summary>
        public DocumentFactory() : base(DocumentVarnameFactory.Eota)
        {
            // Both sub-factories are created once per instance. Their setters are protected, so a
            // derived class can replace them after this constructor has run.
            Anchors = new AnchorFactory();
            Bolts = new BoltFactory();
        }

        public AnchorFactory Anchors { get; protected set; }

        public BoltFactory Bolts { get; protected set; }

        #region Anchors
        /// <summary>
        /// The anchor methods are explicit interface implementations, so callers can reach them
        /// only through an IAnchorDocumentFactory&lt;IAnchorProofEOTA&gt; reference. Each one
        /// returns whatever Anchors produces for the same proof.
        /// </summary>
        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapsePullOutFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseAnchorNProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseAnchorNProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelNProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteConeFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapsePryOutFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseAnchorVProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseAnchorVProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelVProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConePryOutFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionAnchorProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionAnchorProofDocument(proof);
        }

        /// <summary>
        /// This proof type has no EOTA document. Any call throws NotSupportedException, so callers
        /// must not request it for this variant.
        /// </summary>
        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofEOTA proof)
        {
            throw new NotSupportedException("Wird bei EOTA nicht unterstützt.");
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(proof);
        }
        #endregion

        #region Profil Verifikation (Europäisch)

        /// <summary>
        /// On success the document holds a heading paragraph followed by the success message line.
        /// On failure, every entry of MessageList is written in red, in list order. A failed proof
        /// with an empty MessageList gives only the heading and a blank line.
        /// </summary>
        public Document CreateGeometryDocument(IRailValidationProof proof)
        {
            var document = new Document();
            if (proof.IsSuccessful)
            {
                var paragraph = createParagraph(GeneralResource.AllNecessaryConditionsAreComplied);
                document.Blocks.Add(paragraph);
                paragraph.AddLine();
                paragraph.AddLine(GeneralResource.AllNecessaryConditionsAreComplied);
            }
            else
            {
                var paragraph = createParagraph(GeneralResource.Conditions);
                document.Blocks.Add(paragraph);
                paragraph.AddLine();
                for (var i = 0; i < proof.MessageList.Count; i++)
                    paragraph.AddLine(proof.MessageList[i].Message,
                        System.Drawing.Color.Red);
            }
            return document;
        }
        /// <summary>
        /// This needs an index from GetMaxProofBoltIndex for the given diameter. If that index is
        /// null, the method returns an empty document. The index is used only for this null check.
        /// </summary>
        public virtual Document CreateLocalFlexureOfChannelLipsProofDocument(
           ILocalFlexureOfLipsProofTotalEOTA proof, Linear boltDiameter)
        {
            var indexMax = proof.GetMaxProofBoltIndex(boltDiameter);
            var document = new Document();
            if (indexMax != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var loadUnit = MeasurementService.MainPointloadUnit;
                var momentUnit = MeasurementService.MainPointMomentUnit;
                var paragraph = new Paragraph();
                // This heading line opens the first paragraph, ahead of the overall success line.
                paragraph.AddLine($"[{boltDiameter.ToString(linearUnit)} - {GeneralResource.ScrewDiameter}]");
                document.Blocks.Add(paragraph);
                var pLocalBending = proof.GetProofOfDiameter(boltDiameter);
                // An empty list counts as not successful; otherwise every proof must succeed.
                var proofSuccessful = (pLocalBending.Count > 0 && (pLocalBending.All((p) => p.IsSuccessful)));
                paragraph.AddLine();
                if (proofSuccessful)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfChannelLipsSuccessful, System.Drawing.Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, System.Drawing.Color.Red);
                }

                // The per-diameter list is filtered again with a tolerance of 0.0001 mm. For a 12
                // mm bolt, an entry stored as 12.00005 mm still matches.
                foreach (var dp in pLocalBending.Where(
                    dp => Math.Abs(boltDiameter.Value(Linear.mm) - dp.BoltDiameter.Value(Linear.mm)) <= 0.0001))
                {
                    // On the first pass, paragraph is still the heading paragraph. On later passes
                    // it is the previous load's interaction paragraph, so the blank line and
                    // repeated diameter heading are appended to the end of that block.
                    paragraph.AddLine();
                    paragraph.AddLine($"[{boltDiameter.ToString(linearUnit)} - {GeneralResource.ScrewDiameter}]");
                    // The load number is the entry's position in the full pLocalBending list plus
                    // one. If the third entry is the first to match, it is shown as load 3.
                    paragraph = createParagraph($"[{string.Format(GeneralResource.Load, pLocalBending.IndexOf(dp) + 1)}]",
                        new DictionaryEntry("s_cbol", dp.s_cbol.ToString(linearUnit)),
                        new DictionaryEntry("s_cbor", dp.s_cbor.ToString(linearUnit)),
                        new DictionaryEntry("min_s_s", dp.min_s_s.ToString(linearUnit)),
                        new DictionaryEntry("s_cbo", (dp.BoltDistance.ValueSI >= 0
                            ? dp.BoltDistance.ToString(linearUnit)
                            : double.PositiveInfinity.ToString() + " " + linearUnit.Symbol)));

                    document.Blocks.Add(paragraph);
                    // The two edge checks are independent. When both s_cbol and s_cbor are below
                    // min_s_s, two separate red paragraphs are added, left side first.
                    if (!dp.IsBoltDistanceSuccessful)
                    {
                        if (dp.s_cbol.Value(Linear.mm) < dp.min_s_s.Value(Linear.mm))
                        {
                            var messageError = $"s_cbol = {dp.s_cbol.ToString(linearUnit)} < " +
                                $"{dp.min_s_s.ToString(linearUnit)} = min_s_s";
                            paragraph = new Paragraph();
                            paragraph.AddLine(messageError, System.Drawing.Color.Red);
                            document.Blocks.Add(paragraph);
                        }

                        if (dp.s_cbor.Value(Linear.mm) < dp.min_s_s.Value(Linear.mm))
                        {
                            var messageError = $"s_cbor = {dp.s_cbor.ToString(linearUnit)} < " +
                                $"{dp.min_s_s.ToString(linearUnit)} = min_s_s";
                            paragraph = new Paragraph();
                            paragraph.AddLine(messageError, System.Drawing.Color.Red);
                            document.Blocks.Add(paragraph);
                        }
                    }

                    // After any error paragraphs, each load adds influence, tension, shear, an
                    // optional x-shear block and interaction, in that order.
                    paragraph = createParagraph(GeneralResource.Influence,
                        new DictionaryEntry("Nd", dp.Nd.ToString(loadUnit)),
                        new DictionaryEntry("Vd_y", dp.Vd.ToString(loadUnit)),
                        new DictionaryEntry("VbEd_x", dp.Vcb_Ed_x.ToString(loadUnit)),
                        new DictionaryEntry("MchEd", dp.MchEd.ToString(momentUnit)));
                    document.Blocks.Add(paragraph);

                    paragraph = createParagraph(GeneralResource.TensionProof,
                        new DictionaryEntry("N0Rk_s_l", dp.N0Rk_s_l.ToString(loadUnit)),
                        new DictionaryEntry("s_1N", dp.s_1.ToString(linearUnit)),
                        new DictionaryEntry("Psi_1N", dp.Psi_1N.ToString("0.0##")),
                        new DictionaryEntry("NRk_s_l", dp.NRk_s_l.ToString(loadUnit)),
                        new DictionaryEntry("GammaMs_l", dp.GammaMs_l),
                        new DictionaryEntry("NRd_s_l", dp.NRd_s_l.ToString(loadUnit)));
                    // The utilisation is added to the tension paragraph before that paragraph is
                    // placed in the document.
                    printBetaWithKey("BetaNRd_s_l", dp.BetaNRd_s_l, paragraph);

                    document.Blocks.Add(paragraph);

                    paragraph = createParagraph(GeneralResource.ShearProof,
                        new DictionaryEntry("VRk_s_l", dp.VRk_s_l.ToString(loadUnit)),
                        new DictionaryEntry("GammaMs_l", dp.GammaMs_l),
                        new DictionaryEntry("VRd_s_l", dp.VRd_s_l.ToString(loadUnit)));
                    printBetaWithKey("BetaVRd_s_l", dp.BetaVRd_s_l, paragraph);

                    document.Blocks.Add(paragraph);
                    // The x-direction shear block appears only when the absolute value of Vcb_Ed_x
                    // exceeds 0.001 in SI units. A value of 0.0005 skips it. A value of -0.01
                    // includes it.
                    if (Math.Abs(dp.Vcb_Ed_x.ValueSI) > 0.001)
                    {
                        paragraph = createParagraph(GeneralResource.ShearProof + "(x)",
                            new DictionaryEntry("VRk_s_l_x", dp.VRksl_x.ToString(loadUnit)),
                            new DictionaryEntry("GammaInst", dp.GammaInst),
                            new DictionaryEntry("GammaMs_l", dp.GammaMs_l),
                            new DictionaryEntry("VRd_s_l_x", dp.VRdsl_x.ToString(loadUnit)));
                        printBetaWithKey("BetaV_s_l_x", dp.BetaVsl_x, paragraph);

                        document.Blocks.Add(paragraph);
                    }

                    paragraph = createParagraph(GeneralResource.Interaction,
                        new DictionaryEntry("k13", dp.k13.ToString("0")),
                        new DictionaryEntry("MRd_s_flex", dp.MRd_s_flex.ToString(momentUnit)),
                        new DictionaryEntry("red_VRd_s_l", dp.red_VRd_s_l.ToString(loadUnit)));

                    // The interaction utilisation closes this load's blocks. The next iteration
                    // then appends its separator lines to this paragraph.
                    printBetaWithKey("BetaN_v_s_lLesserBetaVsc_x", dp.Beta_x, paragraph);

                    document.Blocks.Add(paragraph);
                }
            }
            return document;
        }

        /// <summary>
        /// A null proof gives an empty document. Otherwise the document lists the success line, the
        /// load offset, the maximum design moment and the resistance values, in that order.
        /// </summary>
        public virtual Document CreateBendingResistanceProofDocument(IBendingResistanceChannelProofEOTA proof)
        {
            var document = new Document();
            if (proof != null)
            {
                var unit = MeasurementService.MainLinearUnit;
                var forceUnit = MeasurementService.MainPointloadUnit;
                var momentUnit = MeasurementService.MainPointMomentUnit;

                var paragraph = new Paragraph();
                // The same paragraph object receives the load-offset line after it has been added
                // to the document, so that line appears under the success message.
                if (proof.IsSuccessful)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingSuccessful, System.Drawing.Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingNotSuccessful, System.Drawing.Color.Red);
                }
                document.Blocks.Add(paragraph);

                paragraph.AddLine();
                // With no point loads, only dx is printed. Otherwise xs1 is the first point load's
                // x in the main unit plus dx, rounded to a whole number. For example, x = 500 mm
                // and dx = 25 mm gives xs1 = 525 mm.
                if (Position.Loads.Pointloads.Count == 0)
                {
                    paragraph.AddLine($"{GeneralResource.LoadOffset}: " +
                            $"dx = {proof.dx.ToString(unit)}");
                }
                else
                {
                    paragraph.AddLine($"{GeneralResource.LoadOffset}: " +
                            $"dx = {proof.dx.ToString(unit)}; " +
                            $"xs1 = {Position.Loads.Pointloads[0].x[unit] + proof.dx.Value(unit):0} {unit.Symbol}");
                }

                // Only the maximum design moment is listed as the influence, in the main moment
                // unit.
                paragraph = createParagraph(GeneralResource.Influence,
                        new DictionaryEntry("maxMEd", proof.maxMEd.ToString(momentUnit)));
                document.Blocks.Add(paragraph);

                // The partial factor is printed with one to three decimals, for example 1.15 or
                // 1.0.
                paragraph = createParagraph(GeneralResource.Proof,
                        new DictionaryEntry("MRk_s_flex", proof.MRk_s_flex.ToString(momentUnit)),
                        new DictionaryEntry("Gamma_Ms_flex", proof.Gamma_Ms_flex.ToString("0.0##")),
                        new DictionaryEntry("MRd_s_flex", proof.MRd_s_flex.ToString(momentUnit)));
                document.Blocks.Add(paragraph);

                // BetaM_flex is written after the proof paragraph has been added to the document.
                // It goes into that same paragraph object, which is already the document's last
                // block.
                printBetaWithKey("BetaM_flex", proof.BetaM_flex, paragraph);
            }
            return document;
        }

        #endregion
    }
}
