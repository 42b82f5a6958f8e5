/*
 * Produces the bolt proof texts for rails checked under the DIBt proof type.
 * BoltProofsDIBtWithIndexViewModel reports a single bolt position chosen through BoltIndex, which
 * drives both the tree header and the lookup into the per-load proof list. BoltsDIBtViewModel only
 * summarises whether every bolt position passed. Both take the rail from the calculation variation
 * at RailLocationIndex, cast its proof to IRailProofDIBt, write markup between InitFlowDocument
 * and ExitFlowDocument, and return sb's contents. Every read of Text regenerates the document.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Linq;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Shows the steel proof calculation of the selected bolt position.
    /// </summary>
    public class BoltProofsDIBtWithIndexViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        /// <summary>
        /// The value -1 means no bolt position has been assigned. Text returns an empty string
        /// until BoltIndex is set to zero or more.
        /// </summary>
        private int _boltIndex = -1;

        /// <summary>
        /// Gets the header text displayed in the treeview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                // BoltIndex is zero-based, so index 0 is shown as "1. " followed by the screw
                // proof title.
                return string.Format("{0}. {1}", BoltIndex+1, GeneralResource.ScrewProof);
            }
        }

        /// <summary>
        /// Gets or sets the bolt index.
        /// </summary>
        public int BoltIndex
        {
            get
            {
                return _boltIndex;
            }
            set
            {
                _boltIndex = value;
                firePropertyChangedEvent("BoltIndex");
                // HeaderText is derived from BoltIndex, so its change notification is raised as
                // well, which lets the tree label refresh.
                firePropertyChangedEvent("HeaderText");
            }
        }

        /// <summary>
        /// Gets the text for the textbox of the main window.
        /// </summary>
        public string Text
        {
            get
            {
                // This guard keeps getText from running without a calculation service or before a
                // bolt position is chosen.
                if (CalculationService == null || _boltIndex < 0)
                {
                    return string.Empty;
                }

                return getText();
            }
        }

        private string getText()
        {
            ICalculationService calculationService = ApplicationServices.getService<ICalculationService>();
            // The as cast yields null for a proof that is not IRailProofDIBt, and the member
            // access then throws NullReferenceException. _boltIndex must also lie within
            // ProofsPerLoad.
            IBoltProofDIBt Proof = (calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof as IRailProofDIBt).BoltProofTotal.ProofsPerLoad[_boltIndex].SelectedProof;
            MeasurementUnit<Linear> U = MeasurementService.MainLinearUnit;
            IVarNameService varNameService = ApplicationServices.getService<IVarNameService>();
            MeasurementUnit<Pointload> UP = MeasurementService.MainPointloadUnit;

            InitFlowDocument();

            // The bolt name comes from the service's SelectedBolt, while the diameter on the next
            // line is read from the proof's own bolt geometry.
            WriteFLine(string.Format("[{0}]", calculationService.SelectedBolt.Name));

            WriteFLine(string.Format("[{0} - {1}]", Proof.Bolt.Geometry.Diameter.ToString(U), GeneralResource.ScrewDiameter));

            if (Proof.IsSuccessful)
            {
                WriteFLine(GeneralResource.VerificationOfScrewSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfScrewNotSuccessful, "Red", true);
            }

            // The index is printed one-based, matching HeaderText.
            WriteFTextBlock(GeneralResource.Verification, new List<string>()
            {
                string.Format("{0} ({1}) = {2}", GeneralResource.Index, GeneralResource.LeftSided, _boltIndex + 1),
                string.Format("{0} ({1}) = {2}", GeneralResource.Distance, GeneralResource.LeftSided, Proof.x.ToString(U))
            });


            // Each load symbol is assembled from the name and index that the variable-name service
            // holds under the given key. Values are printed in the main point-load unit.
            WriteFTextBlock(GeneralResource.Influence, new List<string>()
            {
                string.Format("{0}{1} = {2}", varNameService["Loads.Nd"].Name, varNameService["Loads.Nd"].Index, Proof.Load.Nd.ToString(UP)),
                string.Format("{0}{1} = {2}", varNameService["Loads.Nxd"].Name, varNameService["Loads.Nxd"].Index, Proof.Load.Nxd.ToString(UP)),
                string.Format("{0}{1} = {2}", varNameService["Loads.Vd"].Name, varNameService["Loads.Vd"].Index, Proof.Load.Vd.ToString(UP))
            });

            // The angle is always converted to degrees and printed without decimals.
            WriteFTextBlock(GeneralResource.ScrewProof, new List<string>()
            {
                string.Format("angle = {0:0} {1}", Proof.AngleBeta.Value(Degree.DEG), ((MeasurementUnit)Degree.DEG).Symbol),
                string.Format("FEd = {0}", Proof.FEd.ToString(UP)),                                    
                string.Format("FRd = {0}", Proof.FRd.ToString(UP))
            });


            //proof successful
            if (Proof.BetaFRd > ProgramProperties.MaxStressUtilization)
            {
                // betaFRd turns red only when it is strictly above MaxStressUtilization. A value
                // equal to the limit stays green.
                WriteLine(string.Format("<Paragraph>betaFRd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                    "Red", Proof.BetaFRd));
            }
            else
            {
                WriteLine(string.Format("<Paragraph>betaFRd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                    "Green", Proof.BetaFRd));
            }
            // Stand-off results appear only for a stand-off fixing whose lever arm exceeds 0.001
            // in the main linear unit. A zero or near-zero lever arm skips the whole section.
            if (Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[U] > 0.001)
            {
                List<string> standOffLines = new List<string>()
                {
                    string.Format("MEd = {0:0.0##} kNm", Proof.MEd.Value(PointMoment.kNm)),                    
                    string.Format("MRd = {0:0.0##} kNm", Proof.MRd.Value(PointMoment.kNm))
                };
                // NRd is listed only when it is above 0.00001 kN. The same test guards betaNEd
                // further down, so the resistance and its utilisation always appear together.
                if (Proof.NRd.Value(Pointload.kN) > 0.00001)
                {
                    standOffLines.Add(string.Format("NRd = {0:0.0##} {1}", Proof.NRd.Value(Pointload.kN), ((MeasurementUnit)Pointload.kN).Symbol));
                }
                WriteFTextBlock(GeneralResource.ScrewProof + GeneralResource.WithStandOffFixing, standOffLines);
                // betaMRd uses the same strict threshold as betaFRd.
                if (Proof.BetaMRd > ProgramProperties.MaxStressUtilization)
                {
                    WriteLine(string.Format("<Paragraph>betaMRd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                        "Red", Proof.BetaMRd));
                }
                else
                {
                    WriteLine(string.Format("<Paragraph>betaMRd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                        "Green", Proof.BetaMRd));
                }
                if (Proof.NRd.Value(Pointload.kN) > 0.00001)
                {
                    if (Proof.BetaNEd > ProgramProperties.MaxStressUtilization)
                    {
                        WriteLine(string.Format("<Paragraph>betaNEd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                            "Red", Proof.BetaNEd));
                    }
                    else
                    {
                        WriteLine(string.Format("<Paragraph>betaNEd  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                            "Green", Proof.BetaNEd));
                    }
                }
            }

            // proof of fire exposure 
            if (Position.FireProtection.FireResistance != EFireResistance.None)
            {
                // The fire block is written whenever a fire resistance other than None is set,
                // independently of the stand-off section.
                WriteFTextBlock(GeneralResource.FireExposure, new List<string>()
                {
                    string.Format("FFR = {0}", Proof.FFR.ToString(UP)),
                    string.Format("zulFFR = {0}", Proof.zulFFR.ToString(UP))
                });
                // betaFFR follows the same red/green rule as the other utilisations.
                if (Proof.BetaFFR > ProgramProperties.MaxStressUtilization)
                {
                    WriteLine(string.Format("<Paragraph>betaFFR  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                        "Red", Proof.BetaFFR));
                }
                else
                {
                    WriteLine(string.Format("<Paragraph>betaFFR  = <Span Foreground=\"{0}\"><Bold>{1:0.0##}</Bold></Span></Paragraph>",
                                        "Green", Proof.BetaFFR));
                }
            }

            ExitFlowDocument();
            
            return sb.ToString();
        }
    }

    /// <summary>
    /// ViewModel to show all proofs of a bolt position.
    /// </summary>
    public class BoltsDIBtViewModel : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        /// <summary>
        /// Gets the header text displayed in the treeview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                return GeneralResource.ScrewProof;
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
            // As in the per-bolt view, a proof that is not IRailProofDIBt gives null from the as
            // cast, and the loop then throws.
            IRailProofDIBt Proof = ApplicationServices.getService<ICalculationService>().CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof as IRailProofDIBt;
            bool successfull = true;
            // The loop stops at the first per-load entry that has no selected proof or a failed
            // one. An empty list leaves successfull true, so the headline reads successful.
            foreach (IBoltProofperLoadDIBt LoadProof in Proof.BoltProofTotal.ProofsPerLoad)
            {
                if (LoadProof.SelectedProof == null || !LoadProof.SelectedProof.IsSuccessful)
                {
                    successfull = false;
                    break;
                }
            }

            // Only the headline is written here. No individual values are listed.
            if (successfull)
            {
                WriteFLine(GeneralResource.VerificationOfScrewSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfScrewNotSuccessful, "Red", true);
            }
            ExitFlowDocument();
            return sb.ToString();
        }
    }
}
