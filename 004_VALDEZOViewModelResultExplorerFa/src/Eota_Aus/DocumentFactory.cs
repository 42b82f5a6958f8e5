/*
 * Builds the EOTA/AUS result documents for a rail and anchor verification: text blocks with
 * headings, key/value lines and red or green verdicts. Each IAnchorDocumentFactory method is
 * implemented explicitly and forwards to the AnchorFactory created in the constructor, except the
 * anchor channel interaction proof, which throws. Three public methods build their documents here:
 * rail geometry, local flexure of channel lips for one bolt diameter, and channel bending
 * resistance. They read display units from MeasurementService and format each value in the main
 * linear, point load or point moment unit.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota_Aus
{
    /// <summary>
    /// Anchor proof documents come only through the IAnchorDocumentFactory&lt;IAnchorProofEOTA&gt;
    /// interface, because its members are implemented explicitly and are not visible on a
    /// DocumentFactory reference.
    /// </summary>
    public class DocumentFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofEOTA>
    {
        /// <summary>
        /// The base constructor receives the EotaAus variable-name set, and both sub-factories are
        /// created once here and kept for the factory's lifetime.
        /// </summary>
        public DocumentFactory()
            : base(DocumentVarnameFactory.EotaAus)
        {
            Anchors = new AnchorFactory();
            Bolts = new BoltFactory();
        }

        public AnchorFactory Anchors { get; private set; }
        public BoltFactory Bolts { get; private set; }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapsePullOutFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseAnchorNProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseAnchorNProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelNProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteConeFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapsePryOutFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseAnchorVProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseAnchorVProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelVProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConePryOutFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionAnchorProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionAnchorProofDocument(proof);
        }

        /// <summary>
        /// EOTA has no anchor channel interaction document, so this always throws
        /// NotSupportedException and callers must not request it for this standard.
        /// </summary>
        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofEOTA proof)
        {
            throw new NotSupportedException("Wird bei EOTA nicht unterstützt.");
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(proof);
        }

        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(proof);
        }

        /// <summary>
        /// proof must not be null, because IsSuccessful is read without a check.
        /// </summary>
        public Document CreateGeometryDocument(IRailValidationProof proof)
        {
            Document document = new Document();

            // On success the heading text is added once more as the body line after a blank line,
            // and no messages are listed.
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

                // If the proof failed with an empty MessageList, the document holds only the
                // heading and one blank line.
                paragraph.AddLine();

                for (int i = 0; i < proof.MessageList.Count; i++)
                {
                    paragraph.AddLine(proof.MessageList[i].Message, foreground: Color.Red);
                }
            }
            return document;
        }

        /// <summary>
        /// Returns an empty document when GetMaxProofBoltIndex gives null for this diameter;
        /// otherwise one header paragraph, a verdict, and a block group for each proof whose
        /// diameter matches.
        /// </summary>
        public Document CreateLocalFlexureOfChannelLipsProofDocument(ILocalFlexureOfLipsProofTotalEOTA proof, Linear boltDiameter)
        {
            var maxProofBoltIndex = proof.GetMaxProofBoltIndex(boltDiameter);
            var doc = new Document();

            if (maxProofBoltIndex != null)
            {

                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;
                MeasurementUnit<PointMoment> pointmomentUnit = MeasurementService.MainPointMomentUnit;

                var paragraph = new Paragraph();
                paragraph.AddLine($"[{boltDiameter.ToString(linearUnit)} - {GeneralResource.ScrewDiameter}]");

                doc.Blocks.Add(paragraph);

                var proofs = proof.GetProofOfDiameter(boltDiameter);

                bool verificationSuccess;
                // An empty proof list counts as a failed verification, since All would return true
                // on no elements.
                if (proofs.Count <= 0)
                    verificationSuccess = false;
                else
                    verificationSuccess = proofs.All(p => p.IsSuccessful);

                paragraph.AddLine();

                if (verificationSuccess)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfChannelLipsSuccessful, foreground: Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, foreground: Color.Red);
                }

                // Despite the variable name, this filters by diameter and not by success: a proof
                // is kept when its bolt diameter is within 0.0001 mm of boltDiameter, so 12.00005
                // mm matches 12 mm but 12.001 mm does not.
                var successfulProofs = proofs.Where(dp => Math.Abs(boltDiameter.get_Value(Linear.mm) - dp.BoltDiameter.get_Value(Linear.mm)) <= 0.0001);
                foreach (var dp in successfulProofs)
                {
                    // These two lines go to whichever paragraph was added last: the header
                    // paragraph on the first pass, and the interaction paragraph of the previous
                    // proof after that.
                    paragraph.AddLine();
                    paragraph.AddLine($"[{boltDiameter.ToString(linearUnit)} - {GeneralResource.ScrewDiameter}]");
                    // The load number is the proof's 1-based position in the full proofs list, so
                    // the numbers can skip values when some proofs are filtered out.
                    paragraph = createParagraph($"[{string.Format(GeneralResource.Load, proofs.IndexOf(dp) + 1)}]", new DictionaryEntry[]
                    {
                        new DictionaryEntry("s_cbol", dp.s_cbol.ToString(linearUnit)),
                        new DictionaryEntry("s_cbor", dp.s_cbor.ToString(linearUnit)),
                        new DictionaryEntry("min_s_s", dp.min_s_s.ToString(linearUnit)),
                        new DictionaryEntry("s_cbo", dp.BoltDistance.ValueSI < 0 ? string.Concat(double.PositiveInfinity, " ", linearUnit.Symbol):dp.BoltDistance.ToString(linearUnit)),
                    });

                    doc.Blocks.Add(paragraph);

                    // When the spacing check fails, a red line is added for each side whose
                    // spacing is below min_s_s, compared in millimetres. Both lines can appear,
                    // and if neither side is short, no extra line is added.
                    if (!dp.IsBoltDistanceSuccessful)
                    {
                        if (dp.s_cbol.get_Value(Linear.mm) < dp.min_s_s.get_Value(Linear.mm))
                        {
                            var openText = $"s_cbol = {dp.s_cbol.ToString(linearUnit)} < {dp.min_s_s.ToString(linearUnit)} = min_s_s";
                            paragraph = new Paragraph();
                            paragraph.AddLine(openText, foreground: Color.Red);
                            doc.Blocks.Add(paragraph);
                        }
                        if (dp.s_cbor.get_Value(Linear.mm) < dp.min_s_s.get_Value(Linear.mm))
                        {
                            var openText = $"s_cbor = {dp.s_cbor.ToString(linearUnit)} < {dp.min_s_s.ToString(linearUnit)} = min_s_s";
                            paragraph = new Paragraph();
                            paragraph.AddLine(openText, foreground: Color.Red);
                            doc.Blocks.Add(paragraph);
                        }
                    }

                    // The design actions are listed under the keys given here, so Vd appears as
                    // Vd_y and Vcb_Ed_x as VbEd_x.
                    paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry[] {
                        new DictionaryEntry("Nd", dp.Nd.ToString(pointloadUnit)),
                        new DictionaryEntry("Vd_y", dp.Vd.ToString(pointloadUnit)),
                        new DictionaryEntry("VbEd_x", dp.Vcb_Ed_x.ToString(pointloadUnit)),
                        new DictionaryEntry("MchEd", dp.MchEd.ToString(pointmomentUnit)),
                    });

                    doc.Blocks.Add(paragraph);

                    // Partial safety factors are written as the text "1/" followed by the factor's
                    // default formatting, while Psi_1N uses at least one and at most three
                    // decimals.
                    paragraph = createParagraph(GeneralResource.TensionProof,
                    new DictionaryEntry[] {
                        new DictionaryEntry("N0Rk_s_l", dp.N0Rk_s_l.ToString(pointloadUnit)),
                        new DictionaryEntry("s_1N", dp.s_1.ToString(linearUnit)),
                        new DictionaryEntry("Psi_1N", dp.Psi_1N.ToString("0.0##")),
                        new DictionaryEntry("NRk_s_l", dp.NRk_s_l.ToString(pointloadUnit)),
                        new DictionaryEntry("GammaMs_l", string.Format("1/{0}", dp.GammaMs_l)),
                        new DictionaryEntry("NRd_s_l", dp.NRd_s_l.ToString(pointloadUnit)),
                    });

                    // The tension utilisation is added to the tension paragraph under the
                    // BetaNRd_s_l key.
                    printBetaWithKey("BetaNRd_s_l", dp.BetaNRd_s_l, paragraph);

                    doc.Blocks.Add(paragraph);


                    paragraph = createParagraph(GeneralResource.ShearProof,
                        new DictionaryEntry[] {
                        new DictionaryEntry("VRk_s_l", dp.VRk_s_l.ToString(pointloadUnit)),
                        new DictionaryEntry("GammaMs_l", string.Format("1/{0}", dp.GammaMs_l)),
                        new DictionaryEntry("VRd_s_l", dp.VRd_s_l.ToString(pointloadUnit)),
                        });

                    // The shear utilisation is added to the shear paragraph under the BetaVRd_s_l
                    // key.
                    printBetaWithKey("BetaVRd_s_l", dp.BetaVRd_s_l, paragraph);

                    doc.Blocks.Add(paragraph);

                    // The longitudinal shear block appears only when the magnitude of Vcb_Ed_x in
                    // SI units exceeds 0.001, so 0.0005 is skipped while -0.002 is shown.
                    if (Math.Abs(dp.Vcb_Ed_x.ValueSI) > 0.001)
                    {
                        paragraph = createParagraph($"{GeneralResource.ShearProof}(x)",
                        new DictionaryEntry[] {
                        new DictionaryEntry("VRk_s_l_x", dp.VRksl_x.ToString(pointloadUnit)),
                        new DictionaryEntry("GammaInst", string.Format("1/{0}", dp.GammaInst)),
                        new DictionaryEntry("GammaMs_l", string.Format("1/{0}", dp.GammaMs_l)),
                        new DictionaryEntry("VRd_s_l_x", dp.VRdsl_x.ToString(pointloadUnit)),
                        });

                        printBetaWithKey("BetaV_s_l_x", dp.BetaVsl_x, paragraph);

                        doc.Blocks.Add(paragraph);
                    }

                    paragraph = createParagraph(GeneralResource.Interaction,
                        new DictionaryEntry[] {
                        new DictionaryEntry("k13", dp.k13.ToString("0")),
                        new DictionaryEntry("MRd_s_flex", dp.MRd_s_flex.ToString(pointmomentUnit)),
                        new DictionaryEntry("red_VRd_s_l", dp.red_VRd_s_l.ToString(pointloadUnit)),
                        });

                    // The interaction utilisation comes from Beta_x and is written under the
                    // BetaN_v_s_lLesserBetaVsc_x key.
                    printBetaWithKey("BetaN_v_s_lLesserBetaVsc_x", dp.Beta_x, paragraph);

                    doc.Blocks.Add(paragraph);

                }
            }

            return doc;
        }


        /// <summary>
        /// A null proof yields an empty document; otherwise the document holds the verdict, load
        /// offset, design moment and resistance, and the utilisation.
        /// </summary>
        public Document CreateBendingResistanceProofDocument(IBendingResistanceChannelProofEOTA proof)
        {
            var doc = new Document();

            if (proof != null)
            {

                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<PointMoment> pointmomentUnit = MeasurementService.MainPointMomentUnit;

                var paragraph = new Paragraph();
                if (proof.IsSuccessful)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingSuccessful, foreground: Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingNotSuccessful, foreground: Color.Red);
                }

                doc.Blocks.Add(paragraph);

                paragraph.AddLine();

                // Without point loads only dx is printed; the format arguments are swapped in the
                // placeholders, so the label comes first.
                if (Position.Loads.Pointloads.Count == 0)
                {
                    paragraph.AddLine(string.Format("{1}: dx = {0}", proof.dx.ToString(linearUnit), GeneralResource.LoadOffset));
                }
                else
                {
                    // xs1 is the first point load's x plus dx, both in the main linear unit and
                    // rounded to a whole number: x = 250 and dx = 30 give "xs1 = 280" plus the
                    // unit symbol.
                    paragraph.AddLine($"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(linearUnit)}; xs1 = {Position.Loads.Pointloads[0].x[linearUnit] + proof.dx.get_Value(linearUnit):0} {linearUnit.Symbol}");
                }

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry[] {
                        new DictionaryEntry("maxMEd", proof.maxMEd.ToString(pointmomentUnit))
                    });

                doc.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Proof,
                new DictionaryEntry[] {
                        new DictionaryEntry("MRk_s_flex", proof.MRk_s_flex.ToString(pointmomentUnit)),
                        new DictionaryEntry("Gamma_Ms_flex", string.Concat("1/", proof.Gamma_Ms_flex.ToString("0.0##"))),
                        new DictionaryEntry("MRd_s_flex", proof.MRd_s_flex.ToString(pointmomentUnit)),
                });

                doc.Blocks.Add(paragraph);

                // The bending utilisation is added to the resistance paragraph after that
                // paragraph has already been put into the document.
                printBetaWithKey("BetaM_flex", proof.BetaM_flex, paragraph);

            }


            return doc;
        }
    }
}
