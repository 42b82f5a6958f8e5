/*
 * Builds the ICC-variant bolt-verification result text as flow-document markup, and rebuilds it
 * each time Text is read. getText reads the bolt proof total as IBoltProofTotalICC and writes the
 * bolt header and overall status. It then writes the selected proof's position, tension and shear
 * blocks, plus an interaction block when there is no lever arm. Symbols are built from
 * Superscript, Subscript and SymbolCodes fragments, forces use the main point-load unit and
 * moments the main point-moment unit. ExitFlowDocument closes the markup on every return path
 * before sb is read.
 */
namespace VALDEZO.ViewModel.ResultExplorer
{
    using Contracts;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.ViewModel.ResultExplorer.Resources;
    using System.Collections.Generic;

    public class BoltsViewModelICC : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        #region Propertys

        public override string HeaderText => GeneralResource.ScrewProof;

        public string Text => getText();

        #endregion

        #region textMethods

        private string getText()
        {
            var service = ApplicationServices.getService<ICalculationService>();
            var btr = service.BoltProofTotal.getAs<IBoltProofTotalICC>();
            var vL = MeasurementService.MainLinearUnit;
            var vP = MeasurementService.MainPointloadUnit;
            var vM = MeasurementService.MainPointMomentUnit;
            var names = ApplicationServices.getService<IVarNameService>();
            
           
            InitFlowDocument();
            // When no bolt is selected, a red message is written in place of the header and the
            // document is closed here.
            if(service?.SelectedBolt == null)
            {
                WriteFLine(GeneralResource.SpecificPrintingSubjectICCBase_printInput_NoChannelBoltWithPredefinedCharacteristicsMaterialLengthAvailable, "Red", true);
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

            // The header and overall status are already written, so a missing selected proof still
            // leaves them in the output.
            if(btr.SelectedBoltProof == null)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            // The zero-based proof index is shown one-based, so a stored 2 prints as 3.
            WriteFTextBlock(
                GeneralResource.BindingProof,
                new List<string>()
                {
                    $"{GeneralResource.Index} ({GeneralResource.LeftSided}) = {btr.SelectedBoltProofIndex+1}",
                    $"{GeneralResource.Distance} ({GeneralResource.LeftSided}) = {btr.SelectedBoltProof.x.ToString(vL)}"
                } );

            IBoltProofICC boltProof = btr.SelectedBoltProof;

            // The subscripts on the load symbols take their index from the Loads.Nd entry of the
            // variable-name service. The phi factors are printed with plain ToString and carry no
            // unit.
            WriteFTextBlock(
                GeneralResource.TensionProof,
                new List<string>()
                {
                    $"{"N"+Superscript("b")}{Subscript(names["Loads.Nd"].Index)} = {boltProof.Nua.ToString(vP)}",
                    $"{"N"}{Subscript("ss")} = {boltProof.Nss.ToString(vP)}",
                    $"{SymbolCodes.phi}{Subscript("Nss")} = {boltProof.Phi_Nss.ToString()}",
                    $"{SymbolCodes.phi}{Subscript("Nss")}{SymbolCodes.pointOperator}{"N"}{Subscript("ss")} = {boltProof.Phi_x_Nss.ToString(vP)}"
                } );

            // Red when utilization exceeds MaxStressUtilization, green when equal to it or below.
            // The 0.0## format turns 1.23456 into 1.235.
            var cError = boltProof.BetaN_ss > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Nss")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaN_ss:0.0##}</Bold></Span></Paragraph>");

            // The three shear rows are the x component, the y component labelled with Vua, and the
            // resultant Vbua. The Loads.Vd index gets ,x or ,y appended inside the subscript.
            var ss = new List<string>()
            {
                $"{"V"+Superscript("b")}{Subscript(names["Loads.Vd"].Index + ",x")} = {boltProof.Vua_x.ToString(vP)}",
                $"{"V"+Superscript("b")}{Subscript(names["Loads.Vd"].Index + ",y")} = {boltProof.Vua.ToString(vP)}",
                $"{"V"+Superscript("b")}{Subscript(names["Loads.Vd"].Index)} = {boltProof.Vbua.ToString(vP)}"
            };
            
            // With a stand-off fixing and a lever arm above 0.001 in vL, the moment-reduced
            // resistance and BetaV_ssM are shown and no interaction block follows. Otherwise the
            // plain shear resistance, BetaV_ss and the interaction check are written.
            if(Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[vL] > 0.001)
            {
                ss.Add($"{"V"}{Subscript("ss,M")} = {boltProof.VssM.ToString(vP)}");
                ss.Add($"{SymbolCodes.phi}{Subscript("Vss,M")} = {boltProof.Phi_VssM.ToString()}");
                ss.Add($"{"M"}{Subscript("0ss")} = {boltProof.Bolt.ValuesAs<IBoltValuesICC>().M0ss.ToString(vM)}");
                ss.Add($"{"M"}{Subscript("ss")} = {boltProof.Mss.ToString(vM)}");
                ss.Add($"{SymbolCodes.phi}{Subscript("Vss,M")}{SymbolCodes.pointOperator}{"V"}{Subscript("ss,M")} = {boltProof.Phi_x_VssM.ToString(vP)}");
                WriteFTextBlock(GeneralResource.ShearProof + GeneralResource.WithLevelArm, ss);
                cError = boltProof.BetaV_ssM > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Vss")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaV_ssM:0.0##}</Bold></Span></Paragraph>");
            }
            else
            {
                ss.Add($"{"V"}{Subscript("ss")} = {boltProof.Vss.ToString(vP)}");
                ss.Add($"{SymbolCodes.phi}{Subscript("Vss")} = {boltProof.Phi_Vss.ToString()}");
                ss.Add($"{SymbolCodes.phi}{Subscript("Vss")}{SymbolCodes.pointOperator}{"V"}{Subscript("ss")} = {boltProof.Phi_x_Vss.ToString(vP)}");
                WriteFTextBlock(GeneralResource.ShearProof, ss);
                cError = boltProof.BetaV_ss > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Vss")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaV_ss:0.0##}</Bold></Span></Paragraph>");

                // The list is reused empty after the shear rows are written, so the interaction
                // heading gets no rows.
                ss.Clear();
                WriteFTextBlock(GeneralResource.Interaction, ss);

                // The gate tests the product of the two utilizations, not the displayed combined
                // value. If either utilization is 0, the product is 0 and the check is reported as
                // not necessary, while 0.5 and 0.01 give 0.005 and show the sum of squares.
                if(boltProof.BetaV_ss * boltProof.BetaN_ss > 0.001)
                {
                    cError = boltProof.BetaNss2_BetaVss2 > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    WriteLine($"<Paragraph>{SymbolCodes.beta}{Subscript("Nss")}{Superscript("2")} + {SymbolCodes.beta}{Subscript("Vss")}{Superscript("2")} = <Span Foreground=\"{cError}\"><Bold>{boltProof.BetaNss2_BetaVss2:0.0##}</Bold></Span></Paragraph>");
                }
                else
                {
                    WriteLine("<Paragraph>" + GeneralResource.VerificationNotNecessary  + "</Paragraph>");
                }
            }
        
            // Both branches end here, so the lever-arm path also closes the document through this
            // call.
            ExitFlowDocument();
            return sb.ToString();
        }

        #endregion
    }
}
