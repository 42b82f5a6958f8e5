/*
 * Turns the EOTA anchor-channel proof results of one anchor into formatted documents. There is one
 * document per check, plus an overview document that lists the available checks under tension,
 * shear and combined headings. Most public Create methods pick one result from proof.MaxProofs and
 * return an empty Document when it is absent. Otherwise they stack a position and load-offset
 * paragraph, an influence paragraph with the design load, and a result paragraph built by a
 * private create…Paragraph helper. The per-check documents and the overview share these helpers,
 * so changing a helper changes both outputs. The Anchor property is shared state:
 * CreateAnchorOverviewDocument sets it, and the position lines read it, so it must be set before
 * the per-check documents if the anchor position should appear.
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

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota
{
    public partial class AnchorFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofEOTA>
    {
        #region Constructor

        /// <summary>
        /// Hands DocumentVarnameFactory.Eota to the base factory. No other state is set here, so
        /// Anchor stays null until CreateAnchorOverviewDocument or the public setter assigns it,
        /// and documents built before that carry no anchor position line.
        /// </summary>
        public AnchorFactory() : base(DocumentVarnameFactory.Eota) { }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Anchor whose x position the documents print. It is read by printLoadOffset, by
        /// CreateConcreteCollapsePryOutFailureProofDocument_x and by CreateAnchorOverviewDocument.
        /// While it is null the position line is left out, but the rest of each document is still
        /// built. CreateAnchorOverviewDocument overwrites it with its argument, and the value stays
        /// on the instance, so later per-check calls on the same factory print that anchor's
        /// position.
        /// </summary>
        public IAnchor Anchor { get; set; }

        #endregion Properties

        #region Pull Out

        /// <summary>
        /// Builds the pull-out (N_p) document. A null N_p yields an empty Document rather than
        /// null, so callers can always take its Blocks. Otherwise three blocks follow in a fixed
        /// order: anchor position and load offset, the influence paragraph with the tension design
        /// load NaEd, and the extraction resistance paragraph. The same three-block pattern repeats
        /// in most documents below, so a change in block order should be made in each of them.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_p;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // printLoadOffset appends to the paragraph it is given instead of creating one, so
                // the position and offset lines both land in this first block.
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                // The influence block holds only NaEd, formatted in the main point-load unit read
                // above. The result paragraph uses the same unit because the helper falls back to
                // the same main unit when none is passed.
                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseExtractionParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Pull Out

        #region Anchor in Tension

        /// <summary>
        /// Steel failure of the anchor under tension, driven by N_sa. Passing N_sa selects the
        /// ITensionAnchorProofEOTA overload of createSteelFailureAnchorParagraph at compile time.
        /// The shear document further down passes V_sa and gets the overload that also lists the
        /// reduced shear resistance.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseAnchorNProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_sa;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                // Same influence layout as the pull-out document: a single NaEd entry in the main
                // point-load unit.
                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd",
                    specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Steel failure of the anchor-to-channel connection in tension (N_sc), with the same
        /// three-block layout. The tension overload of
        /// createSteelFailureConnectionAnchorChannelParagraph is chosen by the declared type of
        /// N_sc, not by the runtime object.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_sc;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd",
                    specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete cone failure in tension (N_c). The result block lists the basic resistance, the
        /// four Psi factors, and the characteristic and design resistances produced by
        /// createConcreteCollapseConcreteConeFailureParagraph.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_c;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteConeFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Blow-out failure (N_cb). The null-conditional test needs both N_cb and its inner Ncb.
        /// When N_cb is set but Ncb is null, nothing is written and the Document stays empty. Only
        /// the inner INcbEOTA value is passed to the result helper, while the load offset and NaEd
        /// still come from the outer N_cb.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseBlowOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_cb;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof?.Ncb != null)
            {

                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                // Passing Ncb rather than N_cb matters: the blow-out helper takes INcbEOTA and
                // decides on its own which edge sections to print.
                paragraph = createConcreteBlowOutFailureParagraph(specificProof.Ncb);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Pry-out failure (V_cp) is a shear check, so the influence block shows the shear design
        /// load VaEd instead of NaEd.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.V_cp;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapsePryOutFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Pry-out failure in the x direction (Vcp_x). Unlike the other documents, it writes the
        /// anchor position itself instead of calling printLoadOffset, so no dx or xs1 line appears.
        /// When Anchor is null, the first block is an empty paragraph that is still added to the
        /// document.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapsePryOutFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Vcp_x;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                if (Anchor != null)
                {
                    // The format puts argument 1, the label, before argument 0, the position. With
                    // a 250 mm position the line reads like "label: x = 250 mm", where the number
                    // and unit text come from ToString(linearUnit).
                    paragraph.AddLine(string.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));
                }
                document.Blocks.Add(paragraph);

                // Influence for the x direction uses the key VaEd_x and the result's own VaEd_x
                // value.
                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapsePryOutFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete splitting (N_sp). The guard also requires N_sp.Nsp. With Nsp null, the method
        /// returns an empty Document instead of calling the splitting helper.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteSplittingFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.N_sp;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof?.Nsp != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Anchor in Tension

        #region Anchor in Shear

        #region Anchor in Shear Perpendicular to the Edge

        #region Steel Failure Anchor

        /// <summary>
        /// Steel failure of the anchor in shear (V_sa). The argument's declared type selects the
        /// IShearAnchorProofEOTA_Vsa overload. Its paragraph adds a second group with tension and
        /// shear design resistances and the reduced VRd_sa after the Beta line.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseAnchorVProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.V_sa;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Steel Failure Anchor

        #region Steel failure Connection between Anchor and Channel

        /// <summary>
        /// Steel failure of the anchor-to-channel connection in shear (V_sc). The shear overload
        /// prints the unreduced connection resistance with its first Beta, then the reduced
        /// resistance with a second Beta.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.V_sc;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Steel failure Connection between Anchor and Channel

        #region Concrete Edge Failure

        /// <summary>
        /// Anchor steel failure in the x direction (Vsa_x). The influence block shows VaEd_x. The
        /// result comes from createSteelFailureAnchorParagraph_x, a separately named method rather
        /// than an overload, because IVsa_xEOTA exposes differently named properties.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseAnchorVProofDocument_x(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Vsa_x;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The x-direction counterpart for the anchor-to-channel connection (Vsc_x), with VaEd_x as
        /// the influence and the _x connection helper for the result.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSteelCollapseConnectionAnchorChannelVProofDocument_x(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Vsc_x;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete edge failure perpendicular to the edge (V_c). Among the per-check documents,
        /// this is the only one that can show the reinforcement warning.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.V_c;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // The warning is written before printLoadOffset so that it heads the first block,
                // and addEmptyLineAfter=true separates it from the position line. It appears only
                // when V_c failed and MaxProofs holds supplementary reinforcement. Otherwise this
                // call adds nothing, and the block starts directly with the position line.
                printNotSuccessfullButReinfocementWarning(specificProof, proof.MaxProofs, paragraph, false, true);

                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete edge failure in the x direction (Vc_x). No reinforcement warning is written
        /// here, while the overview document does test Vc_x for one.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteEdgeFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Vc_x;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Concrete edge failure parallel to the edge (V_c_90). It reuses the perpendicular-edge
        /// result helper, so the paragraph carries the same ConcreteEdgeFailure title and factor
        /// list as the V_c document, including Psi_ch_90V.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.V_c_90;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Parallel x-direction variant (Vc90_x). The
        /// createConcreteCollapseConcreteEdgeFailureParagraph_x overload is chosen at compile time
        /// from the declared type of Vc90_x. The IVc90_xEOTA overload prints the A0cv90 and Acv90
        /// areas and c1_red, while the IVc_xEOTA overload prints the A0c_V_xx and Ac_V_xx areas and
        /// ca2.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument_x(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Vc90_x;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Concrete Edge Failure
        #endregion Anchor in Shear Perpendicular to the Edge

        #region Anchor in Shear Parallel to the Edge

        #region Concrete Cone Failure


        public virtual FentaVan.Documents.Model.Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof)
        {
            var document = new FentaVan.Documents.Model.Document();

            return document;
        }

        #endregion Concrete Cone Failure

        #region Concrete Edge Failure

        public virtual FentaVan.Documents.Model.Document CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofEOTA proof)
        {
            var document = new FentaVan.Documents.Model.Document();

            return document;
        }

        public virtual FentaVan.Documents.Model.Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof)
        {
            var document = new FentaVan.Documents.Model.Document();

            return document;
        }

        #endregion Concrete Edge Failure
        #endregion Anchor in Shear Parallel to the Edge

        #endregion Anchor in Shear

        #region Tension and Shear

        /// <summary>
        /// Combined tension and shear document for steel failure (Nsac_Vsac_Interaction). The load
        /// offset comes from the interaction result itself, while the design loads shown are read
        /// from the proofs nested under its AnchorRail.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateInteractionAnchorProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.Nsac_Vsac_Interaction;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                // createParagraph receives only the heading here. The load lines are collected
                // first and appended in one AddLines call, so a load whose nested source is
                // missing is simply left out. For example, a rail without Vsa_x lists only NaEd
                // and VaEd.
                paragraph = createParagraph(GeneralResource.Influence);
                var parameters = new List<DictionaryEntry>();

                // Each entry walks the chain with ?. so a null AnchorRail or a null nested proof
                // skips that entry instead of throwing.
                if (specificProof?.AnchorRail?.TensionAnchorProof?.NaEd != null)
                {
                    parameters.Add(new DictionaryEntry("NaEd", specificProof.AnchorRail.TensionAnchorProof.NaEd.ToString(pointloadUnit)));
                }
                if (specificProof?.AnchorRail?.ShearAnchorProof?.VaEd != null)
                {
                    parameters.Add(new DictionaryEntry("VaEd", specificProof.AnchorRail.ShearAnchorProof.VaEd.ToString(pointloadUnit)));
                }
                if (specificProof?.AnchorRail?.Vsa_x?.VaEd_x != null)
                {
                    parameters.Add(new DictionaryEntry("VaEd_x", specificProof.AnchorRail.Vsa_x.VaEd_x.ToString(pointloadUnit)));
                }
                AddLines(paragraph, parameters.ToArray());
                document.Blocks.Add(paragraph);

                paragraph = createInteractionAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Explicit interface implementation: it is reachable only through an
        /// IAnchorDocumentFactory&lt;IAnchorProofEOTA&gt; reference and always throws
        /// NotSupportedException. The Obsolete text points to CreateInteractionAnchorProofDocument,
        /// whose paragraph lists NRd_sa, NRd_sc, VRd_sa and VRd_sc together.
        /// </summary>
        [Obsolete("Wird bei EOTA nicht geführt. Nsa/Vsa und Nsc/Vsc werden in CreateInteractionAnchorProofDocument ausgegeben")]
        FentaVan.Documents.Model.Document IAnchorDocumentFactory<IAnchorProofEOTA>.CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofEOTA proof) => throw new NotSupportedException("Wird bei EOTA nicht unterstützt.");

        #endregion Tension and Shear

        #region Supplementary Reinforcement

        /// <summary>
        /// CEN supplementary reinforcement document. The as-cast returns null when
        /// SupplementaryReinforcement is absent or of another type, and the Document then stays
        /// empty. Unlike the EOTA variant, no influence block is written, only the position and
        /// offset block and the reinforcement paragraph.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSupplementaryReinforcementCenProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementCenParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// EOTA supplementary reinforcement. The same as-cast rule applies. The influence block
        /// lists both NaEd and VaEd taken from the reinforcement result, in one paragraph.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSupplementaryReinforcementEotaProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTA;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(pointloadUnit)),
                                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementEotaParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// AS 5216 variant cast to ISupplementaryReinforcementEOTAAUS. Like the CEN document, it
        /// writes no influence block.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateSupplementaryReinforcementEotaAusProofDocument(IAnchorProofEOTA proof)
        {
            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
            var document = new FentaVan.Documents.Model.Document();

            if (specificProof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementEotaAusParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        #endregion Supplementary Reinforcement

        #region Result Document

        /// <summary>
        /// Erstellt das Ergebnisdokument von einem Ankerpositionsnachweisergebnis.
        /// </summary>
        public virtual FentaVan.Documents.Model.Document CreateAnchorOverviewDocument(IAnchor anchor)
        {
            // root stays null when anchor or its Proof is null. Unlike the per-check methods, this
            // one can therefore return null, and callers must test for that.
            FentaVan.Documents.Model.Document root = null;

            if (anchor?.Proof != null)
            {
                // Storing the anchor makes the position line appear in this document and in every
                // per-check document requested afterwards on the same factory instance.
                Anchor = anchor;
                // This is a direct cast, so a Proof of another type throws InvalidCastException
                // instead of yielding null.
                var specificProof = (IAnchorProofEOTA)anchor.Proof;

                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                root = new FentaVan.Documents.Model.Document();

                var paragraph = new Paragraph();
                // The first block is the overall verdict from MaxProofs.IsSuccessful, written in
                // green on success and in red otherwise.
                if (specificProof.MaxProofs.IsSuccessful)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorSuccessful, Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorNotSuccessful, Color.Red);
                }
                root.Blocks.Add(paragraph);

                paragraph = new Paragraph();
                // The overview prints only the anchor position, without the load offset that
                // printLoadOffset would add.
                if (Anchor != null)
                {
                    paragraph.AddLine(string.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));
                }
                root.Blocks.Add(paragraph);

                // The influence block shows three design loads taken from the steel results N_sa,
                // V_sa and Vsa_x. A missing result is shown as zero with the unit symbol, for
                // example "0 kN" if the main point-load unit's symbol is kN. All three lines
                // therefore appear even when a result is absent.
                paragraph = createParagraph(GeneralResource.Influence,
                                    new DictionaryEntry("NaEd", ((specificProof?.MaxProofs?.N_sa != null) ? specificProof.MaxProofs.N_sa.NaEd.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol)),
                                    new DictionaryEntry("VaEd",(specificProof?.MaxProofs?.V_sa != null) ? specificProof.MaxProofs.V_sa.VaEd.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol),
                                    new DictionaryEntry("VaEd_x", (specificProof?.MaxProofs?.Vsa_x != null) ? specificProof.MaxProofs.Vsa_x.VaEd_x.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol));
                root.Blocks.Add(paragraph);

                paragraph = new Paragraph();
                // Section heading framed by a bullet on both sides through the {0}{1}{0} pattern,
                // that is bullet, heading, bullet. The heading paragraph is added even when no
                // tension result follows it.
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.VerificationsForAnchorChannelsUnderTensionLoading), Color.Black, true, true, false, false, false);
                root.Blocks.Add(paragraph);

                // Tension checks follow in a fixed order: pull-out, anchor steel, connection
                // steel, cone, splitting, then blow-out. Each is skipped when its result is null,
                // so the section may be empty under its heading.
                if (specificProof.MaxProofs.N_p != null)
                {
                    paragraph = createConcreteCollapseExtractionParagraph(specificProof.MaxProofs.N_p);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.N_sa != null)
                {
                    paragraph = createSteelFailureAnchorParagraph(specificProof.MaxProofs.N_sa);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.N_sc != null)
                {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.N_sc);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.N_c != null)
                {
                    paragraph = createConcreteCollapseConcreteConeFailureParagraph(specificProof.MaxProofs.N_c);
                    root.Blocks.Add(paragraph);
                }
                // Splitting and blow-out also need their nested Nsp and Ncb values, matching the
                // guards in their per-check documents.
                if (specificProof.MaxProofs.N_sp?.Nsp != null)
                {
                    paragraph = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof.MaxProofs.N_sp);
                    root.Blocks.Add(paragraph);
                }
                var ncb = specificProof.MaxProofs.N_cb?.Ncb;
                if (ncb != null)
                {
                    paragraph = createConcreteBlowOutFailureParagraph(ncb);
                    root.Blocks.Add(paragraph);
                }

                paragraph = new Paragraph();
                // Shear section heading, built the same way as the tension heading.
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.VerificationsForAnchorChannelsLoadedInShear), Color.Black, true, true, false, false, false);
                root.Blocks.Add(paragraph);

                // Shear checks run pry-out, anchor steel, connection steel and concrete edge, each
                // base result followed by its x-direction result. The parallel-edge results V_c_90
                // and Vc90_x have no entry in this overview.
                if (specificProof.MaxProofs.V_cp != null)
                {
                    paragraph = createConcreteCollapsePryOutFailureParagraph(specificProof.MaxProofs.V_cp);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.Vcp_x != null)
                {
                    paragraph = createConcreteCollapsePryOutFailureParagraph_x(specificProof.MaxProofs.Vcp_x);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.V_sa != null)
                {
                    paragraph = createSteelFailureAnchorParagraph(specificProof.MaxProofs.V_sa);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.Vsa_x != null)
                {
                    paragraph = createSteelFailureAnchorParagraph_x(specificProof.MaxProofs.Vsa_x);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.V_sc != null)
                {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.V_sc);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.Vsc_x != null)
                {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof.MaxProofs.Vsc_x);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.V_c != null)
                {
                    // Here the warning is appended after the result lines, with a blank line
                    // before it. The per-check edge document does the reverse and puts the warning
                    // at the top of its first block.
                    paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof.MaxProofs.V_c);
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.V_c, specificProof.MaxProofs, paragraph, true, false);

                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.Vc_x != null)
                {
                    // The x-direction edge result gets the same warning test, using Vc_x's own
                    // IsSuccessful together with the shared supplementary reinforcement.
                    paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof.MaxProofs.Vc_x);
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.Vc_x, specificProof.MaxProofs, paragraph, true, false);

                    root.Blocks.Add(paragraph);
                }

                paragraph = new Paragraph();
                // Combination section heading. The interaction paragraphs below follow only when
                // their results exist.
                paragraph.AddLine(string.Format("{0}{1}{0}", "•", GeneralResource.CombinationOfTensionAndShearLoading), Color.Black, true, true, false, false, false);
                root.Blocks.Add(paragraph);

                // The steel interaction result goes first, then the concrete-failure interaction
                // result, each only when present.
                if (specificProof.MaxProofs.Nsac_Vsac_Interaction != null)
                {
                    paragraph = createInteractionAnchorParagraph(specificProof.MaxProofs.Nsac_Vsac_Interaction);
                    root.Blocks.Add(paragraph);
                }
                if (specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction != null)
                {
                    paragraph = createInteractionConcreteCollapseParagraph(specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction);
                    root.Blocks.Add(paragraph);
                }

                // Reinforcement comes last. The runtime type is tested with IsAssignableFrom, CEN
                // first, so an object implementing both interfaces is shown only as CEN, and a
                // type matching neither adds no paragraph.
                if (specificProof.MaxProofs.SupplementaryReinforcement != null)
                {
                    if (typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(specificProof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        paragraph = createSupplementaryReinforcementCenParagraph(specificProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN);
                        root.Blocks.Add(paragraph);
                    }
                    else if (typeof(ISupplementaryReinforcementEOTA).IsAssignableFrom(specificProof.MaxProofs.SupplementaryReinforcement.GetType()))
                    {
                        paragraph = createSupplementaryReinforcementEotaParagraph(specificProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTA);
                        root.Blocks.Add(paragraph);
                    }
                }
            }

            return root;
        }

        #endregion Result Document

        #region Common

        #region Pull Out

        #region Concrete Collapse - Extraction

        /// <summary>
        /// Extraction paragraph: characteristic resistance NRk_p, partial factor GammaM_cp and
        /// design resistance NRd_p, then the Beta line. pointloadUnit defaults to null and is
        /// replaced by MeasurementService.MainPointloadUnit at call time, since a default argument
        /// must be a compile-time constant. Every caller in this file omits it.
        /// </summary>
        Paragraph createConcreteCollapseExtractionParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction,
                               new DictionaryEntry("NRk_p", specificProof.NRk_p.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_cp", specificProof.GammaM_cp),
                               new DictionaryEntry("NRd_p", specificProof.NRd_p.ToString(pointloadUnit))
                               );
            // printBeta runs after the entries, so the Beta_N_p line closes the paragraph.
            printBeta(specificProof.Beta_N_p, paragraph);

            return paragraph;
        }

        #endregion Concrete Collapse - Extraction

        #endregion Pull Out

        #region Anchor in Tension

        #region Steel Failure - Anchor

        /// <summary>
        /// Tension overload for anchor steel failure. The entry key GammaM_s_a is written here
        /// explicitly and differs from the property name GammaM_sa, so renaming the property does
        /// not change the printed key.
        /// </summary>
        Paragraph createSteelFailureAnchorParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                               new DictionaryEntry("NRk_sa", specificProof.NRk_sa.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_s_a", specificProof.GammaM_sa),
                               new DictionaryEntry("NRd_sa", specificProof.NRd_sa.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_N_sa, paragraph);

            return paragraph;
        }

        /// <summary>
        /// x-direction anchor steel failure. Keys use underscores, such as VRk_sa_x, while the
        /// properties are named VRksa_x, and the Beta comes from the result's plain Beta property.
        /// </summary>
        Paragraph createSteelFailureAnchorParagraph_x(IVsa_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                               new DictionaryEntry("VRk_sa_x", specificProof.VRksa_x.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_s_a_x", specificProof.GammaMsa_x),
                               new DictionaryEntry("VRd_sa_x", specificProof.VRdsa_x.ToString(pointloadUnit)));
            printBeta(specificProof.Beta, paragraph);

            return paragraph;
        }

        #endregion Steel Failure - Anchor

        #region Steel Failure - Connection Anchor Channel

        /// <summary>
        /// Erstellt den Absatz des Zugbruchs im Stahlversagen der Verbindung zwischen Anker und Schiene.
        /// </summary>
        Paragraph createSteelFailureConnectionAnchorChannelParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // Tension connection values NRk_sc, GammaM_sc and NRd_sc are listed first, and
            // Beta_N_sc follows after them.
            var paragraph = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,
                               new DictionaryEntry("NRk_sc", specificProof.NRk_sc.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc),
                               new DictionaryEntry("NRd_sc", specificProof.NRd_sc.ToString(pointloadUnit)));

            printBeta(specificProof.Beta_N_sc, paragraph);

            return paragraph;
        }

        /// <summary>
        /// x-direction connection failure with VRk_sc_x, GammaM_sc_x and VRd_sc_x, read from the
        /// differently named Vsc_x properties, followed by that result's Beta.
        /// </summary>
        Paragraph createSteelFailureConnectionAnchorChannelParagraph_x(IVsc_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                               new DictionaryEntry("VRk_sc_x", specificProof.VRksc_x.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_sc_x", specificProof.GammaMsc_x),
                               new DictionaryEntry("VRd_sc_x", specificProof.VRdsc_x.ToString(pointloadUnit)));
            printBeta(specificProof.Beta, paragraph);

            return paragraph;
        }

        #endregion Steel Failure - Connection Anchor Channel

        #region Concrete Collapse - Concrete Cone Failure

        /// <summary>
        /// Concrete cone failure. N0Rk_c is listed first, the four Psi factors sit between it and
        /// NRk_c, and GammaM_c and NRd_c follow. The order of the DictionaryEntry arguments is the
        /// printed order.
        /// </summary>
        Paragraph createConcreteCollapseConcreteConeFailureParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteConeFailure,
                               new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit)),
                               new DictionaryEntry("Psi_ch_cN", specificProof.Psi_ch_cN),
                               new DictionaryEntry("Psi_ch_eN", specificProof.Psi_ch_eN),
                               new DictionaryEntry("Psi_ch_sN", specificProof.Psi_ch_sN),
                               new DictionaryEntry("Psi_reN", specificProof.Psi_reN),
                               new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_c", specificProof.GammaM_c),
                               new DictionaryEntry("NRd_c", specificProof.NRd_c.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_N_c, paragraph);

            return paragraph;
        }

        #endregion Concrete Collapse - Concrete Cone Failure

        #region Concrete Collapse - Blowout Failure

        /// <summary>
        /// Blow-out paragraph. It first lists the shared inputs k5, fck, Ah, h, hef and Gamma_Mc,
        /// then up to two edge sections, c1 and c2. Each edge section is written only when its N0Rk
        /// value is a number.
        /// </summary>
        Paragraph createConcreteBlowOutFailureParagraph(INcbEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteCollapse + " - " + GeneralResource.BlowoutFailure,
               new DictionaryEntry("K5", specificProof.k5),
               new DictionaryEntry("Fck", specificProof.fck),
               new DictionaryEntry("Ah", specificProof.Ah),
               new DictionaryEntry("h", specificProof.h),
               new DictionaryEntry("hef", specificProof.hef),
               new DictionaryEntry("GammaM_c", specificProof.Gamma_Mc)
               );

            // A NaN in N0Rk_cb_c1.ValueSI marks the c1 section as absent. Any other value, zero
            // included, prints a blank separator line, six entries and Beta_c1. For example,
            // N0Rk_cb_c1 as NaN and N0Rk_cb_c2 as 12 kN gives only the c2 section.
            if (!double.IsNaN(specificProof.N0Rk_cb_c1.ValueSI))
            {
                paragraph.AddLine();
                AddLines(paragraph, new DictionaryEntry("N0Rk_cb_c1", specificProof.N0Rk_cb_c1.ToString(pointloadUnit)),
                           new DictionaryEntry("Psi_ch_s_Nb_c1", specificProof.Psi_ch_s_Nb_c1),
                           new DictionaryEntry("Psi_ch_c_Nb_c1", specificProof.Psi_ch_c_Nb_c1),
                           new DictionaryEntry("Psi_ch_h_Nb_c1", specificProof.Psi_ch_h_Nb_c1),
                           new DictionaryEntry("NRk_cb_c1", specificProof.NRk_cb_c1.ToString(pointloadUnit)),
                           new DictionaryEntry("NRd_cb_c1", specificProof.NRd_cb_c1.ToString(pointloadUnit)));
                printBeta(specificProof.Beta_c1, paragraph);
            }

            // The same test for c2 is made independently of c1, so both, either or neither section
            // may appear.
            if (!double.IsNaN(specificProof.N0Rk_cb_c2.ValueSI))
            {
                paragraph.AddLine();
                AddLines(paragraph, new DictionaryEntry("N0Rk_cb_c2", specificProof.N0Rk_cb_c2.ToString(pointloadUnit)),
                           new DictionaryEntry("Psi_ch_s_Nb_c2", specificProof.Psi_ch_s_Nb_c2),
                           new DictionaryEntry("Psi_ch_c_Nb_c2", specificProof.Psi_ch_c_Nb_c2),
                           new DictionaryEntry("Psi_ch_h_Nb_c2", specificProof.Psi_ch_h_Nb_c2),
                           new DictionaryEntry("NRk_cb_c2", specificProof.NRk_cb_c2.ToString(pointloadUnit)),
                           new DictionaryEntry("NRd_cb_c2", specificProof.NRd_cb_c2.ToString(pointloadUnit)));
                printBeta(specificProof.Beta_c2, paragraph);
            }

            return paragraph;
        }

        #endregion Concrete Collapse - Blowout Failure

        #region Concrete Collapse - Concrete Spliting Failure

        Paragraph createConcreteCollapseConcreteSplittingFailureParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            // Every entry below reads through Nsp; callers pass only proofs whose Nsp is set.
            var title = (specificProof.Nsp == null) ? GeneralResource.PryOutFailure : GeneralResource.ConcreteSplitting;
            // Several printed keys differ from the Nsp property names: Psi_h_sp prints as Psi_hsp,
            // Psi_re as Psi_reN and N0Rk keeps no suffix. Renaming a property therefore leaves the
            // printed key unchanged.
            var paragraph = createParagraph(title,
                               new DictionaryEntry("N0Rk", specificProof.Nsp.N0Rk.ToString(pointloadUnit)),
                               new DictionaryEntry("Psi_ch_s_Nsp", specificProof.Nsp.Psi_ch_sN),
                               new DictionaryEntry("Psi_ch_e_Nsp", specificProof.Nsp.Psi_ch_eN),
                               new DictionaryEntry("Psi_ch_c_Nsp", specificProof.Nsp.Psi_ch_cN),
                               new DictionaryEntry("Psi_hsp", specificProof.Nsp.Psi_h_sp),
                               new DictionaryEntry("Psi_reN", specificProof.Nsp.Psi_re),
                               new DictionaryEntry("NRk_sp", specificProof.Nsp.NRk_sp.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_c", specificProof.Nsp.GammaM_c),
                               new DictionaryEntry("NRd_sp", specificProof.Nsp.NRd_sp.ToString(pointloadUnit)));
            printBeta(specificProof.Nsp.Beta, paragraph);

            return paragraph;
        }

        #endregion Concrete Collapse - Concrete Spliting Failure

        #endregion Anchor in Tension

        #region Anchor in Shear

        #region Anchor in Shear Perpendicular to the Edge

        #region Concrete Collapse - Pry Out Failure

        /// <summary>
        /// Pry-out in shear lists K8, the cone resistance NRk_c, VRk_cp, the partial factor, and
        /// VRd_cp, then Beta_V_cp. The partial factor is printed under the key GammaM_c but takes
        /// its value from GammaM_cp.
        /// </summary>
        Paragraph createConcreteCollapsePryOutFailureParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.PryOutFailure,
                               new DictionaryEntry("K8", specificProof.K8),
                               new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit)),
                               new DictionaryEntry("VRk_cp", specificProof.VRk_cp.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_c", specificProof.GammaM_cp),
                               new DictionaryEntry("VRd_cp", specificProof.VRd_cp.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_V_cp, paragraph);

            return paragraph;
        }

        /// <summary>
        /// x-direction pry-out lists the cone values N0Rk_c and NRk_c_x, k8, the three x-direction
        /// Psi factors, VRk_cp_x and VRd_cp_x. The result's Beta follows.
        /// </summary>
        Paragraph createConcreteCollapsePryOutFailureParagraph_x(IVcp_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.PryOutFailure,
                       new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit)),
                       new DictionaryEntry("NRk_c_x", specificProof.NRkc_x.ToString(pointloadUnit)),
                       new DictionaryEntry("K8", specificProof.k8),
                       new DictionaryEntry("Psi_cN_x", specificProof.Psi_cN_x),
                       new DictionaryEntry("Psi_eN_x", specificProof.Psi_eN_x),
                       new DictionaryEntry("Psi_sN_x", specificProof.Psi_sN_x),
                       new DictionaryEntry("VRk_cp_x", specificProof.VRk_cp_x.ToString(pointloadUnit)),
                       new DictionaryEntry("VRd_cp_x", specificProof.VRd_cp_x.ToString(pointloadUnit)));
            printBeta(specificProof.Beta, paragraph);

            return paragraph;
        }

        #endregion Concrete Collapse - Pry Out Failure

        #region Steel Failure - Anchor

        /// <summary>
        /// Shear overload for anchor steel failure. After Beta_V_sa, a blank line starts a second
        /// group of design resistances: NRd_sa, NRd_sc, VRd_sa again and VRd_sc. The group ends
        /// with red_VRd_sa printed as VRd_sa_red and has no Beta of its own.
        /// </summary>
        Paragraph createSteelFailureAnchorParagraph(IShearAnchorProofEOTA_Vsa specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                               new DictionaryEntry("VRk_sa", specificProof.VRk_sa.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_s_a", specificProof.GammaM_sa),
                               new DictionaryEntry("VRd_sa", specificProof.VRd_sa.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_V_sa, paragraph);
            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("NRd_sa", specificProof.NRd_sa.ToString(pointloadUnit)),
                       new DictionaryEntry("NRd_sc", specificProof.NRd_sc.ToString(pointloadUnit)),
                       new DictionaryEntry("VRd_sa", specificProof.VRd_sa.ToString(pointloadUnit)),
                       new DictionaryEntry("VRd_sc", specificProof.VRd_sc.ToString(pointloadUnit)),
                       new DictionaryEntry("VRd_sa_red", specificProof.red_VRd_sa.ToString(pointloadUnit)));

            return paragraph;
        }

        #endregion Steel Failure - Anchor

        #region Steel Failure - Connection Anchor Channel

        /// <summary>
        /// Shear connection failure has two Beta lines. Beta_V_sc_1 follows the unreduced VRd_sc,
        /// and Beta_V_sc_2 follows the reduced red_VRd_sc, with a blank line between the two
        /// groups.
        /// </summary>
        Paragraph createSteelFailureConnectionAnchorChannelParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,
                               new DictionaryEntry("VRk_sc", specificProof.VRk_sc.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc),
                               new DictionaryEntry("VRd_sc", specificProof.VRd_sc.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_V_sc_1, paragraph);
            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("VRd_sc_red", specificProof.red_VRd_sc.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_V_sc_2, paragraph);

            return paragraph;
        }

        #endregion Steel Failure - Connection Anchor Channel

        #region Concrete Collapse - Concrete Edge Failure

        #region Anchor perpendicular to edge

        /// <summary>
        /// Perpendicular edge failure lists k12, V0Rk_c, five Psi factors including Psi_ch_90V,
        /// VRk_c, GammaM_c and VRd_c, then Beta_V_c. It serves both the V_c and the V_c_90
        /// documents.
        /// </summary>
        Paragraph createConcreteCollapseConcreteEdgeFailureParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                               new DictionaryEntry("K12", specificProof.k12),
                               new DictionaryEntry("V0Rk_c", specificProof.V0Rk_c.ToString(pointloadUnit)),
                               new DictionaryEntry("Psi_ch_cV", specificProof.Psi_ch_cV),
                               new DictionaryEntry("Psi_ch_hV", specificProof.Psi_ch_hV),
                               new DictionaryEntry("Psi_ch_sV", specificProof.Psi_ch_sV),
                               new DictionaryEntry("Psi_ch_90V", specificProof.Psi_ch_90V),
                               new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                               new DictionaryEntry("VRk_c", specificProof.VRk_c.ToString(pointloadUnit)),
                               new DictionaryEntry("GammaM_c", specificProof.GammaM_c),
                               new DictionaryEntry("VRd_c", specificProof.VRd_c.ToString(pointloadUnit)));
            printBeta(specificProof.Beta_V_c, paragraph);

            return paragraph;
        }

        #endregion Anchor perpendicular to edge

        #region Anchor parallel to edge

        /// <summary>
        /// Overload for IVc_xEOTA. The areas use the main surface unit and ca2_red the main linear
        /// unit, both read here because the method takes only a point-load unit. ca2_red is printed
        /// under the key ca2.
        /// </summary>
        Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var surfaceUnit = MeasurementService.MainSurfaceUnit;
            var linearUnit = MeasurementService.MainLinearUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                               new DictionaryEntry("A0c_V_xx", specificProof.A0c_V_xx.ToString(surfaceUnit)),
                               new DictionaryEntry("Ac_V_xx", specificProof.Ac_V_xx.ToString(surfaceUnit)),
                               new DictionaryEntry("K9", specificProof.k9),
                               new DictionaryEntry("ca2", specificProof.ca2_red.ToString(linearUnit)),
                               new DictionaryEntry("Psi_sV", specificProof.Psi_sV),
                               new DictionaryEntry("Psi_hV", specificProof.Psi_hV),
                               new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                               new DictionaryEntry("V0Rk_c_x", specificProof.V0Rkc_x.ToString(pointloadUnit)),
                               new DictionaryEntry("VRk_c_xx", specificProof.VRk_c_xx.ToString(pointloadUnit)),
                               new DictionaryEntry("VRd_c_xx", specificProof.VRd_c_xx.ToString(pointloadUnit)));
            printBeta(specificProof.Beta, paragraph);

            return paragraph;
        }

        /// <summary>
        /// Overload for IVc90_xEOTA. Both areas get the 0.0# pattern, which as a .NET custom
        /// numeric format shows one or two decimals, for example 1.234 as 1.23 and 2 as 2.0. The
        /// remaining lengths and loads use the plain unit formatting.
        /// </summary>
        Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc90_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var surfaceUnit = MeasurementService.MainSurfaceUnit;
            var linearUnit = MeasurementService.MainLinearUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                               new DictionaryEntry("A0cv90", specificProof.A0cv90.ToString(surfaceUnit, "0.0#")),
                               new DictionaryEntry("Acv90", specificProof.Acv90.ToString(surfaceUnit, "0.0#")),
                               new DictionaryEntry("c1_red", specificProof.c1_red.ToString(linearUnit)),
                               new DictionaryEntry("Psi_sv90", specificProof.Psi_sv90),
                               new DictionaryEntry("Psi_ecV", specificProof.Psi_ecV),
                               new DictionaryEntry("Psi_hV90", specificProof.Psi_hV90),
                               new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                               new DictionaryEntry("V0Rkc_x90", specificProof.V0Rkc_x90.ToString(pointloadUnit)),
                               new DictionaryEntry("VRkc_x90", specificProof.VRkc_x90.ToString(pointloadUnit)),
                               new DictionaryEntry("VRdc_x90", specificProof.VRdc_x90.ToString(pointloadUnit)));
            printBeta(specificProof.Beta, paragraph);

            return paragraph;
        }

        #endregion Anchor parallel to edge

        #endregion Concrete Collapse - Concrete Edge Failure

        #endregion Anchor in Shear Perpendicular to the Edge

        #endregion Anchor in Shear

        #region Tension and Shear

        /// <summary>
        /// Steel interaction paragraph. The first five entries read AnchorRail and its
        /// TensionAnchorProof and ShearAnchorProof without null checks, so the interaction result
        /// must carry all three. k14 is formatted with "0", which shows it rounded to a whole
        /// number, for example 2.6 as 3.
        /// </summary>
        Paragraph createInteractionAnchorParagraph(IAnchorProofEOTATensionShearInteraction specificProof, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor);
            var parameters = new List<DictionaryEntry>(){
                                new DictionaryEntry("NRd_sa",specificProof.AnchorRail.TensionAnchorProof.NRd_sa.ToString(pointloadUnit)),
                                new DictionaryEntry("NRd_sc",specificProof.AnchorRail.TensionAnchorProof.NRd_sc.ToString(pointloadUnit)),
                                new DictionaryEntry("VRd_sa",specificProof.AnchorRail.ShearAnchorProof.VRd_sa.ToString(pointloadUnit)),
                                new DictionaryEntry("VRd_sc",specificProof.AnchorRail.ShearAnchorProof.VRd_sc.ToString(pointloadUnit)),
                                new DictionaryEntry("k14",specificProof.AnchorRail.k14.ToString("0"))};
            // The x-direction design resistance is added only when the rail has Vsa_x with a
            // VaEd_x. This uses the same test as the influence line in
            // CreateInteractionAnchorProofDocument.
            if (specificProof?.AnchorRail?.Vsa_x?.VaEd_x != null)
            {
                parameters.Add(new DictionaryEntry("VRd_sa_x", specificProof.AnchorRail.Vsa_x.VRdsa_x.ToString(pointloadUnit)));
            }
            if (specificProof?.AnchorRail?.Vsa_x?.VaEd_x != null)
            {
                parameters.Add(new DictionaryEntry("VRd_sc_x", specificProof.AnchorRail.Vsc_x.VRdsc_x.ToString(pointloadUnit)));
            }
            // All collected entries are appended together, so the optional x-direction values sit
            // after k14 and before the Beta line.
            AddLines(paragraph, parameters.ToArray());

            // The combined Beta is written under the explicit key BetaNsac_k14_BetaVsac_k14, using
            // the rail's Beta_X_sac value.
            printBetaWithKey("BetaNsac_k14_BetaVsac_k14", specificProof.AnchorRail.Beta_X_sac, paragraph);

            return paragraph;
        }


        #endregion Tension and Shear

        #region Supplementary Reinforcement

        /// <summary>
        /// CEN reinforcement paragraph with four entry groups separated by blank lines: bar data,
        /// lever geometry, spacing and effective count, then forces and BetaA. Each unit parameter
        /// falls back to the corresponding main unit when omitted.
        /// </summary>
        Paragraph createSupplementaryReinforcementCenParagraph(ISupplementaryReinforcementCEN specificProof, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (linearUnit == null)
                linearUnit = MeasurementService.MainLinearUnit;

            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);
            paragraph.AddLine();
            // VerificationAccordingTo0Format receives the literal EN 1992-4 as its {0}, so the
            // standard named in the output is fixed in code rather than in the resources.
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EN 1992-4"));

            // As and fyk are converted to fixed units, mm2 and MPa, and printed as bare numbers.
            // They do not follow the user's chosen units, unlike the lengths beside them.
            AddLines(paragraph, new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit)),
                               new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit)),
                               new DictionaryEntry("As", specificProof.As.Value(Surface.mm2)),
                               new DictionaryEntry("fyk", specificProof.fyk.Value(Distributedload.MPa)),
                               new DictionaryEntry("GammaMs_re", specificProof.GammaMs_re));

            paragraph.AddLine();
            // es_z_1 is computed here as es / z + 1, with both lengths read in the same unit, so
            // the unit cancels. For example, es = 50 mm and z = 200 mm give 50 / 200 + 1 = 1.25.
            AddLines(paragraph, new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit)),
                               new DictionaryEntry("es", specificProof.es.ToString(linearUnit)),
                               new DictionaryEntry("d", specificProof.d.ToString(linearUnit)),
                               new DictionaryEntry("z", specificProof.z.ToString(linearUnit)),
                               new DictionaryEntry("es_z_1", specificProof.es.Value(linearUnit) / specificProof.z.Value(linearUnit) + 1));

            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit)),
                               new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit)),
                               new DictionaryEntry("a", specificProof.a.ToString(linearUnit)),
                               new DictionaryEntry("n_eff", specificProof.neff));

            // The force group ends with NRd_a, and printBeta then adds the line tagged "A" with
            // BetaA.
            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("NhEd_re", specificProof.NhEd_re.ToString(pointloadUnit)),
                               new DictionaryEntry("NRd_a", specificProof.NRd_a.ToString(pointloadUnit)));
            printBeta("A", specificProof.BetaA, paragraph);
            return paragraph;
        }

        /// <summary>
        /// EOTA reinforcement paragraph. Its first three groups match the CEN version entry for
        /// entry, and only the standard passed to the heading line differs. The final group lists
        /// characteristic and design resistances of anchor and reinforcement, followed by five Beta
        /// lines.
        /// </summary>
        Paragraph createSupplementaryReinforcementEotaParagraph(ISupplementaryReinforcementEOTA specificProof, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (linearUnit == null)
                linearUnit = MeasurementService.MainLinearUnit;

            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);
            paragraph.AddLine();
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EOTA"));

            AddLines(paragraph, new DictionaryEntry("ds", specificProof.ds.ToString(linearUnit)),
                               new DictionaryEntry("dsL", specificProof.dsL.ToString(linearUnit)),
                               new DictionaryEntry("As", specificProof.As.Value(Surface.mm2)),
                               new DictionaryEntry("fyk", specificProof.fyk.Value(Distributedload.MPa)),
                               new DictionaryEntry("GammaMs_re", specificProof.GammaMs_re));

            paragraph.AddLine();
            // The ratio is the same es / z + 1 as in the CEN paragraph, so a change to that
            // formula should be made in both methods.
            AddLines(paragraph, new DictionaryEntry("cc", specificProof.cc.ToString(linearUnit)),
                               new DictionaryEntry("es", specificProof.es.ToString(linearUnit)),
                               new DictionaryEntry("d", specificProof.d.ToString(linearUnit)),
                               new DictionaryEntry("z", specificProof.z.ToString(linearUnit)),
                               new DictionaryEntry("es_z_1", specificProof.es.Value(linearUnit) / specificProof.z.Value(linearUnit) + 1));

            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("a_max", specificProof.aMax.ToString(linearUnit)),
                               new DictionaryEntry("e_max", specificProof.eMax.ToString(linearUnit)),
                               new DictionaryEntry("a", specificProof.a.ToString(linearUnit)),
                               new DictionaryEntry("n_eff", specificProof.neff));

            paragraph.AddLine();
            AddLines(paragraph, new DictionaryEntry("NRk_a", specificProof.NRk_a.ToString(pointloadUnit)),
                               new DictionaryEntry("NRk_re", specificProof.NRk_re.ToString(pointloadUnit)),
                               new DictionaryEntry("NRd_a", specificProof.NRd_a.ToString(pointloadUnit)),
                               new DictionaryEntry("NRd_re", specificProof.NRd_re.ToString(pointloadUnit)));
            // The Beta lines start with BetaV through printBeta with tag "V", then four through
            // printBetaWithKey with explicit keys. The order of these calls is the printed order.
            printBeta("V", specificProof.BetaV, paragraph);
            printBetaWithKey("BetaN_BetaV", specificProof.BetaN_BetaV, paragraph);
            printBetaWithKey("BetaV_a", specificProof.BetaV_a, paragraph);
            printBetaWithKey("BetaV_re", specificProof.BetaV_re, paragraph);
            printBetaWithKey("BetaN_BetaV_a", specificProof.BetaN_BetaV_a, paragraph);


            return paragraph;
        }

        /// <summary>
        /// AS 5216 reinforcement paragraph. k1 to k3 and Phi_re use the 0.0# pattern, and n_re uses
        /// "0", so n_re shows as a whole number.
        /// </summary>
        Paragraph createSupplementaryReinforcementEotaAusParagraph(ISupplementaryReinforcementEOTAAUS specificProof, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (linearUnit == null)
                linearUnit = MeasurementService.MainLinearUnit;

            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, null);
            paragraph.AddLine();
            // The standard name AS 5216 fills the {0} of the same resource format used by the
            // other two reinforcement paragraphs.
            paragraph.AddLine(String.Format(GeneralResource.VerificationAccordingTo0Format, "AS 5216"));

            AddLines(paragraph, new DictionaryEntry("k1", specificProof.k1.ToString("0.0#")),
                               new DictionaryEntry("k2", specificProof.k2.ToString("0.0#")),
                               new DictionaryEntry("k3", specificProof.k3.ToString("0.0#")),
                               new DictionaryEntry("Lsyt", specificProof.Lsyt.ToString(linearUnit)),
                               new DictionaryEntry("n_re", specificProof.n_re.ToString("0")),
                               new DictionaryEntry("Sum_Lst", specificProof.Sum_Lst.ToString(linearUnit)));

            paragraph.AddLine();
            // The second group lists the summed tie forces, Phi_re, N_re and the product value
            // Phi_re_Sum_Nstj, with the forces in the point-load unit.
            AddLines(paragraph, new DictionaryEntry("Sum_Nstj", specificProof.Sum_Nstj.ToString(pointloadUnit)),
                               new DictionaryEntry("Phi_re", specificProof.Phi_re.ToString("0.0#")),
                               new DictionaryEntry("N_re", specificProof.Nre.ToString(pointloadUnit)),
                               new DictionaryEntry("Phi_re_Sum_Nstj", specificProof.Phi_re_Sum_Nstj.ToString(pointloadUnit)));

            paragraph.AddLine();
            // A blank line precedes the Beta_re line, which is tagged "re".
            printBeta("re", specificProof.Beta_re, paragraph);

            return paragraph;
        }

        #endregion Supplementary Reinforcement

        #region Print Helper

        /// <summary>
        /// Writes the anchor position, when Anchor is set, and then a load offset line into the
        /// given paragraph for any result exposing dx. Only the first point load in Position.Loads
        /// is used.
        /// </summary>
        void printLoadOffset(IAnchorProofMaxEffect proof, Paragraph paragraph)
        {
            var linearUnit = MeasurementService.MainLinearUnit;

            var offset = string.Empty;
            if (Anchor != null)
            {
                paragraph.AddLine(String.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));
            }

            // With no point loads, only dx is shown. Otherwise xs1 adds dx to the first load's x,
            // both in the main linear unit. For example, a first load at x = 100 and dx = 25 gives
            // xs1 = 125, followed by the unit symbol.
            if (Position.Loads.Pointloads.Count == 0)
            {
                offset = string.Format("{1}: dx = {0}", proof.dx.ToString(linearUnit), GeneralResource.LoadOffset);
            }
            else
            {
                // xs1 is the sum of two plain numbers, so it is formatted with
                // MeasurementService.Format(linearUnit), and the unit symbol is appended as a
                // separate argument.
                offset = string.Format("{0}: dx = {1}; xs1 = {2} {3}",
                    GeneralResource.LoadOffset,
                    proof.dx.ToString(linearUnit),
                    (Position.Loads.Pointloads[0].x[linearUnit] + proof.dx.Value(linearUnit)).ToString(MeasurementService.Format(linearUnit)),
                    linearUnit.Symbol);
            }

            // The offset line is always written, even when the position line was skipped because
            // Anchor is null.
            paragraph.AddLine(offset);
        }

        /// <summary>
        /// Adds ProofNotSuccessfulWarning in orange, but only for a failed result when MaxProofs
        /// holds supplementary reinforcement. Otherwise the paragraph is left unchanged, blank
        /// lines included. The two flags let a caller put the warning at the top of a block (blank
        /// line after) or at the bottom (blank line before).
        /// </summary>
        void printNotSuccessfullButReinfocementWarning(IProof specificProof, IAnchorMaxProofsEOTA maxProofs, Paragraph paragraph, bool addEmptyLineBefore = false, bool addEmptyLineAfter = false)
        {
            if (!specificProof.IsSuccessful && maxProofs.SupplementaryReinforcement != null)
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

        #endregion Print Helper

        #endregion Common
    }
}
