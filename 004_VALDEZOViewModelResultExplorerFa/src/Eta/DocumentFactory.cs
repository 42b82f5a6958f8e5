/*
 * Turns ETA anchor-channel proof results into formatted documents made of paragraphs for the
 * result explorer. Four sub-factories are created in the constructor. Anchor proofs requested
 * through IAnchorDocumentFactory are mostly forwarded to the anchor sub-factory, while geometry,
 * lip-flexure and bending documents are built here. Each builder starts a new Document, adds
 * paragraphs in reading order and colours pass or fail lines green or red. Values are shown in the
 * main units read from MeasurementService when each method is called, and the base-class helpers
 * createParagraph and printBetaWithKey write the labelled value and utilization lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eta
{
    /// <summary>
    /// The ETA variable-name set is passed to the base class. The anchor document interface is
    /// implemented explicitly, so those members can only be reached through an
    /// IAnchorDocumentFactory&lt;IAnchorProofETAD&gt; reference.
    /// </summary>
    public class DocumentFactory : AbstractDocumentFactory, IAnchorDocumentFactory<IAnchorProofETAD>
    {
        public DocumentFactory() : base(DocumentVarnameFactory.Eta)
        {
            // The sub-factories are assigned only here and their setters are private, so each
            // property keeps the same instance for the factory's lifetime.
            Anchors = new AnchorFactory();
            Bolts = new BoltFactory();
            FatigueLoading = new FatigueLoadingFactory();
            FireExposure = new FireExposureFactory();
        }

        public AnchorFactory Anchors { get; private set; }

        public BoltFactory Bolts { get; private set; }

        public FatigueLoadingFactory FatigueLoading { get; private set; }

        public FireExposureFactory FireExposure { get; private set; }

        #region IAnchorDocumentFactory<IAnchorProofETAD> Members

        /// <summary>
        /// Forwards to the anchor sub-factory and returns its document unchanged. The interface
        /// members below follow the same pattern unless noted otherwise.
        /// </summary>
        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateConcreteCollapsePullOutFailureProofDocument(IAnchorProofETAD proof)
        {
            Document document = Anchors.CreateConcreteCollapsePullOutFailureProofDocument(proof);

            return document;
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseAnchorNProofDocument(IAnchorProofETAD proof)
        {
            // No steel-failure tension document is produced for ETA, so callers get null and must
            // handle it.
            return null;
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseConnectionAnchorChannelNProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelNProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateConcreteCollapseConcreteConeFailureProofDocument(IAnchorProofETAD proof)
        {
            Document document = Anchors.CreateConcreteCollapseConcreteConeFailureProofDocument(proof);

            return document;
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateConcreteCollapsePryOutFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateConcreteCollapsePryOutFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseAnchorVProofDocument(IAnchorProofETAD proof)
        {
            // As with the tension case, there is no steel-failure shear document for ETA, so the
            // result is null.
            return null;
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateSteelCollapseConnectionAnchorChannelVProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateSteelCollapseConnectionAnchorChannelVProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateConcreteCollapseConcreteEdgeFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionConcreteConePryOutFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateInteractionConcreteConePryOutFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionAnchorProofDocument(IAnchorProofETAD proof)
        {
            // No anchor interaction document exists for ETA, so callers get null.
            return null;
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionConnectionAnchorChannelProofDocument(IAnchorProofETAD proof)
        {
            // Unlike the null returns above, this case throws NotSupportedException, so callers
            // must not request channel-connection interaction for ETA.
            throw new NotSupportedException("Wird bei ETA nicht unterstützt.");
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateConcreteCollapseConcreteEdgeParallelFailureProofDocument(proof);
        }

        Document IAnchorDocumentFactory<IAnchorProofETAD>.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(IAnchorProofETAD proof)
        {
            return Anchors.CreateInteractionConcreteConeConcreteEdgeParallelFailureProofDocument(proof);
        }
        #endregion

        /// <summary>
        /// Builds the geometry check result as a single paragraph whose heading and body depend on
        /// IsSuccessful.
        /// </summary>
        public Document CreateGeometryDocument(IRailValidationProof proof)
        {
            var document = new Document();
            var messageList = new List<string>();

            if(proof.IsSuccessful)
            {
                // On success the same resource text serves as the heading and, after a blank line,
                // as the only body line.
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

                // Each validation message is written in red in list order. An empty MessageList
                // leaves only the heading and the blank line.
                for (int i = 0; i < proof.MessageList.Count; i++)
                {
                    paragraph.AddLine(proof.MessageList[i].Message, Color.Red);
                }
            }

            return document;
        }

        /// <summary>
        /// Builds the local lip-flexure report for one bolt diameter: a diameter heading, an
        /// overall verdict, then a block of paragraphs for each load entry whose diameter matches.
        /// </summary>
        public Document CreateLocalFlexureOfChannelLipsProofDocument(ILocalFlexureOfLipsProofTotalETAD proof,
                                                                     Linear boltDiameter)
        {
            int index = proof.GetMaxProofBoltIndex(boltDiameter);
            var document = new Document();

            var linearUnit = MeasurementService.MainLinearUnit;
            var pointloadUnit = MeasurementService.MainPointloadUnit;
            var pointMomentUnit = MeasurementService.MainPointMomentUnit;

            var paragraph = new Paragraph();
            paragraph.AddLine(string.Format("[{0} - {1}]", boltDiameter.ToString(linearUnit), GeneralResource.ScrewDiameter));
            document.Blocks.Add(paragraph);

            var lists = proof.GetProofOfDiameter(boltDiameter);
            // An empty list counts as not successful; otherwise every proof must succeed.
            var successful = (lists.Count > 0) && (lists.All(p => p.IsSuccessful));

            paragraph.AddLine();

            // The verdict line is appended to the heading paragraph, below the blank line.
            if (successful)
            {
                paragraph.AddLine(GeneralResource.VerificationOfChannelLipsSuccessful, Color.Green);
            }
            else
            {
                paragraph.AddLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, Color.Red);
            }

            // Diameters are compared in millimetres with a 0.0001 mm tolerance instead of exact
            // equality, so 12 mm and 12.00005 mm still match.
            foreach (var list in lists.Where(dp => Math.Abs(boltDiameter[Linear.mm] - dp.BoltDiameter[Linear.mm]) <= 0.0001))
            {
                // These two lines go into whichever paragraph the variable still holds: the
                // heading paragraph on the first pass and the previous interaction paragraph on
                // later passes. As a result, each block is introduced by a repeat of the diameter
                // heading.
                paragraph.AddLine();
                paragraph.AddLine(string.Format("[{0} - {1}]", boltDiameter.ToString(linearUnit), GeneralResource.ScrewDiameter));

                // The load number is the 1-based position in the full lists collection, not in the
                // filtered sequence. For example, the third entry of lists is labelled load 3 even
                // if earlier entries were filtered out.
                paragraph = createParagraph(string.Format("[{0}]", string.Format(GeneralResource.Load, lists.IndexOf(list) + 1)),
                                            new System.Collections.DictionaryEntry("s_sl", list.s_sl.ToString(linearUnit)),
                                            new System.Collections.DictionaryEntry("s_sr", list.s_sr.ToString(linearUnit)),
                                            new System.Collections.DictionaryEntry("min_s_s", list.min_s_s.ToString(linearUnit)),
                                            new System.Collections.DictionaryEntry("s_slb", list.s_slb.ToString(linearUnit)));

                document.Blocks.Add(paragraph);

                // Spacing details are printed only when the bolt-distance check failed. Left and
                // right spacing are tested separately in millimetres, so one or two red lines may
                // follow.
                if (list.IsBoltDistanceSuccessful == false)
                {
                    if (list.s_sl[Linear.mm] < list.min_s_s[Linear.mm])
                    {
                        string text = string.Format("s_sl = {0} < {1} = min_s_s", list.s_sl.ToString(linearUnit), list.min_s_s.ToString(linearUnit));
                        paragraph = createParagraph(text);
                        paragraph.Foreground = Color.Red;
                        document.Blocks.Add(paragraph);
                    }

                    if (list.s_sr[Linear.mm] < list.min_s_s[Linear.mm])
                    {
                        string text = string.Format("s_sr = {0} < {1} = min_s_s", list.s_sr.ToString(linearUnit), list.min_s_s.ToString(linearUnit));
                        paragraph = createParagraph(text);
                        paragraph.Foreground = Color.Red;
                        document.Blocks.Add(paragraph);
                    }
                }

                paragraph = createParagraph(GeneralResource.Influence,
                                            new System.Collections.DictionaryEntry("Nd", list.Nd.ToString(pointloadUnit)),
                                            new System.Collections.DictionaryEntry("Vd", list.Vd.ToString(pointloadUnit)));
                document.Blocks.Add(paragraph);

                // GammaMs_l uses the pattern 0.0##, so 1.8 prints as 1.8, 1.25 as 1.25 and 1 as
                // 1.0.
                paragraph = createParagraph(GeneralResource.TensionProof,
                                            new System.Collections.DictionaryEntry("NRk_sc", list.NRk_s_c.ToString(pointloadUnit)),
                                            new System.Collections.DictionaryEntry("NRk_s_l", list.NRk_s_l.ToString(pointloadUnit)),
                                            new System.Collections.DictionaryEntry("GammaMs_l", list.GammaMs_l.ToString("0.0##")),
                                            new System.Collections.DictionaryEntry("NRd_s_l", list.NRd_s_l.ToString(pointloadUnit)));
                // The utilization line is added to the tension paragraph before that paragraph is
                // placed in the document.
                printBetaWithKey("BetaNRd_s_l", list.BetaNRd_s_l, paragraph);

                document.Blocks.Add(paragraph);

                paragraph = createParagraph(GeneralResource.ShearProof,
                                            new System.Collections.DictionaryEntry("VRk_s_l", list.VRk_s_l.ToString(pointloadUnit)),
                                            new System.Collections.DictionaryEntry("GammaMs_l", list.GammaMs_l),
                                            new System.Collections.DictionaryEntry("VRd_s_l", list.VRd_s_l.ToString(pointloadUnit)));
                printBetaWithKey("BetaVRd_s_l", list.BetaVRd_s_l, paragraph);

                document.Blocks.Add(paragraph);

                // No key/value pairs are passed, so the interaction paragraph holds only its
                // heading and the inter_s_l utilization line.
                paragraph = createParagraph(GeneralResource.Interaction, null);
                printBetaWithKey("inter_s_l", list.inter_s_l, paragraph);

                document.Blocks.Add(paragraph);
            }

            return document;
        }

        /// <summary>
        /// Builds the bending resistance report. A null proof yields an empty document rather than
        /// an exception.
        /// </summary>
        public Document CreateBendingResistanceProofDocument(IBendingResistanceChannelProofETAD proof)
        {
            var document = new Document();
            if (proof != null)
            {
                var linearUnit = MeasurementService.MainLinearUnit;
                var pointloadUnit = MeasurementService.MainPointloadUnit;
                var pointMomentUnit = MeasurementService.MainPointMomentUnit;

                Paragraph paragraph = new Paragraph();

                if (proof.IsSuccessful == true)
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingSuccessful, Color.Green);
                }
                else
                {
                    paragraph.AddLine(GeneralResource.VerificationOfBendingNotSuccessful, Color.Red);
                }
                document.Blocks.Add(paragraph);
                paragraph.AddLine();

                // Without point loads only the offset dx is shown. Otherwise the absolute position
                // xs1 is the first point load's x plus dx in the main linear unit, rounded to a
                // whole number: x = 250 and dx = 30 in mm gives xs1 = 280 mm.
                if (Position.Loads.Pointloads.Count == 0)
                {
                    string text = string.Format("{1}: dx = {0}",
                                                proof.dx.ToString(linearUnit),
                                                GeneralResource.LoadOffset);
                    paragraph.AddLine(text);
                }
                else
                {
                    string text = string.Format("{0}: dx = {1}; xs1 = {2:0} {3}",
                                                GeneralResource.LoadOffset,
                                                proof.dx.ToString(linearUnit),
                                                Position.Loads.Pointloads[0].x[linearUnit] + proof.dx[linearUnit],
                                                linearUnit.Symbol);
                    paragraph.AddLine(text);
                }

                paragraph = createParagraph(GeneralResource.Influence,
                                            new System.Collections.DictionaryEntry("maxMEd", proof.maxMEd.ToString(pointMomentUnit)));
                document.Blocks.Add(paragraph);

                // Gamma_Ms_flex uses the pattern 0.0##, like the lip-flexure tension block, so a
                // factor of 1.15 prints as 1.15 and 1 as 1.0.
                paragraph = createParagraph(GeneralResource.Proof,
                                            new System.Collections.DictionaryEntry("MRk_s_flex", proof.MRk_s_flex.ToString(pointMomentUnit)),
                                            new System.Collections.DictionaryEntry("Gamma_Ms_flex", proof.Gamma_Ms_flex.ToString("0.0##")),
                                            new System.Collections.DictionaryEntry("MRd_s_flex", proof.MRd_s_flex.ToString(pointMomentUnit)));
                document.Blocks.Add(paragraph);

                // The BetaM_flex utilization is written into the proof paragraph object that was
                // added to the document just above.
                printBetaWithKey("BetaM_flex", proof.BetaM_flex, paragraph);
            }


            return document;
        }
    }
}
