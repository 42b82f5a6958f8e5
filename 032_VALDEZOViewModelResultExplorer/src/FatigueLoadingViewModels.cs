/*
 * Builds a formatted text report of the fatigue-loading verification for the rail and bolt
 * currently selected in the calculation service. `getText` opens a flow document, writes the bolt
 * name and diameter and a coloured pass/fail line, and then writes the binding proof and its
 * tension values. It closes the document and returns the text gathered in the base class buffer
 * `sb`. Lengths are shown in the main linear unit and forces in the main point-load unit.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System;
using System.Collections.Generic;
using SellaVia.Data;
using System.Windows;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class FatigueLoadingViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        #region Eigenschaften

        public override string HeaderText
        {
            get { return GeneralResource.FatigueLoading; }
        }

        /// <summary>
        /// The whole report is rebuilt on every read, so each binding update shows the calculation
        /// service's current selection.
        /// </summary>
        public string Text
        {
            get
            {
                return getText();
            }
        }


        #endregion

        #region Construktor

        public FatigueLoadingViewModels()
        {

        }

        #endregion

        #region Method
        /// <summary>
        /// Every return path calls `ExitFlowDocument` after `InitFlowDocument`, so the open/close
        /// calls stay paired whichever branch ends the report.
        /// </summary>
        private string getText()
        {
            InitFlowDocument();
            ICalculationService _calculationService = Services.ApplicationServices.getService<ICalculationService>();
            // With no selected rail there is nothing to report, so the document is closed and an
            // empty string is returned instead of the buffer.
            if (_calculationService.SelectedRail == null)
            {
                ExitFlowDocument();

                return string.Empty;
            }

            // The rail's proof is read as the ETAD proof type, and its fatigue total supplies both
            // the overall result and the governing single proof.
            IFatigueLoadingRailProofTotal p = (_calculationService.SelectedRail.Proof as IRailProofETAD).FatigueLoadingRailProofTotal;

            MeasurementUnit<Linear> _Unit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> _LoadUnit = MeasurementService.MainPointloadUnit;

            WriteFLine($"[{_calculationService.SelectedBolt.Name}]");
            WriteFLine($"[{_calculationService.SelectedBolt.Geometry.Diameter.ToString(_Unit)} - {GeneralResource.ScrewDiameter}]");

            if (p.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfFatigueLoadingSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfFatigueLoadingNotSuccessful, "Red", true);
            }

            // Without a governing proof the report ends after the header and the pass/fail line;
            // this is not returned as an empty string.
            if (p.SelectedProof == null)
            {
                ExitFlowDocument();

                return sb.ToString();
            }

            // The stored index starts at zero and is shown starting at one, so a
            // `SelectedProofIndex` of 0 is printed as 1.
            this.WriteFTextBlock(GeneralResource.BindingProof,
                new  List<string> { $"{GeneralResource.Index} ({GeneralResource.LeftSided}) = {p.SelectedProofIndex +1}",
                $"{GeneralResource.Distance} ({GeneralResource.LeftSided}) = {p.SelectedProof.x.ToString(_Unit)}"
                });

            IFatigueLoadingRailProof pp = p.SelectedProof;
            this.WriteFTextBlock(GeneralResource.TensionProof, new List<string> {
                $"DeltaNEd = {pp.DeltaNd.ToString(_LoadUnit)}",
                $"DeltaNRd_l = {pp.DeltaNRd_l.ToString(_LoadUnit)}"
            });

            // Red only when the utilization is strictly above `MaxStressUtilization`; a value
            // equal to the limit is shown green.
            string color = pp.BetaDeltaNRd_l > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            // The `0.0##` format keeps one to three decimals, so 0.87654 is shown as 0.877 and 1.5
            // as 1.5.
            WriteLine(string.Format("<Paragraph>betaDeltaNRd_l = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("DeltaNd,l"), color, pp.BetaDeltaNRd_l));

            ExitFlowDocument();

            return sb.ToString();
        }

        #endregion
    }
}
