/*
 * Builds the formatted report documents that show the results of anchor-channel design checks.
 * Each public Create…Document method takes one entry from proof.MaxProofs, which is the governing
 * result for one failure mode. It writes a load-offset paragraph, an "Influence" paragraph with
 * the acting forces and a detail paragraph with the characteristic resistance, the partial factor,
 * the design resistance and the utilisation. CreateAnchorOverviewDocument reuses the same private
 * paragraph builders to put every available check into one document under bulleted section
 * headers. It also stores the anchor in the Anchor property, and printLoadOffset reads that
 * property in later calls.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Collections;
using System.Linq;
using System;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta
{
    /// <summary>
    /// Implements IAnchorDocumentFactory for IAnchorProofETAD. Each failure mode has a public entry
    /// point and a private paragraph builder, and the overview document reuses those builders. The
    /// createParagraph, printBeta, printBetaWithKey, AddLines and Position members it calls are
    /// inherited from AbstractDocumentFactory.
    /// </summary>
    public class AnchorFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofETAD>
    {
        #region constructors

        /// <summary>
        /// Passes DocumentVarnameFactory.Eta to the base class, so the inherited paragraph helpers
        /// work with that variable-name source.
        /// </summary>
        public AnchorFactory() : base(DocumentVarnameFactory.Eta)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// Anchor whose position printLoadOffset writes as an extra "x = …" line.
        /// CreateAnchorOverviewDocument assigns it, and the value stays set for any later calls on
        /// this instance until a caller replaces it.
        /// </summary>
        public IAnchor Anchor { get; set; }

        #endregion

        #region interface IAnchorDocumentFactory

        /// <summary>
        /// Follows the pattern shared by the single-proof documents. It selects one governing proof
        /// from MaxProofs and returns an empty Document when that proof is null. Otherwise it adds
        /// three blocks in order: load offset, acting force, and the failure-mode detail paragraph.
        /// </summary>
        public Document CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofETAD proof)
        {
            // N_cp holds the governing tension result for the extraction check.
            var anchorProof = proof.MaxProofs.N_cp;
            var document = new Document();
            // A missing proof gives an empty document rather than null, so callers can always add
            // the result to a view.
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // The first block holds only the optional anchor position and the load offset, so
                // the later blocks start in their own paragraphs.
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                // The acting tension NaEd is formatted in the user's main point-load unit, the
                // same unit used for the resistances in the detail paragraph, so the values
                // compare directly.
                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("NaEd", anchorProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                // The detail paragraph ends with the utilisation line written by printBeta.
                paragraph = this.createConcreteCollapseExtractionParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Same three-block layout as the extraction document, here for the tension-side connection
        /// steel failure held in N_sc.
        /// </summary>
        public Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofETAD proof)
        {
            // N_sc is typed for tension, so the tension overload of
            // createSteelFailureConnectionAnchorChannelParagraph is chosen below.
            var anchorProof = proof.MaxProofs.N_sc;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("NaEd", anchorProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createSteelFailureConnectionAnchorChannelParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Tension concrete-cone document. It uses N_c, and its detail block lists the basic
        /// resistance and each modifying factor.
        /// </summary>
        public Document CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofETAD proof)
        {
            // N_c is the governing concrete-cone tension result.
            var anchorProof = proof.MaxProofs.N_c;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("NaEd", anchorProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createConcreteCollapseConcreteConeFailureParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Shear pry-out document. It uses V_cp, so the influence block reports VaEd instead of
        /// NaEd.
        /// </summary>
        public Document CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofETAD proof)
        {
            // V_cp is a shear proof, so the shear overload of the paragraph builders applies.
            var anchorProof = proof.MaxProofs.V_cp;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                // Only the shear force is shown here because pry-out is a pure shear check.
                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", anchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createConcreteCollapsePryOutFailureParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Shear-side connection steel document. It uses V_sc, and overload resolution on the shear
        /// proof type picks the shear paragraph builder with VRk_sc and VRd_sc.
        /// </summary>
        public Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.V_sc;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", anchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createSteelFailureConnectionAnchorChannelParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Shear concrete-edge document. Unlike the other single-proof documents, it may open with
        /// the reinforcement warning.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.V_c;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // The warning is written only when MaxProofs has supplementary reinforcement. It
                // goes first, followed by an empty line, and the load-offset lines come after it
                // in the same paragraph.
                this.printNotSuccessfullButReinfocementWarning(anchorProof, proof.MaxProofs, paragraph, false, true);
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", anchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createConcreteCollapseConcreteEdgeFailureParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete-edge document for the parallel (V_c_90) case. It reuses the edge-failure
        /// paragraph builder, so it lists the same factors, including Psi_ch_90V, but without the
        /// reinforcement warning.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofETAD proof)
        {
            // V_c_90 is the governing result for shear acting parallel to the edge.
            var anchorProof = proof.MaxProofs.V_c_90;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", anchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createConcreteCollapseConcreteEdgeFailureParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Explicit interface implementation that always throws NotSupportedException, so it is
        /// reachable only through the interface.
        /// </summary>
        [Obsolete("Wird bei ETA nicht geführt.")]
        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseAnchorNProofDocument(IAnchorProofETAD proof)
        {
            throw new NotSupportedException("Wird bei ETA nicht unterstützt.");
        }

        /// <summary>
        /// Like the tension counterpart, this shear steel-failure entry point always throws
        /// NotSupportedException when called through the interface.
        /// </summary>
        [Obsolete("Wird bei ETA nicht geführt.")]
        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseAnchorVProofDocument(IAnchorProofETAD proof)
        {
            throw new NotSupportedException("Wird bei ETA nicht unterstützt.");
        }

        public Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.Nc_Vc90_Interaction;
            return new Document();
        }

        /// <summary>
        /// Tension–shear interaction for cone and pry-out. The detail block prints both single
        /// utilisations and both combined forms, then their minimum.
        /// </summary>
        public Document CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.Nc_Vcp_Interaction;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                // Interaction proofs carry their own tension and shear sub-proofs, so NaEd comes
                // from TensionAnchorProof and VaEd from ShearAnchorProof.
                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", anchorProof.TensionAnchorProof.NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", anchorProof.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                // The heading names both failure modes, joined by " - ".
                paragraph = this.createParagraph(string.Format("{0} - {1}", GeneralResource.ConcreteConeFailure, GeneralResource.PryOutFailure));
                this.printBeta("Nc", anchorProof.TensionAnchorProof.Beta_N_c, paragraph);
                this.printBeta("Vcp", anchorProof.ShearAnchorProof.Beta_V_cp, paragraph);
                // The 1.5-power combination and the sum divided by 1.2 are taken as precomputed
                // values from the proof; nothing is recomputed here.
                this.printBetaWithKey("BetaNc15_BetaVcp15", anchorProof.BetaNc15_BetaVcp15, paragraph);
                this.printBetaWithKey("BetaNc_BetaVcp12", anchorProof.BetaNc_BetaVcp_Div_1dot2, paragraph);
                // The smaller of the two combined values is shown as the governing one. For
                // example, 1.05 for the 1.5-power form and 0.90 for the divided sum give a printed
                // minimum of 0.90.
                var minVal = Math.Min(anchorProof.BetaNc_BetaVcp_Div_1dot2, anchorProof.BetaNc15_BetaVcp15);
                this.printBetaWithKey("Min_BetaNc_BetaVcp", minVal, paragraph);

                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Tension–shear interaction for cone and edge failure. It has the same layout as the
        /// pry-out interaction, with Vc replacing Vcp.
        /// </summary>
        public Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.Nc_Vc_Interaction;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);
                // Called after the load-offset lines were written into this paragraph, so the
                // warning (with a trailing empty line) follows the offset rather than preceding
                // it.
                this.printNotSuccessfullButReinfocementWarning(anchorProof, proof.MaxProofs, paragraph, false, true);

                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", anchorProof.TensionAnchorProof.NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", anchorProof.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(string.Format("{0} - {1}", GeneralResource.ConcreteConeFailure, GeneralResource.ConcreteEdgeFailure));
                this.printBeta("Nc", anchorProof.TensionAnchorProof.Beta_N_c, paragraph);
                this.printBeta("Vc", anchorProof.ShearAnchorProof.Beta_V_c, paragraph);
                this.printBetaWithKey("BetaNc15_BetaVc15", anchorProof.BetaNc15_BetaVc15, paragraph);
                this.printBetaWithKey("BetaNc_BetaVc12", anchorProof.BetaNc_BetaVc_Div_1dot2, paragraph);
                // Chooses the smaller combined utilisation. For example, 0.80 (divided by 1.2) and
                // 0.95 (1.5-power form) give 0.80.
                var minVal = Math.Min(anchorProof.BetaNc_BetaVc_Div_1dot2, anchorProof.BetaNc15_BetaVc15);
                this.printBetaWithKey("Min_BetaNc_BetaVc", minVal, paragraph);

                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Interaction for the connection between anchor and channel. It prints the squared-sum
        /// utilisation only when both single utilisations are non-zero.
        /// </summary>
        public Document CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.Nsc_Vsc_Interaction;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // Reads the same Nsc_Vsc_Interaction object as anchorProof, so the offset matches
                // the forces shown below.
                this.printLoadOffset(proof.MaxProofs.Nsc_Vsc_Interaction, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", anchorProof.TensionAnchorProof.NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", anchorProof.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel);
                this.printBeta("Nsc", anchorProof.TensionAnchorProof.Beta_N_sc, paragraph);
                this.printBeta("Vsc", anchorProof.ShearAnchorProof.Beta_V_sc, paragraph);
                // Skips the combined line when either utilisation is practically zero. For
                // example, 0.5 × 0.3 = 0.15 prints it, while 0.5 × 0 = 0 falls below 0.0001 and
                // omits it.
                if (Math.Abs(anchorProof.TensionAnchorProof.Beta_N_sc * anchorProof.ShearAnchorProof.Beta_V_sc) > 0.0001)
                    this.printBetaWithKey("BetaNsc2_BetaVsc2", anchorProof.BetaNsc2_BetaVsc2, paragraph);

                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The interaction entry point for the anchor itself also always throws
        /// NotSupportedException through the interface.
        /// </summary>
        [Obsolete("Wird bei ETA nicht geführt.")]
        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionAnchorProofDocument(IAnchorProofETAD proof)
        {
            throw new NotSupportedException("Wird bei ETA nicht unterstützt.");
        }

        /// <summary>
        /// Supplementary-reinforcement document for the CEN variant. It produces content only when
        /// the stored reinforcement result implements ISupplementaryReinforcementCEN.
        /// </summary>
        public Document CreateSupplementaryReinforcementCenProofDocument(IAnchorProofETAD proof)
        {
            // The as-cast yields null for any other reinforcement type, and that case ends in an
            // empty document.
            var anchorProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                // The casts select the NaEd and VaEd members declared on
                // ISupplementaryReinforcement.
                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", ((ISupplementaryReinforcement)anchorProof).NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", ((ISupplementaryReinforcement)anchorProof).VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createSupplementaryReinforcementCenParagraph(anchorProof, linearUnit, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// ETA counterpart of the CEN reinforcement document. It produces content only when the
        /// stored result implements ISupplementaryReinforcementETAD.
        /// </summary>
        public Document CreateSupplementaryReinforcementEtaProofDocument(IAnchorProofETAD proof)
        {
            // A reinforcement object of another type makes this null, and the method then returns
            // an empty document.
            var anchorProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementETAD;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", ((ISupplementaryReinforcement)anchorProof).NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", ((ISupplementaryReinforcement)anchorProof).VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = this.createSupplementaryReinforcementEtaParagraph(anchorProof, linearUnit, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Fire-exposure tension document. Only the load offset and the design-resistance paragraph
        /// are written; no separate influence block.
        /// </summary>
        public Document CreateFireExposureNDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.N_fi_a;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createFireExposureNParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Fatigue document built from DeltaN. The acting and resisting force ranges appear inside
        /// the detail paragraph instead of a separate influence block.
        /// </summary>
        public Document CreateFatigueLoadingDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.DeltaN;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createFatigueLoadingParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Fire-exposure shear document. It mirrors the tension fire document and uses V_fi_a.
        /// </summary>
        public Document CreateFireExposureVDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.V_fi_a;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createFireExposureVParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Fire-exposure interaction document. The detail paragraph decides whether the combined
        /// check is printed or reported as not necessary.
        /// </summary>
        public Document CreateFireExposureInteractionDocument(IAnchorProofETAD proof)
        {
            var anchorProof = proof.MaxProofs.N_V_fi_a_Interaction;
            var document = new Document();
            if (anchorProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                this.printLoadOffset(anchorProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createFireExposureInteractionParagraph(anchorProof, pointloadUnit);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Collects every available check into one document, in fixed order: result line, load
        /// offset, forces, then tension, shear, optional fatigue, optional fire, and combination
        /// sections. Builders are called without units, so they fall back to the main units.
        /// </summary>
        public Document CreateAnchorOverviewDocument(IAnchor anchor)
        {
            // Stays null when anchor or its proof is missing, unlike the single-proof methods,
            // which return an empty document.
            Document document = null;
            if (anchor != null && anchor.Proof != null)
            {
                // Stored before printLoadOffset runs, so the anchor position line appears in this
                // document and in later documents from the same instance.
                this.Anchor = anchor;
                // A direct cast, so a proof that is not IAnchorProofETAD throws
                // InvalidCastException instead of being skipped.
                var proof = (IAnchorProofETAD)anchor.Proof;
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                document = new Document();
                var paragraph = new Paragraph();
                // The overall verdict is coloured green when MaxProofs reports success and red
                // otherwise.
                if (proof.MaxProofs.IsSuccessful)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorSuccessful, System.Drawing.Color.Green, false, false, false, false, false);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorNotSuccessful, System.Drawing.Color.Red, false, false, false, false, false);
                }
                document.Blocks.Add(paragraph);

                paragraph = new Paragraph();
                this.printLoadOffset(proof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = this.createParagraph(GeneralResource.Influence
                       , new DictionaryEntry("NaEd", proof.TensionAnchorProof.NaEd.ToString(pointloadUnit))
                       , new DictionaryEntry("VaEd", proof.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = new Paragraph();
                // The section header is wrapped in a bullet on both sides, for example "•Title•".
                // The two true flags passed to AddLine are the same for every section header.
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.VerificationsForAnchorChannelsUnderTensionLoading), System.Drawing.Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                // Each check is added only if its governing result exists, so a section header can
                // be followed by no entries.
                if (proof.MaxProofs.N_cp != null)
                {
                    paragraph = this.createConcreteCollapseExtractionParagraph(proof.MaxProofs.N_cp, pointloadUnit);
                    document.Blocks.Add(paragraph);
                }

                if (proof.MaxProofs.N_sc != null)
                {
                    paragraph = this.createSteelFailureConnectionAnchorChannelParagraph(proof.MaxProofs.N_sc, pointloadUnit);
                    document.Blocks.Add(paragraph);
                }

                if (proof.MaxProofs.N_c != null)
                {
                    paragraph = this.createConcreteCollapseConcreteConeFailureParagraph(proof.MaxProofs.N_c, pointloadUnit);
                    document.Blocks.Add(paragraph);
                }

                // The shear header is written unconditionally, even if none of V_cp, V_sc or V_c
                // is present.
                paragraph = new Paragraph();
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.VerificationsForAnchorChannelsLoadedInShear), System.Drawing.Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                if (proof.MaxProofs.V_cp != null)
                {
                    paragraph = this.createConcreteCollapsePryOutFailureParagraph(proof.MaxProofs.V_cp, pointloadUnit);
                    document.Blocks.Add(paragraph);
                }

                if (proof.MaxProofs.V_sc != null)
                {
                    paragraph = this.createSteelFailureConnectionAnchorChannelParagraph(proof.MaxProofs.V_sc, pointloadUnit);
                    document.Blocks.Add(paragraph);
                }

                // In the overview, the reinforcement warning follows the edge-failure details,
                // with an empty line before it instead of after.
                if (proof.MaxProofs.V_c != null)
                {
                    paragraph = this.createConcreteCollapseConcreteEdgeFailureParagraph(proof.MaxProofs.V_c, pointloadUnit);
                    // The warning is appended to the paragraph already filled with the
                    // edge-failure values.
                    this.printNotSuccessfullButReinfocementWarning(proof.MaxProofs.V_c, proof.MaxProofs, paragraph, true, false);
                    document.Blocks.Add(paragraph);
                }

                // The fatigue header depends on FatigueLoadingAnchorProof, while its content
                // depends on MaxProofs.DeltaN, so the header can appear with nothing under it.
                if (proof.FatigueLoadingAnchorProof != null)
                {
                    paragraph = new Paragraph();
                    paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.FatigueLoading), System.Drawing.Color.Black, true, true, false, false, false);
                    document.Blocks.Add(paragraph);

                    if (proof.MaxProofs.DeltaN != null)
                    {
                        paragraph = this.createFatigueLoadingParagraph(proof.MaxProofs.DeltaN, pointloadUnit);
                        document.Blocks.Add(paragraph);
                    }
                }

                // Same two-level gating as fatigue: FireExposureAnchorProof enables the section,
                // and each MaxProofs fire entry adds its own paragraph.
                if (proof.FireExposureAnchorProof != null)
                {
                    paragraph = new Paragraph();
                    paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.FireExposure), System.Drawing.Color.Black, true, true, false, false, false);
                    document.Blocks.Add(paragraph);

                    if (proof.MaxProofs.N_fi_a != null)
                    {
                        paragraph = this.createFireExposureNParagraph(proof.MaxProofs.N_fi_a, pointloadUnit);
                        document.Blocks.Add(paragraph);
                    }

                    if (proof.MaxProofs.V_fi_a != null)
                    {
                        paragraph = this.createFireExposureVParagraph(proof.MaxProofs.V_fi_a, pointloadUnit);
                        document.Blocks.Add(paragraph);
                    }

                    // The fire interaction paragraph may state that verification is not necessary
                    // instead of printing the combined value.
                    if (proof.MaxProofs.N_V_fi_a_Interaction != null)
                    {
                        paragraph = this.createFireExposureInteractionParagraph(proof.MaxProofs.N_V_fi_a_Interaction, pointloadUnit);
                        document.Blocks.Add(paragraph);
                    }
                }

                // The combination header is always written, even though content follows it only
                // when supplementary reinforcement exists.
                paragraph = new Paragraph();
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.CombinationOfTensionAndShearLoading), System.Drawing.Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                // No interaction proofs are written in this section; only supplementary
                // reinforcement is rendered here.
                if (proof.MaxProofs.SupplementaryReinforcement != null)
                {
                    // CEN is checked first, so an object implementing both interfaces is rendered
                    // with the CEN paragraph.
                    if (typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(proof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        paragraph = this.createSupplementaryReinforcementCenParagraph((ISupplementaryReinforcementCEN)proof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(paragraph);
                    }
                    else if (typeof(ISupplementaryReinforcementETAD).IsAssignableFrom(proof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        // Reached only when the object is not CEN but is ETAD; any other type adds
                        // nothing.
                        paragraph = this.createSupplementaryReinforcementEtaParagraph((ISupplementaryReinforcementETAD)proof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(paragraph);
                    }
                }
            }
            return document;
        }

        #endregion

        #region private functions

        /// <summary>
        /// Builds the extraction detail: characteristic resistance NRk_cp, partial factor GammaM_cp
        /// and design resistance NRd_cp, then the utilisation Beta_N_cp. A null unit falls back to
        /// the main point-load unit.
        /// </summary>
        private Paragraph createConcreteCollapseExtractionParagraph(ITensionAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            // Lets the overview call this without passing a unit.
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // Forces are unit-formatted strings; the partial factor is passed unformatted as a
            // plain number.
            var paragraph = this.createParagraph(GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction
                       , new DictionaryEntry("NRk_p", specificProof.NRk_cp.ToString(pointloadUnit))
                       , new DictionaryEntry("GammaM_cp", specificProof.GammaM_cp)
                       , new DictionaryEntry("NRd_p", specificProof.NRd_cp.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_N_cp, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Tension overload of the connection steel-failure paragraph. It lists NRk_sc, GammaM_sc
        /// and NRd_sc, then Beta_N_sc.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(ITensionAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel
                      , new DictionaryEntry("NRk_sc", specificProof.NRk_sc.ToString(pointloadUnit))
                      , new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc)
                      , new DictionaryEntry("NRd_sc", specificProof.NRd_sc.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_N_sc, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Concrete-cone detail. It lists the basic resistance N0Rk_c, the modifying factors, the
        /// resulting NRk_c, the partial factor and NRd_c, then the utilisation.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteConeFailureParagraph(ITensionAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // The Psi_ch_cN, Psi_ch_eN and Psi_ch_sN keys are filled from the proof's Alfa_cN,
            // Alfa_eN and Alfa_sN values.
            var paragraph = this.createParagraph(GeneralResource.ConcreteConeFailure
                 , new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit))
                 , new DictionaryEntry("Psi_ch_cN", specificProof.Alfa_cN)
                 , new DictionaryEntry("Psi_ch_eN", specificProof.Alfa_eN)
                 , new DictionaryEntry("Psi_ch_sN", specificProof.Alfa_sN)
                 , new DictionaryEntry("Psi_reN", specificProof.Psi_reN)
                 , new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit))
                 , new DictionaryEntry("GammaM_c", specificProof.GammaM_c)
                 , new DictionaryEntry("NRd_c", specificProof.NRd_c.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_N_c, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Fire tension detail: the design resistance under fire and its utilisation written with a
        /// named key.
        /// </summary>
        private Paragraph createFireExposureNParagraph(IFireExposureAnchorProof specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.TensionProof
                 , new DictionaryEntry("NRd_fi_a", specificProof.NRd_fi_a.ToString(pointloadUnit)));
            // printBetaWithKey is used instead of printBeta because the label is a full key, not a
            // suffix such as "Nc".
            this.printBetaWithKey("BetaNRd_fi_a", specificProof.BetaNRd_fi_a, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Fatigue detail: the acting force range DeltaNad, the design resistance range DeltaNRd_a,
        /// and their utilisation.
        /// </summary>
        private Paragraph createFatigueLoadingParagraph(IFatigueLoadingAnchorProof specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.FatigueLoading
                 , new DictionaryEntry("DeltaNaEd", specificProof.DeltaNad.ToString(pointloadUnit))
                 , new DictionaryEntry("DeltaNRda", specificProof.DeltaNRd_a.ToString(pointloadUnit)));
            this.printBetaWithKey("BetaDeltaNRda", specificProof.BetaDeltaNRd_a, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Pry-out detail. It lists factor K5, VRk_cp, the partial factor and VRd_cp, then
        /// Beta_V_cp.
        /// </summary>
        private Paragraph createConcreteCollapsePryOutFailureParagraph(IShearAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // The partial factor is stored under key "GammaM_c", and its value comes from
            // GammaM_cp.
            var paragraph = this.createParagraph(GeneralResource.PryOutFailure
                      , new DictionaryEntry("K5", specificProof.K5)
                      , new DictionaryEntry("VRk_cp", specificProof.VRk_cp.ToString(pointloadUnit))
                      , new DictionaryEntry("GammaM_c", specificProof.GammaM_cp)
                      , new DictionaryEntry("VRd_cp", specificProof.VRd_cp.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_V_cp, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Shear overload of the connection steel-failure paragraph. Overload resolution on
        /// IShearAnchorProofETAD selects this version.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(IShearAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel
                 , new DictionaryEntry("VRk_sc", specificProof.VRk_sc.ToString(pointloadUnit))
                 , new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc)
                 , new DictionaryEntry("VRd_sc", specificProof.VRd_sc.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_V_sc, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Concrete-edge detail. It lists the basic resistance V0Rk_c, the edge modifying factors,
        /// Psi_reV, VRk_c, the partial factor and VRd_c, then Beta_V_c.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph(IShearAnchorProofETAD specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // The Psi_ch_* keys are filled from the proof's Alfa_* values. The same builder serves
            // both V_c and V_c_90.
            var paragraph = this.createParagraph(GeneralResource.ConcreteEdgeFailure
                      , new DictionaryEntry("V0Rk_c", specificProof.V0Rk_c.ToString(pointloadUnit))
                      , new DictionaryEntry("Psi_ch_cV", specificProof.Alfa_cV)
                      , new DictionaryEntry("Psi_ch_hV", specificProof.Alfa_hV)
                      , new DictionaryEntry("Psi_ch_sV", specificProof.Alfa_sV)
                      , new DictionaryEntry("Psi_ch_90V", specificProof.Alfa_90V)
                      , new DictionaryEntry("Psi_reV", specificProof.Psi_reV)
                      , new DictionaryEntry("VRk_c", specificProof.VRk_c.ToString(pointloadUnit))
                      , new DictionaryEntry("GammaM_c", specificProof.GammaM_c)
                      , new DictionaryEntry("VRd_c", specificProof.VRd_c.ToString(pointloadUnit)));
            this.printBeta(specificProof.Beta_V_c, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Fire shear detail: the design resistance VRd_fi_a and its utilisation.
        /// </summary>
        private Paragraph createFireExposureVParagraph(IFireExposureAnchorProof specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.ShearProof
                      , new DictionaryEntry("VRd_fi_a", specificProof.VRd_fi_a.ToString(pointloadUnit)));
            this.printBetaWithKey("BetaVRd_fi_a", specificProof.BetaVRd_fi_a, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Fire interaction detail. It prints both single utilisations, then either the combined
        /// value or a note that verification is not necessary.
        /// </summary>
        private Paragraph createFireExposureInteractionParagraph(IFireExposureAnchorProof specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // The keys are the resistance names, but the values are the acting forces Nad and Vad.
            var paragraph = this.createParagraph(GeneralResource.Influence
                  , new DictionaryEntry("NRd_fi_a", specificProof.Nad.ToString(pointloadUnit))
                  , new DictionaryEntry("VRd_fi_a", specificProof.Vad.ToString(pointloadUnit)));
            this.printBetaWithKey("BetaNRd_fi_a", specificProof.BetaNRd_fi_a, paragraph);
            this.printBetaWithKey("BetaVRd_fi_a", specificProof.BetaVRd_fi_a, paragraph);
            // The combined value is printed only if the product of both utilisations exceeds
            // 0.001. For example, 0.4 × 0.5 = 0.2 prints it, while 0.4 × 0.002 = 0.0008 gives the
            // note instead.
            if (specificProof.BetaNRd_fi_a * specificProof.BetaVRd_fi_a > 0.001)
            {
                this.printBetaWithKey("BetaNRd_fi_a2_BetaVRd_fi_a2", specificProof.BetaNdfia2_BetaVdfia2, paragraph);
            }
            else
            {
                // The else branch replaces the combined value with a plain note line.
                paragraph.AddLine(GeneralResource.VerificationNotNecessary);
            }

            return paragraph;
        }

        /// <summary>
        /// CEN reinforcement detail in four groups separated by empty lines: bar data, geometry,
        /// effective bars and forces, then the utilisations. Null units fall back to the main
        /// units.
        /// </summary>
        private Paragraph createSupplementaryReinforcementCenParagraph(ISupplementaryReinforcementCEN specificProof, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (linearUnit == null)
                linearUnit = MeasurementService.MainLinearUnit;
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);

            // An empty line separates the heading from the standard name line.
            paragraph.AddLine();
            // The standard name is inserted into the resource format string.
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "CEN"));
            // As is always given in mm² and fyk in MPa, regardless of the user's units, while the
            // bar diameters follow linearUnit.
            this.AddLines(paragraph
                , new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit))
                , new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit))
                , new DictionaryEntry("As", specificProof.As.Value(Surface.mm2))
                , new DictionaryEntry("fyk", specificProof.fyk.Value(Distributedload.MPa))
                , new DictionaryEntry("GammaMs_re", specificProof.GammaMs_re));

            paragraph.AddLine();
            // es_z_1 is computed here as es / z + 1, with both in the same unit. For example, es =
            // 50 and z = 100 give 1.5.
            this.AddLines(paragraph
                , new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit))
                 , new DictionaryEntry("es", specificProof.es.ToString(linearUnit))
                 , new DictionaryEntry("d", specificProof.d.ToString(linearUnit))
                 , new DictionaryEntry("z", specificProof.z.ToString(linearUnit))
                 , new DictionaryEntry("es_z_1", specificProof.es.Value(linearUnit) / specificProof.z.Value(linearUnit) + 1.0));

            paragraph.AddLine();
            this.AddLines(paragraph
                , new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit))
                 , new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit))
                 , new DictionaryEntry("a", specificProof.a.ToString(linearUnit))
                 , new DictionaryEntry("n_eff", specificProof.neff));

            paragraph.AddLine();
            this.AddLines(paragraph
                , new DictionaryEntry("NhEd_re", specificProof.NhEd_re.ToString(pointloadUnit))
                 , new DictionaryEntry("NRd_a", specificProof.NRd_a.ToString(pointloadUnit)));

            // The "A" utilisation uses the short form, while the combined BetaN_BetaA uses a full
            // key.
            this.printBeta("A", specificProof.BetaA, paragraph);
            this.printBetaWithKey("BetaN_BetaA", specificProof.BetaN_BetaA, paragraph);

            return paragraph;
        }

        /// <summary>
        /// ETA reinforcement detail. It has the same first three groups as the CEN version, but
        /// then lists the edge resistances with reinforcement and four utilisation lines instead of
        /// two.
        /// </summary>
        private Paragraph createSupplementaryReinforcementEtaParagraph(ISupplementaryReinforcementETAD specificProof, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (linearUnit == null)
                linearUnit = MeasurementService.MainLinearUnit;
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = this.createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);

            paragraph.AddLine();
            // Only the standard name differs from the CEN version in this line.
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "ETA"));
            this.AddLines(paragraph
                , new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit))
                , new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit))
                , new DictionaryEntry("As", specificProof.As.Value(Surface.mm2))
                , new DictionaryEntry("fyk", specificProof.fyk.Value(Distributedload.MPa))
                , new DictionaryEntry("GammaMs_re", specificProof.GammaMs_re));

            paragraph.AddLine();
            this.AddLines(paragraph
                , new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit))
                 , new DictionaryEntry("es", specificProof.es.ToString(linearUnit))
                 , new DictionaryEntry("d", specificProof.d.ToString(linearUnit))
                 , new DictionaryEntry("z", specificProof.z.ToString(linearUnit))
                 , new DictionaryEntry("es_z_1", specificProof.es.Value(linearUnit) / specificProof.z.Value(linearUnit) + 1.0));

            paragraph.AddLine();
            this.AddLines(paragraph
                , new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit))
                 , new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit))
                 , new DictionaryEntry("a", specificProof.a.ToString(linearUnit))
                 , new DictionaryEntry("n_eff", specificProof.neff));

            paragraph.AddLine();
            // The force group lists the resistance components, the resulting characteristic VRk_re
            // and the design VRd_re.
            this.AddLines(paragraph
                , new DictionaryEntry("VRk_c_re_max", specificProof.VRk_c_re_max.ToString(pointloadUnit))
                , new DictionaryEntry("VRk_c_hook", specificProof.VRk_c_hook.ToString(pointloadUnit))
                , new DictionaryEntry("VRk_c_bond", specificProof.VRk_c_bond.ToString(pointloadUnit))
                , new DictionaryEntry("VRk_c_re", specificProof.VRk_c_re.ToString(pointloadUnit))
                , new DictionaryEntry("VRk_re", specificProof.VRk_re.ToString(pointloadUnit))
                , new DictionaryEntry("VRd_re", specificProof.VRd_re.ToString(pointloadUnit)));

            // Prints the plain and combined utilisations, first without and then with
            // reinforcement.
            this.printBeta("V", specificProof.BetaV, paragraph);
            this.printBetaWithKey("BetaN_BetaV", specificProof.BetaN_BetaV, paragraph);
            this.printBetaWithKey("BetaV_re", specificProof.BetaV_re, paragraph);
            this.printBetaWithKey("BetaN_BetaV_re", specificProof.BetaN_BetaV_re, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Writes the optional anchor position and the load offset dx. When the inherited Position
        /// has point loads, it also writes xs1, the first point load's x plus dx in the linear
        /// unit.
        /// </summary>
        private void printLoadOffset(IAnchorProofMaxEffect proof, Paragraph paragraph)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            string line = string.Empty;
            // The position line appears only after Anchor has been set, which
            // CreateAnchorOverviewDocument does.
            if (this.Anchor != null)
                paragraph.AddLine(string.Format("{1}: x = {0}", this.Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));

            // With no point loads only dx is printed. Otherwise xs1 is first load x + dx; for
            // example, x = 100 mm and dx = 25 mm give "xs1 = 125 mm", formatted with the unit's
            // format and symbol.
            if (this.Position.Loads.Pointloads.Count == 0)
                line = string.Format("{1}: dx = {0}", proof.dx.ToString(linearUnit), GeneralResource.LoadOffset);
            else
                line = string.Format("{0}: dx = {1}; xs1 = {2} {3}", GeneralResource.LoadOffset, proof.dx.ToString(linearUnit), (this.Position.Loads.Pointloads[0].x[linearUnit] + proof.dx.Value(linearUnit)).ToString(MeasurementService.Format(linearUnit)), linearUnit.Symbol);

            paragraph.AddLine(line);
        }

        /// <summary>
        /// Adds an orange warning, with optional empty lines before or after it, only when
        /// MaxProofs holds supplementary reinforcement. The caller decides where in the paragraph
        /// it lands.
        /// </summary>
        private void printNotSuccessfullButReinfocementWarning(IProof specificProof, IAnchorMaxProofsETAD maxProofs, Paragraph paragraph, bool addEmptyLineBefore = false, bool addEmptyLineAfter = false)
        {
            // Without supplementary reinforcement the paragraph is left unchanged, including the
            // empty-line options.
            if (maxProofs.SupplementaryReinforcement != null)
            {
                if (addEmptyLineBefore)
                    paragraph.AddLine();
                paragraph.AddLine(GeneralResource.ProofNotSuccessfulWarning, System.Drawing.Color.Orange, false, false, false, false, false);
                if (addEmptyLineAfter)
                    paragraph.AddLine();
            }
        }

        #endregion
    }
}
