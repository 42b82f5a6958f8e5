/*
 * Builds the bolt-verification result text for the result explorer as flow-document markup, and
 * rebuilds it each time Text is read. getText takes the current calculation from the calculation
 * service and reads the bolt proof total as the ETAD variant. It writes the selected bolt's name
 * and diameter, then an overall success or failure line, then the selected proof's position,
 * tension, shear and interaction blocks. Every return path calls InitFlowDocument first and
 * ExitFlowDocument just before sb is read.
 */
namespace VALDEZO.ViewModel.ResultExplorer
{
    using Contracts;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.ViewModel.ResultExplorer.Resources;
    using System.Collections.Generic;

    public class BoltsViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        #region Propertys

        public override string HeaderText => GeneralResource.ScrewProof;

        /// <summary>
        /// Nothing is cached, so each read queries the services and rebuilds the whole markup from
        /// the current results.
        /// </summary>
        public string Text => getText();

        #endregion

        #region textMethods

        private string getText()
        {
            var service = ApplicationServices.getService<ICalculationService>();
            var btr = service.BoltProofTotal.getAs<IBoltProofTotalETAD>();
            var vL = MeasurementService.MainLinearUnit;
            var vP = MeasurementService.MainPointloadUnit;
            var names = ApplicationServices.getService<IVarNameService>();

            InitFlowDocument();
            // Without a selected bolt the document is closed empty, with no name, status or proof
            // blocks.
            if(service.SelectedBolt == null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            WriteFLine($"[{service.SelectedBolt.Name}]");
            WriteFLine($"[{service.SelectedBolt.Geometry.Diameter.ToString(vL)} - {GeneralResource.ScrewDiameter}]");

            if(btr.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfScrewSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfScrewNotSuccessful, "Red", true);
            }

            // The status line is written before this check, so when no single proof is selected
            // the output still shows the bolt header and the overall result.
            if(btr.SelectedBoltProof == null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            // The stored proof index is zero-based and shown one-based, so index 0 appears as 1;
            // the distance uses the main linear unit vL.
            WriteFTextBlock(
                GeneralResource.BindingProof,
                new List<string>() 
                { 
                    $"{GeneralResource.Index} ({GeneralResource.LeftSided}) = {btr.SelectedBoltProofIndex+1}",
                    $"{GeneralResource.Distance} ({GeneralResource.LeftSided}) = {btr.SelectedBoltProof.x.ToString(vL)}"
                } );

            var boltProof = btr.SelectedBoltProof;

            WriteFTextBlock(
               GeneralResource.TensionProof,
               new List<string>()
               {
                    $"{names["Loads.Nd"].Name}{names["Loads.Nd"].Index} = {boltProof.Nd.ToString(vP)}",
                    $"NRd_s_s = {boltProof.NRdss.ToString(vP)}",
                    $"Gamma_Mss_N = {boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaNMss:0.0##}"
               } );
          
            // Utilization above MaxStressUtilization turns red, and a value exactly at the limit
            // stays green. The 0.0## format keeps one to three decimals, so 0.8567 shows as 0.857
            // and 1 shows as 1.0.
            var cError = boltProof.BetaNd_s > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Nd,s")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaNd_s:0.0##}</Bold></Span></Paragraph>");

            var ss = new List<string>()
            {
                $"{names["Loads.Vd"].Name}{names["Loads.Vd"].Index} = {boltProof.Vd.ToString(vP)}",
                $"VRd_s_s = {boltProof.VRdss.ToString(vP)}",
                $"Gamma_Mss_V = {boltProof.Bolt.ValuesAs<IBoltValuesETA>().GammaMss:0.0##}"
            };
         
            // The moment rows are added only for a stand-off fixing whose lever arm, measured in
            // vL, exceeds 0.001. Those moments are converted to kNm directly, not to a main unit.
            if(Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[vL] > 0.001)
            {
                ss.Add($"M0Rkss = {boltProof.Bolt.ValuesAs<IBoltValuesETA>().M0Rks.Value(PointMoment.kNm):0.0##} kNm");
                ss.Add($"MRkss = {boltProof.MRkss.Value(PointMoment.kNm):0.0##} kNm");
                WriteFTextBlock(GeneralResource.ShearProof + " " + GeneralResource.WithLevelArm, ss);
            }
            else
            {
                WriteFTextBlock(GeneralResource.ShearProof, ss);
            }
            
            cError = boltProof.BetaVd_s > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Vd,s")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaVd_s:0.0##}</Bold></Span></Paragraph>");
            
            // The shear rows are already written, so the list is reused empty and the interaction
            // heading is passed with no rows.
            ss.Clear();
            WriteFTextBlock(GeneralResource.Interaction, ss);

            // The combined value is shown only above 0.001; a zero or near-zero interaction gets
            // the not-necessary text instead.
            if(boltProof.BetaNds2_BetaVds2 > 0.001)
            {
                cError = boltProof.BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Nd,s")}{Superscript("2")} + {SymbolCodes.beta}{Subscript("Vd,s")}{Superscript("2")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaNds2_BetaVds2:0.0##}</Bold></Span></Paragraph>");
            }
            else
            {
                WriteLine($"<Paragraph>{GeneralResource.VerificationNotNecessary}</Paragraph>");
            }

          
            ExitFlowDocument();
            return sb.ToString();
        }

        #endregion
    }
}
