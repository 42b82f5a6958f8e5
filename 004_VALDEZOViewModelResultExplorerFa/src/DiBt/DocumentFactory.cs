/*
 * Builds the rich-text result documents that a result explorer shows for rail, bolt, channel-lip
 * and bending proofs, turning proof interfaces into FentaVan Document objects. Each public method
 * starts a new Document, adds a coloured success or failure headline, and then appends labelled
 * paragraphs of key/value pairs and beta utilisation lines. Values are formatted with the main
 * linear, point-load and point-moment units taken from MeasurementService. Some rows and sections
 * are shown only when the current Position has certain settings: fatigue loading adds the delta-N
 * rows, and stand-off fixing adds the moment section. The methods keep no state between calls, so
 * they can be called in any order.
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
using System.Linq;
using Document = FentaVan.Documents.Model.Document;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.DiBt
{
    /// <summary>
    /// Document factory for the DiBt result views; the paragraph and beta helpers it calls
    /// (createParagraph, printBeta, printBetaWithKey) and the Position it reads are not declared in
    /// this class.
    /// </summary>
    public class DocumentFactory : AbstractDocumentFactory
    {
        #region Constructors

        /// <summary>
        /// Passes the DiBt variable-name set to the base constructor; the helpers that build
        /// key/value paragraphs use that set.
        /// </summary>
        public DocumentFactory() : base(DocumentVarnameFactory.DiBt)
        { }

        #endregion

        #region Public methods

        /// <summary>
        /// Produces a one-paragraph summary with only the overall bolt verdict: a green success
        /// line or a red failure line, with no numeric details.
        /// </summary>
        public Document CreateBoltsDocument(IBoltProofTotalDIBt proof)
        {
            var doc = new Document();
            var unprocessed = new System.Collections.Generic.List<string>();

            // Start of proof
            if (proof.IsSuccessful)
            {
                var p = new Paragraph();
                doc.Blocks.Add(p);
                p.AddLine(GeneralResource.VerificationOfScrewSuccessful, Color.Green);
            }
            else
            {
                var p = new Paragraph();
                doc.Blocks.Add(p);
                p.AddLine(GeneralResource.VerificationOfScrewNotSuccessful, Color.Red);
            }

            return doc;
        }

        /// <summary>
        /// On success, writes the "all conditions complied" heading and then a blank line and the
        /// same text again; on failure, writes the Conditions heading followed by every message of
        /// the proof.
        /// </summary>
        public Document CreateGeometryDocument(IRailValidationProof proof)
        {
            var doc = new Document();
            var unprocessed = new System.Collections.Generic.List<string>();

            if (proof.IsSuccessful)
            {
                // Nachweis erfolgreich

                var p = createParagraph(GeneralResource.AllNecessaryConditionsAreComplied, new DictionaryEntry[] { });
                doc.Blocks.Add(p);


                p.AddLine();
                p.AddLine(GeneralResource.AllNecessaryConditionsAreComplied);
            }
            else
            {
                // Nachweis nicht erfolgreich

                var p = createParagraph(GeneralResource.Conditions, new DictionaryEntry[] { });
                doc.Blocks.Add(p);

                p.AddLine();
                // Each entry of MessageList becomes its own red bold line, in list order; an empty
                // list leaves only the heading and a blank line.
                for (int i = 0; i < proof.MessageList.Count; i++)
                {
                    p.AddLine(proof.MessageList[i].Message, Color.Red, isBold: true);
                }
            }

            return doc;
        }

        /// <summary>
        /// Summarises a set of rail proof points with one verdict line.
        /// </summary>
        public Document CreateProofPointsDocument(ICollection<IRailProofPoint> proofs)
        {
            // Enumerable.All returns true for an empty collection, so an empty proofs set produces
            // the green "all proof points successful" line.
            var doc = new Document();
            var unprocessed = new System.Collections.Generic.List<string>();

            // Start of proof
            if (proofs.All(proof => proof.IsSuccessful))
            {
                var p = new Paragraph();
                doc.Blocks.Add(p);
                p.AddLine(GeneralResource.VerificationOfAllProofPointsSuccessful, Color.Green);
            }
            else
            {
                var p = new Paragraph();
                doc.Blocks.Add(p);
                p.AddLine(GeneralResource.VerificationOfAllProofPointsNotSuccessful, Color.Red);
            }

            return doc;
        }

        /// <summary>
        /// Writes the full detail for one rail proof point, with a layout that depends on its
        /// runtime type: single load or load pair.
        /// </summary>
        public Document CreateProofPointWithIndexDocument(IRailProofPoint proofPoint)
        {
            MeasurementUnit<Linear> lengthUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> loadUnit = MeasurementService.MainPointloadUnit;
            // When the position's additional load proof is fatigue loading, this flag adds the
            // delta-N influence rows, the permitted delta-N row and the beta_dN utilisation line
            // in both branches below.
            bool useAdditionalLoadProof = Position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading);

            // The first paragraph holds the bold verdict, and the position lines written in the
            // type branches below are appended to it.
            var doc = new Document();

            // Start of proof
            var p = new Paragraph();
            doc.Blocks.Add(p);
            if (proofPoint.IsSuccessful)
                p.AddLine(GeneralResource.VerificationOfProofPointSuccessful, Color.Green, isBold: true);
            else
                p.AddLine(GeneralResource.VerificationOfProofPointNotSuccessful, Color.Red, isBold: true);

            // Single-load proof points: shows the x and s positions, then the design forces, then
            // the angle with the acting and resisting forces, then the utilisations.
            if (proofPoint is IRailProofPointDIBtSingleLoad ppsingle)
            {
                p.AddLine($"{GeneralResource.ProofPointPosition}: x = {ppsingle.Load.x.ToString(lengthUnit)}");
                p.AddLine($"{GeneralResource.ProofPointPosition}: s = {ppsingle.Load.s.ToString(lengthUnit)}");

                // Design forces of the single load in the main point-load unit: F_z,d from Nd,
                // F_x,d from Nxd and F_y,d from Vd.
                var pairs = new List<DictionaryEntry>();

                pairs.Add(new DictionaryEntry("F_z,d", ppsingle.Load.Nd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_x,d", ppsingle.Load.Nxd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_y,d", ppsingle.Load.Vd.ToString(loadUnit)));

                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("d_N", ppsingle.Load.Delta_N.ToString(loadUnit)));

                p = createParagraph(GeneralResource.Influence, pairs.ToArray());
                doc.Blocks.Add(p);

                pairs = new List<DictionaryEntry>();

                // The angle is always formatted in degrees, whatever the main length unit is.
                pairs.Add(new DictionaryEntry("angle", ppsingle.AngleBeta.ToString(Degree.DEG)));
                pairs.Add(new DictionaryEntry("F_Ed", ppsingle.FEd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_Rd", ppsingle.FRd.ToString(loadUnit)));

                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("zul_dN", ppsingle.zulDeltaN.ToString(loadUnit)));

                p = createParagraph(GeneralResource.ProofPointSingleLoad, pairs.ToArray());
                doc.Blocks.Add(p);

                // A fresh paragraph collects the beta utilisation lines so they appear as their
                // own block after the single-load table.
                p = new Paragraph();

                printBeta("beta_FRd", ppsingle.BetaFRd, p);
                if (useAdditionalLoadProof)
                    printBeta("beta_dN", ppsingle.BetaDeltaN, p);

                doc.Blocks.Add(p);
            }

            // Load-pair proof points: each position and force is listed twice, suffixed 1 and 2
            // for the two loads of the pair.
            if (proofPoint is IRailProofPointDIBtLoadPair ppduo)
            {
                p.AddLine($"{GeneralResource.ProofPointPosition}: x1 = {ppduo.Load1.x.ToString(lengthUnit)}");
                p.AddLine($"{GeneralResource.ProofPointPosition}: x2 = {ppduo.Load2.x.ToString(lengthUnit)}");
                p.AddLine($"{GeneralResource.ProofPointPosition}: s1 = {ppduo.Load1.s.ToString(lengthUnit)}");
                p.AddLine($"{GeneralResource.ProofPointPosition}: s2 = {ppduo.Load2.s.ToString(lengthUnit)}");

                var pairs = new List<DictionaryEntry>();

                pairs.Add(new DictionaryEntry("F_z,d1", ppduo.Load1.Nd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_z,d2", ppduo.Load2.Nd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_x,d1", ppduo.Load1.Nxd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_x,d2", ppduo.Load2.Nxd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_y,d1", ppduo.Load1.Vd.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_y,d2", ppduo.Load2.Vd.ToString(loadUnit)));

                // The two delta-N rows are guarded separately, but they use the same flag, so both
                // appear or neither does.
                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("d_N1", ppduo.Load1.Delta_N.ToString(loadUnit)));

                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("d_N2", ppduo.Load2.Delta_N.ToString(loadUnit)));

                p = createParagraph(GeneralResource.Influence, pairs.ToArray());
                doc.Blocks.Add(p);

                pairs = new List<DictionaryEntry>();

                // Only the first angle and first acting force are listed, together with the b1, b2
                // and p lengths and the governing F_Ed,max that is compared with F_Rd.
                pairs.Add(new DictionaryEntry("angle1", ppduo.AngleBeta1.ToString(Degree.DEG)));
                pairs.Add(new DictionaryEntry("F_Ed1", ppduo.FEd1.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("b1", ppduo.b1.ToString(lengthUnit)));
                pairs.Add(new DictionaryEntry("b2", ppduo.b2.ToString(lengthUnit)));
                pairs.Add(new DictionaryEntry("p", ppduo.p.ToString(lengthUnit)));

                pairs.Add(new DictionaryEntry("F_Ed,max", ppduo.FEdmax.ToString(loadUnit)));
                pairs.Add(new DictionaryEntry("F_Rd", ppduo.FRd.ToString(loadUnit)));

                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("d_Nmax", ppduo.DeltaNmax.ToString(loadUnit)));

                if (useAdditionalLoadProof)
                    pairs.Add(new DictionaryEntry("zul_dN", ppduo.zulDeltaN.ToString(loadUnit)));

                p = createParagraph(GeneralResource.ProofPointLoadPair, pairs.ToArray());
                doc.Blocks.Add(p);

                p = new Paragraph();

                printBeta("beta_FRd", ppduo.BetaFRd, p);

                if (useAdditionalLoadProof)
                    printBeta("beta_dN", ppduo.BetaDeltaN, p);

                doc.Blocks.Add(p);
            }

            return doc;
        }

        /// <summary>
        /// Writes the detail document for the governing proof of one bolt at a given index: name,
        /// diameter, verdict, position, influences, screw proof, an optional stand-off section and
        /// fire exposure.
        /// </summary>
        public Document CreateBoltProofWithIndexDocument(IBoltProofperLoadDIBt boltProof, int boltIndex)
        {
            var doc = new Document();

            // When boltProof is null or has no selected proof, an empty Document is returned,
            // because every section below reads SelectedProof.
            if (boltProof?.SelectedProof == null)
                return doc;

            var lengthUnit = MeasurementService.MainLinearUnit;
            var loadUnit = MeasurementService.MainPointloadUnit;
            var pointMomentUnit = MeasurementService.MainPointMomentUnit;

            // Bolt name
            var p = new Paragraph();
            // Bolt name in square brackets as its own paragraph, followed by the diameter in the
            // main length unit.
            p.AddLine($"[{boltProof.SelectedProof.Bolt.Name}]");
            doc.Blocks.Add(p);

            // Bolt/-diameter
            p = new Paragraph();
            p.AddLine($"[{boltProof.SelectedProof.Bolt.Geometry.Diameter.ToString(lengthUnit)} - {GeneralResource.ScrewDiameter}]");
            doc.Blocks.Add(p);

            p = new Paragraph();
            // Start of proof
            if (boltProof.IsSuccessful)
                p.AddLine(GeneralResource.VerificationOfScrewSuccessful, Color.Green, isBold: true);
            else
                p.AddLine(GeneralResource.VerificationOfScrewNotSuccessful, Color.Red, isBold: true);

            doc.Blocks.Add(p);

            p = createParagraph(GeneralResource.Verification, new DictionaryEntry[] { });
            // boltIndex is zero-based, and it is shown one-based: index 0 is printed as "= 1".
            p.AddLine($"{GeneralResource.Index} ({GeneralResource.LeftSided}) = {boltIndex + 1}");
            p.AddLine($"{GeneralResource.Distance} ({GeneralResource.LeftSided}) = {boltProof.x.ToString(lengthUnit)}");
            doc.Blocks.Add(p);

            var pairs = new List<DictionaryEntry>();

            // Design forces of the selected proof's load: Nd, Nxd and Vd, shown as F_z,d, F_x,d
            // and F_y,d.
            pairs.Add(new DictionaryEntry("F_z,d", boltProof.SelectedProof.Load.Nd.ToString(loadUnit)));
            pairs.Add(new DictionaryEntry("F_x,d", boltProof.SelectedProof.Load.Nxd.ToString(loadUnit)));
            pairs.Add(new DictionaryEntry("F_y,d", boltProof.SelectedProof.Load.Vd.ToString(loadUnit)));

            p = createParagraph(GeneralResource.Influence, pairs.ToArray());
            doc.Blocks.Add(p);

            pairs = new List<DictionaryEntry>();
            pairs.Add(new DictionaryEntry("angle", boltProof.SelectedProof.AngleBeta.ToString(Degree.DEG)));
            pairs.Add(new DictionaryEntry("F_Ed", boltProof.SelectedProof.FEd.ToString(loadUnit)));
            pairs.Add(new DictionaryEntry("F_Rd", boltProof.SelectedProof.FRd.ToString(loadUnit)));
            p = createParagraph(GeneralResource.ScrewProof, pairs.ToArray());
            doc.Blocks.Add(p);

            p = new Paragraph();
            printBeta("beta_FRd", boltProof.SelectedProof.BetaFRd, p);
            doc.Blocks.Add(p);

            // With stand off fixing, arm moment/normal forces
            if (Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[lengthUnit] > 0.001) // c_v
            {
                pairs = new List<DictionaryEntry>();
                pairs.Add(new DictionaryEntry("M_Ed", boltProof.SelectedProof.MEd.ToString(pointMomentUnit)));
                pairs.Add(new DictionaryEntry("M_Rd", boltProof.SelectedProof.MRd.ToString(pointMomentUnit)));
                // N_Rd is listed only when it exceeds 1e-5 kN; the same test below decides whether
                // beta_NEd is printed, so the row and its utilisation appear together.
                if (boltProof.SelectedProof.NRd.Value(Pointload.kN) > 1e-5)
                    pairs.Add(new DictionaryEntry("N_Rd", boltProof.SelectedProof.NRd.ToString(loadUnit)));
                // The section title joins the screw proof text and the stand-off fixing text
                // directly, with nothing inserted between them.
                p = createParagraph(GeneralResource.ScrewProof + GeneralResource.WithStandOffFixing, pairs.ToArray());
                doc.Blocks.Add(p);

                p = new Paragraph();
                printBeta("beta_MRd", boltProof.SelectedProof.BetaMRd, p);
                if (boltProof.SelectedProof.NRd.Value(Pointload.kN) > 1e-5)
                    printBeta("beta_NEd", boltProof.SelectedProof.BetaNEd, p);
                doc.Blocks.Add(p);
            }

            // The fire exposure section is always written for a selected proof: F_FR against its
            // permitted value zul_FFR, then beta_FFR.
            pairs = new List<DictionaryEntry>();
            pairs.Add(new DictionaryEntry("F_FR", boltProof.SelectedProof.FFR.ToString(loadUnit)));
            pairs.Add(new DictionaryEntry("zul_FFR", boltProof.SelectedProof.zulFFR.ToString(loadUnit)));

            p = createParagraph(GeneralResource.FireExposure, pairs.ToArray());
            doc.Blocks.Add(p);

            p = new Paragraph();
            printBeta("beta_FFR", boltProof.SelectedProof.BetaFFR, p);
            doc.Blocks.Add(p);

            return doc;
        }

        /// <summary>
        /// Writes the local flexure check of the channel lips for one bolt diameter, with one block
        /// for each load entry of that diameter.
        /// </summary>
        public Document CreateLocalFlexureOfChannelLipsProofDocument(ILocalFlexureOfLipsProofTotalEOTA proof, Linear boltDiameter)
        {
            int ndx = proof.GetMaxProofBoltIndex(boltDiameter);

            var doc = new Document();

            if ((object)ndx != null)
            {
                var lengthUnit = MeasurementService.MainLinearUnit;
                var loadUnit = MeasurementService.MainPointloadUnit;
                var pointMomentUnit = MeasurementService.MainPointMomentUnit;

                // Bolt/-diameter
                var p = new Paragraph();
                // The diameter heading paragraph also receives the verdict lines below.
                p.AddLine($"[{boltDiameter.ToString(lengthUnit)} - {GeneralResource.ScrewDiameter}]");
                doc.Blocks.Add(p);

                // Takes the proof entries for this diameter; isSuccessful needs at least one
                // entry, and every entry must be successful, so an empty result shows the red
                // failure line.
                var dps = proof.GetProofOfDiameter(boltDiameter);

                bool isSuccessful = dps.Count > 0 && dps.All(bp => bp.IsSuccessful);

                // Start of proof
                p.AddLine();
                if (isSuccessful)
                    p.AddLine(GeneralResource.VerificationOfChannelLipsSuccessful, Color.Green, isBold: true);
                else
                    p.AddLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, Color.Red, isBold: true);

                // Keeps only the entries whose BoltDiameter is within 1e-4 mm of the requested
                // diameter; e.g. 10.00005 mm matches 10 mm, but 10.001 mm does not.
                foreach (var dp in dps.Where(dp => Math.Abs(boltDiameter.Value(Linear.mm) - dp.BoltDiameter.Value(Linear.mm)) <= 1e-4))
                {
                    p.AddLine();
                    // This paragraph is later replaced by the table returned from createParagraph.
                    p.AddLine($"[{boltDiameter.ToString(lengthUnit)} - {GeneralResource.ScrewDiameter}]");
                    // The load label uses the entry's position in the whole dps list plus one, so
                    // the second entry is labelled with 2. A negative BoltDistance is shown as
                    // positive infinity with the unit symbol, not as a length.
                    p = createParagraph($"[{string.Format(GeneralResource.Load, dps.IndexOf(dp) + 1)}]", new DictionaryEntry[] { new DictionaryEntry("s_cbol", dp.s_cbol.ToString(lengthUnit)), new DictionaryEntry("s_cbor", dp.s_cbor.ToString(lengthUnit)), new DictionaryEntry("min_s_s", dp.min_s_s.ToString(lengthUnit)), new DictionaryEntry("s_cbo", dp.BoltDistance.ValueSI >= 0d ? dp.BoltDistance.ToString(lengthUnit) : $"{double.PositiveInfinity} {lengthUnit.Symbol}") });
                    doc.Blocks.Add(p);

                    // When the bolt distance check fails, each edge distance (left s_cbol, right
                    // s_cbor) below min_s_s gets its own red paragraph stating the inequality;
                    // both are compared in millimetres.
                    if (!dp.IsBoltDistanceSuccessful)
                    {
                        if (dp.s_cbol.Value(Linear.mm) < dp.min_s_s.Value(Linear.mm))
                        {
                            var t = $"s_cbol = {dp.s_cbol.ToString(lengthUnit)} < {dp.min_s_s.ToString(lengthUnit)} = min_s_s";
                            p = createParagraph(t, new DictionaryEntry[] { });
                            p.Foreground = Color.Red;
                            doc.Blocks.Add(p);
                        }

                        if (dp.s_cbor.Value(Linear.mm) < dp.min_s_s.Value(Linear.mm))
                        {
                            var t = $"s_cbor = {dp.s_cbor.ToString(lengthUnit)} < {dp.min_s_s.ToString(lengthUnit)} = min_s_s";
                            p = createParagraph(t, new DictionaryEntry[] { });
                            p.Foreground = Color.Red;
                            doc.Blocks.Add(p);
                        }
                    }

                    // Influence table for this entry: axial force Nd and shear Vd in the load
                    // unit, and the channel moment MchEd in the moment unit.
                    p = createParagraph(GeneralResource.Influence, new DictionaryEntry[] { new DictionaryEntry("Nd", dp.Nd.ToString(loadUnit)), new DictionaryEntry("Vd", dp.Vd.ToString(loadUnit)), new DictionaryEntry("MchEd", dp.MchEd.ToString(pointMomentUnit)) });
                    doc.Blocks.Add(p);

                    // Psi_1N uses the "0.0##" format, so 1 prints as "1.0" and 1.2345 as "1.235".
                    // GammaMs_l is passed as its raw value, with no format or unit.
                    p = createParagraph(GeneralResource.TensionProof, new DictionaryEntry[] { new DictionaryEntry("N0Rk_s_l", dp.N0Rk_s_l.ToString(loadUnit)), new DictionaryEntry("s_1N", dp.s_1.ToString(lengthUnit)), new DictionaryEntry("Psi_1N", dp.Psi_1N.ToString("0.0##")), new DictionaryEntry("NRk_s_l", dp.NRk_s_l.ToString(loadUnit)), new DictionaryEntry("GammaMs_l", dp.GammaMs_l), new DictionaryEntry("NRd_s_l", dp.NRd_s_l.ToString(loadUnit)) });
                    printBetaWithKey("BetaNRd_s_l", dp.BetaNRd_s_l, p);
                    doc.Blocks.Add(p);

                    // The shear proof repeats the same GammaMs_l factor next to the characteristic
                    // and design shear resistance of the lips.
                    p = createParagraph(GeneralResource.ShearProof, new DictionaryEntry[] { new DictionaryEntry("VRk_s_l", dp.VRk_s_l.ToString(loadUnit)), new DictionaryEntry("GammaMs_l", dp.GammaMs_l), new DictionaryEntry("VRd_s_l", dp.VRd_s_l.ToString(loadUnit)) });
                    printBetaWithKey("BetaVRd_s_l", dp.BetaVRd_s_l, p);
                    doc.Blocks.Add(p);

                    // k13 is formatted with "0", so it is rounded to a whole number. The three
                    // interaction betas are appended to the same paragraph, in the order they are
                    // written.
                    p = createParagraph(GeneralResource.Interaction, new DictionaryEntry[] { new DictionaryEntry("k13", dp.k13.ToString("0")), new DictionaryEntry("MRd_s_flex", dp.MRd_s_flex.ToString(pointMomentUnit)), new DictionaryEntry("red_VRd_s_l", dp.red_VRd_s_l.ToString(loadUnit)) });
                    printBetaWithKey("Beta_NM", dp.Beta_NM, p);
                    printBetaWithKey("Beta_NMk13_Vk13", dp.Beta_NMk13_Vk13, p);
                    printBetaWithKey("Beta_NM2_redV2", dp.Beta_NM2_redV2, p);
                    doc.Blocks.Add(p);
                }
            }

            return doc;
        }

        /// <summary>
        /// Writes the bending resistance check of the channel; a null proof returns an empty
        /// Document.
        /// </summary>
        public Document CreateBendingResistanceProofDocument(IBendingResistanceChannelProofEOTA proof)
        {
            var doc = new Document();

            if (proof != null)
            {
                var lengthUnit = MeasurementService.MainLinearUnit;
                var loadUnit = MeasurementService.MainPointloadUnit;
                var pointMomentUnit = MeasurementService.MainPointMomentUnit;

                // Start of proof
                var p = new Paragraph();
                if (proof.IsSuccessful)
                    p.AddLine(GeneralResource.VerificationOfBendingSuccessful, Color.Green, isBold: true);
                else
                    p.AddLine(GeneralResource.VerificationOfBendingNotSuccessful, Color.Red, isBold: true);

                doc.Blocks.Add(p);

                // With no point loads, only the offset dx is printed. Otherwise, xs1 is the x of
                // the first point load plus dx, both in the main length unit, with no decimals;
                // e.g. x = 500 and dx = 12.4 give "xs1 = 512".
                p.AddLine();
                if (Position.Loads.Pointloads.Count == 0)
                {
                    p.AddLine($"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(lengthUnit)}");
                }
                else
                {
                    p.AddLine($"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(lengthUnit)}; xs1 = {Position.Loads.Pointloads[0].x[lengthUnit] + proof.dx.Value(lengthUnit):0} {lengthUnit.Symbol}");
                }

                p = createParagraph(GeneralResource.Influence, new DictionaryEntry[] { new DictionaryEntry("maxMEd", proof.maxMEd.ToString(pointMomentUnit)) });
                doc.Blocks.Add(p);

                // Gamma_Ms_flex is shown with "0.0##", so 1.15 prints as "1.15" and 1 as "1.0".
                p = createParagraph(GeneralResource.Proof, new DictionaryEntry[] { new DictionaryEntry("MRk_s_flex", proof.MRk_s_flex.ToString(pointMomentUnit)), new DictionaryEntry("Gamma_Ms_flex", proof.Gamma_Ms_flex.ToString("0.0##")), new DictionaryEntry("MRd_s_flex", proof.MRd_s_flex.ToString(pointMomentUnit)) });
                doc.Blocks.Add(p);

                // p has already been added to doc.Blocks, so the BetaM_flex line still lands at
                // the end of the proof paragraph, in the same way that lines added after
                // Blocks.Add do elsewhere in this class.
                printBetaWithKey("BetaM_flex", proof.BetaM_flex, p);
            }

            return doc;
        }

        #endregion
    }
}
