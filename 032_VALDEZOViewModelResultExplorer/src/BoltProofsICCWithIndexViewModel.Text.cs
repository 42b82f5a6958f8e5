/*
 * Builds the report text for one bolt proof as flow-document markup. The proof comes from the load
 * entry picked by boltIndex, for the bolt currently selected in the calculation service. The
 * method opens the document with InitFlowDocument, appends paragraphs and text blocks through the
 * Write helpers, then closes it with ExitFlowDocument and returns the accumulated sb; both return
 * paths keep that open–close pairing. The sections follow a fixed order: bolt header, overall
 * result, conditions, position, tension, then shear. For bolts without a standoff lever arm, the
 * tension–shear interaction comes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
namespace VALDEZO.ViewModel.ResultExplorer
{
    public partial class BoltProofsICCWithIndexViewModel: ResultViewModelBase
    {
        /// <summary>
        /// The list indexer is used directly with boltIndex, so the caller must pass a valid
        /// position; the Text property calls this only when boltIndex is 0 or more.
        /// </summary>
        private string getText()
        {
            ICalculationService cs = ApplicationServices.getService<ICalculationService>();
            // All lengths, forces and moments below are rendered in these main units, so the
            // report follows whatever units the measurement service holds when the text is built.
            MeasurementUnit<Linear> measurelength = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> measureforce = MeasurementService.MainPointloadUnit;
            MeasurementUnit<PointMoment> measuretorque = MeasurementService.MainPointMomentUnit; 

            // The field this.boltIndex selects the load entry from this list.
            var boltProofsPerLoad = cs.BoltProofTotal.getAs<IBoltProofTotalICC>().BoltProofsPerLoad;
            // GetBoltProof may give null for this load entry; that case is handled after the
            // document is opened.
            var e = boltProofsPerLoad[this.boltIndex].GetBoltProof(cs.SelectedBolt);
            var vs = ApplicationServices.getService<IVarNameService>();

            // The document must be opened before any Write call, including the early-exit path
            // below.
            InitFlowDocument();

            // Without a proof only a red notice is written, and the document is still closed
            // before returning, so the result is a complete document.
            if (e == null)
            {
                WriteFLine(Resources.GeneralResource.SpecificPrintingSubjectICCBase_printInput_NoChannelBoltWithPredefinedCharacteristicsMaterialLengthAvailable, "Red", true);
                ExitFlowDocument();
                return sb.ToString();
            }

            WriteFLine(String.Format("[{0}]", cs.SelectedBolt.Name));
            WriteFLine(String.Format("[{0} - {1}]",
              e.Bolt.Geometry.Diameter.ToString(measurelength),
              Resources.GeneralResource.ScrewDiameter));

            if (e.IsSuccessful)
            {
                WriteFLine(Resources.GeneralResource.VerificationOfScrewSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(Resources.GeneralResource.VerificationOfScrewNotSuccessful, "Red", true);
            }

            // A passing validation shows a single line saying all conditions are met. Otherwise
            // every validation message is listed, and each message's position goes into redIndex,
            // so every listed message is coloured red.
            List<string> messageList = new List<string>();
            if (e.ValidationProof.IsSuccessful)
            {
                messageList.Add(Resources.GeneralResource.AllNecessaryConditionsAreComplied);
                WriteFTextBlock(Resources.GeneralResource.Conditions, messageList);
            }
            else
            {
                List<int> redIndex = new List<int>();
                for (int i = 0; i < e.ValidationProof.MessageList.Count; i++)
                {
                    // Messages pass through ReplaceXAMLSigns because they end up inside the markup
                    // text.
                    messageList.Add(ReplaceXAMLSigns(e.ValidationProof.MessageList[i].Message));
                    redIndex.Add(i);
                }
                WriteFTextBlock(Resources.GeneralResource.Conditions, messageList, redIndex, "Red");
            }

            List<string> l = new List<string>();
            // The index is shown one-based: boltIndex 0 prints as 1.
            l.Add(String.Format("{1} ({2}) = {0}", this.boltIndex + 1,
                Resources.GeneralResource.Index,
                Resources.GeneralResource.LeftSided));
            l.Add(String.Format("{1} ({2}) = {0}", e.x.ToString(measurelength),
                Resources.GeneralResource.Distance,
                Resources.GeneralResource.LeftSided));
            WriteFTextBlock(Resources.GeneralResource.Verification, l);
            
            string slabel;

            // Normal bolt force verification
            slabel = Resources.GeneralResource.TensionProof;
            messageList = new List<string>();
            
            messageList.Add(String.Format("{0}{1} = {2}", "N" + Superscript("b"), Subscript(vs["Loads.Nd"].Index), e.Nua.ToString(measureforce)));
            messageList.Add(String.Format("{0}{1} = {2}", "N", Subscript("ss"), e.Nss.ToString(measureforce)));
            messageList.Add(String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nss"), e.Phi_Nss.ToString()));
            messageList.Add(String.Format("{0}{1}{3}{4}{5} = {2:0.0##}", SymbolCodes.phi, Subscript("Nss"), e.Phi_x_Nss.ToString(measureforce), SymbolCodes.pointOperator, "N", Subscript("ss")));
            
            WriteFTextBlock(slabel, messageList);
          
            // Only a utilization strictly greater than MaxStressUtilization is red, so a value
            // equal to the limit is shown green.
            string color = e.BetaN_ss > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
            // WriteLine takes raw markup, so the paragraph and span tags are written directly. The
            // 0.0## format shows between one and three decimals, e.g. 0.8 as 0.8 and 0.84567 as
            // 0.846.
            WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nss"), color, e.BetaN_ss));

            // Shear Verification
            messageList.Clear();
            messageList = new List<string>()
                {                               
                    String.Format("{0}{1} = {2}",  "V" + Superscript("b"),Subscript(vs["Loads.Nxd"].Index), e.Vua_x.ToString(measureforce)),
                    String.Format("{0}{1} = {2}", "V" + Superscript("b"), Subscript(vs["Loads.Vd"].Index), e.Vua.ToString(measureforce)),
                    String.Format("{0}{1} = {2}", "V" + Superscript("b"), Subscript("ua"), e.Vbua.ToString(measureforce))
                };


            // The branch is chosen from Position.Bolt, not from the proof's bolt. It needs a
            // standoff fixing and a lever arm above 1e-3 in the main linear unit; a standoff with
            // no lever arm takes the plain shear branch.
            if (Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[measurelength] > 1e-3)    // Standoff fixing with lever arm
            {
                messageList.Add(String.Format("{0}{1} = {2}", "V", Subscript("ss,M"), e.VssM.ToString(measureforce)));
                messageList.Add(String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vss,M"), e.Phi_VssM.ToString()));
                // M0ss is read through the IBoltValuesICC view of the bolt's values and shown in
                // the main moment unit.
                messageList.Add(String.Format("{0}{1} = {2:0.0##}", "M", Subscript("0ss"), e.Bolt.ValuesAs<IBoltValuesICC>().M0ss.ToString(measuretorque)));
                messageList.Add(String.Format("{0}{1} = {2:0.0##}", "M", Subscript("ss"), e.Mss.ToString(measuretorque)));
                messageList.Add(String.Format("{0}{1}{3}{4}{5} = {2}", SymbolCodes.phi, Subscript("Vss,M"), e.Phi_x_VssM.ToString(measureforce), SymbolCodes.pointOperator, "V", Subscript("ss,M")));
                WriteFTextBlock(String.Format("{0}{1}", Resources.GeneralResource.ShearProof,
                    Resources.GeneralResource.WithLevelArm), messageList);
                // In this branch the Vss utilization shown is BetaV_ssM, and no interaction
                // section follows.
                color = e.BetaV_ssM > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vss"), color, e.BetaV_ssM));
            }
            else  // No standoff fixing
            {
                messageList.Add(String.Format("{0}{1} = {2}", "V", Subscript("ss"), e.Vss.ToString(measureforce)));
                messageList.Add(String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vss"), e.Phi_Vss.ToString()));
                messageList.Add(String.Format("{0}{1}{3}{4}{5} = {2:0.0##}", SymbolCodes.phi, Subscript("Vss"), e.Phi_x_Vss.ToString(measureforce), SymbolCodes.pointOperator, "V", Subscript("ss")));
                WriteFTextBlock(Resources.GeneralResource.ShearProof, messageList);
                color = e.BetaV_ss > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vss"), color, e.BetaV_ss));

                messageList.Clear();

                // The list was just cleared, so the Interaction block gets its heading with an
                // empty list; the result follows as a separate paragraph.
                WriteFTextBlock(Resources.GeneralResource.Interaction, messageList);
                
                // Interaction is shown only when the product of both utilizations exceeds 1e-3.
                // For example, BetaN_ss 0.5 and BetaV_ss 0.001 give 0.0005, so the "not necessary"
                // text is written instead; a zero in either utilization always skips it.
                if (e.BetaV_ss * e.BetaN_ss > 1e-3)
                {
                    color = e.BetaNss2_BetaVss2 > ProgramProperties.MaxStressUtilization ? "Red" : "Green";
                    // Renders BetaNss2_BetaVss2 as βNss² + βVss², coloured by the same limit rule
                    // as the single utilizations.
                    WriteLine(String.Format("<Paragraph>{0}{1}{2} + {0}{3}{4} = <Span Foreground=\"{5}\"><Bold>{6:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nss"), Superscript("2"), Subscript("Vss"), Superscript("2"), color, e.BetaNss2_BetaVss2));
                }
                else
                    WriteLine("<Paragraph>"+
                        Resources.GeneralResource.VerificationNotNecessary+"</Paragraph>");
            }

            // Closes the document opened by InitFlowDocument before sb is read.
            ExitFlowDocument();
            return sb.ToString();
        }
    }
}
