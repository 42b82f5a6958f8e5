/*
 * Builds the flow-document text that reports the bending resistance proof of the selected rail
 * when it was checked with the ICC proof type. Reading Text calls getText, so the document is
 * rebuilt from the calculation service's currently selected rail on every read. getText writes its
 * parts in a fixed order between InitFlowDocument and ExitFlowDocument: a pass/fail headline, the
 * load offset, the governing design moment, the flexural resistance values and the coloured
 * utilisation Beta. It then returns the markup collected in the base class's sb buffer.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// ViewModel for the bending resistance proof of type ICC.
    /// </summary>
    public class BendingResistanceICCViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        /// <summary>
        /// Gets the header text displayed in the treeview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                return GeneralResource.BendingResistanceProof;
            }
        }

        /// <summary>
        /// Gets the text for the textbox of the main window.
        /// </summary>
        public string Text
        {
            get
            {
                return getText();
            }
        }

        private string getText()
        {
            InitFlowDocument();
            // The selected rail's proof must be an ICC proof, because the direct cast throws
            // InvalidCastException for any other proof type.
            IBendingResistanceChannelProofICC Proof = ((IRailProofICC)ApplicationServices.getService<ICalculationService>().SelectedRail.Proof).BendingResistance;
            MeasurementUnit<Linear> U = MeasurementService.MainLinearUnit;

            // The headline follows the proof's own IsSuccessful flag. The utilisation colour
            // further down is decided separately from Beta.
            if (Proof.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfBendingSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfBendingNotSuccessful, "Red", true);
            }

            // Without point loads only the offset dx is printed. Otherwise the shifted position
            // xs1 of the first point load is added.
            if (Position.Loads.Pointloads.Count == 0)
            {
                WriteFLine(string.Format("{1}: dx = {0}", Proof.dx.ToString(U), GeneralResource.LoadOffset));
            }
            else
            {
                // xs1 is the first point load's x plus dx, both taken in U and printed without
                // decimals. For example, x = 1200 and dx = 50 in millimetres give "xs1 = 1250 mm".
                WriteFLine(string.Format("{0}: dx = {1}; xs1 = {2:0} {3}", GeneralResource.LoadOffset,
                                                                           Proof.dx.ToString(U),
                                                                           Position.Loads.Pointloads[0].x[U] + Proof.dx.Value(U),
                                                                           ((MeasurementUnit)U).Symbol));
            }

            // Moments in this block and the next are rendered in the main point-moment unit chosen
            // by MeasurementService.
            WriteFTextBlock(GeneralResource.Influence, new List<string>()
            {
                string.Format("{0}{1} = {2:0.0##}", "max M", Subscript("u,flex"), Proof.maxMEd.ToString(MeasurementService.MainPointMomentUnit))
            });

            // colorMEd is set from Beta below. Only a value strictly greater than
            // MaxStressUtilization turns red, so a utilisation exactly at the limit still shows
            // green.
            string colorMEd;
            WriteFTextBlock(GeneralResource.Proof, new List<string>()
            {
                  string.Format("{0}{1} = {2:0.0##}", "Ms", Subscript("flex"), Proof.Msflex.ToString(MeasurementService.MainPointMomentUnit)),
                  string.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Msflex"), Proof.Phi_Msflex),
                  string.Format("{0}{1}{2}{3}{4} = {5:0.0##}",
                                SymbolCodes.phi, Subscript("Msflex"), SymbolCodes.pointOperator, "Ms", Subscript("flex"), Proof.Phi_x_Msflex.ToString(MeasurementService.MainPointMomentUnit))
            });

            //proof successful
            if (Proof.Beta > ProgramProperties.MaxStressUtilization)
            {
                colorMEd = "Red";
            }
            else
            {
                colorMEd = "Green";
            }
            // The beta line is written as raw Paragraph markup rather than through
            // WriteFTextBlock, so its value can carry the chosen colour and bold weight.
            WriteLine(string.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>",
                                     SymbolCodes.beta, Subscript("Msflex"), colorMEd, Proof.Beta));

            ExitFlowDocument();

            return sb.ToString();
        }
    }
}
