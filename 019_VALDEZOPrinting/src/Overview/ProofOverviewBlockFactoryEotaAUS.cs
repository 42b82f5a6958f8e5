/*
 * Builds the printable rows of a proof-overview block, one string array per section: special
 * screw, channel, concrete, reinforcement, fire exposure and fatigue checks. Each public section
 * method first reloads the decisive proof from the injected provider into m_decisiveProof, then
 * calls getLine once per check with a description, a symbol operand and the provider's utilization
 * proof. getLine joins those three parts into one string, tabbed to TabVarname and TabValue, and
 * marks any row whose proof symbol equals the decisive proof's symbol. GetConcreteProofs embeds
 * the reinforcement rows and flags the edge-failure row when reinforcement proofs exist.
 */
namespace VALDEZO.Printing.Overview
{
    using System.Collections.Generic;

    using FentaVan.Extensions;
    using FentaVan.Formula;

    using VALDEZO.Contracts;
    using VALDEZO.Printing.Extensions;
    using ResultResource = VALDEZO.Printing.Resources.ResultResource;

    internal sealed class ProofOverviewBlockFactoryEotaAUS : IProofOverviewBlockFactory
    {
        /// <summary>
        /// Source of every utilization proof, symbol and decisive proof shown in the block; set
        /// once in the constructor.
        /// </summary>
        private readonly IProofProviderEotaAus m_proofProvider;
       
        /// <summary>
        /// Shared between the public section methods and getLine. Each section method overwrites it
        /// before building rows, so IsDecisiveProof always compares against the provider's current
        /// decisive proof.
        /// </summary>
        private IUtilizationProof m_decisiveProof;

        public ProofOverviewBlockFactoryEotaAUS(IProofProviderEotaAus proofProvider)
        {
            // The result of ThrowIfNull is stored as the provider, so every later call goes
            // through this single instance.
            m_proofProvider = proofProvider.ThrowIfNull(nameof(proofProvider));
        }

        /// <summary>
        /// Tab position passed to ToTab for the symbol column of each row; it stays 0 unless the
        /// caller sets it before building rows.
        /// </summary>
        public double TabVarname { get; set; }

        /// <summary>
        /// Tab position passed to ToTab for the utilization column of each row.
        /// </summary>
        public double TabValue { get; set; }

        public IProofProviderEotaAus ProofProvider => m_proofProvider;

        public string[] GetScrewProofs()
        {
            // Must run before any getLine call, because getLine marks the decisive row using this
            // field.
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            var screwProofLines = new List<string>();
            screwProofLines.Add(ResultResource.VerificationsForSpecialScrew.ToBold());

            // Screw rows take their symbols from SymbolResolver rather than from the proof
            // objects, so a row still shows its symbol when the proof is null.
            screwProofLines.Add(  getLine(ResultResource.Tension, m_proofProvider.SymbolResolver.BoltSymbol_Nss, m_proofProvider.GetUtilizationOfBoltProof_Nss()));
            screwProofLines.Add(  getLine(ResultResource.Shear, m_proofProvider.SymbolResolver.BoltSymbol_Vss, m_proofProvider.GetUtilizationOfBoltProof_Vss()));
            screwProofLines.Add(  getLine(ResultResource.Interaction, m_proofProvider.SymbolResolver.BoltSymbol_NssVssInteraction, m_proofProvider.GetUtilizationOfBoltProof_NssVssInteraction()));

            return screwProofLines.ToArray();
        }

        public string[] GetChannelProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            var screwProofLines = new List<string>();
            screwProofLines.Add(ResultResource.VerificationsForAnchorChannel.ToBold());
     

