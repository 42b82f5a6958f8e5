/*
 * Builds the rich-text result documents for an anchor on an anchor channel: one small document per
 * proof entry, plus one overview that lists them all. Most Create…ProofDocument methods read one
 * entry of proof.MaxProofs. When that entry is null they return an empty Document. Otherwise they
 * add three paragraphs in order: the anchor position and load offset, the design action, and a
 * paragraph from a private create…Paragraph helper. CreateAnchorOverviewDocument runs the same
 * helpers under tension, shear and combined headings. It also assigns the inherited Anchor, which
 * printLoadOffset reads later together with the inherited Position's point loads. Units are read
 * from MeasurementService each time a document is built.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota {
    /// <summary>
    /// Declares no fields of its own; the state it reads across calls, Anchor and Position, comes
    /// from AnchorFactory, so documents built from the same instance share that context.
    /// </summary>
    public class SeismicAnchorFactory : AnchorFactory {
        #region Ctors

        public SeismicAnchorFactory() {
        }

        #endregion

        #region Implementation of IAnchorDocumentFactory

        /// <summary>
        /// Builds the document for MaxProofs.N_p. With no N_p the caller gets an empty Document,
        /// never null. Most methods below follow the same three-paragraph shape; what changes is
        /// the MaxProofs entry read, whether NaEd, VaEd or VaEd_x is shown, and which helper builds
        /// the last paragraph.
        /// </summary>
        public override Document CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_p;
            Document document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                // The first paragraph carries the anchor position, when one is set, and the load
                // offset line; see printLoadOffset for how xs1 is derived.
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                // NaEd is turned into text with the point-load unit read when this document is
                // built, so a later change of the main unit only shows in documents built after
                // it.
                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                // Passing null makes the helper fall back to MeasurementService.MainPointloadUnit,
                // which gives the same unit as the influence line above.
                paragraph = createConcreteCollapseExtractionParagraph(specificProof, null);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Same shape, reading N_sa. The compiler picks between the two
        /// createSteelFailureAnchorParagraph overloads from N_sa's static type; the V_sa document
        /// further down goes through the other overload.
        /// </summary>
        public override Document CreateSteelCollapseAnchorNProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_sa;
            var document = new Document();
            if (specificProof != null) {
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Same shape for N_sc. Which overload of the connection helper runs is decided by the
        /// argument's static type, as with the anchor steel helper.
        /// </summary>
        public override Document CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_sc;
            var document = new Document();
            if (specificProof != null) {
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Same shape for N_c; its last paragraph lists the cone values and the beta taken from
        /// that proof.
        /// </summary>
        public override Document CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_c;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteConeFailureParagraph(specificProof, null);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Needs N_cb for the first two paragraphs but its Ncb part for the third. When N_cb exists
        /// and Ncb is null, the document holds only the position and offset paragraph and the NaEd
        /// line.
        /// </summary>
        public override Document CreateConcreteCollapseBlowOutFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_cb;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                // The blow-out helper reads Ncb's members directly, so this guard is what keeps a
                // missing Ncb from reaching it.
                if (specificProof.Ncb != null) {
                    paragraph = createConcreteBlowOutFailureParagraph(specificProof.Ncb, null);
                    document.Blocks.Add(paragraph);
                }
            }

            return document;
        }

        /// <summary>
        /// Shear counterpart of the shape above. It reads V_cp and shows VaEd instead of NaEd in
        /// the influence paragraph.
        /// </summary>
        public override Document CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.V_cp;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapsePryOutFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Unlike its neighbours, this method does not call printLoadOffset. It writes only the
        /// anchor position, so no dx or xs1 appears. When Anchor is null, the first paragraph is
        /// added with no lines.
        /// </summary>
        public override Document CreateConcreteCollapsePryOutFailureProofDocument_x(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Vcp_x;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();

                // Arguments are given in reverse order so the label comes first: the
                // AnchorPosition text, then ": x = ", then Anchor.x formatted in the main linear
                // unit.
                if (Anchor != null)
                    paragraph.AddLine(string.Format("{1}: x = {0}", Anchor.x.ToString(currentLinearUnit), GeneralResource.AnchorPosition));

                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapsePryOutFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        public override Document CreateConcreteCollapseConcreteSplittingFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.N_sp;
            var document = new Document();
            // The null-conditional test covers both a null N_sp and an N_sp whose Nsp is null;
            // both give the empty document. This matters because the splitting helper dereferences
            // Nsp for every entry it prints.
            if (specificProof?.Nsp != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Shear steel document for V_sa. The steel helper here resolves to the
        /// IShearAnchorProofEOTA_Vsa overload, which also lists design resistances after the beta.
        /// </summary>
        public override Document CreateSteelCollapseAnchorVProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.V_sa;
            var document = new Document();
            if (specificProof != null) {
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The x-direction variant reads Vsa_x, shows VaEd_x, and hands off to
        /// createSteelFailureAnchorParagraph_x.
        /// </summary>
        public override Document CreateSteelCollapseAnchorVProofDocument_x(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Vsa_x;
            var document = new Document();
            if (specificProof != null) {
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;
                var currentLinearUnit = MeasurementService.MainLinearUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureAnchorParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Shear connection document for V_sc. Its helper prints two betas, one for the plain
        /// resistance and one after the reduced value.
        /// </summary>
        public override Document CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.V_sc;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The x-direction connection document reads Vsc_x and shows VaEd_x.
        /// </summary>
        public override Document CreateSteelCollapseConnectionAnchorChannelVProofDocument_x(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Vsc_x;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence, new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(currentPointloadUnit)));
                document.Blocks.Add(paragraph);

                paragraph = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Edge failure document for V_c, the only per-proof document that can carry the
        /// reinforcement warning.
        /// </summary>
        public override Document CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.V_c;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                // The warning goes in before the offset lines and is followed by a blank line. So
                // when the edge check fails and a supplementary reinforcement result exists, the
                // orange note heads the first paragraph.
                var paragraph = new Paragraph();
                //Reins warning
                printNotSuccessfullButReinfocementWarning(specificProof, proof.MaxProofs, paragraph, false, true);
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        public override Document CreateConcreteCollapseConcreteEdgeFailureProofDocument_x(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Vc_x;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Reads V_c_90 but renders it with the same non-x edge helper as V_c. No reinforcement
        /// warning is added here.
        /// </summary>
        public override Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.V_c_90;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Reads Vc90_x; the compiler chooses the IVc90_xEOTA or IVc_xEOTA overload of the x edge
        /// helper from the argument's static type.
        /// </summary>
        public override Document CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument_x(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Vc90_x;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("VaEd_x", specificProof.VaEd_x.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// This method and the next two always return an empty Document. proof is never read, so
        /// even a null proof goes through without an exception.
        /// </summary>
        public override Document CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofEOTA proof) {
            return new Document();
        }

        public override Document CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofEOTA proof) {
            return new Document();
        }

        public override Document CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofEOTA proof) {
            return new Document();
        }

        /// <summary>
        /// Builds the steel interaction document. The design actions come from the nested
        /// AnchorRail proofs rather than from the interaction result itself.
        /// </summary>
        public override Document CreateInteractionAnchorProofDocument(IAnchorProofEOTA proof) {
            var specificProof = proof.MaxProofs.Nsac_Vsac_Interaction;
            var document = new Document();
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                // Created with only a caption; the force lines are collected first and appended in
                // one AddLines call.
                paragraph = createParagraph(GeneralResource.Influence);
                var pairs = new List<DictionaryEntry>();
                // Each force is added only when its whole chain is non-null. For example, a rail
                // with a tension proof but no shear proofs gives just the NaEd line. If no chain
                // is complete, AddLines receives an empty array.
                if (specificProof?.AnchorRail?.TensionAnchorProof?.NaEd != null)
                    pairs.Add(new DictionaryEntry("NaEd", specificProof.AnchorRail.TensionAnchorProof.NaEd.ToString(currentPointloadUnit)));
                if (specificProof?.AnchorRail?.ShearAnchorProof?.VaEd != null)
                    pairs.Add(new DictionaryEntry("VaEd", specificProof.AnchorRail.ShearAnchorProof.VaEd.ToString(currentPointloadUnit)));
                if (specificProof?.AnchorRail?.Vsa_x?.VaEd_x != null)
                    pairs.Add(new DictionaryEntry("VaEd_x", specificProof.AnchorRail.Vsa_x.VaEd_x.ToString(currentPointloadUnit)));
                AddLines(paragraph, pairs.ToArray());

                document.Blocks.Add(paragraph);

                // createInteractionAnchorParagraph reads AnchorRail, its TensionAnchorProof and
                // its ShearAnchorProof without null checks, so those must be present by the time
                // this line runs.
                paragraph = createInteractionAnchorParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The 'as' cast turns a reinforcement result of another kind into null, which yields the
        /// empty document. This variant has no influence paragraph; its helper shows NhEd_re in its
        /// last group instead.
        /// </summary>
        public override Document CreateSupplementaryReinforcementCenProofDocument(IAnchorProofEOTA proof) {
            var document = new Document();

            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementCenParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The EOTA reinforcement document shows both NaEd and VaEd from the reinforcement result
        /// itself before the detailed paragraph.
        /// </summary>
        public override Document CreateSupplementaryReinforcementEotaProofDocument(IAnchorProofEOTA proof) {
            var document = new Document();

            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTA;
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof.NaEd.ToString(currentPointloadUnit)),
                    new DictionaryEntry("VaEd", specificProof.VaEd.ToString(currentPointloadUnit))
                );
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementEotaParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// The AUS reinforcement document, like the CEN one, goes straight from offset to detail
        /// with no influence paragraph.
        /// </summary>
        public override Document CreateSupplementaryReinforcementEotaAusProofDocument(IAnchorProofEOTA proof) {
            var document = new Document();

            var specificProof = proof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
            if (specificProof != null) {
                var currentLinearUnit = MeasurementService.MainLinearUnit;
                var currentPointloadUnit = MeasurementService.MainPointloadUnit;

                var paragraph = new Paragraph();
                printLoadOffset(specificProof, paragraph);
                document.Blocks.Add(paragraph);

                paragraph = createSupplementaryReinforcementEotaAusParagraph(specificProof);
                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Unlike the proof documents, this returns null, not an empty Document, when anchor or its
        /// Proof is null. The explicit cast below throws InvalidCastException if Proof is not an
        /// IAnchorProofEOTA.
        /// </summary>
        public override Document CreateAnchorOverviewDocument(IAnchor anchor) {
            Document document = null;

            if (anchor != null && anchor.Proof != null) {
                // Storing the anchor on the instance makes its x available to printLoadOffset and
                // to the Vcp_x document. Documents built later on this factory print this anchor's
                // position until Anchor is assigned again.
                Anchor = anchor;
                IAnchorProofEOTA specificProof = (IAnchorProofEOTA)anchor.Proof;
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;

                document = new Document();

                //Allgemeiner Nachweis für Ankerplatte
                Paragraph paragraph = new Paragraph();
                // The headline depends only on MaxProofs.IsSuccessful: a green success line or a
                // red failure line.
                if (specificProof.MaxProofs.IsSuccessful)
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorSuccessful, Color.Green);
                else
                    paragraph.AddLine(GeneralResource.VerificationOfAnchorNotSuccessful, Color.Red);

                document.Blocks.Add(paragraph);

                //Ankerposition
                paragraph = new Paragraph();
                // Anchor was assigned just above, so in this method the position line is written
                // whenever anchor itself was non-null.
                if (Anchor != null) paragraph.AddLine(string.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));
                document.Blocks.Add(paragraph);

                //NaEd & VaEd
                paragraph = createParagraph(GeneralResource.Influence,
                    new DictionaryEntry("NaEd", specificProof?.MaxProofs?.N_sa != null ? specificProof.MaxProofs.N_sa.NaEd.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol),
                    new DictionaryEntry("VaEd", specificProof?.MaxProofs?.V_sa != null ? specificProof.MaxProofs.V_sa.VaEd.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol),
                    new DictionaryEntry("VaEd_x", specificProof?.MaxProofs?.Vsa_x != null ? specificProof.MaxProofs.Vsa_x.VaEd_x.ToString(pointloadUnit) : "0 " + pointloadUnit.Symbol)
                );
                document.Blocks.Add(paragraph);

                //Zugbelastung
                paragraph = new Paragraph();
                // The heading text is wrapped in a bullet character (U+2022) on both sides, and it
                // is added even when every tension proof below is null.
                paragraph.AddLine(string.Format("{0}{1}{0}", "\u2022", GeneralResource.VerificationsForAnchorChannelsUnderTensionLoading), Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                // Tension sections follow in a fixed order: N_p, N_sa, N_sc, N_c, N_sp, N_cb. A
                // null entry only drops its own paragraph.
                if (specificProof.MaxProofs.N_p != null) {
                    paragraph = createConcreteCollapseExtractionParagraph(specificProof.MaxProofs.N_p);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.N_sa != null) {
                    paragraph = createSteelFailureAnchorParagraph(specificProof.MaxProofs.N_sa);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.N_sc != null) {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.N_sc);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.N_c != null) {
                    paragraph = createConcreteCollapseConcreteConeFailureParagraph(specificProof.MaxProofs.N_c);
                    document.Blocks.Add(paragraph);
                }

                // Tests Nsp as well, matching the N_sp document, because the splitting helper
                // reads Nsp's members.
                if (specificProof.MaxProofs.N_sp?.Nsp != null) {
                    paragraph = createConcreteCollapseConcreteSplittingFailureParagraph(specificProof.MaxProofs.N_sp);
                    document.Blocks.Add(paragraph);
                }

                // Both N_cb and its Ncb must exist; only Ncb is handed to the blow-out helper.
                if (specificProof.MaxProofs.N_cb != null && specificProof.MaxProofs.N_cb.Ncb != null) {
                    paragraph = createConcreteBlowOutFailureParagraph(specificProof.MaxProofs.N_cb.Ncb);
                    document.Blocks.Add(paragraph);
                }

                //Querlast
                paragraph = new Paragraph();
                // Shear heading, decorated the same way; the shear sections follow in the order
                // V_cp, Vcp_x, V_sa, Vsa_x, V_sc, Vsc_x, V_c, Vc_x.
                paragraph.AddLine(string.Format("{0}{1}{0}", "\u2022", GeneralResource.VerificationsForAnchorChannelsLoadedInShear), Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                if (specificProof.MaxProofs.V_cp != null) {
                    paragraph = createConcreteCollapsePryOutFailureParagraph(specificProof.MaxProofs.V_cp);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.Vcp_x != null) {
                    paragraph = createConcreteCollapsePryOutFailureParagraph_x(specificProof.MaxProofs.Vcp_x);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.V_sa != null) {
                    paragraph = createSteelFailureAnchorParagraph(specificProof.MaxProofs.V_sa);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.Vsa_x != null) {
                    paragraph = createSteelFailureAnchorParagraph_x(specificProof.MaxProofs.Vsa_x);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.V_sc != null) {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph(specificProof.MaxProofs.V_sc);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.Vsc_x != null) {
                    paragraph = createSteelFailureConnectionAnchorChannelParagraph_x(specificProof.MaxProofs.Vsc_x);
                    document.Blocks.Add(paragraph);
                }

                // Here the reinforcement warning is appended after the edge paragraph's content,
                // with a blank line before it. That is the reverse of the V_c document, where it
                // comes first with a blank line after.
                if (specificProof.MaxProofs.V_c != null) {
                    paragraph = createConcreteCollapseConcreteEdgeFailureParagraph(specificProof.MaxProofs.V_c);
                    //Reins warning
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.V_c, specificProof.MaxProofs, paragraph, true);
                    document.Blocks.Add(paragraph);
                }

                // Same warning handling for the x-direction edge proof, added to the paragraph
                // just built.
                if (specificProof.MaxProofs.Vc_x != null) {
                    paragraph = createConcreteCollapseConcreteEdgeFailureParagraph_x(specificProof.MaxProofs.Vc_x);
                    //Reins warning
                    printNotSuccessfullButReinfocementWarning(specificProof.MaxProofs.Vc_x, specificProof.MaxProofs, paragraph, true);
                    document.Blocks.Add(paragraph);
                }

                //Interaktion statisch
                paragraph = new Paragraph();
                // Combined tension and shear heading; the two interaction paragraphs below are
                // added only when their results are non-null.
                paragraph.AddLine(string.Format("{0}{1}{0}", "\u2022", GeneralResource.CombinationOfTensionAndShearLoading), Color.Black, true, true, false, false, false);
                document.Blocks.Add(paragraph);

                if (specificProof.MaxProofs.Nsac_Vsac_Interaction != null) {
                    paragraph = createInteractionAnchorParagraph(specificProof.MaxProofs.Nsac_Vsac_Interaction);
                    document.Blocks.Add(paragraph);
                }

                if (specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction != null) {
                    // The suffix "_eq" is passed straight to
                    // createInteractionConcreteCollapseParagraph, which is defined outside this
                    // class.
                    paragraph = createInteractionConcreteCollapseParagraph(specificProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction, "_eq");
                    document.Blocks.Add(paragraph);
                }

                // The CEN type is tested first, so a result that implements both interfaces is
                // rendered as CEN. A result that implements neither adds no paragraph here.
                if (specificProof.MaxProofs.SupplementaryReinforcement != null) {
                    // IsAssignableFrom on the runtime type is true whenever the object implements
                    // the interface, the same outcome as an 'is' test.
                    if (typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(specificProof.MaxProofs.SupplementaryReinforcement.GetType())) {
                        paragraph = createSupplementaryReinforcementCenParagraph((ISupplementaryReinforcementCEN)specificProof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(paragraph);
                    }
                    else if (typeof(ISupplementaryReinforcementEOTA).IsAssignableFrom(specificProof.MaxProofs.SupplementaryReinforcement.GetType())) {
                        paragraph = createSupplementaryReinforcementEotaParagraph((ISupplementaryReinforcementEOTA)specificProof.MaxProofs.SupplementaryReinforcement);
                        document.Blocks.Add(paragraph);
                    }
                }
            }

            return document;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Every helper takes an optional unit that defaults to null and is resolved inside,
        /// because a C# default parameter must be a compile-time constant while the main unit is
        /// only known at run time. The callers in this class either pass null or leave the argument
        /// out.
        /// </summary>
        private Paragraph createConcreteCollapseExtractionParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // The caption joins two resource texts with " - ". Forces are converted to text with
            // the unit, while the partial factor is passed as its raw value.
            var paragraph = createParagraph(GeneralResource.ConcreteCollapse + " - " + GeneralResource.Extraction,
                new DictionaryEntry("NRk_p_eq", specificProof.NRk_p.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_cp", specificProof.GammaM_cp),
                new DictionaryEntry("NRd_p_eq", specificProof.NRd_p.ToString(pointloadUnit))
            );

            // The beta line is appended after the three value lines, so it always closes the
            // paragraph.
            printBeta(specificProof.Beta_N_p, paragraph);
            return paragraph;
        }

        private Paragraph createSteelFailureAnchorParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // The entry keys are display keys and differ slightly from the property names:
            // GammaM_s_a shows GammaM_sa.
            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                new DictionaryEntry("NRk_sa_eq", specificProof.NRk_sa.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a", specificProof.GammaM_sa),
                new DictionaryEntry("NRd_sa_eq", specificProof.NRd_sa.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_N_sa, paragraph);
            return paragraph;
        }

        /// <summary>
        /// The x-direction anchor steel helper reads the compact-named members VRksa_x, GammaMsa_x
        /// and VRdsa_x, and closes with that proof's Beta.
        /// </summary>
        private Paragraph createSteelFailureAnchorParagraph_x(IVsa_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                new DictionaryEntry("VRk_sa_x_eq", specificProof.VRksa_x.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a_x", specificProof.GammaMsa_x),
                new DictionaryEntry("VRd_sa_x_eq", specificProof.VRdsa_x.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, paragraph);
            return paragraph;
        }

        /// <summary>
        /// The tension connection helper lists characteristic resistance, partial factor and design
        /// resistance, then Beta_N_sc.
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,
                new DictionaryEntry("NRk_sc_eq", specificProof.NRk_sc.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc),
                new DictionaryEntry("NRd_sc_eq", specificProof.NRd_sc.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_N_sc, paragraph);
            return paragraph;
        }

        private Paragraph createSteelFailureConnectionAnchorChannelParagraph_x(IVsc_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                new DictionaryEntry("VRk_sc_x_eq", specificProof.VRksc_x.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc_x", specificProof.GammaMsc_x),
                new DictionaryEntry("VRd_sc_x_eq", specificProof.VRdsc_x.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, paragraph);
            return paragraph;
        }

        private Paragraph createConcreteCollapseConcreteConeFailureParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // Order: basic resistance N0Rk_c, the four Psi factors, the resulting NRk_c, GammaM_c,
            // then NRd_c. Only the three forces are unit-formatted.
            var paragraph = createParagraph(GeneralResource.ConcreteConeFailure,
                new DictionaryEntry("N0Rk_c_eq", specificProof.N0Rk_c.ToString(pointloadUnit)),
                new DictionaryEntry("Psi_ch_cN", specificProof.Psi_ch_cN),
                new DictionaryEntry("Psi_ch_eN", specificProof.Psi_ch_eN),
                new DictionaryEntry("Psi_ch_sN", specificProof.Psi_ch_sN),
                new DictionaryEntry("Psi_reN", specificProof.Psi_reN),
                new DictionaryEntry("NRk_c_eq", specificProof.NRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", specificProof.GammaM_c),
                new DictionaryEntry("NRd_c_eq", specificProof.NRd_c.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_N_c, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Builds a shared header of six input values, then up to two independent side blocks.
        /// </summary>
        private Paragraph createConcreteBlowOutFailureParagraph(INcbEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // k5, fck, Ah, h and hef are passed as they come from the proof, with no unit
            // conversion in this method.
            var paragraph = createParagraph(GeneralResource.ConcreteCollapse + " - " + GeneralResource.BlowoutFailure,
                new DictionaryEntry("K5", specificProof.k5),
                new DictionaryEntry("Fck", specificProof.fck),
                new DictionaryEntry("Ah", specificProof.Ah),
                new DictionaryEntry("h", specificProof.h),
                new DictionaryEntry("hef", specificProof.hef),
                new DictionaryEntry("GammaM_c", specificProof.Gamma_Mc)
            );

            // A NaN SI value skips the whole c1 block, including its blank separator line and its
            // beta. The c2 block below is tested the same way on its own, so the paragraph can end
            // with zero, one or two beta lines.
            if (!double.IsNaN(specificProof.N0Rk_cb_c1.ValueSI)) {
                paragraph.AddLine();
                AddLines(paragraph,
                    new DictionaryEntry("N0Rk_cb_c1_eq", specificProof.N0Rk_cb_c1.ToString(pointloadUnit)),
                    new DictionaryEntry("Psi_ch_s_Nb_c1", specificProof.Psi_ch_s_Nb_c1),
                    new DictionaryEntry("Psi_ch_c_Nb_c1", specificProof.Psi_ch_c_Nb_c1),
                    new DictionaryEntry("Psi_ch_h_Nb_c1", specificProof.Psi_ch_h_Nb_c1),
                    new DictionaryEntry("NRk_cb_c1_eq", specificProof.NRk_cb_c1.ToString(pointloadUnit)),
                    new DictionaryEntry("NRd_cb_c1_eq", specificProof.NRd_cb_c1.ToString(pointloadUnit))
                );
                // Each side block ends with its own beta, Beta_c1 here and Beta_c2 in the next
                // block.
                printBeta(specificProof.Beta_c1, paragraph);
            }

            if (!double.IsNaN(specificProof.N0Rk_cb_c2.ValueSI)) {
                paragraph.AddLine();
                AddLines(paragraph,
                    new DictionaryEntry("N0Rk_cb_c2_eq", specificProof.N0Rk_cb_c2.ToString(pointloadUnit)),
                    new DictionaryEntry("Psi_ch_s_Nb_c2", specificProof.Psi_ch_s_Nb_c2),
                    new DictionaryEntry("Psi_ch_c_Nb_c2", specificProof.Psi_ch_c_Nb_c2),
                    new DictionaryEntry("Psi_ch_h_Nb_c2", specificProof.Psi_ch_h_Nb_c2),
                    new DictionaryEntry("NRk_cb_c2_eq", specificProof.NRk_cb_c2.ToString(pointloadUnit)),
                    new DictionaryEntry("NRd_cb_c2_eq", specificProof.NRd_cb_c2.ToString(pointloadUnit))
                );
                printBeta(specificProof.Beta_c2, paragraph);
            }

            return paragraph;
        }

        private Paragraph createConcreteCollapseConcreteSplittingFailureParagraph(ITensionAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // The lines below read Nsp's members; callers pass only proofs whose Nsp is set.
            string caption = specificProof.Nsp == null ? GeneralResource.PryOutFailure : GeneralResource.ConcreteSplitting;

            // All nine entries, and the beta after them, come from Nsp rather than from the
            // tension proof itself.
            var paragraph = createParagraph(caption,
                new DictionaryEntry("N0Rk_eq", specificProof.Nsp.N0Rk.ToString(pointloadUnit)),
                new DictionaryEntry("Psi_ch_s_Nsp", specificProof.Nsp.Psi_ch_sN),
                new DictionaryEntry("Psi_ch_e_Nsp", specificProof.Nsp.Psi_ch_eN),
                new DictionaryEntry("Psi_ch_c_Nsp", specificProof.Nsp.Psi_ch_cN),
                new DictionaryEntry("Psi_hsp", specificProof.Nsp.Psi_h_sp),
                new DictionaryEntry("Psi_reN", specificProof.Nsp.Psi_re),
                new DictionaryEntry("NRk_sp_eq", specificProof.Nsp.NRk_sp.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", specificProof.Nsp.GammaM_c),
                new DictionaryEntry("NRd_sp_eq", specificProof.Nsp.NRd_sp.ToString(pointloadUnit))
            );

            printBeta(specificProof.Nsp.Beta, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Lists K8 and NRk_c ahead of the pry-out resistances. The entry keyed GammaM_c is filled
        /// from GammaM_cp.
        /// </summary>
        private Paragraph createConcreteCollapsePryOutFailureParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.PryOutFailure,
                new DictionaryEntry("K8", specificProof.K8),
                new DictionaryEntry("NRk_c", specificProof.NRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("VRk_cp_eq", specificProof.VRk_cp.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", specificProof.GammaM_cp),
                new DictionaryEntry("VRd_cp_eq", specificProof.VRd_cp.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_cp, paragraph);
            return paragraph;
        }

        /// <summary>
        /// The x-direction pry-out helper lists N0Rk_c, NRk_c_x, k8 and three Psi factors before
        /// the characteristic and design pry-out resistances.
        /// </summary>
        private Paragraph createConcreteCollapsePryOutFailureParagraph_x(IVcp_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.PryOutFailure,
                new DictionaryEntry("N0Rk_c", specificProof.N0Rk_c.ToString(pointloadUnit)),
                new DictionaryEntry("NRk_c_x_eq", specificProof.NRkc_x.ToString(pointloadUnit)),
                new DictionaryEntry("K8", specificProof.k8),
                new DictionaryEntry("Psi_cN_x", specificProof.Psi_cN_x),
                new DictionaryEntry("Psi_eN_x", specificProof.Psi_eN_x),
                new DictionaryEntry("Psi_sN_x", specificProof.Psi_sN_x),
                new DictionaryEntry("VRk_cp_x_eq", specificProof.VRk_cp_x.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_cp_x_eq", specificProof.VRd_cp_x.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Shear overload of the anchor steel helper. After its beta, a blank line and a summary of
        /// five design resistances follow, read from the same proof object: tension NRd_sa and
        /// NRd_sc, shear VRd_sa and VRd_sc, and the reduced VRd_sa.
        /// </summary>
        private Paragraph createSteelFailureAnchorParagraph(IShearAnchorProofEOTA_Vsa specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor,
                new DictionaryEntry("VRk_sa_eq", specificProof.VRk_sa.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_s_a", specificProof.GammaM_sa),
                new DictionaryEntry("VRd_sa_eq", specificProof.VRd_sa.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_sa, paragraph);
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("NRd_sa_eq", specificProof.NRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_sc_eq", specificProof.NRd_sc.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sa_eq", specificProof.VRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sc_eq", specificProof.VRd_sc.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sa_red", specificProof.red_VRd_sa.ToString(pointloadUnit))
            );
            return paragraph;
        }

        /// <summary>
        /// Shear connection helper. The first beta (Beta_V_sc_1) follows the plain design
        /// resistance; after a blank line comes the reduced VRd_sc and then the second beta
        /// (Beta_V_sc_2).
        /// </summary>
        private Paragraph createSteelFailureConnectionAnchorChannelParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureConnectionBetweenAnchorAndChannel,
                new DictionaryEntry("VRk_sc_eq", specificProof.VRk_sc.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_sc", specificProof.GammaM_sc),
                new DictionaryEntry("VRd_sc_eq", specificProof.VRd_sc.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_sc_1, paragraph);
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("VRd_sc_red", specificProof.red_VRd_sc.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_sc_2, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Edge failure paragraph used for both V_c and V_c_90. It lists k12, the basic resistance,
        /// five Psi factors, then the characteristic and design resistances and GammaM_c.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph(IShearAnchorProofEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("K12", specificProof.k12),
                new DictionaryEntry("V0Rk_c_eq", specificProof.V0Rk_c.ToString(pointloadUnit)),
                new DictionaryEntry("Psi_ch_cV", specificProof.Psi_ch_cV),
                new DictionaryEntry("Psi_ch_hV", specificProof.Psi_ch_hV),
                new DictionaryEntry("Psi_ch_sV", specificProof.Psi_ch_sV),
                new DictionaryEntry("Psi_ch_90V", specificProof.Psi_ch_90V),
                new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                new DictionaryEntry("VRk_c_eq", specificProof.VRk_c.ToString(pointloadUnit)),
                new DictionaryEntry("GammaM_c", specificProof.GammaM_c),
                new DictionaryEntry("VRd_c_eq", specificProof.VRd_c.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta_V_c, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Overload for IVc90_xEOTA. The areas use the main surface unit with the "0.0#" format and
        /// c1_red uses the linear unit, so this paragraph mixes three unit kinds.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc90_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;
            var currentSurfaceUnit = MeasurementService.MainSurfaceUnit;
            var currentLinearUnit = MeasurementService.MainLinearUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("A0cv90", specificProof.A0cv90.ToString(currentSurfaceUnit, "0.0#")),
                new DictionaryEntry("Acv90", specificProof.Acv90.ToString(currentSurfaceUnit, "0.0#")),
                new DictionaryEntry("c1_red", specificProof.c1_red.ToString(currentLinearUnit)),
                new DictionaryEntry("Psi_sv90", specificProof.Psi_sv90),
                new DictionaryEntry("Psi_ecV", specificProof.Psi_ecV),
                new DictionaryEntry("Psi_hV90", specificProof.Psi_hV90),
                new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                new DictionaryEntry("V0Rkc_x90_eq", specificProof.V0Rkc_x90.ToString(pointloadUnit)),
                new DictionaryEntry("VRkc_x90_eq", specificProof.VRkc_x90.ToString(pointloadUnit)),
                new DictionaryEntry("VRdc_x90_eq", specificProof.VRdc_x90.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Overload for IVc_xEOTA. The areas are formatted without an explicit pattern, and the
        /// entry keyed ca2 carries the ca2_red value.
        /// </summary>
        private Paragraph createConcreteCollapseConcreteEdgeFailureParagraph_x(IVc_xEOTA specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;
            var currentSurfaceUnit = MeasurementService.MainSurfaceUnit;
            var currentLinearUnit = MeasurementService.MainLinearUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteEdgeFailure,
                new DictionaryEntry("A0c_V_xx", specificProof.A0c_V_xx.ToString(currentSurfaceUnit)),
                new DictionaryEntry("Ac_V_xx", specificProof.Ac_V_xx.ToString(currentSurfaceUnit)),
                new DictionaryEntry("K9", specificProof.k9),
                new DictionaryEntry("ca2", specificProof.ca2_red.ToString(currentLinearUnit)),
                new DictionaryEntry("Psi_sV", specificProof.Psi_sV),
                new DictionaryEntry("Psi_hV", specificProof.Psi_hV),
                new DictionaryEntry("Psi_reV", specificProof.Psi_reV),
                new DictionaryEntry("V0Rk_c_x_eq", specificProof.V0Rkc_x.ToString(pointloadUnit)),
                new DictionaryEntry("VRk_c_xx_eq", specificProof.VRk_c_xx.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_c_xx_eq", specificProof.VRd_c_xx.ToString(pointloadUnit))
            );

            printBeta(specificProof.Beta, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Builds the steel interaction paragraph. The caption line comes first; the resistances
        /// are gathered into a list so the x-direction entries can be appended on condition.
        /// </summary>
        private Paragraph createInteractionAnchorParagraph(IAnchorProofEOTATensionShearInteraction specificProof, MeasurementUnit<Pointload> pointloadUnit = null) {
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.SteelFailureAnchor
            );

            var pairs = new List<DictionaryEntry> {
                new DictionaryEntry("NRd_sa_eq", specificProof.AnchorRail.TensionAnchorProof.NRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_sc_eq", specificProof.AnchorRail.TensionAnchorProof.NRd_sc.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sa_eq", specificProof.AnchorRail.ShearAnchorProof.VRd_sa.ToString(pointloadUnit)),
                new DictionaryEntry("VRd_sc_eq", specificProof.AnchorRail.ShearAnchorProof.VRd_sc.ToString(pointloadUnit))
            };
            // Added only when the rail's Vsa_x exists and has a VaEd_x, so documents without
            // x-direction shear keep the four base entries.
            if (specificProof?.AnchorRail.Vsa_x?.VaEd_x != null) pairs.Add(new DictionaryEntry("VRd_sa_x_eq", specificProof.AnchorRail.Vsa_x.VRdsa_x.ToString(pointloadUnit)));
            if (specificProof?.AnchorRail.Vsa_x?.VaEd_x != null) pairs.Add(new DictionaryEntry("VRd_sc_x_eq", specificProof.AnchorRail.Vsc_x.VRdsc_x.ToString(pointloadUnit)));
            AddLines(paragraph, pairs.ToArray());

            // The beta is printed under the fixed key BetaNsac_BetaVsac using the rail's
            // Beta_X_sac.
            printBetaWithKey("BetaNsac_BetaVsac", specificProof.AnchorRail.Beta_X_sac, paragraph);
            return paragraph;
        }

        /// <summary>
        /// The CEN reinforcement paragraph has four groups separated by blank lines: bar data,
        /// geometry, anchorage lengths and the force check, then one beta labelled "A".
        /// </summary>
        private Paragraph createSupplementaryReinforcementCenParagraph(ISupplementaryReinforcementCEN supplementaryReinforcementResult, MeasurementUnit<Linear> linearUnit = null, MeasurementUnit<Pointload> pointloadUnit = null) {
            var result = supplementaryReinforcementResult;

            if (linearUnit == null) linearUnit = MeasurementService.MainLinearUnit;
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);
            paragraph.AddLine();
            // The standard's name is inserted into the resource's format string at {0}, so the
            // resource must contain that placeholder.
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EN 1992-4"));
            AddLines(paragraph,
                new DictionaryEntry("ds", result.ds.ToString(linearUnit)),
                new DictionaryEntry("dsL", result.dsL.ToString(linearUnit)),
                new DictionaryEntry("As", result.As.ValueSI),
                new DictionaryEntry("fyk", result.fyk.ValueSI),
                new DictionaryEntry("GammaMs_re", result.GammaMs_re)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("cc", result.cc.ToString(linearUnit)),
                new DictionaryEntry("es", result.es.ToString(linearUnit)),
                new DictionaryEntry("d", result.d.ToString(linearUnit)),
                new DictionaryEntry("z", result.z.ToString(linearUnit)),
                new DictionaryEntry("es_z_1", result.es.get_Value(linearUnit) / result.z.get_Value(linearUnit) + 1)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("a_max", result.aMax.ToString(linearUnit)),
                new DictionaryEntry("e_max", result.eMax.ToString(linearUnit)),
                new DictionaryEntry("a", result.a.ToString(linearUnit)),
                new DictionaryEntry("n_eff", result.neff)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("NhEd_re", result.NhEd_re.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_a_eq", result.NRd_a.ToString(pointloadUnit))
            );

            // A single labelled beta closes the CEN variant; the EOTA variant below prints five.
            printBeta("A", result.BetaA, paragraph);
            return paragraph;
        }

        /// <summary>
        /// The EOTA reinforcement paragraph shares its first three groups with the CEN one. Its
        /// force group shows characteristic and design values for anchor and reinforcement,
        /// followed by five beta lines.
        /// </summary>
        private Paragraph createSupplementaryReinforcementEotaParagraph(ISupplementaryReinforcementEOTA supplementaryReinforcementResult, MeasurementUnit<Linear> linearUnit = null,
            MeasurementUnit<Pointload> pointloadUnit = null) {
            var result = supplementaryReinforcementResult;

            if (linearUnit == null) linearUnit = MeasurementService.MainLinearUnit;
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement);
            paragraph.AddLine();
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "EOTA"));
            AddLines(paragraph,
                new DictionaryEntry("ds", result.ds.ToString(linearUnit)),
                new DictionaryEntry("dsL", result.dsL.ToString(linearUnit)),
                new DictionaryEntry("As", result.As.ValueSI),
                new DictionaryEntry("fyk", result.fyk.ValueSI),
                new DictionaryEntry("GammaMs_re", result.GammaMs_re)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("cc", result.cc.ToString(linearUnit)),
                new DictionaryEntry("es", result.es.ToString(linearUnit)),
                new DictionaryEntry("d", result.d.ToString(linearUnit)),
                new DictionaryEntry("z", result.z.ToString(linearUnit)),
                new DictionaryEntry("es_z_1", result.es.get_Value(linearUnit) / result.z.get_Value(linearUnit) + 1)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("a_max", result.aMax.ToString(linearUnit)),
                new DictionaryEntry("e_max", result.eMax.ToString(linearUnit)),
                new DictionaryEntry("a", result.a.ToString(linearUnit)),
                new DictionaryEntry("n_eff", result.neff)
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("NRk_a_eq", result.NRk_a.ToString(pointloadUnit)),
                new DictionaryEntry("NRk_re_eq", result.NRk_re.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_a_eq", result.NRd_a.ToString(pointloadUnit)),
                new DictionaryEntry("NRd_re_eq", result.NRd_re.ToString(pointloadUnit))
            );

            // The betas are appended in a fixed order: labelled V, then the combined, anchor,
            // reinforcement and combined-anchor keys.
            printBeta("V", result.BetaV, paragraph);
            printBetaWithKey("BetaN_BetaV", result.BetaN_BetaV, paragraph);
            printBetaWithKey("BetaV_a", result.BetaV_a, paragraph);
            printBetaWithKey("BetaV_re", result.BetaV_re, paragraph);
            printBetaWithKey("BetaN_BetaV_a", result.BetaN_BetaV_a, paragraph);

            return paragraph;
        }

        /// <summary>
        /// The AUS reinforcement paragraph states AS 5216 and has two value groups and a final beta
        /// labelled "re". Its factors k1 to k3 and Phi_re use the "0.0#" pattern, and n_re uses
        /// "0".
        /// </summary>
        private Paragraph createSupplementaryReinforcementEotaAusParagraph(ISupplementaryReinforcementEOTAAUS result, MeasurementUnit<Linear> linearUnit = null,
            MeasurementUnit<Pointload> pointloadUnit = null) {
            if (linearUnit == null) linearUnit = MeasurementService.MainLinearUnit;
            if (pointloadUnit == null) pointloadUnit = MeasurementService.MainPointloadUnit;

            // An explicit null is passed for the entry list, so only the caption goes in; the
            // lines follow through AddLines.
            var paragraph = createParagraph(GeneralResource.VerificationsForAnchorChannelLoadedInShearWithReinforcement, null);
            paragraph.AddLine();
            paragraph.AddLine(string.Format(GeneralResource.VerificationAccordingTo0Format, "AS 5216"));
            AddLines(paragraph,
                new DictionaryEntry("k1", result.k1.ToString("0.0#")),
                new DictionaryEntry("k2", result.k2.ToString("0.0#")),
                new DictionaryEntry("k3", result.k3.ToString("0.0#")),
                new DictionaryEntry("Lsyt", result.Lsyt.ToString(linearUnit)),
                new DictionaryEntry("n_re", result.n_re.ToString("0")),
                new DictionaryEntry("Sum_Lst", result.Sum_Lst.ToString(linearUnit))
            );
            paragraph.AddLine();
            AddLines(paragraph,
                new DictionaryEntry("Sum_Nstj", result.Sum_Nstj.ToString(pointloadUnit)),
                new DictionaryEntry("Phi_re", result.Phi_re.ToString("0.0#")),
                new DictionaryEntry("N_re", result.Nre.ToString(pointloadUnit)),
                new DictionaryEntry("Phi_re_Sum_Nstj", result.Phi_re_Sum_Nstj.ToString(pointloadUnit))
            );
            // The blank line separates the force group from the beta that ends the paragraph.
            paragraph.AddLine();
            printBeta("re", result.Beta_re, paragraph);
            return paragraph;
        }

        /// <summary>
        /// Writes up to two lines: the anchor position when Anchor is set, then the load offset dx,
        /// plus xs1 when the inherited Position has point loads.
        /// </summary>
        private void printLoadOffset(IAnchorProofMaxEffect proof, Paragraph paragraph) {
            var linearUnit = MeasurementService.MainLinearUnit;

            string text = string.Empty;
            if (Anchor != null) {
                paragraph.AddLine(string.Format("{1}: x = {0}", Anchor.x.ToString(linearUnit), GeneralResource.AnchorPosition));
            }
            // With no point loads only dx is printed, because xs1 is measured from the first point
            // load.
            if (Position.Loads.Pointloads.Count == 0) {
                text = string.Format("{1}: dx = {0}", proof.dx.ToString(linearUnit), GeneralResource.LoadOffset);
            }
            else {
                // xs1 is the first point load's x plus dx, both read in the same linear unit, then
                // formatted with MeasurementService.Format and followed by the unit symbol. For
                // example, a load at x = 1.20 m with dx = 0.15 m gives xs1 = 1.35 m. Point loads
                // after the first are ignored.
                text = string.Format("{0}: dx = {1}; xs1 = {2} {3}", GeneralResource.LoadOffset, proof.dx.ToString(linearUnit), (Position.Loads.Pointloads[0].x[linearUnit] + proof.dx.get_Value(linearUnit)).ToString(MeasurementService.Format(linearUnit)), linearUnit.Symbol);
            }
            paragraph.AddLine(text);
        }

        /// <summary>
        /// Adds the orange ProofNotSuccessfulWarning line only when the given proof failed and
        /// MaxProofs holds a supplementary reinforcement result. The two flags only control the
        /// blank lines around it.
        /// </summary>
        private void printNotSuccessfullButReinfocementWarning(IProof specificProof, IAnchorMaxProofsEOTA maxProofs, Paragraph paragraph, bool addEmptyLineBefore = false, bool addEmptyLineAfter = false) {
            if (!specificProof.IsSuccessful && (maxProofs.SupplementaryReinforcement != null)) {
                if (addEmptyLineBefore) paragraph.AddLine();
                paragraph.AddLine(GeneralResource.ProofNotSuccessfulWarning, Color.Orange);
                if (addEmptyLineAfter) paragraph.AddLine();
            }
        }

        #endregion
    }
}
