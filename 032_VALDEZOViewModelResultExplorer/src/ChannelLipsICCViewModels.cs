/*
 * Builds the channel-lip check report for the currently selected rail and bolt as flow-document
 * markup text. Each read of Text rebuilds the whole report. getText gets the selected rail's proof
 * and the selected bolt diameter from the calculation service and fetches the per-load bolt proofs
 * for that diameter. It then writes a diameter heading and an overall pass or fail line. For each
 * proof it writes spacing, loads, tension, shear, optional x-direction shear and interaction
 * results. All writes go through inherited helpers between InitFlowDocument and ExitFlowDocument,
 * and the finished text is read from sb.
 */
using FentaVan.Documents;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using SellaVia;
using SellaVia.Data;
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Result view model that serves the channel-lip proof both as a header and as flow-document
    /// text, via IFlowDocumentTextViewModel.
    /// </summary>
    public class ChannelLipsICCViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        public override string HeaderText
        {
            // The header is a fixed resource string and does not depend on the selected rail or
            // bolt.
            get { return GeneralResource.ProofOfChannelLips; }
        }

        /// <summary>
        /// Nothing is cached, so every read re-queries the services and regenerates the full text;
        /// repeated bindings repeat all of that work.
        /// </summary>
        public string Text
        {
            get { return getText(); }
        }

        /// <summary>
        /// Writes every section in a fixed order into the inherited builder and returns its
        /// contents; the colour of each utilization value depends only on its comparison with
        /// ProgramProperties.MaxStressUtilization.
        /// </summary>
        private string getText()
        {
            // Called before any write so the output lands inside the started document; it is
            // paired with ExitFlowDocument at the end, before sb is read.
            InitFlowDocument();

            ICalculationService calcService = ApplicationServices.getService<ICalculationService>();
            // The cast needs the selected rail's Proof to implement IRailProofICC, otherwise an
            // InvalidCastException is thrown; the proofs are looked up by the selected bolt's
            // diameter.
            IList<ILocalFlexureOfLipsBoltProofICC> boltProofs = ((IRailProofICC)calcService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal.GetProofOfDiameter(calcService.SelectedBolt.Geometry.Diameter);
            // The main linear, point-load and point-moment units are read once, so every value in
            // one report uses the same units.
            MeasurementUnit<Linear> _dUnit = MeasurementService.MainLinearUnit;
            MeasurementUnit<Pointload> _nvUnit = MeasurementService.MainPointloadUnit;
            MeasurementUnit<PointMoment> _mUnit = MeasurementService.MainPointMomentUnit;
            IVarNameService varNameService = ApplicationServices.getService<IVarNameService>();

            // Top heading showing the selected bolt diameter in the main linear unit.
            WriteFLine(string.Format("[{0} - {1}]", calcService.SelectedBolt.Geometry.Diameter.ToString(_dUnit), GeneralResource.ScrewDiameter));

            // The overall verdict is green only if no bolt proof reports failure. With an empty
            // list nothing is tested, so the red line is written.
            bool succFull = boltProofs.Count > 0;
            for (int i = 0; i < boltProofs.Count; i++)
            {
                if (!boltProofs[i].IsSuccessful)
                {
                    succFull = false;
                    break;
                }
            }
            if (succFull)
            {
                WriteFLine(GeneralResource.VerificationOfChannelLipsSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfChannelLipsNotSuccessful, "Red", true);
            }

            for (int i = 0; i < boltProofs.Count; i++)
            {
                ILocalFlexureOfLipsBoltProofICC boltProof = boltProofs[i];
                // Diameters are compared in millimetres with a 1e-4 mm tolerance; a proof whose
                // bolt diameter differs, e.g. 10 mm against a selected 12 mm, gets its own
                // diameter heading, while 12.00005 mm does not.
                if (Math.Abs(calcService.SelectedBolt.Geometry.Diameter.Value(Linear.mm) - boltProof.BoltDiameter.Value(Linear.mm)) > 1e-4)
                {
                    WriteFLine(string.Format("[{0} - {1}]", boltProof.BoltDiameter.ToString(_dUnit), GeneralResource.ScrewDiameter));
                }

                // Loads are numbered from one, so index 0 is formatted as load 1.
                string title = String.Format("[{0}]", String.Format(GeneralResource.Load, i + 1));

                List<string> contents = new List<string>();
                // The unit symbol follows s_sl only for loads after the first and follows s_sr
                // only for loads before the last; with three proofs, load 1 has no symbol after
                // s_sl and load 3 has none after s_sr.
                contents.Add(String.Format("{0}{1} = {2} {3}", 's', Subscript("sl"), boltProof.s_sl.ToString(_dUnit, false), (i > 0) ? _dUnit.Symbol : ""));
                contents.Add(String.Format("{0}{1} = {2} {3}", 's', Subscript("sr"), boltProof.s_sr.ToString(_dUnit, false), (i < boltProofs.Count - 1) ? _dUnit.Symbol : ""));
                contents.Add(String.Format("{0}{1} = {2}", "min", Subscript("ss"), boltProof.min_s_s.ToString(_dUnit)));

                WriteFTextBlock(title, contents);

                // Only when the spacing check failed is each side compared in millimetres with the
                // minimum, so both, one or neither red line can appear.
                if (!boltProof.IsBoltDistanceSuccessful)
                {
                    if (boltProof.s_sl.Value(Linear.mm) < boltProof.min_s_s.Value(Linear.mm))
                    {
                        // The less-than sign is written as &lt; because the line becomes markup; a
                        // bare '<' would be read as the start of a tag.
                        WriteFLine(String.Format("{0}{1} = {2} &lt; {3} = {4}{5}", 's', Subscript("sl"), boltProof.s_sl.ToString(_dUnit), boltProof.min_s_s.ToString(_dUnit), "Min", Subscript("ss")), "Red", true);
                    }
                    // Same comparison as for s_sl, done independently for the right-hand spacing.
                    if (boltProof.s_sr.Value(Linear.mm) < boltProof.min_s_s.Value(Linear.mm))
                    {
                        WriteFLine(String.Format("{0}{1} = {2} &lt; {3} = {4}{5}", 's', Subscript("sr"), boltProof.s_sr.ToString(_dUnit), boltProof.min_s_s.ToString(_dUnit), "Min", Subscript("ss")), "Red", true);
                    }
                }

                // The N and V subscripts come from the variable-name service entries for the
                // design loads; the x-direction shear reuses the V index with ",x" appended.
                WriteFTextBlock(GeneralResource.Influence,
                new List<string>
                {
                    String.Format("{0}{1} = {2}", 'N', Superscript("b") + Subscript(varNameService["Loads.Nd"].Index), boltProof.Nua.ToString(_nvUnit)),
                    String.Format("{0}{1} = {2}", 'V', Superscript("b") + Subscript(varNameService["Loads.Vd"].Index), boltProof.Vua.ToString(_nvUnit)),
                    String.Format("{0}{1} = {2}", 'V', Superscript("b") + Subscript(varNameService["Loads.Vd"].Index + ",x"), boltProof.Vua_x.ToString(_nvUnit)),
                    String.Format("{0}{1} = {2}", "max M", Subscript("u,flex"), boltProof.Mu_flex.ToString(_mUnit))
                }
                );

                // The format 0.0## prints at least one and at most three decimals, e.g. 0.5 as
                // 0.5, 2 as 2.0 and 1.23456 as 1.235.
                WriteFTextBlock(GeneralResource.TensionProof,
                new List<string>
                {
                    String.Format("{0}{1} = {2}", 'N', Subscript("sl"),boltProof.Nsl.ToString(_nvUnit)),
                    String.Format("{0}{1} = {2:0.0##}", SymbolCodes.psi, Subscript("Nsl"),boltProof.Psi_Nsl),
                    String.Format("{0}{1}{3}{4}{5} = {2:0.0##}", SymbolCodes.psi, Subscript("Nsl"), boltProof.Psi_x_Nsl.ToString(_nvUnit), SymbolCodes.pointOperator, 'N', Subscript("sl")),
                    String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Nsl"),boltProof.Phi_Nsl),
                    String.Format("{0}{1}{2}{6}{7}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Nsl"), SymbolCodes.pointOperator, 'N', Subscript("sl"), boltProof.Phi_x_Psi_x_Nsl.ToString(_nvUnit),SymbolCodes.psi,Subscript("Nsl"))
                }
                );
                // Strictly above the limit is red, so a value exactly at the limit is shown green.
                string color = (boltProof.BetaNsl > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                // Raw paragraph markup with the utilization in bold and in the chosen colour,
                // written directly rather than through the text-block helper.
                WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), color, boltProof.BetaNsl));

                // When the reduced shear resistance equals Vsl within 1e-4 in SI units, only one
                // resistance and one shear utilization are shown.
                if (Math.Abs(boltProof.Vsl_red.ValueSI - boltProof.Vsl.ValueSI) < 1e-4)
                {
                    WriteFTextBlock(GeneralResource.ShearProof,
                        new List<string>
                        {
                            String.Format("{0}{1} = {2}", 'V', Subscript("sl"), boltProof.Vsl.ToString(_nvUnit)),
                            String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsl"), boltProof.Phi_Vsl),
                            String.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vsl"), SymbolCodes.pointOperator, 'V', Subscript("sl"), boltProof.Phi_x_Vsl.ToString(_nvUnit))
                        }
                    );
                    color = (boltProof.BetaVsl > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                    WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vsl"), color, boltProof.BetaVsl));
                }
                else
                {
                    // The resistances differ, so both are listed with a ",2" subscript for the
                    // reduced one, followed by both utilizations.
                    WriteFTextBlock(GeneralResource.ShearProof,
                        new List<string>
                        {
                            String.Format("{0}{1} = {2}", 'V', Subscript("sl"), boltProof.Vsl.ToString(_nvUnit)),
                            String.Format("{0}{1} = {2}", 'V', Subscript("sl,2"), boltProof.Vsl_red.ToString(_nvUnit)),
                            String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsl"), boltProof.Phi_Vsl),
                            String.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vsl"), SymbolCodes.pointOperator, 'V', Subscript("sl"), boltProof.Phi_x_Vsl.ToString(_nvUnit)),
                            String.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vsl"), SymbolCodes.pointOperator, 'V', Subscript("sl,2"), boltProof.Phi_x_Vsl_red.ToString(_nvUnit))
                        }
                    );
                    color = (boltProof.BetaVsl > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                    WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vsl"), color, boltProof.BetaVsl));

                    // The second shear utilization gets its own colour test against the same
                    // limit.
                    color = (boltProof.BetaVsl_red > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                    WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vsl,2"), color, boltProof.BetaVsl_red));
                }

                // The x-direction shear check is shown only when the x shear load exceeds 0.001 in
                // SI units in magnitude.
                if (Math.Abs(boltProof.Vua_x.ValueSI) > 0.001)
                {
                    WriteFTextBlock(GeneralResource.ShearProof + " (x)",
                        new List<string>
                        {
                            String.Format("{0}{1} = {2}", 'V', Subscript("sl,x"), boltProof.Vsl_x.ToString(_nvUnit)),
                            String.Format("{0}{1} = {2:0.0##}", SymbolCodes.phi, Subscript("Vsl,x"), boltProof.Phi_Vsl_x),
                            String.Format("{0}{1}{2}{3}{4} = {5}", SymbolCodes.phi, Subscript("Vsl,x"), SymbolCodes.pointOperator, 'V', Subscript("sl,x"), boltProof.Phi_x_Vsl_x.ToString(_nvUnit))
                        }
                    );
                    color = (boltProof.BetaVsl_x > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                    WriteLine(String.Format("<Paragraph>{0}{1} = <Span Foreground=\"{2}\"><Bold>{3:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Vsl,x"), color, boltProof.BetaVsl_x));
                }


                // Exact complement of the condition above, so the interaction forms without the x
                // term are used only when the x shear section was skipped.
                if (Math.Abs(boltProof.Vua_x.ValueSI) <= 0.001)
                {
                    // Set before the heading because the first interaction line uses it; it is
                    // then recomputed between lines, since one variable holds each line's colour
                    // in turn.
                    color = (boltProof.BetaNV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";

                    // An empty content list writes only the interaction heading.
                    WriteFTextBlock(GeneralResource.Interaction, new List<string>());

                    // An exponent within 0.001 of 2, e.g. 1.9995, selects the labels with squared
                    // terms; any other value, such as 1.5, gets the plain sum labels. Only the
                    // label changes, and the printed value is always the proof's own utilization.
                    if (Math.Abs(boltProof.ExponentAlpha_V1 - 2.0) < 0.001)
                    {
                        WriteLine(String.Format("<Paragraph>{0}{1}{3}+{0}{2}{3} = <Span Foreground=\"{4}\"><Bold>{5:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl"), Superscript("2"), color, boltProof.BetaNV1));
                        // Recomputed for the flexure interaction value before its line is written.
                        color = (boltProof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        WriteLine(String.Format("<Paragraph>{0}{1}{3}+{0}{2}{3} = <Span Foreground=\"{4}\"><Bold>{5:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl"), Superscript("2"), color, boltProof.BetaMsflexV1));
                    }
                    else
                    {
                        WriteLine(String.Format("<Paragraph>{0}{1}+{0}{2} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl"), color, boltProof.BetaNV1));
                        color = (boltProof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        WriteLine(String.Format("<Paragraph>{0}{1}+{0}{2} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl"), color, boltProof.BetaMsflexV1));
                    }

                    // A second pair of interaction lines appears only when the reduced shear
                    // resistance is below Vsl by more than 0.001 in SI units.
                    if (boltProof.Vsl_red.ValueSI - boltProof.Vsl.ValueSI < -0.001)
                    {
                        color = (boltProof.BetaNV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        // Same label choice as for the first pair, but driven by the second
                        // exponent.
                        if (Math.Abs(boltProof.ExponentAlpha_V2 - 2.0) < 0.001)
                        {
                            WriteLine(String.Format("<Paragraph>{0}{1}{3}+{0}{2}{3} = <Span Foreground=\"{4}\"><Bold>{5:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl,2"), Superscript("2"), color, boltProof.BetaNV2));
                            color = (boltProof.BetaMsflexV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>{0}{1}{3}+{0}{2}{3} = <Span Foreground=\"{4}\"><Bold>{5:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl,2"), Superscript("2"), color, boltProof.BetaMsflexV2));
                        }
                        else
                        {
                            WriteLine(String.Format("<Paragraph>{0}{1}+{0}{2} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl,2"), color, boltProof.BetaNV2));
                            color = (boltProof.BetaMsflexV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>{0}{1}+{0}{2} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl,2"), color, boltProof.BetaMsflexV2));
                        }
                    }
                }
                else
                {
                    // With x shear present the label forms divide by one minus the x shear
                    // utilization, e.g. (βNsl+βVsl)/(1-βVsl,x).
                    color = (boltProof.BetaNV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";


                    WriteFTextBlock(GeneralResource.Interaction, new List<string>());

                    // Here the exponent is compared with 1 instead of 2: a value within 0.001 of 1
                    // uses linear terms, and any other value squares the terms and the
                    // denominator.
                    if (Math.Abs(boltProof.ExponentAlpha_V1 - 1.0) < 0.001)
                    {
                        color = (boltProof.BetaNV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        WriteLine(String.Format("<Paragraph>({0}{1}+{0}{2})/(1-{0}{5}) = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl"), color, boltProof.BetaNV1, Subscript("Vsl,x")));
                        color = (boltProof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        WriteLine(String.Format("<Paragraph>({0}{1}+{0}{2})/(1-{0}{5}) = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl"), color, boltProof.BetaMsflexV1, Subscript("Vsl,x")));
                    }
                    else
                    {
                        color = (boltProof.BetaNV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        // Argument 5 is the superscript 2 and is used three times, on both
                        // numerator terms and on the whole denominator.
                        WriteLine(String.Format("<Paragraph>({0}{1}{5}+{0}{2}{5})/(1-{0}{6}){5} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl"), color, boltProof.BetaNV1, Superscript("2"), Subscript("Vsl,x")));
                        color = (boltProof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                        WriteLine(String.Format("<Paragraph>({0}{1}{5}+{0}{2}{5})/(1-{0}{6}){5} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl"), color, boltProof.BetaMsflexV1, Superscript("2"), Subscript("Vsl,x")));
                    }

                    // Same reduced-resistance condition as in the branch without x shear,
                    // selecting the second pair with the ",2" subscript.
                    if (boltProof.Vsl_red.ValueSI - boltProof.Vsl.ValueSI < -0.001)
                    {
                        // The second exponent chooses between the linear and squared label forms
                        // in the same way as the first.
                        if (Math.Abs(boltProof.ExponentAlpha_V2 - 1.0) < 0.001)
                        {
                            color = (boltProof.BetaNV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>({0}{1}+{0}{2})/(1-{0}{5}) = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl,2"), color, boltProof.BetaNV2, Subscript("Vsl,x")));
                            color = (boltProof.BetaMsflexV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>({0}{1}+{0}{2})/(1-{0}{5}) = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl,2"), color, boltProof.BetaMsflexV2, Subscript("Vsl,x")));
                        }
                        else
                        {
                            color = (boltProof.BetaNV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>({0}{1}{5}+{0}{2}{5})/(1-{0}{6}){5} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Nsl"), Subscript("Vsl,2"), color, boltProof.BetaNV2, Superscript("2"), Subscript("Vsl,x")));
                            color = (boltProof.BetaMsflexV2 > ProgramProperties.MaxStressUtilization) ? "Red" : "Green";
                            WriteLine(String.Format("<Paragraph>({0}{1}{5}+{0}{2}{5})/(1-{0}{6}){5} = <Span Foreground=\"{3}\"><Bold>{4:0.0##}</Bold></Span></Paragraph>", SymbolCodes.beta, Subscript("Msflex"), Subscript("Vsl,2"), color, boltProof.BetaMsflexV2, Superscript("2"), Subscript("Vsl,x")));
                        }
                    }
                }
            }

            // Closes the document opened at the start before the accumulated text is read, so all
            // written sections end up in the returned string.
            ExitFlowDocument();
            return sb.ToString();
        }


    }
}
