/*
 * Turns the results held in an IAnchorProofEOTA and its MaxProofs into formatted report Documents,
 * with every measured value printed in the main units of MeasurementService. Each public
 * per-result method picks one entry from MaxProofs. When that entry exists, the method stacks
 * three paragraphs: a location block from printLoadOffset, an influence block with the acting
 * force, and a detail block built by one of the private helpers in the Paragraph Helper region.
 * CreateAnchorOverviewDocument reuses the same helpers to list the results that are present under
 * tension, shear and interaction headings. The Anchor property is the state these methods share:
 * the overview method assigns it, and the location lines of the per-result documents read it, so
 * those documents show the position of whichever anchor was assigned last.
 */
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota_Aus
{
    public partial class AnchorFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofEOTA>
    {
        /// <summary>
        /// Hands DocumentVarnameFactory.EotaAus to the base factory and sets nothing else, so
        /// Anchor stays null until a caller assigns it or CreateAnchorOverviewDocument stores its
        /// argument.
        /// </summary>
        public AnchorFactory()
            : base(DocumentVarnameFactory.EotaAus)
        {
        }

        /// <summary>
        /// Supplies the x position printed at the top of the location blocks. While it is null,
        /// printLoadOffset writes only the load offset line, and
        /// CreateConcreteCollapsePryOutFailureProofDocument_x adds an empty first paragraph.
        /// </summary>
        public IAnchor? Anchor { get; set; }


        #region tension loading
        /// <summary>
        /// Builds the document for MaxProofs.N_p. The proof and its MaxProofs must be non-null
        /// because both are dereferenced without checks. When N_p is null the method returns an
        /// empty Document, not null, and the other per-result methods below follow the same
        /// pattern.
        /// </summary>
        public Document CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_p;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                // This unit only formats the influence line. The detail helper is called without a
                // unit, so it reads MainPointloadUnit again by itself.
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_P
                Paragraph content = new();
                // First block: the anchor position when Anchor is set, then the load offset dx,
                // plus xs1 when the position has point loads.
                printLoadOffset(specificProof, content);

                // Each block goes in as its own Paragraph, so location, influence and details stay
                // visually separate in the resulting document.
                document.Blocks.Add(content);

                // Second block: the acting tension NaEd of this result under the Influence
                // heading, formatted in the main point-load unit.
                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                // Third block: the resistance entries of this result followed by the beta line
                // that printBeta appends.
                content = createConcreteCollapseExtractionParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Same three-block layout for MaxProofs.N_sa. The detail comes from the
        /// ITensionAnchorProofEOTA overload of createSteelFailureAnchorParagraph, which the
        /// compiler picks from the declared type of specificProof.
        /// </summary>
        public Document CreateSteelCollapseAnchorNProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_sa;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(content);

                // Binds to the tension overload, which shows only NRk_sa, the partial factor,
                // NRd_sa and Beta_N_sa, without the shear overload's design-value summary.
                content = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Same layout for MaxProofs.N_sc. The detail block comes from the tension overload of
        /// createSteelFailureConnectionAnchorChannelParagraph.
        /// </summary>
        public Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_sc;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Same layout for MaxProofs.N_c. Its detail block lists N0Rk_c, four Psi factors and the
        /// final NRk_c, partial factor and NRd_c.
        /// </summary>
        public Document CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_c;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createConcreteCollapseConcreteConeFailureParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Same layout for MaxProofs.N_cb, except that the third block is conditional. A non-null
        /// N_cb whose Ncb is null gives a document with only the location and influence blocks.
        /// </summary>
        public Document CreateConcreteCollapseBlowOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_cb;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                // The helper takes the nested INcbEOTA rather than the tension proof, so the
                // nested object has to exist before the call.
                if (specificProof.Ncb != null)
                {
                    content = createConcreteBlowOutFailureParagraph(specificProof.Ncb);
                    document.Blocks.Add(content);
                }
                #endregion
            }

            return document;
        }
        #endregion

        #region Shear loading

        /// <summary>
        /// Shear counterpart of the tension layout for MaxProofs.V_cp. The influence block shows
        /// the acting shear VaEd instead of NaEd.
        /// </summary>
        public Document CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            IShearAnchorProofEOTA? specificProof = proof.MaxProofs.V_cp;

            Document document = new();

            if (specificProof is not null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createConcreteCollapsePryOutFailureParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Pry-out document for the x direction. It never calls printLoadOffset, so no load offset
        /// is shown. Its first block holds only the anchor position and stays empty when Anchor is
        /// null.
        /// </summary>
        public Document CreateConcreteCollapsePryOutFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            IVcp_xEOTA? specificProof = proof.MaxProofs.Vcp_x;

            Document document = new();

            if (specificProof is not null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();

                if (Anchor is not null)
                {
                    // The format puts argument 1 first, so the AnchorPosition label comes before
                    // the value and the line reads '<label>: x = <formatted x>'.
                    content.AddLine($"{string.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition)}");
                }
                document.Blocks.Add(content);

                // The influence value comes from VaEd_x of the IVcp_xEOTA result, not from a VaEd
                // property.
                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createConcreteCollapsePryOutFailureParagraph_x(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Splitting document for MaxProofs.N_sp. When the nested Nsp is null, all three blocks are
        /// still added, and the last one carries only a title.
        /// </summary>
        public Document CreateConcreteCollapseConcreteSplittingFailureProofDocument(IAnchorProofEOTA proof)
        {
            ITensionAnchorProofEOTA? specificProof = proof.MaxProofs.N_sp;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Steel shear document for MaxProofs.V_sa. Because V_sa is declared as
        /// IShearAnchorProofEOTA_Vsa, the detail call binds to that overload. That overload adds a
        /// summary of tension and shear design values after its beta line.
        /// </summary>
        public Document CreateSteelCollapseAnchorVProofDocument(IAnchorProofEOTA proof)
        {
            IShearAnchorProofEOTA_Vsa? specificProof = proof.MaxProofs.V_sa;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(content);

                content = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// x-direction steel shear document for MaxProofs.Vsa_x. The influence line shows VaEd_x
        /// and the details come from createSteelFailureAnchorParagraph_x.
        /// </summary>
        public Document CreateSteelCollapseAnchorVProofDocument_x(IAnchorProofEOTA proof)
        {
            IVsa_xEOTA? specificProof = proof.MaxProofs.Vsa_x;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;

                #region N_p
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(content);

                content = createSteelFailureAnchorParagraph_x(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Shear counterpart of the N_sc document for MaxProofs.V_sc. The IShearAnchorProofEOTA
        /// overload of the detail helper prints two beta lines with a reduced design value between
        /// them.
        /// </summary>
        public Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofEOTA proof)
        {
            IShearAnchorProofEOTA? specificProof = proof.MaxProofs.V_sc;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// x-direction connection document for MaxProofs.Vsc_x, built in the same three blocks and
        /// detailed by createSteelFailureConnectionAnchorChannelParagraph_x.
        /// </summary>
        public Document CreateSteelCollapseConnectionAnchorChannelVProofDocument_x(IAnchorProofEOTA proof)
        {
            IVsc_xEOTA? specificProof = proof.MaxProofs.Vsc_x;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Edge document for MaxProofs.V_c. Among the per-result documents, only this one can start
        /// with a warning line ahead of the location block.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            IShearAnchorProofEOTA? specificProof = proof.MaxProofs.V_c;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                // The warning appears only when V_c failed and MaxProofs carries supplementary
                // reinforcement. It sits before the location lines and is followed by a blank
                // line.
                printNotSuccessfullButReinfocementWarning(specificProof, proof.MaxProofs, content,
                    addEmptyLineBefore: false, addEmptyLineAfter: true);
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// x-direction edge document for MaxProofs.Vc_x. Because Vc_x is declared as IVc_xEOTA, the
        /// detail call binds to the IVc_xEOTA overload of
        /// createConcreteCollapseConcreteEdgeFailureParagraph_x.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            IVc_xEOTA? specificProof = proof.MaxProofs.Vc_x;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Document for MaxProofs.V_c_90. It reuses the V_c detail helper but, unlike the V_c
        /// document, prints no reinforcement warning.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            IShearAnchorProofEOTA? specificProof = proof.MaxProofs.V_c_90;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);


                content = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Document for MaxProofs.Vc90_x. The IVc90_xEOTA overload of the detail helper adds the
        /// area entries and the reduced distance c1_red.
        /// </summary>
        public Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            IVc90_xEOTA? specificProof = proof.MaxProofs.Vc90_x;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region Vc90X
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }
        #endregion

        #region Interaction
        public Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            Document document = new();

            return document;
        }

        public Document CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            Document document = new();

            return document;
        }

        public Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            Document document = new();
            return document;
        }

        /// <summary>
        /// Interaction document for MaxProofs.Nsac_Vsac_Interaction. The influence block is built
        /// piece by piece. Each of NaEd, VaEd and VaEd_x is added only when its whole chain is
        /// present, so the block can hold zero to three entries.
        /// </summary>
        public Document CreateInteractionAnchorProofDocument(IAnchorProofEOTA proof)
        {
            IAnchorProofEOTATensionShearInteraction? specificProof = proof.MaxProofs.Nsac_Vsac_Interaction;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> linearUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                // The paragraph starts with only the Influence heading, and the collected entries
                // are appended to it further down.
                content = createParagraph(GeneralResource.Influence);

                var dictionaryItemList = new List<DictionaryEntry>();

                // The null-conditional chain skips the entry instead of throwing when AnchorRail
                // or TensionAnchorProof is missing. The detail helper called afterwards reads
                // AnchorRail, TensionAnchorProof and ShearAnchorProof directly, so they must be
                // non-null for this document to be built.
                if (specificProof?.AnchorRail?.TensionAnchorProof?.NaEd != null)
                {
                    dictionaryItemList.Add(new DictionaryEntry("NaEd", specificProof.AnchorRail.TensionAnchorProof.NaEd.ToString(pointloadUnit)));
                }

                if (specificProof?.AnchorRail?.ShearAnchorProof?.VaEd != null)
                {
                    dictionaryItemList.Add(new DictionaryEntry("VaEd", specificProof.AnchorRail.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                }

                // VaEd_x is taken from the Vsa_x part of AnchorRail, which is the same source the
                // overview uses for its VaEd_x influence entry.
                if (specificProof?.AnchorRail?.Vsa_x?.VaEd_x != null)
                {
                    dictionaryItemList.Add(new DictionaryEntry("VaEd_x", specificProof.AnchorRail.Vsa_x.VaEd_x.ToString(pointloadUnit)));
                }

                // Converts the collected list into the params array that AddLines expects.
                AddLines(content, dictionaryItemList.ToArray());
                document.Blocks.Add(content);




                // The detail block repeats the design values of both steel parts and ends with the
                // combined beta line.
                content = createInteractionAnchorParagraph(specificProof);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an
        /// IAnchorDocumentFactory&lt;IAnchorProofEOTA&gt; reference. Calling it always throws
        /// NotSupportedException, and the combined values are printed by
        /// CreateInteractionAnchorProofDocument instead.
        /// </summary>
        [Obsolete("Wird bei EOTA nicht geführt. Nsa/Vsa und Nsc/Vsc werden in CreateInteractionAnchorProofDocument ausgegeben")]
        Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofEOTA proof)
        {
            throw new NotSupportedException("Wird bei EOTA nicht unterstützt.");
        }
        #endregion


        /// <summary>
        /// Reinforcement document used when MaxProofs.SupplementaryReinforcement is an
        /// ISupplementaryReinforcementCEN. The 'as' cast yields null for other types, which returns
        /// an empty document. Only location and detail blocks are added, with no influence block.
        /// </summary>
        public Document CreateSupplementaryReinforcementCenProofDocument(IAnchorProofEOTA proof)
        {
            ISupplementaryReinforcementCEN? specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                Paragraph content = new();
                printLoadOffset(specificProof, content);
                document.Blocks.Add(content);

                // The explicit nulls make the helper fall back to the main linear and point-load
                // units.
                content = createSupplementaryReinforcementCenParagraph(specificProof, null, null);
                document.Blocks.Add(content);
            }

            return document;
        }

        /// <summary>
        /// EOTA reinforcement variant. Between the location and detail blocks it adds an influence
        /// block holding both NaEd and VaEd from the reinforcement result itself.
        /// </summary>
        public Document CreateSupplementaryReinforcementEotaProofDocument(IAnchorProofEOTA proof)
        {
            ISupplementaryReinforcementEOTA? specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTA;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region Vc90X
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)),
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));

                document.Blocks.Add(content);

                content = createSupplementaryReinforcementEotaParagraph(specificProof);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        /// <summary>
        /// Reinforcement variant selected by 'as ISupplementaryReinforcementEOTAAUS'. Like the CEN
        /// variant, it has location and detail blocks only.
        /// </summary>
        public Document CreateSupplementaryReinforcementEotaAusProofDocument(IAnchorProofEOTA proof)
        {
            ISupplementaryReinforcementEOTAAUS? specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;

            Document document = new();

            if (specificProof != null)
            {
                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                #region Vc90X
                Paragraph content = new();
                printLoadOffset(specificProof, content);

                document.Blocks.Add(content);

                content = createSupplementaryReinforcementEotaAusParagraph(specificProof, null, null);
                document.Blocks.Add(content);
                #endregion
            }

            return document;
        }

        // Overview document
        public Document CreateAnchorOverviewDocument(IAnchor? anchor)
        {
            // Unlike the per-result methods, this returns null rather than an empty Document when
            // anchor or its Proof is null.
            Document? document = null;

            if (anchor is not null && anchor.Proof is not null)
            {
                // Side effect: stores the anchor so later per-result documents print its position.
                // A later call with a null anchor leaves the stored one in place.
                this.Anchor = anchor;
                // This is a direct cast, so a Proof of another type throws InvalidCastException
                // instead of producing a document.
                var specificProof = (IAnchorProofEOTA)anchor.Proof;

                MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
                MeasurementUnit<Pointload> pointloadUnit = MeasurementService.MainPointloadUnit;

                document = new();

                Paragraph content = new();
                // Overall status comes from MaxProofs.IsSuccessful and is printed green on success
                // and red otherwise.
                if (specificProof.MaxProofs.IsSuccessful)
                {
                    content.AddLine(GeneralResource.VerificationOfAnchorSuccessful, Color.Green);
                }
                else
                {
                    content.AddLine(GeneralResource.VerificationOfAnchorNotSuccessful, Color.Red);
                }

                document.Blocks.Add(content);


                content = new();
                if (this.Anchor is not null)
                {
                    content.AddLine($"{string.Format("{1}: x = {0}", this.Anchor.x.ToString(lengthUnit), GeneralResource.AnchorPosition)}");
                }

                document.Blocks.Add(content);

                // The influence block uses the steel results only: NaEd from N_sa, VaEd from V_sa
                // and VaEd_x from Vsa_x. A missing result prints zero with the unit symbol, e.g.
                // '0 kN' when the main point-load symbol is kN.
                content = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof?.MaxProofs?.N_sa is not null ? specificProof.MaxProofs.N_sa.NaEd.ToString(pointloadUnit) : $"0 {pointloadUnit.Symbol}"),
                    new DictionaryEntry("VaEd", specificProof?.MaxProofs?.V_sa is not null ? specificProof.MaxProofs.V_sa.VaEd.ToString(pointloadUnit) : $"0 {pointloadUnit.Symbol}"),
                    new DictionaryEntry("VaEd_x", specificProof?.MaxProofs?.Vsa_x is not null ? specificProof.MaxProofs.Vsa_x.VaEd_x.ToString(pointloadUnit) : $"0 {pointloadUnit.Symbol}"));

                document.Blocks.Add(content);

                // Tension paragraphs
                content = new();
                // Section heading wrapped in bullet characters, black, bold and underlined. It is
                // added even when no tension result follows it.
                content.AddLine($"{"•"}{GeneralResource.VerificationsForAnchorChannelsUnderTensionLoading}{"•"}", Color.Black,
                    isBold: true, isUnderline: true);
                document.Blocks.Add(content);

                // Tension results follow in a fixed order: N_p, N_sa, N_sc, N_c, N_sp, then the
                // blow-out block. Each is skipped when null, and each uses the same helper as its
                // single-result document.
                if (specificProof.MaxProofs.N_p is not null)
                {
                    content = createConcreteCollapseExtractionParagraph(specificProof.MaxProofs.N_p);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.N_sa is not null)
                {
                    content = createSteelFailureAnchorParagraph(specificProof.MaxProofs.N_sa);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.N_sc is not null)
                {
                    content = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.N_sc);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.N_c is not null)
                {
                    content = createConcreteCollapseConcreteConeFailureParagraph(specificProof.MaxProofs.N_c);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.N_sp is not null)
                {
                    content = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof.MaxProofs.N_sp);
                    document.Blocks.Add(content);
                }

                // The blow-out paragraph needs both N_cb and its nested Ncb. The null-conditional
                // covers a missing N_cb, and the check below covers a missing Ncb.
                var ncb = specificProof.MaxProofs.N_cb?.Ncb;
                if (ncb is not null)
                {
                    content = createConcreteBlowOutFailureParagraph(ncb);
                    document.Blocks.Add(content);
                }

                // Shear paragraphs
                content = new();
                // Shear heading with the same styling as the tension heading. The entries after it
                // follow the order V_cp, Vcp_x, V_sa, Vsa_x, V_sc, Vsc_x, V_c, Vc_x.
                content.AddLine($"{"•"}{GeneralResource.VerificationsForAnchorChannelsLoadedInShear}{"•"}", Color.Black,
                    isBold: true, isUnderline: true);
                document.Blocks.Add(content);

                if (specificProof.MaxProofs.V_cp is not null)
                {
                    content = createConcreteCollapsePryOutFailureParagraph(specificProof.MaxProofs.V_cp);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.Vcp_x is not null)
                {
                    content = createConcreteCollapsePryOutFailureParagraph_x(specificProof.MaxProofs.Vcp_x);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.V_sa is not null)
                {
                    // V_sa binds to the IShearAnchorProofEOTA_Vsa overload, so the overview also
                    // shows that paragraph's design-value summary.
                    content = createSteelFailureAnchorParagraph(specificProof.MaxProofs.V_sa);
                    document.Blocks.Add(content);
                }

                // Vsa_x shear failure in the x direction
                if (specificProof.MaxProofs.Vsa_x is not null)
                {
                    content = createSteelFailureAnchorParagraph_x(specificProof.MaxProofs.Vsa_x);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.V_sc is not null)
                {
                    content = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.V_sc);
                    document.Blocks.Add(content);
                }

                // Vsc_x shear failure in the x direction
                if (specificProof.MaxProofs.Vsc_x is not null)
                {
                    content = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof.MaxProofs.Vsc_x);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.V_c is not null)
                {
                    // The warning is appended after the edge details with a blank line before it.
                    // This is the reverse of the single V_c document, which puts it first.
                    content = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof.MaxProofs.V_c);
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.V_c, specificProof.MaxProofs,
                        content, addEmptyLineBefore: true, addEmptyLineAfter: false);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.Vc_x is not null)
                {
                    // Vc_x gets the same warning here, although the single Vc_x document does not
                    // print one.
                    content = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof.MaxProofs.Vc_x);
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.Vc_x, specificProof.MaxProofs,
                        content, addEmptyLineBefore: true, addEmptyLineAfter: false);
                    document.Blocks.Add(content);
                }

                // Interactions
                content = new();
                // Interaction heading, added even when neither interaction result nor
                // reinforcement follows.
                content.AddLine($"{"•"}{GeneralResource.CombinationOfTensionAndShearLoading}{"•"}", Color.Black,
                    isBold: true, isUnderline: true);
                document.Blocks.Add(content);

                // The steel interaction comes first, then the concrete interaction through
                // createInteractionConcreteCollapseParagraph, each only when present.
                if (specificProof.MaxProofs.Nsac_Vsac_Interaction is not null)
                {
                    content = createInteractionAnchorParagraph(specificProof.MaxProofs.Nsac_Vsac_Interaction);
                    document.Blocks.Add(content);
                }

                if (specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction is not null)
                {
                    content = createInteractionConcreteCollapseParagraph(
                        specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction);
                    document.Blocks.Add(content);
                }

                // The reinforcement type is tested with IsAssignableFrom on the runtime type, CEN
                // before EOTA. An object implementing both prints only the CEN paragraph, and one
                // implementing neither adds nothing.
                if (specificProof.MaxProofs.SupplementaryReinforcement is not null)
                {
                    if (typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(
                            specificProof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        // No units are passed, so the helper uses the main linear and point-load
                        // units.
                        content = createSupplementaryReinforcementCenParagraph(
                            (ISupplementaryReinforcementCEN)specificProof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(content);
                    }

                    else if (typeof(ISupplementaryReinforcementEOTA).IsAssignableFrom(
                                 specificProof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        content = createSupplementaryReinforcementEotaParagraph(
                            (ISupplementaryReinforcementEOTA)specificProof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(content);
                    }
                }
            }

            return document;
        }

        #region Paragraph Helper
        /// <summary>
        /// Detail for the N_p result: NRk_p, the partial factor, NRd_p, then Beta_N_p. Like each
        /// helper below, it replaces a null pointloadUnit with MainPointloadUnit at call time.
        /// </summary>
        private Paragraph createConcreteCollapseExtractionParagraph(ITensionAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph($"{GeneralResource.ConcreteCollapse} - {GeneralResource.Extraction}",

                new DictionaryEntry("NRk_p", specificProof.NRk_p.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_cp", $"1/{specificProof.GammaM_cp}"),
                new DictionaryEntry("NRd_p", specificProof.NRd_p.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_N_p, content);

            return content;
        }

        /// <summary>
        /// Tension steel detail: NRk_sa, the GammaM_sa factor as '1/' text, NRd_sa and Beta_N_sa.
        /// It does not include the summary lines of the shear overload.
        /// </summary>
        private Paragraph createSteelFailureAnchorParagraph(ITensionAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureAnchor,

                new DictionaryEntry("NRk_sa", specificProof.NRk_sa.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a", $"1/{specificProof.GammaM_sa}"),
                new DictionaryEntry("NRd_sa", specificProof.NRd_sa.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta_N_sa, content);
            return content;
        }

        /// <summary>
        /// x-direction steel detail for IVsa_xEOTA: VRksa_x, GammaMsa_x and VRdsa_x under
        /// underscored keys, followed by the result's own Beta.
        /// </summary>
        private Paragraph createSteelFailureAnchorParagraph_x(IVsa_xEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureAnchor,

                new DictionaryEntry("VRk_sa_x", specificProof.VRksa_x.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a_x", $"1/{specificProof.GammaMsa_x}"),
                new DictionaryEntry("VRd_sa_x", specificProof.VRdsa_x.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, content);

            return content;
        }

        /// <summary>
        /// Tension connection detail: NRk_sc, the GammaM_sc factor, NRd_sc and Beta_N_sc.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(ITensionAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,

                new DictionaryEntry("NRk_sc", specificProof.NRk_sc.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc", $"1/{specificProof.GammaM_sc}"),
                new DictionaryEntry("NRd_sc", specificProof.NRd_sc.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_N_sc, content);

            return content;
        }

        /// <summary>
        /// x-direction connection detail for IVsc_xEOTA, using the keys VRk_sc_x, GammaM_sc_x and
        /// VRd_sc_x, then the result's Beta.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph_x(IVsc_xEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureAnchor,

                new DictionaryEntry("VRk_sc_x", specificProof.VRksc_x.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc_x", $"1/{specificProof.GammaMsc_x}"),
                new DictionaryEntry("VRd_sc_x", specificProof.VRdsc_x.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, content);

            return content;
        }

        /// <summary>
        /// Cone detail: N0Rk_c, then the four Psi factors as raw values without unit formatting,
        /// then NRk_c, the partial factor, NRd_c and Beta_N_c.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteConeFailureParagraph(ITensionAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.ConcreteConeFailure,

                new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit)),
                // Psi-factors for concrete cone failure N
                new DictionaryEntry("Psi_ch_cN", specificProof.Psi_ch_cN),
                new DictionaryEntry("Psi_ch_eN", specificProof.Psi_ch_eN),
                new DictionaryEntry("Psi_ch_sN", specificProof.Psi_ch_sN),
                new DictionaryEntry("Psi_reN", specificProof.Psi_reN),

                new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", $"1/{specificProof.GammaM_c}"),
                new DictionaryEntry("NRd_c", specificProof.NRd_c.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta_N_c, content);
            return content;
        }

        /// <summary>
        /// Blow-out detail for INcbEOTA. The shared inputs k5, fck, Ah, h and hef are passed as raw
        /// values with the Gamma_Mc factor, followed by at most one block for each of c1 and c2.
        /// </summary>
        private Paragraph createConcreteBlowOutFailureParagraph(INcbEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph($"{GeneralResource.ConcreteCollapse} - {GeneralResource.BlowoutFailure}",
                new DictionaryEntry("K5", specificProof.k5),
                new DictionaryEntry("Fck", specificProof.fck),
                new DictionaryEntry("Ah", specificProof.Ah),
                new DictionaryEntry("h", specificProof.h),
                new DictionaryEntry("hef", specificProof.hef),
                new DictionaryEntry("GammaM_c", $"1/{specificProof.Gamma_Mc}"));

            // The c1 block is printed only when N0Rk_cb_c1 holds a number. A NaN SI value skips
            // its entries and Beta_c1 together, and a printed block starts with a blank line.
            if (!double.IsNaN(specificProof.N0Rk_cb_c1.ValueSI))
            {
                content.AddLine();
                AddLines(content, new DictionaryEntry("N0Rk_cb_c1", specificProof.N0Rk_cb_c1.ToString(pointloadUnit)),
                    new DictionaryEntry("Psi_ch_s_Nb_c1", specificProof.Psi_ch_s_Nb_c1),
                    new DictionaryEntry("Psi_ch_c_Nb_c1", specificProof.Psi_ch_c_Nb_c1),
                    new DictionaryEntry("Psi_ch_h_Nb_c1", specificProof.Psi_ch_h_Nb_c1),
                    new DictionaryEntry("NRk_cb_c1", specificProof.NRk_cb_c1.ToString(pointloadUnit)),
                    new DictionaryEntry("NRd_cb_c1", specificProof.NRd_cb_c1.ToString(pointloadUnit)));
                printBeta(specificProof.Beta_c1, content);
            }

            // Same rule for c2, checked independently of c1, so the paragraph can show neither
            // block, either one, or both.
            if (!double.IsNaN(specificProof.N0Rk_cb_c2.ValueSI))
            {
                content.AddLine();
                AddLines(content, new DictionaryEntry("N0Rk_cb_c2", specificProof.N0Rk_cb_c2.ToString(pointloadUnit)),
                    new DictionaryEntry("Psi_ch_s_Nb_c2", specificProof.Psi_ch_s_Nb_c2),
                    new DictionaryEntry("Psi_ch_c_Nb_c2", specificProof.Psi_ch_c_Nb_c2),
                    new DictionaryEntry("Psi_ch_h_Nb_c2", specificProof.Psi_ch_h_Nb_c2),
                    new DictionaryEntry("NRk_cb_c2", specificProof.NRk_cb_c2.ToString(pointloadUnit)),
                    new DictionaryEntry("NRd_cb_c2", specificProof.NRd_cb_c2.ToString(pointloadUnit)));

                printBeta(specificProof.Beta_c2, content);
            }
            return content;
        }

        /// <summary>
        /// Splitting detail whose values all come from the nested Nsp of the tension proof, with
        /// the Psi factors passed as raw values.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteSplittingFailureParagraph(ITensionAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            // The title depends on whether Nsp is null; with a null Nsp only the title is shown,
            // as every entry below dereferences specificProof.Nsp.
            string failureTitle = specificProof.Nsp is null
                 ? GeneralResource.PryOutFailure
                : GeneralResource.ConcreteSplitting;

            if (specificProof.Nsp is null)
            {
                return createParagraph(failureTitle);
            }

            Paragraph content = createParagraph(failureTitle,

                new DictionaryEntry("N0Rk", specificProof.Nsp.N0Rk.ToString(pointloadUnit)),
                new DictionaryEntry("Psi_ch_s_Nsp", specificProof.Nsp.Psi_ch_sN),
                new DictionaryEntry("Psi_ch_e_Nsp", specificProof.Nsp.Psi_ch_eN),
                new DictionaryEntry("Psi_ch_c_Nsp", specificProof.Nsp.Psi_ch_cN),
                new DictionaryEntry("Psi_hsp", specificProof.Nsp.Psi_h_sp),
                new DictionaryEntry("Psi_reN", specificProof.Nsp.Psi_re),

                new DictionaryEntry("NRk_sp", specificProof.Nsp.NRk_sp.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", $"1/{specificProof.Nsp.GammaM_c}"),
                new DictionaryEntry("NRd_sp", specificProof.Nsp.NRd_sp.ToString(pointloadUnit))
            );
            printBeta(specificProof.Nsp.Beta, content);
            return content;
        }

        /// <summary>
        /// Pry-out detail: K8 and NRk_c come before VRk_cp, the GammaM_cp factor, VRd_cp and
        /// Beta_V_cp.
        /// </summary>
        private Paragraph createConcreteCollapsePryOutFailureParagraph(IShearAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.PryOutFailure,
                new DictionaryEntry("K8", specificProof.K8),
                new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("VRk_cp", specificProof.VRk_cp.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", $"1/{specificProof.GammaM_cp}"),
                new DictionaryEntry("VRd_cp", specificProof.VRd_cp.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta_V_cp, content);
            return content;
        }

        /// <summary>
        /// x-direction pry-out detail for IVcp_xEOTA. Unlike most detail helpers here, it lists no
        /// partial factor line. Its beta line is the result's Beta.
        /// </summary>
        private Paragraph createConcreteCollapsePryOutFailureParagraph_x(IVcp_xEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.PryOutFailure,
                new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit)),
                new DictionaryEntry("NRk_c_x", specificProof.NRkc_x.ToString(pointloadUnit)),
                new DictionaryEntry("K8", specificProof.k8),
                new DictionaryEntry("Psi_cN_x", specificProof.Psi_cN_x),
                new DictionaryEntry("Psi_eN_x", specificProof.Psi_eN_x),
                new DictionaryEntry("Psi_sN_x", specificProof.Psi_sN_x),
                new DictionaryEntry("VRk_cp_x", specificProof.VRk_cp_x.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_cp_x", specificProof.VRd_cp_x.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta, content);
            return content;
        }

        /// <summary>
        /// Shear steel detail for IShearAnchorProofEOTA_Vsa. After Beta_V_sa come a blank line and
        /// a summary of NRd_sa, NRd_sc, VRd_sa, VRd_sc and red_VRd_sa, so VRd_sa appears twice in
        /// this paragraph.
        /// </summary>
        private Paragraph createSteelFailureAnchorParagraph(IShearAnchorProofEOTA_Vsa specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureAnchor,
                new DictionaryEntry("VRk_sa", specificProof.VRk_sa.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a", $"1/{specificProof.GammaM_sa}"),
                new DictionaryEntry("VRd_sa", specificProof.VRd_sa.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_sa, content);

            content.AddLine();
            AddLines(content, new DictionaryEntry("NRd_sa", specificProof.NRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_sc", specificProof.NRd_sc.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sa", specificProof.VRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sc", specificProof.VRd_sc.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sa_red", specificProof.red_VRd_sa.ToString(pointloadUnit)));

            return content;
        }

        /// <summary>
        /// Shear connection detail with two beta lines: Beta_V_sc_1 after the standard entries,
        /// then, after a blank line, red_VRd_sc followed by Beta_V_sc_2.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(IShearAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,
                new DictionaryEntry("VRk_sc", specificProof.VRk_sc.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc", $"1/{specificProof.GammaM_sc}"),
                new DictionaryEntry("VRd_sc", specificProof.VRd_sc.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_sc_1, content);
            content.AddLine();
            AddLines(content,
                new DictionaryEntry("VRd_sc_red", specificProof.red_VRd_sc.ToString(pointloadUnit)));

            printBeta(specificProof.Beta_V_sc_2, content);
            return content;
        }

        /// <summary>
        /// Edge detail shared by the V_c and V_c_90 results: k12, V0Rk_c, five Psi factors, then
        /// VRk_c, the partial factor, VRd_c and Beta_V_c.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph(IShearAnchorProofEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("K12", specificProof.k12),
                new DictionaryEntry("V0Rk_c", specificProof.V0Rk_c.ToString(pointloadUnit)),
                new DictionaryEntry("Psi_ch_cV", specificProof.Psi_ch_cV),
                new DictionaryEntry("Psi_ch_hV", specificProof.Psi_ch_hV),
                new DictionaryEntry("Psi_ch_sV", specificProof.Psi_ch_sV),
                new DictionaryEntry("Psi_ch_90V", specificProof.Psi_ch_90V),
                new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                new DictionaryEntry("VRk_c", specificProof.VRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", $"1/{specificProof.GammaM_c}"),
                new DictionaryEntry("VRd_c", specificProof.VRd_c.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta_V_c, content);
            return content;
        }

        /// <summary>
        /// Overload for IVc90_xEOTA. It also resolves the main surface and linear units for the two
        /// area entries and the reduced distance c1_red.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc90_xEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            MeasurementUnit<Surface> surfaceUnit = MeasurementService.MainSurfaceUnit;
            MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;

            Paragraph content = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("A0cv90", specificProof.A0cv90.ToString(surfaceUnit, "0.0#")),
                new DictionaryEntry("Acv90", specificProof.Acv90.ToString(surfaceUnit, "0.0#")),
                new DictionaryEntry("c1_red", specificProof.c1_red.ToString(lengthUnit)),
                new DictionaryEntry("Psi_sv90", specificProof.Psi_sv90),
                new DictionaryEntry("Psi_ecV", specificProof.Psi_ecV),
                new DictionaryEntry("Psi_hV90", specificProof.Psi_hV90),
                new DictionaryEntry("V0Rkc_x90", specificProof.V0Rkc_x90.ToString(pointloadUnit)),
                new DictionaryEntry("VRkc_x90", specificProof.VRkc_x90.ToString(pointloadUnit)),
                new DictionaryEntry("VRdc_x90", specificProof.VRdc_x90.ToString(pointloadUnit))
            );
            printBeta(specificProof.Beta, content);
            return content;
        }

        /// <summary>
        /// Overload for IVc_xEOTA. Its areas use the default surface format, unlike the 90
        /// overload, which passes '0.0#'. The entry keyed ca2 shows the value ca2_red.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc_xEOTA specificProof,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            MeasurementUnit<Surface> surfaceUnit = MeasurementService.MainSurfaceUnit;
            MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;

            Paragraph content = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("A0c_V_xx", specificProof.A0c_V_xx.ToString(surfaceUnit)),
                new DictionaryEntry("Ac_V_xx", specificProof.Ac_V_xx.ToString(surfaceUnit)),
                new DictionaryEntry("K9", specificProof.k9),
                new DictionaryEntry("ca2", specificProof.ca2_red.ToString(lengthUnit)),
                new DictionaryEntry("Psi_sV", specificProof.Psi_sV),
                new DictionaryEntry("Psi_hV", specificProof.Psi_hV),
                new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                new DictionaryEntry("V0Rk_c_x", specificProof.V0Rkc_x.ToString(pointloadUnit)),
                new DictionaryEntry("VRk_c_xx", specificProof.VRk_c_xx.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_c_xx", specificProof.VRd_c_xx.ToString(pointloadUnit))


            );
            printBeta(specificProof.Beta, content);
            return content;
        }

        /// <summary>
        /// Steel interaction detail. The four base entries read AnchorRail, TensionAnchorProof and
        /// ShearAnchorProof directly, so all three must be non-null.
        /// </summary>
        private Paragraph createInteractionAnchorParagraph(
            IAnchorProofEOTATensionShearInteraction specificProof, MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph($"{GeneralResource.SteelFailureAnchor}");

            var dictionaryItemList = new List<DictionaryEntry>()
            {
                new DictionaryEntry("NRd_sa", specificProof.AnchorRail.TensionAnchorProof.NRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_sc", specificProof.AnchorRail.TensionAnchorProof.NRd_sc.ToString(pointloadUnit)),

                new DictionaryEntry("VRd_sa", specificProof.AnchorRail.ShearAnchorProof.VRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sc", specificProof.AnchorRail.ShearAnchorProof.VRd_sc.ToString(pointloadUnit))
            };
            // The x-direction entries are added only when the matching part exists with a non-null
            // VaEd_x. The condition tests the acting value, while the entry shows the resistance
            // VRdsa_x.
            if (specificProof?.AnchorRail.Vsa_x?.VaEd_x != null)
            {
                dictionaryItemList.Add(new DictionaryEntry("VRd_sa_x", specificProof.AnchorRail.Vsa_x.VRdsa_x.ToString(pointloadUnit)));
            }

            if (specificProof?.AnchorRail.Vsc_x?.VaEd_x != null)
            {
                dictionaryItemList.Add(new DictionaryEntry("VRd_sc_x", specificProof.AnchorRail.Vsc_x.VRdsc_x.ToString(pointloadUnit)));
            }

            AddLines(content, dictionaryItemList.ToArray());

            // A single beta, Beta_X_sac, is printed under one combined key after all the
            // resistance entries.
            printBetaWithKey("BetaNsac_k14_BetaVsac_k14", specificProof.AnchorRail.Beta_X_sac, content);
            return content;
        }


        /// <summary>
        /// CEN reinforcement detail. After the heading, a blank line and the standard line, it
        /// prints blank-separated groups: bar data, cover and lever values, spacing and effective
        /// count, then the forces with BetaA.
        /// </summary>
        private Paragraph createSupplementaryReinforcementCenParagraph(
            ISupplementaryReinforcementCEN specificProof,
            MeasurementUnit<Linear>? linearUnit = null,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (linearUnit == null)
            {
                linearUnit = MeasurementService.MainLinearUnit;
            }
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, null);
            content.AddLine();
            // The standard's name is inserted into the VerificationAccordingTo0Format resource
            // string.
            content.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EN 1992-4"));

            // As and fyk ignore the main units. They are read in mm2 and MPa through the indexers
            // and passed as bare numbers.
            AddLines(content, new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit)),
                new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit)),
                new DictionaryEntry("As", specificProof.As[Surface.mm2]),
                new DictionaryEntry("fyk", specificProof.fyk[Distributedload.MPa]),
                new DictionaryEntry("GammaMs_re", $"1/{specificProof.GammaMs_re}"));

            content.AddLine();
            // es_z_1 is es divided by z plus one, both read in the same linear unit so the unit
            // cancels. For example, es = 50 mm and z = 100 mm give 50/100 + 1 = 1.5.
            AddLines(content, new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit)),
                new DictionaryEntry("es", specificProof.es.ToString(linearUnit)),
                new DictionaryEntry("d", specificProof.d.ToString(linearUnit)),
                new DictionaryEntry("z", specificProof.z.ToString(linearUnit)),
                new DictionaryEntry("es_z_1", specificProof.es[linearUnit] / specificProof.z[linearUnit] + 1));

            content.AddLine();
            AddLines(content,
                new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit)),
                new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit)),
                new DictionaryEntry("a", specificProof.a.ToString(linearUnit)),
                new DictionaryEntry("n_eff", specificProof.neff));

            content.AddLine();
            AddLines(content, new DictionaryEntry("NhEd_re", specificProof.NhEd_re.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_a", specificProof.NRd_a.ToString(pointloadUnit)));
            printBeta("A", specificProof.BetaA, content);
            return content;
        }

        /// <summary>
        /// EOTA reinforcement detail. The first three groups match the CEN helper, then come NRk_a,
        /// NRk_re, NRd_a and NRd_re and five beta lines: one through printBeta with suffix V, the
        /// rest through printBetaWithKey with explicit keys.
        /// </summary>
        private Paragraph createSupplementaryReinforcementEotaParagraph(
            ISupplementaryReinforcementEOTA specificProof,
            MeasurementUnit<Linear>? linearUnit = null,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (linearUnit == null)
            {
                linearUnit = MeasurementService.MainLinearUnit;
            }
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, null);
            content.AddLine();
            content.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EOTA"));


            AddLines(content, new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit)),
                new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit)),
                new DictionaryEntry("As", specificProof.As[Surface.mm2]),
                new DictionaryEntry("fyk", specificProof.fyk[Distributedload.MPa]),
                new DictionaryEntry("GammaMs_re", $"1/{specificProof.GammaMs_re}"));

            content.AddLine();
            // The same es_z_1 derivation as the CEN helper, computed from es and z read in the
            // same linear unit.
            AddLines(content, new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit)),
                new DictionaryEntry("es", specificProof.es.ToString(linearUnit)),
                new DictionaryEntry("d", specificProof.d.ToString(linearUnit)),
                new DictionaryEntry("z", specificProof.z.ToString(linearUnit)),
                new DictionaryEntry("es_z_1", specificProof.es[linearUnit] / specificProof.z[linearUnit] + 1));

            content.AddLine();
            AddLines(content,
                new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit)),
                new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit)),
                new DictionaryEntry("a", specificProof.a.ToString(linearUnit)),
                new DictionaryEntry("n_eff", specificProof.neff));

            content.AddLine();
            AddLines(content, new DictionaryEntry("NRk_a", specificProof.NRk_a.ToString(pointloadUnit)),
                new DictionaryEntry("NRk_re", specificProof.NRk_re.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_a", specificProof.NRd_a.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_re", specificProof.NRd_re.ToString(pointloadUnit)));


            printBeta("V", specificProof.BetaV, content);
            printBetaWithKey("BetaN_BetaV", specificProof.BetaN_BetaV, content);
            printBetaWithKey("BetaV_a", specificProof.BetaV_a, content);
            printBetaWithKey("BetaV_re", specificProof.BetaV_re, content);
            printBetaWithKey("BetaN_BetaV_a", specificProof.BetaN_BetaV_a, content);
            return content;
        }

        /// <summary>
        /// Reinforcement detail for the ISupplementaryReinforcementEOTAAUS result: k factors,
        /// lengths and bar count, then the summed forces, Phi_re, N_re and Phi_re_Sum_Nstj, then
        /// Beta_re.
        /// </summary>
        private Paragraph createSupplementaryReinforcementEotaAusParagraph(
            ISupplementaryReinforcementEOTAAUS specificProof,
            MeasurementUnit<Linear>? linearUnit = null,
            MeasurementUnit<Pointload>? pointloadUnit = null)
        {
            if (linearUnit == null)
            {
                linearUnit = MeasurementService.MainLinearUnit;
            }
            if (pointloadUnit == null)
            {
                pointloadUnit = MeasurementService.MainPointloadUnit;
            }

            Paragraph content = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, null);
            content.AddLine();
            content.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "AS 5216"));

            // The pattern '0.0#' keeps one to two decimals, e.g. 1 prints as '1.0' and 1.256 as
            // '1.26'. The pattern '0' for n_re shows no decimals.
            AddLines(content, new DictionaryEntry("k1", specificProof.k1.ToString("0.0#")),
                new DictionaryEntry("k2", specificProof.k2.ToString("0.0#")),
                new DictionaryEntry("k3", specificProof.k3.ToString("0.0#")),
                new DictionaryEntry("Lsyt", specificProof.Lsyt.ToString(linearUnit)),
                new DictionaryEntry("n_re", specificProof.n_re.ToString("0")),
                new DictionaryEntry("Sum_Lst", specificProof.Sum_Lst.ToString(linearUnit)));

            content.AddLine();
            AddLines(content, new DictionaryEntry("Sum_Nstj", specificProof.Sum_Nstj.ToString(pointloadUnit)),
                new DictionaryEntry("Phi_re", specificProof.Phi_re.ToString("0.0#")),
                new DictionaryEntry("N_re", specificProof.Nre.ToString(pointloadUnit)),
                new DictionaryEntry("Phi_re_Sum_Nstj", specificProof.Phi_re_Sum_Nstj.ToString(pointloadUnit)));

            // A blank line comes before Beta_re, unlike the CEN and EOTA helpers, which print
            // their beta lines directly after the entries.
            content.AddLine();
            printBeta("re", specificProof.Beta_re, content);
            return content;
        }


        /// <summary>
        /// Appends up to two lines to the given paragraph: the anchor position when Anchor is set,
        /// then the load offset of the given result.
        /// </summary>
        private void printLoadOffset(IAnchorProofMaxEffect proof, Paragraph paragraph)
        {
            MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
            string text = string.Empty;

            if (Anchor is not null)
            {
                paragraph.AddLine($"{string.Format("{1}: x = {0}", Anchor.x.ToString(lengthUnit), GeneralResource.AnchorPosition)}");
            }

            // With no point loads, only dx is shown. Otherwise xs1 is added as the first point
            // load's x plus dx, both read in one linear unit, e.g. a load at 1.20 m with dx = 0.05
            // m gives xs1 = 1.25. Only index 0 is used, however many loads exist.
            if (Position.Loads.Pointloads.Count == 0)
            {
                text = $"{string.Format("{1}: dx = {0}", proof.dx.ToString(lengthUnit), GeneralResource.LoadOffset)}";
            }
            else
            {
                // xs1 is a plain number here, so it is formatted with the pattern
                // MeasurementService returns for the unit, and the symbol is appended by hand. The
                // cast requires MeasurementService to implement IMeasurementFormatProvider.
                text = $"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(lengthUnit)}; xs1 = {(Position.Loads.Pointloads[0].x[lengthUnit] + proof.dx[lengthUnit]).ToString(((IMeasurementFormatProvider)MeasurementService).Format(lengthUnit))} {lengthUnit.Symbol}";
            }

            paragraph.AddLine($"{text}");
        }

        /// <summary>
        /// Adds the orange ProofNotSuccessfulWarning only when the given result failed and
        /// maxProofs carries supplementary reinforcement. Otherwise the paragraph is left
        /// unchanged, with no blank lines. The two flags let callers place the warning before or
        /// after existing lines.
        /// </summary>
        private void printNotSuccessfullButReinfocementWarning(IProof specificProof, IAnchorMaxProofsEOTA maxProofs,
            Paragraph paragraph,
            bool addEmptyLineBefore = false,
            bool addEmptyLineAfter = false)
        {
            if (specificProof.IsSuccessful == false && maxProofs.SupplementaryReinforcement is not null)
            {
                if (addEmptyLineBefore)
                {
                    paragraph.AddLine();
                }

                paragraph.AddLine(GeneralResource.ProofNotSuccessfulWarning, Color.Orange);

                if (addEmptyLineAfter)
                {
                    paragraph.AddLine();
                }
            }
        }
        #endregion
    }
}
