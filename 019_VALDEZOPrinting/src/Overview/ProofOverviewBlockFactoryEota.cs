/*
 * Builds arrays of printable text lines that sum up utilization checks for the screw, anchor
 * channel, concrete, reinforcement, fire exposure and fatigue. Each line's data comes from the
 * EOTA proof provider. Each public Get method first refreshes the cached decisive proof, then adds
 * a bold heading and passes every check to getLine. getLine joins a description, the check's
 * symbol and its formatted utilization into tab-aligned columns, and marks the line whose symbol
 * matches the decisive proof. A seismic loading flag, read from the position taken at
 * construction, switches every symbol index to its eq-suffixed form.
 */
using SellaVia.WPF.Controlls;
using FentaVan.Extensions;
using FentaVan.Formula;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VALDEZO.Printing.Overview
{
    /// <exclude/>
    internal sealed class ProofOverviewBlockFactoryEota : IProofOverviewBlockFactory
    {
        #region Constructor

        /// <summary>
        /// The position is taken from the view controller's model with an as-cast, so it is null
        /// when that model is not an IPosition. The Get methods read the loading type through it,
        /// so they need an IPosition model.
        /// </summary>
        public ProofOverviewBlockFactoryEota(IServiceProvider serviceContainer, IProofProviderEota proofProvider)
        {
            m_proofProvider = proofProvider.ThrowIfNull(nameof(proofProvider));

            m_position = (serviceContainer.GetService<IViewController>().Model) as IPosition;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Tab position handed to ToTab for the symbol column of every line getLine builds. Set it
        /// before calling a Get method, because the value is read when each line is formatted.
        /// </summary>
        public double TabVarname { get; set; }

        /// <summary>
        /// Tab position handed to ToTab for the utilization column, which follows the symbol column
        /// in each line.
        /// </summary>
        public double TabValue { get; set; }

        public IProofProviderEota ProofProvider { get { return m_proofProvider; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Produces a bold heading followed by three lines: tension, shear and their interaction
        /// for the special screw.
        /// </summary>
        public string[] GetScrewProofs()
        {
            // Refreshed first so that IsDecisiveProof, called from getLine, compares against the
            // provider's current decisive proof rather than a value left by an earlier call.
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            List<string> proofs = new List<string>();
            proofs.Add(ResultResource.VerificationsForSpecialScrew.ToBold());

            // True only for seismic loading, and then every index below takes its eq form. For
            // example, seismic loading gives "Rd,s,eq" for both operands, and any other loading
            // gives "Rd,s,s".
            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            var varNssTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,s,eq" : "Rd,s,s",
            };
            var varNssShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,s,eq" : "Rd,s,s",
            };

            proofs.Add(getLine(ResultResource.Tension, varNssTension, m_proofProvider.GetUtilizationOfBoltProof_Nss()));
            proofs.Add(getLine(ResultResource.Shear, varNssShear, m_proofProvider.GetUtilizationOfBoltProof_Vss()));
            // The interaction symbol reuses the tension and shear operands above, so it prints as
            // tension minus shear with matching indices.
            proofs.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = varNssTension, Operator = "-", Operand2 = varNssShear }, m_proofProvider.GetUtilizationOfBoltProof_NssVssInteraction()));

            return proofs.ToArray();
        }

        /// <summary>
        /// Produces two groups separated by an empty line. The first covers channel lip failures,
        /// channel flexure and their interaction. The second covers the connection between anchor
        /// and channel and its interaction.
        /// </summary>
        public string[] GetChannelProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            List<string> proofs = new List<string>();
            proofs.Add(ResultResource.VerificationsForAnchorChannel.ToBold());

            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            var varNslTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,s,l,eq" : "Rd,s,l",
            };

            var varNslShearNormal = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,s,l,y,eq" : "Rd,s,l,y",
            };

            var varNslShearTangential = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,s,l,x,eq" : "Rd,s,l,x",
            };

            proofs.Add(getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Tension}", varNslTension, m_proofProvider.GetUtilizationOfLipsProof_Nsl()));
            proofs.Add(getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Shear} {ResultResource.Perpendicular}", varNslShearNormal, m_proofProvider.GetUtilizationOfLipsProof_Vsl()));
            proofs.Add(getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Shear} {ResultResource.AlongSide}", varNslShearTangential, m_proofProvider.GetUtilizationOfLipsProof_Vslx()));

            proofs.Add(getLine(ResultResource.FlexureOfChannel, new VarnameOperand
            {
                Name = "M",
                Index = isTensileLoading ? "Rd,s,flex,eq" : "Rd,s,flex",
            }, m_proofProvider.GetUtilizationOfRailProof_Mflex()));

            // The second operand of this interaction is a new V operand indexed "Rd,s,l" (or
            // "Rd,s,l,eq"), not the y- or x-indexed shear symbols used in the lines above.
            proofs.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = varNslTension, Operator = "-", Operand2 = new VarnameOperand { Name = "V", Index = isTensileLoading ? "Rd,s,l,eq" : "Rd,s,l" } }, m_proofProvider.GetUtilizationOfLipsProof_NslVslInteraction()));

            // An empty string becomes a blank line that separates the two groups in the printed
            // block.
            proofs.Add(string.Empty);

            var varNachTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,s,a,c,eq" : "Rd,s,a,c",
            };

            var varNachShearNormal = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,s,a,c,eq" : "Rd,s,a,c",
            };

            var varNachShearTangential = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,s,a,c,x,eq" : "Rd,s,a,c,x",
            };

            proofs.Add(getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Tension})", varNachTension, m_proofProvider.GetUtilizationOfAnchorProof_Nsc()));
            proofs.Add(getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Shear})", varNachShearNormal, m_proofProvider.GetUtilizationOfAnchorProof_Vsc()));
            proofs.Add(getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Shear}, {ResultResource.AlongSide})", varNachShearTangential, m_proofProvider.GetUtilizationOfAnchorProof_Vsc_x()));

            proofs.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = varNachTension, Operator = "-", Operand2 = varNachShearNormal }, m_proofProvider.GetUtilizationOfAnchorProof_NsacVsacInteraction()));

            return proofs.ToArray();
        }

        /// <summary>
        /// Lists the concrete failure checks, then any reinforcement lines, then the interaction
        /// line, and finally a footnote when reinforcement exists.
        /// </summary>
        public string[] GetConcreteProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            // Reinforcement counts as present whenever the provider returns a non-null list, even
            // an empty one. This flag marks the edge-failure line as not applicable and adds the
            // footnote.
            bool hasReinforcement = m_proofProvider.GetUtilizationsOfReinforcementProof() != null;

            List<string> proofs = new List<string>();
            proofs.Add(ResultResource.VerificationsForConcrete.ToBold());

            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            IOperand varNcpTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,p,eq" : "Rd,p",
            };
            proofs.Add(getLine($"{ResultResource.Tension} - {ResultResource.PullOutFailure}", varNcpTension, m_proofProvider.GetUtilizationOfAnchorProof_Ncp()));

            IOperand varNcTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,c,eq" : "Rd,c",
            };
            proofs.Add(getLine($"{ResultResource.Tension} - {ResultResource.ConcreteConeFailure}", varNcTension, m_proofProvider.GetUtilizationOfAnchorProof_Nc()));

            IOperand varNspTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,sp, eq" : "Rd,sp",
            };
            proofs.Add(getLine($"{ResultResource.Tension} - {GeneralResource.ConcreteSplittingFailure}", varNspTension, m_proofProvider.GetUtilizationOfAnchorProof_Nsp()));

            IOperand varNcbTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,cb,eq" : "Rd,cb",
            };
            proofs.Add(getLine($"{ResultResource.Tension} - {ResultResource.BlowOutFailure}", varNcbTension, m_proofProvider.GetUtilizationOfAnchorProof_Ncb()));

            IOperand varNcpShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,cp,eq" : "Rd,cp",
            };
            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.PryOutFailure}", varNcpShear, m_proofProvider.GetUtilizationOfAnchorProof_Vcp()));

            IOperand varNcpShearTangential = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,cp,x,eq" : "Rd,cp,x",
            };

            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.PryOutFailure} ({ResultResource.AlongSide})", varNcpShearTangential, m_proofProvider.GetUtilizationOfAnchorProof_Vcp_x()));

            IOperand varNcShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,c,eq" : "Rd,c",
            };

            IOperand varNcShearTangential = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,c,x,eq" : "Rd,c,x",
            };

            // Only this edge-failure line gets the reinforcement flag. When reinforcement exists,
            // getLine prints the N/A text in place of the utilization, and the footnote added at
            // the end refers to it.
            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailure}", varNcShear, m_proofProvider.GetUtilizationOfAnchorProof_Vc(), hasReinforcement));
            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailure} ({ResultResource.AlongSide})", varNcShearTangential, m_proofProvider.GetUtilizationOfAnchorProof_Vc_x()));

            IOperand varNc90Shear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,c90,eq" : "Rd,c90",
            };

            IOperand varNc90ShearTangential = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,c90,x,eq" : "Rd,c90,x",
            };

            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailureLoadParallelToEdge}", varNc90Shear, m_proofProvider.GetUtilizationOfAnchorProof_Vc90()));
            // Both parallel-to-edge lines carry the same description. The line added next holds
            // the AlongSide qualifier for the second one on its own line.
            proofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailureLoadParallelToEdge}", varNc90ShearTangential, m_proofProvider.GetUtilizationOfAnchorProof_Vc90_x()));
            proofs.Add($"({ResultResource.AlongSide})");

            proofs.Add(string.Empty);

            // Reinforcement lines go between the concrete checks and the interaction line, with a
            // trailing blank line. Nothing is inserted when GetReinforcementProofs returns null.
            string[] reinforcementProofs = GetReinforcementProofs();
            if (reinforcementProofs != null)
            {
                foreach (string reinforcementProof in reinforcementProofs)
                {
                    proofs.Add(reinforcementProof);
                }

                proofs.Add(string.Empty);
            }

            IOperand varNccpTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,c,p,sp,eq" : "Rd,c,p,sp",
            };
            IOperand varNccpShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,c,cp,eq" : "Rd,c,cp",
            };
            IOperand varNccp = new Operation { Operand1 = varNccpTension, Operator = "-", Operand2 = varNccpShear };

            proofs.Add(getLine(ResultResource.Interaction, varNccp, m_proofProvider.GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction()));

            // The footnote is added only with reinforcement, and it pairs with the N/A marker set
            // on the edge-failure line.
            if (hasReinforcement)
            {
                proofs.Add($"* {ResultResource.WillBeReplacedByReinforcementProofs}");
            }

            return proofs.ToArray();
        }

        /// <summary>
        /// Returns null when the provider reports no reinforcement list. Otherwise it returns a
        /// bold heading plus one line per entry. Each entry's own Symbol is used both for the
        /// symbol column and to look up the description through getDescription.
        /// </summary>
        public string[] GetReinforcementProofs()
        {
            var proofsReinforcement = m_proofProvider.GetUtilizationsOfReinforcementProof();
            if (proofsReinforcement != null)
            {
                // The decisive proof is refreshed only when there is something to print, so on the
                // null path the cached value stays as it was.
                m_decisiveProof = m_proofProvider.GetDecisiveProof();

                List<string> proofs = new List<string>();
                proofs.Add($"{GeneralResource.Reinforcement.ToBold()}");

                // Entries are printed in the order the provider returns them. An empty list yields
                // only the heading.
                foreach (var proofReinforcement in proofsReinforcement)
                {
                    string description = getDescription(proofReinforcement.Symbol);

                    proofs.Add(getLine(description, proofReinforcement.Symbol, proofReinforcement));
                }

                return proofs.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Builds two groups of lines, anchor channel and anchor, with no blank line between them.
        /// Each group has tension, shear and a tension-minus-shear interaction.
        /// </summary>
        public string[] GetFireExposureProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            List<string> proofs = new List<string>();
            proofs.Add(ResultResource.FireExposure.ToBold());

            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            var varNfilTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,fi,l,eq" : "Rd,fi,l",
            };

            var varNfilShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,fi,l,eq" : "Rd,fi,l",
            };

            proofs.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Tension}", varNfilTension, m_proofProvider.GetUtilizationOfRailProof_Nfil()));
            proofs.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Shear}", varNfilShear, m_proofProvider.GetUtilizationOfRailProof_Vfil()));
            proofs.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = varNfilTension, Operator = "-", Operand2 = varNfilShear }, m_proofProvider.GetUtilizationOfRailProof_NfilVfilInteraction()));

            var varNfiaTension = new VarnameOperand
            {
                Name = "N",
                Index = isTensileLoading ? "Rd,fi,a,eq" : "Rd,fi,a",
            };

            var varNfiaShear = new VarnameOperand
            {
                Name = "V",
                Index = isTensileLoading ? "Rd,fi,a,eq" : "Rd,fi,a",
            };

            proofs.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Tension}", varNfiaTension, m_proofProvider.GetUtilizationOfAnchorProof_Nfia()));
            proofs.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Shear}", varNfiaShear, m_proofProvider.GetUtilizationOfAnchorProof_Vfia()));

            proofs.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = varNfiaTension, Operator = "-", Operand2 = varNfiaShear }, m_proofProvider.GetUtilizationOfAnchorProof_NfiaVfiaInteraction()));

            return proofs.ToArray();
        }

        /// <summary>
        /// Adds one ΔN line for the anchor channel and one for the anchor. Unlike the other blocks,
        /// it has no shear or interaction lines.
        /// </summary>
        public string[] GetFatiqueLoadingProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            List<string> proofs = new List<string>();
            proofs.Add(ResultResource.FatigueLoading.ToBold());

            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            var varNdlTension = new VarnameOperand
            {
                Name = "ΔN",
                Index = isTensileLoading ? "Rd,l,eq" : "Rd,l",
            };

            var varNdaTension = new VarnameOperand
            {
                Name = "ΔN",
                Index = isTensileLoading ? "Rd,a, eq" : "Rd,a",
            };

            proofs.Add(getLine(ResultResource.AnchorChannel, varNdlTension, m_proofProvider.GetUtilizationOfRailProof_DeltaNRdl()));
            proofs.Add(getLine(ResultResource.Anchor, varNdaTension, m_proofProvider.GetUtilizationOfAnchorProof_DeltaNRda()));

            return proofs.ToArray();
        }

        

        #endregion Methods

        #region Fields

        private readonly IProofProviderEota m_proofProvider;

        /// <summary>
        /// Written at the start of each Get method and read by IsDecisiveProof. It is shared across
        /// calls, so the marker always reflects the most recent refresh.
        /// </summary>
        private IUtilizationProof m_decisiveProof;

        private IPosition m_position;

        #endregion Fields

        #region ProofLines

        /// <summary>
        /// Fills three parts: the description, the operand's printable symbol, and the utilization
        /// text. A null proof prints VerificationUnnecessary. A set notApplicableUtilization flag
        /// prints the N/A text. Otherwise the formatted utilization is used, with an exact "0%"
        /// also replaced by VerificationUnnecessary.
        /// </summary>
        private string getLine(string description, IOperand operand, IUtilizationProof proof, bool notApplicableUtilization = false)
        {
            string[] lineParts = new string[3];
            lineParts[0] = description;
            if (operand != null)
            {
                lineParts[1] = operand.ToPrintableString();
            }

            if (proof == null)
            {
                lineParts[2] = ResultResource.VerificationUnnecessary;
            }
            else if (notApplicableUtilization)
            {
                lineParts[2] = $"N/A</TOP/*/>";
            }
            else
            {
                // Only the exact string "0%" is replaced. A small utilization that formats to any
                // other text is printed as formatted.
                lineParts[2] = UtilizationFormater.Format(proof);
                if (lineParts[2] == "0%")
                {
                    lineParts[2] = ResultResource.VerificationUnnecessary;
                }
            }

            // DecisiveProof unterstreichen
            if (IsDecisiveProof(proof))
            {
                // The marker is added after whatever text was chosen, so a decisive proof shown as
                // N/A or as unnecessary still gets it. A null proof never gets it.
                lineParts[2] = $"{lineParts[2]} </Segoe_UI_Symbol_Bold/#8678/>";
            }

            // The description is printed without padding. The symbol and utilization parts are
            // each aligned with ToTab at TabVarname and TabValue respectively.
            return $"{lineParts[0]}{lineParts[1].ToTab(TabVarname)}{lineParts[2].ToTab(TabValue)}";
        }

        /// <summary>
        /// Returns false when no decisive proof is cached or the proof is null. Otherwise it
        /// compares symbols with object.Equals, so the result depends on the symbol type's Equals,
        /// and every line whose symbol compares equal is marked.
        /// </summary>
        private bool IsDecisiveProof(IUtilizationProof proof)
        {
            if (m_decisiveProof == null)
            {
                return false;
            }
            if (proof == null)
            {
                return false;
            }

            return object.Equals(proof.Symbol, m_decisiveProof.Symbol);
        }

        /// <summary>
        /// Maps a reinforcement symbol to its description for three recognized shapes and returns a
        /// "Missing Description for" text for any other symbol. A null symbol is handed to
        /// ThrowIfNull first.
        /// </summary>
        private string getDescription(IOperand symbol)
        {
            bool isTensileLoading = m_position.Common.Loading.Loading.Equals(ELoading.Seismic);

            symbol.ThrowIfNull(nameof(symbol));

            // IsAssignableFrom also accepts types derived from VarnameOperand, so such symbols are
            // checked by Name and Index as well.
            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                var varname = (VarnameOperand)symbol;
                // Name and Index must match exactly, with an ordinal, case-sensitive comparison.
                // For example, N with index "Rd,re" gives SteelFailure.
                if (string.Equals(varname.Name, "N") && string.Equals(varname.Index, $"Rd,re"))
                {
                    return ResultResource.SteelFailure;
                }

                if (string.Equals(varname.Name, "N") && string.Equals(varname.Index, $"Rd,a"))
                {
                    return ResultResource.AnchorageInConeFailureArea;
                }
            }
            else if (typeof(Operation).IsAssignableFrom(symbol.GetType()))
            {
                var operation = (Operation)symbol;
                // Recognizes the interaction symbol N indexed "Rd,c" minus V indexed "Rd,re", and
                // gives it the same description as N indexed "Rd,a".
                if (string.Equals(operation.Operator, $"-") && IsVarname(operation.Operand1, "N", "Rd,c") && IsVarname(operation.Operand2, "V", "Rd,re"))
                {
                    return ResultResource.AnchorageInConeFailureArea;
                }
            }

            return $"Missing Description for {symbol.ToPrintableString()}.";
        }

        /// <summary>
        /// True only when the symbol is a VarnameOperand, or a type derived from it, whose Name and
        /// Index both equal the given strings exactly. Any other operand type gives false. A null
        /// symbol goes to ThrowIfNull before the check.
        /// </summary>
        private bool IsVarname(IOperand symbol, string name, string index)
        {
            symbol.ThrowIfNull(nameof(symbol));

            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                var varname = (VarnameOperand)symbol;
                return string.Equals(varname.Name, name) && string.Equals(varname.Index, index);
            }

            return false;
        }

        #endregion ProofLines
    }
}
