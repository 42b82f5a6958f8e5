/*
 * Builds the flow-document text for the bending resistance proof of the selected rail under the
 * ETAD proof type. It follows the same sequence as the ICC variant: a headline from IsSuccessful,
 * the load offset, the design moment, the characteristic and design flexural resistance with their
 * partial factor, and the coloured utilisation BetaM_flex. Text calls getText on every read, so
 * the output reflects whichever rail the calculation service currently has selected.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// ViewModel for the bending resistance proof of type ETAD.
    /// </summary>
    public class BendingResistanceViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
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
            // The selected rail's proof must be an ETAD proof, because the direct cast throws
            // InvalidCastException for any other type.
            IBendingResistanceChannelProofETAD Proof = ((IRailProofETAD)ApplicationServices.getService<ICalculationService>().SelectedRail.Proof).BendingResistance;
            MeasurementUnit<Linear> U = MeasurementService.MainLinearUnit;

            if (Proof.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfBendingSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfBendingNotSuccessful, "Red", true);
            }
            
            // With no point loads only dx is shown. Otherwise xs1, the first point load's x plus
            // dx in U, is appended and rounded to whole units.
            if (Position.Loads.Pointloads.Count == 0)
            {
                WriteFLine(string.Format("{1}: dx = {0}", Proof.dx.ToString(U), GeneralResource.LoadOffset));
            }
            else
            {
                WriteFLine(string.Format("{0}: dx = {1}; xs1 = {2:0} {3}", GeneralResource.LoadOffset,
                                                                           Proof.dx.ToString(U),
                                                                           Position.Loads.Pointloads[0].x[U] + Proof.dx.Value(U),
                                                                           ((MeasurementUnit)U).Symbol));
            }

            // Moments are converted to kNm explicitly and the unit label is literal text, so this
            // view does not follow the main point-moment unit used by the ICC variant.
            WriteFTextBlock(GeneralResource.Influence, new List<string>()
            {
                string.Format("maxMEd = {0:0.0##} kNm", ((PointMoment)Proof.maxMEd).Value(PointMoment.kNm))
            });

            // The design value MRd_s_flex is listed after the characteristic value MRk_s_flex and
            // the factor Gamma_Ms_flex. All three come from the proof and are only formatted here.
            WriteFTextBlock(GeneralResource.Proof, new List<string>()
            {
                  string.Format("MRk_s_flex = {0:0.0##} kNm", ((PointMoment)Proof.MRk_s_flex).Value(PointMoment.kNm)),
                  string.Format("Gamma_Ms_flex = {0:0.0##}", Proof.Gamma_Ms_flex),
                  string.Format("MRd_s_flex  = {0:0.0##} kNm", ((PointMoment)Proof.MRd_s_flex).Value(PointMoment.kNm))
            });

            //proof successful
            string color;
            // Red only when BetaM_flex is strictly above MaxStressUtilization. A value equal to
            // the limit is shown green.
            if (Proof.BetaM_flex > ProgramProperties.MaxStressUtilization)
            {
                color = "Red";
            }
            else
            {
                color = "Green";
            }
            // Raw Paragraph markup lets the utilisation value carry its colour and bold weight.
            WriteLine(string.Format("<Paragraph>betaM_flex  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                     color, Proof.BetaM_flex));
            
            ExitFlowDocument();

            return sb.ToString();
        }
    }
}