            // Here the symbol is read from the returned proof's Symbol property, so each getter is
            // called twice per row and must return a non-null proof. The three lip rows cover
            // tension, perpendicular shear and shear along the channel.
            screwProofLines.Add(  getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Tension}",   m_proofProvider.GetUtilizationOfLipsProof_Nsl().Symbol,                                     m_proofProvider.GetUtilizationOfLipsProof_Nsl()));
            screwProofLines.Add(  getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Shear} {ResultResource.Perpendicular}", m_proofProvider.GetUtilizationOfLipsProof_Vsl().Symbol,                        m_proofProvider.GetUtilizationOfLipsProof_Vsl()));
            screwProofLines.Add(  getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Shear} {ResultResource.AlongSide}",      m_proofProvider.GetUtilizationOfLipsProof_Vslx().Symbol,                        m_proofProvider.GetUtilizationOfLipsProof_Vslx()));
   
            // Empty strings become blank rows that separate the lip, flexure, interaction and
            // anchor-connection groups.
            screwProofLines.Add(string.Empty);
            screwProofLines.Add(  getLine(ResultResource.FlexureOfChannel,               m_proofProvider.GetUtilizationOfRailProof_Mflex().Symbol,                            m_proofProvider.GetUtilizationOfRailProof_Mflex()));
            screwProofLines.Add(  string.Empty);

            screwProofLines.Add(  getLine(ResultResource.Interaction,                    m_proofProvider.GetUtilizationOfLipsProof_NslVslInteraction().Symbol,                         m_proofProvider.GetUtilizationOfLipsProof_NslVslInteraction()));
            screwProofLines.Add(string.Empty);
            
