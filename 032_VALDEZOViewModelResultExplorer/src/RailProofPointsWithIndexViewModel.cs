/*
 * Renders one proof point of the selected rail as flow-document XAML, chosen by ProofPointsIndex
 * within the rail at RailLocationIndex. Text returns an empty string until an index is set and a
 * calculation service is available. Otherwise getText looks up the point and writes a coloured
 * pass or fail line. It then lays out position, influence and resistance blocks depending on
 * whether the point is a single load or a load pair. Fatigue-loading calculations add delta-N
 * lines and a second utilisation value. Each read rebuilds the document in the shared buffer.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class RailProofPointsWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        private int _proofPointsIndex = -1; // -1 means not activated

        /// <summary>
        /// Shown one-based: an index of 2 gives a header beginning with "3."; while unset (-1) it
        /// begins with "0.".
        /// </summary>
        public override string HeaderText => $"{_proofPointsIndex + 1}. {GeneralResource.ProofPoint}";

        public int ProofPointsIndex
        {
            get => _proofPointsIndex;
            // Raises both events on every assignment, even when the value is unchanged, since the
            // header text is derived from the index.
            set
            {
                _proofPointsIndex = value;
                firePropertyChangedEvent("ProofPointsIndex");
                firePropertyChangedEvent("HeaderText");
            }
        }

        #region Text

        public string Text
        {
            get
            {
                // Guards both the service dependency and the unset index before any lookup is
                // attempted.
                if (CalculationService == null || _proofPointsIndex < 0) return string.Empty;

                return getText();
            }
        }

        private string getText()
        {
            // The lookup happens before InitFlowDocument, so a failure here throws before the
            // buffer is cleared.
            var railAnalysis = (ApplicationServices.getService<ICalculationService>().CalculationVariations as System.Collections.Generic.IList<ICalculationVariant>)[RailLocationIndex] as ICalculationCore;
            var proofsDIBt = railAnalysis.SelectedRail.Proof as IRailProofDIBt;
            // Indexes straight into the proof point list with the chosen index.
            var proofPoint = proofsDIBt.ProofPoints[_proofPointsIndex];

            // The measurement service's main units decide how lengths and point loads are
            // formatted below.
            var linearUnit = MeasurementService.MainLinearUnit;
            var pointloadUnit = MeasurementService.MainPointloadUnit;

            var nameService = ApplicationServices.getService<IVarNameService>();

            // True only when the position's additional load proof is fatigue loading; it switches
            // on every delta-N entry.
            var deltaN =
                Position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading);

            InitFlowDocument();

            if (proofPoint.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfProofPointSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfProofPointNotSuccessful, "Red", true);
            }

            // A point that is neither a single load nor a load pair gets only the pass or fail
            // line.
            if (proofPoint is IRailProofPointDIBtSingleLoad)
            {
                WriteFLine(
                    $"{GeneralResource.ProofPointPosition}: x = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.x.ToString(linearUnit)}");
                WriteFLine(
                    $"{GeneralResource.ProofPointPosition}: s = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.s.ToString(linearUnit)}");
                // Symbols are assembled from the name service's name and index for each load key;
                // the delta-N entry is null when fatigue is off, and WriteFTextBlock drops null
                // lines.
                WriteFTextBlock(GeneralResource.Influence, new System.Collections.Generic.List<string>
                {
                    $"{nameService["Loads.Nd"].Name}{nameService["Loads.Nd"].Index} = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.Nd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Nxd"].Name}{nameService["Loads.Nxd"].Index} = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.Nxd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Vd"].Name}{nameService["Loads.Vd"].Index} = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.Vd.ToString(pointloadUnit)}",
                    deltaN ? $"dN = {((IRailProofPointDIBtSingleLoad) proofPoint).Load.Delta_N.ToString(pointloadUnit)}" : null
                });
                // The angle is converted to degrees and rounded to a whole number by the "0"
                // format, so 37.6 degrees prints as 38.
                WriteFTextBlock(GeneralResource.ProofPointSingleLoad, new System.Collections.Generic.List<string>
                {
                    $"angle = {((IRailProofPointDIBtSingleLoad) proofPoint).AngleBeta.Value(Degree.DEG):0} {Degree.DEG.Symbol}",
                    $"FEd = {((IRailProofPointDIBtSingleLoad) proofPoint).FEd.ToString(pointloadUnit)}",
                    $"FRd = {((IRailProofPointDIBtSingleLoad) proofPoint).FRd.ToString(pointloadUnit)}",
                    deltaN ? $"zul dN = {((IRailProofPointDIBtSingleLoad) proofPoint).zulDeltaN.ToString(pointloadUnit)}" : null
                });
                // Red only when utilisation strictly exceeds the configured maximum; a value equal
                // to it stays green. The "0.0##" format keeps one to three decimals, so 0.8 prints
                // as 0.8 and 1.23456 as 1.235.
                var color = "Green";
                if (((IRailProofPointDIBtSingleLoad) proofPoint).BetaFRd >
                    ProgramProperties.MaxStressUtilization) color = "Red";
                // Written raw with WriteLine, so the paragraph markup is built inline rather than
                // through WriteFLine.
                WriteLine(
                    $"<Paragraph>betaFRd = <Span Foreground=\"{color}\"><Bold>{((IRailProofPointDIBtSingleLoad) proofPoint).BetaFRd:0.0##}</Bold></Span></Paragraph>");

                // The second utilisation check applies the same threshold to the delta-N ratio.
                if (deltaN)
                {
                    color = "Green";
                    if (((IRailProofPointDIBtSingleLoad)proofPoint).BetaDeltaN >
                        ProgramProperties.MaxStressUtilization) color = "Red";

                    WriteLine(
                        $"<Paragraph>beta dN = <Span Foreground=\"{color}\"><Bold>{((IRailProofPointDIBtSingleLoad) proofPoint).BetaDeltaN:0.0##}</Bold></Span></Paragraph>");
                }
            }

            if (proofPoint is IRailProofPointDIBtLoadPair)
            {
                // Both loads of the pair are listed side by side with the suffixes 1 and 2.
                WriteFTextBlock(GeneralResource.ProofPointPosition, new System.Collections.Generic.List<string>
                {
                    $"{GeneralResource.ProofPointPosition}: x1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.x.ToString(linearUnit)}",
                    $"{GeneralResource.ProofPointPosition}: x2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.x.ToString(linearUnit)}",
                    $"{GeneralResource.ProofPointPosition}: s1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.s.ToString(linearUnit)}",
                    $"{GeneralResource.ProofPointPosition}: s2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.s.ToString(linearUnit)}"
                });
                // Here the delta-N entries are empty strings, not null, so when fatigue is off
                // WriteFTextBlock still emits an empty line break for each.
                WriteFTextBlock(GeneralResource.Influence, new System.Collections.Generic.List<string>
                {
                    $"{nameService["Loads.Nd"].Name}{nameService["Loads.Nd"].Index}1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.Nd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Nd"].Name}{nameService["Loads.Nd"].Index}2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.Nd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Nxd"].Name}{nameService["Loads.Nxd"].Index}1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.Nxd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Nxd"].Name}{nameService["Loads.Nxd"].Index}2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.Nxd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Vd"].Name}{nameService["Loads.Vd"].Index}1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.Vd.ToString(pointloadUnit)}",
                    $"{nameService["Loads.Vd"].Name}{nameService["Loads.Vd"].Index}2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.Vd.ToString(pointloadUnit)}",
                    deltaN ? $"dN1 = {((IRailProofPointDIBtLoadPair) proofPoint).Load1.Delta_N.ToString(pointloadUnit)}" : "",
                    deltaN ? $"dN2 = {((IRailProofPointDIBtLoadPair) proofPoint).Load2.Delta_N.ToString(pointloadUnit)}" : ""
                });
                // Besides both angles and design forces, this block lists b1, b2, p and the
                // maximum force FEdmax alongside FRd.
                WriteFTextBlock(GeneralResource.ProofPointLoadPair, new System.Collections.Generic.List<string>
                {
                    $"angle1 = {((IRailProofPointDIBtLoadPair) proofPoint).AngleBeta1.Value(Degree.DEG):0} {Degree.DEG.Symbol}",
                    $"angle2 = {((IRailProofPointDIBtLoadPair) proofPoint).AngleBeta2.Value(Degree.DEG):0} {Degree.DEG.Symbol}",
                    $"FEd1 = {((IRailProofPointDIBtLoadPair) proofPoint).FEd1.ToString(pointloadUnit)}",
                    $"FEd2 = {((IRailProofPointDIBtLoadPair) proofPoint).FEd2.ToString(pointloadUnit)}",
                    $"b1 = {((IRailProofPointDIBtLoadPair) proofPoint).b1.ToString(linearUnit)}",
                    $"b2 = {((IRailProofPointDIBtLoadPair) proofPoint).b2.ToString(linearUnit)}",
                    $"p = {((IRailProofPointDIBtLoadPair) proofPoint).p.ToString(linearUnit)}",
                    $"FEdmax = {((IRailProofPointDIBtLoadPair) proofPoint).FEdmax.ToString(pointloadUnit)}",
                    $"FRd = {((IRailProofPointDIBtLoadPair) proofPoint).FRd.ToString(pointloadUnit)}",
                    deltaN ? $"dNmax = {((IRailProofPointDIBtLoadPair) proofPoint).DeltaNmax.ToString(pointloadUnit)}" : "",
                    deltaN ? $"zul dN = {((IRailProofPointDIBtLoadPair) proofPoint).zulDeltaN.ToString(pointloadUnit)}" : ""
                });
                // Same colouring rule as the single-load branch: red only above the configured
                // maximum utilisation.
                var color = "Green";
                if (((IRailProofPointDIBtLoadPair) proofPoint).BetaFRd > ProgramProperties.MaxStressUtilization)
                    color = "Red";
                WriteLine(
                    $"<Paragraph>betaFRd  = <Span Foreground=\"{color}\"><Bold>{((IRailProofPointDIBtLoadPair) proofPoint).BetaFRd:0.0##}</Bold></Span></Paragraph>");
                if (deltaN)
                {
                    color = "Green";
                    if (((IRailProofPointDIBtLoadPair)proofPoint).BetaDeltaN > ProgramProperties.MaxStressUtilization)
                        color = "Red";
                    WriteLine(
                        $"<Paragraph>beta dN = <Span Foreground=\"{color}\"><Bold>{((IRailProofPointDIBtLoadPair) proofPoint).BetaDeltaN:0.0##}</Bold></Span></Paragraph>");
                }
            }
            // Closes the root element; the returned string is the whole buffer built since
            // InitFlowDocument.
            ExitFlowDocument();

            return sb.ToString();
        }

        #endregion
    }
}
