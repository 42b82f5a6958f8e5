/*
 * Builds seismic report documents for channel proofs. Each override turns a proof object into a
 * Document made of Paragraph blocks: a coloured verdict line comes first, then labelled key/value
 * paragraphs built by createParagraph, with beta lines added by printBetaWithKey. The constructor
 * assigns seismic bolt and anchor factories. Both methods return an empty Document when there is
 * nothing to report, which happens when the max bolt index is null or the proof is null. Units are
 * read from MeasurementService at the start of each build.
 */
using System;
using System.Collections;
using System.Linq;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Eota
{
    public class SeismicDocumentFactory : DocumentFactory
    {
        #region Constructor

        public SeismicDocumentFactory()
        {
            // Sets Bolts and Anchors to the seismic factory types when the object is created.
            Bolts = new SeismicBoltFactory();
            Anchors = new SeismicAnchorFactory();
        }

        #endregion Constructor

        #region Override methods

        /// <summary>
        /// Reports the local lip flexure proofs for one bolt diameter: a header and overall
        /// verdict, then for each matching bolt proof its geometry, influences, tension, shear y,
        /// optional shear x and interaction paragraphs.
        /// </summary>
        public override Document CreateLocalFlexureOfChannelLipsProofDocument(ILocalFlexureOfLipsProofTotalEOTA proof, Linear boltDiameter)
        {
            // The index value is not used below; only whether it is null matters, and a null
            // result yields an empty Document.
            var maxProofBoltIndex = proof.GetMaxProofBoltIndex(boltDiameter);

            var documentCollector = new Document();

            if (maxProofBoltIndex != null)
            {
                var mUnit = MeasurementService.MainLinearUnit;
                var mUnitPointLoad = MeasurementService.MainPointloadUnit;
                var mUnitPointMoment = MeasurementService.MainPointMomentUnit;

                //Diameter name
                var p = new Paragraph();
                p.AddLine($"[{boltDiameter.ToString(mUnit)} - {GeneralResource.ScrewDiameter}]");
                documentCollector.Blocks.Add(p);

                // The verdict below is taken over this whole list, before the diameter filter is
                // applied.
                var dataPoints = proof.GetProofOfDiameter(boltDiameter);

                // An empty proof list reports the lips as not successful; otherwise every proof
                // must succeed.
                if (dataPoints.Count > 0 && dataPoints.All(dp => dp.IsSuccessful))
                {
                    p.AddLine();
                    p.AddLine(GeneralResource.VerificationOfChannelLipsSuccessful, Color.Green,
                        true, false, false, false);
                }
                else

                {
                    p.AddLine();
                    p.AddLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, Color.Red,
                        true, false, false, false);
                }

                // Keeps only bolt-level proofs whose diameter matches within 0.0001 mm, compared
                // in millimetres; e.g. 10 mm against 10.00005 mm matches, 10.001 mm does not.
                var dataPointsOfBoltDiameter = dataPoints.OfType<ILocalFlexureOfLipsBoltProofEOTA>()
                    .Where(dp => Math.Abs(boltDiameter.Value(Linear.mm) - dp.BoltDiameter.Value(Linear.mm)) <= 0.0001).ToList();

                foreach (var loadPointProof in dataPointsOfBoltDiameter)
                {
                    // p still refers to the last paragraph added (the header on the first pass,
                    // the previous interaction paragraph afterwards), so these lines are appended
                    // to that existing block.
                    p.AddLine();
                    p.AddLine($"[{boltDiameter.ToString(mUnit)} - {GeneralResource.ScrewDiameter}]");

                    // The load number is the proof's position in the unfiltered dataPoints list
                    // plus one, so numbers can skip; e.g. proofs at positions 0 and 2 are labelled
                    // 1 and 3. A negative BoltDistance is printed as infinity followed by the
                    // linear unit symbol.
                    p = createParagraph($"[{string.Format(GeneralResource.Load, dataPoints.IndexOf(loadPointProof) + 1)}]"
                        , new DictionaryEntry("s_cbol", loadPointProof.s_cbol.ToString(mUnit)), new DictionaryEntry("s_cbor", loadPointProof.s_cbor.ToString(mUnit))
                        , new DictionaryEntry("min_s_s", loadPointProof.min_s_s.ToString(mUnit))
                        , new DictionaryEntry("s_cbo", loadPointProof.BoltDistance.ValueSI >= 0 ? loadPointProof.BoltDistance.ToString(mUnit) : $"{double.PositiveInfinity} {mUnit.Symbol}")
                    );

                    documentCollector.Blocks.Add(p);

                    // Each edge distance is checked against min_s_s on its own in mm, so one or
                    // both red lines may appear; e.g. s_cbol 40 mm, s_cbor 60 mm and min_s_s 50 mm
                    // print only the s_cbol line.
                    if (loadPointProof.IsBoltDistanceSuccessful == false)
                    {
                        //Bolt distance too small

                        if (loadPointProof.s_cbol.Value(Linear.mm) < loadPointProof.min_s_s.Value(Linear.mm))
                        {
                            var text = $"s_cbol = {loadPointProof.s_cbol.ToString(mUnit)} < {loadPointProof.min_s_s.ToString(mUnit)} = min_s_s";
                            p = new Paragraph();
                            p.AddLine(text, Color.Red, true, false, false, false);
                            documentCollector.Blocks.Add(p);
                        }

                        if (loadPointProof.s_cbor.Value(Linear.mm) < loadPointProof.min_s_s.Value(Linear.mm))
                        {
                            var text = $"s_cbor = {loadPointProof.s_cbor.ToString(mUnit)} < {loadPointProof.min_s_s.ToString(mUnit)} = min_s_s";
                            p = new Paragraph();
                            p.AddLine(text, Color.Red, true, false, false, false);
                            documentCollector.Blocks.Add(p);
                        }
                    }

                    // Lists the design actions on this bolt: normal force, shear in y and x, and
                    // the channel moment.
                    p = createParagraph($"{GeneralResource.Influence}"
                        , new DictionaryEntry("Nd", loadPointProof.Nd.ToString(mUnitPointLoad)), new DictionaryEntry("Vd_y", loadPointProof.Vd.ToString(mUnitPointLoad))
                        , new DictionaryEntry("VbEd_x", loadPointProof.Vcb_Ed_x.ToString(mUnitPointLoad))
                        , new DictionaryEntry("MchEd", loadPointProof.MchEd.ToString(mUnitPointMoment))
                    );
                    documentCollector.Blocks.Add(p);

                    //---------------
                    //Proove Tension
                    //---------------
                    p = createParagraph($"{GeneralResource.TensionProof}"
                        , new DictionaryEntry("N0Rk_s_l_eq", loadPointProof.N0Rk_s_l_eq.ToString(mUnitPointLoad))
                        , new DictionaryEntry("s_1N", loadPointProof.s_1.ToString(mUnit))
                        , new DictionaryEntry("Psi_1N", loadPointProof.Psi_1N.ToString("0.0##"))
                        , new DictionaryEntry("NRk_s_l_eq", loadPointProof.NRk_s_l_eq.ToString(mUnitPointLoad))
                        , new DictionaryEntry("GammaMs_l", loadPointProof.GammaMs_l)
                        , new DictionaryEntry("NRd_s_l_eq", loadPointProof.NRd_s_l_eq.ToString(mUnitPointLoad))
                    );
                    // The beta line is appended to the tension paragraph before that paragraph is
                    // added to the document.
                    printBetaWithKey($"BetaNRd_s_l", loadPointProof.BetaNRd_s_l, p);
                    documentCollector.Blocks.Add(p);

                    //----------------
                    //Proove Shear y
                    //----------------
                    p = createParagraph($"{GeneralResource.ShearProof}"
                        , new DictionaryEntry("VRk_s_l_eq", loadPointProof.VRksl_y_eq.ToString(mUnitPointLoad))
                        , new DictionaryEntry("GammaMs_l", loadPointProof.GammaMs_l)
                        , new DictionaryEntry("VRd_s_l_eq", loadPointProof.VRdsl_y_eq.ToString(mUnitPointLoad))
                    );
                    printBetaWithKey($"BetaVRd_s_l", loadPointProof.BetaVRd_s_l, p);
                    documentCollector.Blocks.Add(p);


                    //----------------
                    //Proove Shear x
                    //----------------
                    if (Math.Abs(loadPointProof.Vcb_Ed_x.ValueSI) > 0.001)
                    {
                        //Only proof if shear x ist not every 0 for optimisation
                        p = createParagraph($"{GeneralResource.ShearProof}(x)"
                            , new DictionaryEntry("VRk_s_l_x_eq", loadPointProof.VRksl_x_eq.ToString(mUnitPointLoad))
                            , new DictionaryEntry("GammaInst", loadPointProof.GammaInst)
                            , new DictionaryEntry("GammaMs_l", loadPointProof.GammaMs_l)
                            , new DictionaryEntry("VRd_s_l_x_eq", loadPointProof.VRdsl_x_eq.ToString(mUnitPointLoad))
                        );
                        printBetaWithKey($"BetaV_s_l_x", loadPointProof.BetaVsl_x, p);
                        documentCollector.Blocks.Add(p);
                    }

                    //----------------
                    //Proove Interaction
                    //----------------
                    p = createParagraph($"{GeneralResource.Interaction}");
                    // The interaction paragraph shows only the combined beta, Beta_x, under a key
                    // naming the four betas it covers.
                    printBetaWithKey($"maxBetaNsl_BetaMflex_BetaVsly_BetaVslx", loadPointProof.Beta_x, p);
                    documentCollector.Blocks.Add(p);
                }
            }

            // Holds only the header paragraph and the per-bolt blocks, or nothing when the index
            // was null.
            return documentCollector;
        }

        /// <summary>
        /// Reports the channel bending proof: verdict, load offset, maximum design moment, and the
        /// resistance chain from characteristic to design moment with its beta.
        /// </summary>
        public override Document CreateBendingResistanceProofDocument(IBendingResistanceChannelProofEOTA proof)
        {
            var documentCollector = new Document();

            // A null proof gives an empty Document rather than an error.
            if (proof != null)
            {
                var mUnit = MeasurementService.MainLinearUnit;
                var mUnitPointLoad = MeasurementService.MainPointloadUnit;
                var mUnitPointMoment = MeasurementService.MainPointMomentUnit;

                var p = new Paragraph();

                if (proof.IsSuccessful)
                {
                    p.AddLine($"{GeneralResource.VerificationOfBendingSuccessful}", Color.Green,
                        true, false, false, false);
                }
                else
                {
                    p.AddLine($"{GeneralResource.VerificationOfBendingNotSuccessful}", Color.Red,
                        true, false, false, false);
                }
                
                documentCollector.Blocks.Add(p);

                // This blank line and the offset line after it are appended to the verdict
                // paragraph, which is already in Blocks.
                p.AddLine();

                // With no point loads only dx is shown. Otherwise xs1 is the first point load's x
                // plus dx, both in the main linear unit, rounded to a whole number; e.g. x = 250
                // mm and dx = 12.4 mm print xs1 = 262 mm.
                if (Position.Loads.Pointloads.Count == 0)
                {
                    p.AddLine($"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(mUnit)}");
                }
                else
                {
                    p.AddLine($"{GeneralResource.LoadOffset}: dx = {proof.dx.ToString(mUnit)}; xs1 = {(Position.Loads.Pointloads[0].x[mUnit] + proof.dx.Value(mUnit)):0} {mUnit.Symbol}");
                }

                p = createParagraph($"{GeneralResource.Influence}"
                    , new DictionaryEntry("maxMEd", proof.maxMEd.ToString(mUnitPointMoment))
                );
                documentCollector.Blocks.Add(p);


                // Gamma_Ms_flex is formatted with one to three decimals, while the moments use the
                // main moment unit.
                p = createParagraph($"{GeneralResource.Proof}"
                    , new DictionaryEntry("MRk_s_flex_eq", proof.MRk_s_flex.ToString(mUnitPointMoment)), new DictionaryEntry("Gamma_Ms_flex", proof.Gamma_Ms_flex.ToString("0.0##"))
                    , new DictionaryEntry("MRd_s_flex_eq", proof.MRd_s_flex.ToString(mUnitPointMoment))
                );
                documentCollector.Blocks.Add(p);

                // The beta line is appended to the proof paragraph after it was added to Blocks,
                // through the same p reference.
                printBetaWithKey($"BetaM_flex", proof.BetaM_flex, p);
            }

            // Holds the verdict, influence and proof paragraphs, or nothing when the proof was
            // null.
            return documentCollector;
        }

        #endregion Override methods
    }
}