            // Anchor-to-channel connection rows use resolver symbols, as the screw rows do.
            screwProofLines.Add(  getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Tension})", m_proofProvider.SymbolResolver.AnchorSymbol_Nsc,                                              m_proofProvider.GetUtilizationOfAnchorProof_Nsc()));
            screwProofLines.Add(  getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Shear})",   m_proofProvider.SymbolResolver.AnchorSymbol_Vsc,                                              m_proofProvider.GetUtilizationOfAnchorProof_Vsc()));
            screwProofLines.Add(  getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Shear}, {ResultResource.AlongSide})", m_proofProvider.SymbolResolver.AnchorSymbol_Vsc_x,                  m_proofProvider.GetUtilizationOfAnchorProof_Vsc_x()));

            screwProofLines.Add(string.Empty);
            screwProofLines.Add(  getLine(ResultResource.Interaction,   m_proofProvider.SymbolResolver.AnchorSymbol_NsacVsacInteraction,                                       m_proofProvider.GetUtilizationOfAnchorProof_NsacVsacInteraction()));

            return screwProofLines.ToArray();
        }

        public string[] GetConcreteProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            // True whenever the provider returns any reinforcement proof list, even an empty one.
            // It drives both the N/A marker on the concrete edge-failure row and the footnote at
            // the end of this block.
            bool willBeReplacedByOtherProofs = m_proofProvider.GetUtilizationsOfReinforcementProof() != null;

            var proofLines = new List<string>();
            proofLines.Add(ResultResource.VerificationsForConcrete.ToBold());

            proofLines.Add(  getLine($"{ResultResource.Tension} - {ResultResource.ConcreteConeFailure}",             m_proofProvider.SymbolResolver.AnchorSymbol_Nc,                               m_proofProvider.GetUtilizationOfAnchorProof_Nc()));

            proofLines.Add(  getLine($"{ResultResource.Tension} - {ResultResource.PullOutFailure}",                  m_proofProvider.SymbolResolver.AnchorSymbol_Ncp,                              m_proofProvider.GetUtilizationOfAnchorProof_Ncp()));

            proofLines.Add(  getLine($"{ResultResource.Tension} - {Resources.GeneralResource.ConcreteSplittingFailure}",    m_proofProvider.SymbolResolver.AnchorSymbol_Nsp,                              m_proofProvider.GetUtilizationOfAnchorProof_Nsp()));

            proofLines.Add(  getLine($"{ResultResource.Tension} - {ResultResource.BlowOutFailure}",                 m_proofProvider.SymbolResolver.AnchorSymbol_Ncb,                              m_proofProvider.GetUtilizationOfAnchorProof_Ncb()));

            // With reinforcement present, this row shows the N/A marker instead of its
            // utilization, but only when the proof itself is non-null.
            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailure}",              m_proofProvider.SymbolResolver.AnchorSymbol_Vc,                               m_proofProvider.GetUtilizationOfAnchorProof_Vc(),          notApplicableUtilization:willBeReplacedByOtherProofs));

            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailure} ({ResultResource.AlongSide})", m_proofProvider.SymbolResolver.AnchorSymbol_Vc_x,                           m_proofProvider.GetUtilizationOfAnchorProof_Vc_x()));

            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailureLoadParallelToEdge}",  m_proofProvider.SymbolResolver.AnchorSymbol_Vc90,                             m_proofProvider.GetUtilizationOfAnchorProof_Vc90()));
            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailureLoadParallelToEdge}",  m_proofProvider.SymbolResolver.AnchorSymbol_Vc90_x,                           m_proofProvider.GetUtilizationOfAnchorProof_Vc90_x()));
            // The along-side label is added as a row of its own directly after the Vc90_x row.
            proofLines.Add(string.Format("({0})", ResultResource.AlongSide));


            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.PryOutFailure}",                    m_proofProvider.SymbolResolver.AnchorSymbol_Vcp,                              m_proofProvider.GetUtilizationOfAnchorProof_Vcp()));

            proofLines.Add(  getLine($"{ResultResource.Shear} - {ResultResource.PryOutFailure} ({ResultResource.AlongSide})", m_proofProvider.SymbolResolver.AnchorSymbol_Vcp_x,                           m_proofProvider.GetUtilizationOfAnchorProof_Vcp_x()));

            proofLines.Add( string.Empty);

            // Reinforcement rows, with their bold header, are inserted before the interaction row.
            // GetReinforcementProofs reloads m_decisiveProof from the same provider call, and it
            // adds nothing when there are no reinforcement proofs.
            foreach (var proof in GetReinforcementProofs())
            {
                proofLines.Add(proof);
            }

            // Interaction Proof
            var nOperand = new VarnameOperand { Name = "N", Index = "Rd,c,p,sp" };
            var vOperand = new VarnameOperand { Name = "V", Index = "Rd,c,cp" };

            var operation = new Operation();
            operation.Operand1 = nOperand;
            operation.Operator = "-";
            operation.Operand2 = vOperand;

            // The interaction row appears only when the provider returns an interaction proof. Its
            // symbol is the with-reinforcement or the without-reinforcement variant, depending on
            // whether reinforcement proofs exist.
            if (m_proofProvider.GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction() != null)
            {
                if (m_proofProvider.GetUtilizationsOfReinforcementProof() != null)
                {
                    proofLines.Add(getLine(ResultResource.Interaction, m_proofProvider.SymbolResolver.AnchorSymbol_NcVcpInteraction_WithReinforcement, m_proofProvider.GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction()));
                }
                else
                {
                    proofLines.Add(getLine(ResultResource.Interaction, m_proofProvider.SymbolResolver.AnchorSymbol_NcVcpInteraction_WithoutReinforcement, m_proofProvider.GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction()));
                }
            }

            // Footnote that explains the N/A marker printed on the edge-failure row above.
            if (willBeReplacedByOtherProofs)
            {
                proofLines.Add(string.Format("* {0}", ResultResource.WillBeReplacedByReinforcementProofs));
            }

            return proofLines.ToArray();
        }

        public string[] GetReinforcementProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            var proofLines = new List<string>();
            // A null result gives an empty array with no header, so GetConcreteProofs then embeds
            // nothing.
            var proofs = m_proofProvider.GetUtilizationsOfReinforcementProof();
            
            if (proofs != null)
            {
                proofLines.Add(string.Format("{0}", Resources.GeneralResource.Reinforcement.ToBold()));

                foreach (var item in proofs)
                {
                    // Both the description and the symbol come from the proof itself;
                    // getDescription maps known symbols to resource texts.
                    proofLines.Add(getLine(getDescription(item.Symbol), item.Symbol, item));
                }
            }

            return proofLines.ToArray();
        }

        public string[] GetFireExposureProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            var proofLines = new List<string>();
            proofLines.Add(ResultResource.FireExposure.ToBold());

            // Fire-exposure symbols are built here rather than taken from the resolver. The same N
            // and V operands feed the single tension row, the single shear row and the N-V
            // interaction operation.
            var nOperand = new VarnameOperand { Name = "N", Index = "Rd,fi,l" };
            var vOperand = new VarnameOperand { Name = "V", Index = "Rd,fi,l" };
            proofLines.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Tension}", nOperand, m_proofProvider.GetUtilizationOfRailProof_Nfil()));
            proofLines.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Shear}", vOperand, m_proofProvider.GetUtilizationOfRailProof_Vfil()));
            proofLines.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = nOperand, Operator = "-", Operand2 = vOperand }, m_proofProvider.GetUtilizationOfRailProof_NfilVfilInteraction()));
                        
            // The operands are rebuilt with the anchor index, so the anchor rows print different
            // symbols from the channel rows above.
            nOperand = new VarnameOperand { Name = "N", Index = "Rd,fi,a" };
            vOperand = new VarnameOperand { Name = "V", Index = "Rd,fi,a" };
            proofLines.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Tension}", nOperand, m_proofProvider.GetUtilizationOfAnchorProof_Nfia()));
            proofLines.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Shear}", vOperand, m_proofProvider.GetUtilizationOfAnchorProof_Vfia()));
            proofLines.Add(getLine(ResultResource.Interaction, new Operation { Operand1 = nOperand, Operator = "-", Operand2 = vOperand }, m_proofProvider.GetUtilizationOfAnchorProof_NfiaVfiaInteraction()));
  
            return proofLines.ToArray();
        }

        public string[] GetFatiqueLoadingProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();

            var proofLines = new List<string>();
            proofLines.Add(ResultResource.FatigueLoading.ToBold());

            // Both fatigue rows use ΔN operands and differ only by their index.
            var nOperand = new VarnameOperand { Name = "ΔN", Index = "Rd,l" };
            var vOperand = new VarnameOperand { Name = "ΔN", Index = "Rd,a" };
            proofLines.Add(getLine(ResultResource.AnchorChannel, nOperand, m_proofProvider.GetUtilizationOfRailProof_DeltaNRdl()));
            proofLines.Add(getLine(ResultResource.Anchor, vOperand, m_proofProvider.GetUtilizationOfAnchorProof_DeltaNRda()));

            return proofLines.ToArray();
        }

        /// <summary>
        /// Builds one row as description, symbol and utilization text. The symbol stays null when
        /// operand is null. The value is the unnecessary-verification text for a null proof, the
        /// N/A marker when notApplicableUtilization is set, and otherwise the formatted
        /// utilization.
        /// </summary>
        private string getLine(string description, IOperand operand, IUtilizationProof proof, bool notApplicableUtilization = false)
        {
            var values = new string[3];
            values[0] = description;
            
            if (operand != null)
            {
                values[1] = operand.ToPrintableString();
            }
            
            // A missing proof is printed as a verification that is not needed rather than as a
            // number.
            if (proof == null)
            {
                values[2] = ResultResource.VerificationUnnecessary;
            }
            else
            {

                if (notApplicableUtilization)
                {
                    values[2] = "N/A</TOP/*/>";
                }
                else
                {
                    values[2] = UtilizationFormater.Format(proof);
                    // A utilization that formats to exactly "0%" is treated like a missing proof.
                    // For example, a proof formatted as "0%" prints the unnecessary-verification
                    // text, while one formatted as "1%" prints as is.
                    if (values[2] == "0%")
                    {
                        values[2] = ResultResource.VerificationUnnecessary;
                    }
                }
            }

            // The decisive marker is appended after whatever value text was chosen, including the
            // N/A marker and the zero-utilization replacement.
            if (IsDecisiveProof(proof))
            {
                values[2] = $"{values[2]} </Segoe_UI_Symbol_Bold/#8678/>";
            }
            

            // The description starts the row, and the symbol and value are tabbed to TabVarname
            // and TabValue.
            return string.Format("{0}{1}{2}", values[0], values[1].ToTab(TabVarname), values[2].ToTab(TabValue));
        }

        /// <summary>
        /// Returns false when either proof is missing, so null rows are never marked.
        /// </summary>
        private bool IsDecisiveProof(IUtilizationProof proof)
        {
            if (m_decisiveProof == null)
                return false;

            if (proof == null)
                return false;

            // Rows match by symbol equality rather than by reference, so any proof whose Symbol
            // equals the decisive proof's symbol is marked, not only the decisive object itself.
            return object.Equals(proof.Symbol, m_decisiveProof.Symbol);
        }

        /// <summary>
        /// Maps a reinforcement proof symbol to its description. It recognises N Rd,re and N Rd,a
        /// varnames, an N Rd,c minus V Rd,re operation, and two exact LaTeX strings.
        /// </summary>
        private string getDescription(IOperand symbol)
        {
            symbol.ThrowIfNull(nameof(symbol));

            // The type tests run in the order varname, operation, LaTeX. An operand of none of
            // these types, or an unmatched value, falls through to the fallback text.
            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                VarnameOperand varname = (VarnameOperand)symbol;

                if (string.Equals(varname.Name, "N") && string.Equals(varname.Index, "Rd,re"))
                {
                    return ResultResource.SteelFailure;
                }

                if (string.Equals(varname.Name, "N") && string.Equals(varname.Index, "Rd,a"))
                {
                    return ResultResource.AnchorageInConeFailureArea;
                }

            }
            else if (typeof(Operation).IsAssignableFrom(symbol.GetType()))
            {
                var operation = (Operation)symbol;

                if (string.Equals(operation.Operator, "-"))
                {
                    // Both operands must be varnames with exactly these names and indices; any
                    // other operand type does not match.
                    if (IsVarname(operation.Operand1, "N", "Rd,c") && IsVarname(operation.Operand2, "V", "Rd,re"))
                    {
                        return ResultResource.AnchorageInConeFailureArea;
                    }
                }

            }
            else if (typeof(LatexOperand).IsAssignableFrom(symbol.GetType()))
            {
                // The LaTeX match is an exact, case-sensitive string comparison, so spacing or
                // brace differences fall through to the fallback.
                if (string.Equals(((LatexOperand)symbol).LatexString, "N_{Rd,c}-V_{Rd,re}"))
                {
                    return ResultResource.AnchorageInConeFailureArea;
                }
             
                else if (string.Equals(((LatexOperand)symbol).LatexString, "{\\phi N_{st}}"))
                {
                    return ResultResource.SteelFailure + "/ Anchorage Failure";
                }
            }

            // Unrecognised symbols still produce a row, with the printable symbol embedded in the
            // description text.
            return string.Format("Missing Description for {0}.", symbol.ToPrintableString());
        }

        /// <summary>
        /// Returns true only for a VarnameOperand whose Name and Index both equal the given strings
        /// exactly.
        /// </summary>
        private bool IsVarname(IOperand symbol, string name, string index)
        {
            symbol.ThrowIfNull(nameof(symbol));

            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                VarnameOperand varname = (VarnameOperand)symbol;

                return string.Equals(varname.Name, name) && string.Equals(varname.Index, index);

            }

            return false;
        }      
    }
}
