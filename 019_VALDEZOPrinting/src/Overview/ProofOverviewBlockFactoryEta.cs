/*
 * Builds the text lines for each group of the proof overview: screw, channel, concrete,
 * reinforcement, fire exposure and fatigue. Each public Get method starts with a bold heading and
 * adds one line per utilization proof from the provider. Each line is made by getLine from a
 * description, the printable proof symbol and a result text, with the last two placed at
 * TabVarname and TabValue. Every Get method first reloads the decisive proof into shared state, so
 * getLine can mark the line whose symbol matches it. Reinforcement lines take their descriptions
 * from their symbols through getDescription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FentaVan.Extensions;
using FentaVan.Formula;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Contracts;
using VALDEZO.Services;
using UtilizationFormater = VALDEZO.Printing.UtilizationFormater;

namespace VALDEZO.Printing.Overview
{
    /// <summary>
    /// Implements the creation of printable proof overviews.
    /// </summary>
    internal sealed class ProofOverviewBlockFactoryEta : IProofOverviewBlockFactory
    {
        /// <summary>
        /// Stores the provider of proofs regarding Eta design.
        /// </summary>
        private readonly IProofProviderEta m_proofProvider;
        /// <summary>
        /// Stores the decisive proof for the anchoring.
        /// </summary>
        private IUtilizationProof m_decisiveProof;
        /// <summary>
        /// Initializes a new instance of <see cref="ProofOverviewBlockFactoryEta"/>.
        /// </summary>
        /// <param name="proofProvider"></param>
        public ProofOverviewBlockFactoryEta(IProofProviderEta proofProvider)
        {
            // The provider goes through ThrowIfNull before it is stored; every Get method reads
            // from it, and ProofProvider exposes it to callers.
            m_proofProvider = proofProvider.ThrowIfNull(nameof(proofProvider));
        }
        /// <summary>
        /// Gets or sets the tab value for the variable names in a line.
        /// </summary>
        public double TabVarname { get; set; }
        /// <summary>
        /// Gets or sets the tab value for the values in a line.
        /// </summary>
        public double TabValue { get; set; }
        /// <summary>
        /// Gets the provider of proofs.
        /// </summary>
        public IProofProviderEta ProofProvider { get { return m_proofProvider; } }
        /// <summary>
        /// Queries the underlying proof provider for utilization results of the screw
        /// at the exposed heads of the anchoring.
        /// </summary>
        /// <returns></returns>
        public string[] GetScrewProofs()
        {
            // Reloading the decisive proof here makes IsDecisiveProof compare against the
            // provider's current result; until a Get method has run, m_decisiveProof is null and
            // no line gets the marker.
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            List<string> screwProofs = new List<string>()
            {
                ResultResource.VerificationsForSpecialScrew.ToBold()
            };
            // The same two operands are used for the single lines and for the interaction symbol,
            // so the interaction prints as N - V with the same "Rd,s,s" index.
            VarnameOperand n = new VarnameOperand() { Name = "N", Index = "Rd,s,s"};
            VarnameOperand v = new VarnameOperand() { Name = "V", Index = "Rd,s,s"};
            screwProofs.Add(getLine(ResultResource.Tension, n, m_proofProvider.GetUtilizationOfBoltProof_Nss()));
            screwProofs.Add(getLine(ResultResource.Shear, v, m_proofProvider.GetUtilizationOfBoltProof_Vss()));
            // The interaction line's symbol is an Operation joining the tension and shear operands
            // with "-".
            screwProofs.Add(getLine(ResultResource.Interaction, new Operation() { Operand1 = n, Operator = "-", Operand2 = v }, m_proofProvider.GetUtilizationOfBoltProof_NssVssInteraction()));
            return screwProofs.ToArray();
        }
        /// <summary>
        /// Queries the underlying proof provider for utilization results of the 
        /// channel where the anchors are attached.
        /// </summary>
        /// <returns></returns>
        public string[] GetChannelProofs()
        {
            // Each Get method reloads the decisive proof itself, so the methods can be called in
            // any order and each block is marked against the current result.
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            List<string> channelProofs = new List<string>()
            {
                ResultResource.VerificationsForAnchorChannel.ToBold()
            };
            VarnameOperand n = new VarnameOperand() { Name = "N", Index = "Rd,s,l"};
            VarnameOperand v = new VarnameOperand() { Name = "V", Index = "Rd,s,l"};
            // The description joins the lips-failure text and the load type with " - ", so both
            // lip lines stay apart from the interaction line below them.
            channelProofs.Add(getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Tension}", n, m_proofProvider.GetUtilizationOfLipsProof_Nsl()));
            channelProofs.Add(getLine($"{ResultResource.ChannelLipsFailureShort} - {ResultResource.Shear}", v, m_proofProvider.GetUtilizationOfLipsProof_Vsl()));
            channelProofs.Add(getLine(ResultResource.Interaction, new Operation() { Operand1 = n, Operator = "-", Operand2 = v }, m_proofProvider.GetUtilizationOfLipsProof_NslVslInteraction()));
            // Empty entries become blank rows inside the block, separating lip failure, local
            // flexure and the anchor-to-channel connection.
            channelProofs.Add(string.Empty);
            channelProofs.Add(getLine(ResultResource.LocalFlexureOfChannel, new VarnameOperand() { Name = "M", Index = "Rd,s,flex" }, m_proofProvider.GetUtilizationOfRailProof_Mflex()));
            channelProofs.Add(string.Empty);
            // n and v are reassigned for the connection proofs; the earlier lines are already
            // strings, so the new indices do not change them.
            n = new VarnameOperand() { Name = "N", Index = "Rd,s,c"};
            v = new VarnameOperand() { Name = "V", Index = "Rd,s,c"};
            channelProofs.Add(getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Tension})", n, m_proofProvider.GetUtilizationOfAnchorProof_Nsc()));
            channelProofs.Add(getLine($"{ResultResource.ConnectionBetweenAnchorAndChannel} ({ResultResource.Shear})", v, m_proofProvider.GetUtilizationOfAnchorProof_Vsc()));
            channelProofs.Add(getLine(ResultResource.Interaction, new Operation() { Operand1 = n, Operator = "-", Operand2 = v }, m_proofProvider.GetUtilizationOfAnchorProof_NscVscInteraction()));
            return channelProofs.ToArray();
        }
        /// <summary>
        /// Queries the underlying proof provider for utilization results of the
        /// concrete part.
        /// </summary>
        /// <returns></returns>
        public string[] GetConcreteProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            // Any non-null enumerable counts as reinforcement present, even an empty one.
            bool isThereAReinforcementInTheConcrete = m_proofProvider.GetUtilizationsOfReinforcementProof() != null;
            List<string> concreteProofs = new List<string>(){ResultResource.VerificationsForConcrete.ToBold()};
            // Tension related proofs.
            IOperand nCp = new VarnameOperand() { Name = "N", Index = "Rd,cp" };
            // Tension proofs come first: pull-out with index "Rd,cp", then concrete cone with
            // "Rd,c".
            concreteProofs.Add(getLine($"{ResultResource.Tension} - {ResultResource.PullOutFailure}", nCp, m_proofProvider.GetUtilizationOfAnchorProof_Ncp()));
            IOperand nC = new VarnameOperand() { Name = "N", Index = "Rd,c" };
            concreteProofs.Add(getLine($"{ResultResource.Tension} - {ResultResource.ConcreteConeFailure}", nC, m_proofProvider.GetUtilizationOfAnchorProof_Nc()));
            // Shear related proofs.
            IOperand vC = new VarnameOperand() { Name = "V", Index = "Rd,c" };
            // With reinforcement present, the edge-failure line shows the N/A text instead of its
            // utilization, unless the proof is null, in which case the "verification unnecessary"
            // text wins.
            concreteProofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailure}", vC, m_proofProvider.GetUtilizationOfAnchorProof_Vc(), isThereAReinforcementInTheConcrete));
            IOperand vCp = new VarnameOperand() { Name = "V", Index = "Rd,cp" };
            concreteProofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.PryOutFailure}", vCp, m_proofProvider.GetUtilizationOfAnchorProof_Vcp()));
            IOperand vC90 = new VarnameOperand() { Name = "V", Index = "Rd,c90" };
            concreteProofs.Add(getLine($"{ResultResource.Shear} - {ResultResource.ConcreteEdgeFailureLoadParallelToEdge}", vC90, m_proofProvider.GetUtilizationOfAnchorProof_Vc90()));
            // Interaction proofs.
            IOperand interaction_n_Vc = new Operation() { Operand1 = nC, Operator = "-", Operand2 = vC };
            // The interaction built on the edge-failure operand gets the same N/A treatment; the
            // pry-out and parallel-to-edge interactions below always show their utilization.
            concreteProofs.Add(getLine(ResultResource.Interaction, interaction_n_Vc, m_proofProvider.GetUtilizationOfAnchorProof_NcVcInteraction(), isThereAReinforcementInTheConcrete));
            IOperand interaction_n_Vcp = new Operation() { Operand1 = nC, Operator = "-", Operand2 = vCp };
            concreteProofs.Add(getLine(ResultResource.Interaction, interaction_n_Vcp, m_proofProvider.GetUtilizationOfAnchorProof_NcVcpInteraction()));
            IOperand interaction_n_Vc90 = new Operation() { Operand1 = nC, Operator = "-", Operand2 = vC90 };
            concreteProofs.Add(getLine(ResultResource.Interaction, interaction_n_Vc90, m_proofProvider.GetUtilizationOfAnchorProof_NcVc90Interaction()));
            if (isThereAReinforcementInTheConcrete)
            {
                // A note starting with "*" is appended whenever reinforcement is present, after
                // all concrete lines.
                concreteProofs.Add($"* {ResultResource.WillBeReplacedByReinforcementProofs}");                
            }
            return concreteProofs.ToArray();
        }
        /// <summary>
        /// Queries the underlying proof provider for proofs regarding reinforcements 
        /// due to loadings on anchors.
        /// </summary>
        /// <returns></returns>
        public string[] GetReinforcementProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            List<string> reinforcementProofs = new List<string>();
            // A null result skips the heading as well, so the method returns an empty array.
            IEnumerable<IUtilizationProof> reinforcementProofItems = m_proofProvider.GetUtilizationsOfReinforcementProof();
            if (reinforcementProofItems != null)
            {
                reinforcementProofs.Add(GeneralResource.Reinforcement.ToBold());
                foreach (IUtilizationProof item in reinforcementProofItems)
                {
                    // Each item's own Symbol serves as the printed symbol and as the key for its
                    // description, so unrecognised symbols get the fallback text from
                    // getDescription.
                    reinforcementProofs.Add(getLine(getDescription(item.Symbol), item.Symbol, item));
                }
            }
            return reinforcementProofs.ToArray();
        }
        /// <summary>
        /// Queries the underlying proof provider for loadings during a fire.
        /// </summary>
        /// <returns></returns>
        public string[] GetFireExposureProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            List<string> fireLoadingProofs = new List<string>()
            {
                ResultResource.FireExposure.ToBold()
            };
            VarnameOperand n = new VarnameOperand() { Name = "N", Index = "Rd,fi,l"};
            VarnameOperand v = new VarnameOperand() { Name = "V", Index = "Rd,fi,l"};
            // Fire proofs come in two triples, anchor channel then anchor, each with tension,
            // shear and their interaction; the operands are reassigned between triples as in
            // GetChannelProofs.
            fireLoadingProofs.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Tension}", n, m_proofProvider.GetUtilizationOfRailProof_Nfil()));
            fireLoadingProofs.Add(getLine($"{ResultResource.AnchorChannel} - {ResultResource.Shear}", v, m_proofProvider.GetUtilizationOfRailProof_Vfil()));
            fireLoadingProofs.Add(getLine(ResultResource.Interaction, new Operation() { Operand1 = n, Operator = "-", Operand2 = v }, m_proofProvider.GetUtilizationOfRailProof_NfilVfilInteraction()));
            n = new VarnameOperand() { Name = "N", Index = "Rd,fi,a"};
            v = new VarnameOperand() { Name = "V", Index = "Rd,fi,a"};
            fireLoadingProofs.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Tension}", n, m_proofProvider.GetUtilizationOfAnchorProof_Nfia()));
            fireLoadingProofs.Add(getLine($"{ResultResource.Anchor} - {ResultResource.Shear}", v, m_proofProvider.GetUtilizationOfAnchorProof_Vfia()));
            fireLoadingProofs.Add(getLine(ResultResource.Interaction, new Operation() { Operand1 = n, Operator = "-", Operand2 = v }, m_proofProvider.GetUtilizationOfAnchorProof_NfiaVfiaInteraction()));
            return fireLoadingProofs.ToArray();
        }
        /// <summary>
        /// Queries the underlying proof provider for fatique loadings.
        /// </summary>
        /// <returns></returns>
        public string[] GetFatiqueLoadingProofs()
        {
            m_decisiveProof = m_proofProvider.GetDecisiveProof();
            List<string> fatiqueLoadingProofs = new List<string>()
            {
                ResultResource.FatigueLoading.ToBold()
            };
            // Fatigue lines use the name "ΔN" with a different index for the channel and the
            // anchor, and have no interaction line.
            VarnameOperand deltaN_Rdl = new VarnameOperand() { Name = "ΔN", Index = "Rd,l" };
            VarnameOperand deltaN_Rda = new VarnameOperand() { Name = "ΔN", Index = "Rd,a"};
            fatiqueLoadingProofs.Add(getLine(ResultResource.AnchorChannel, deltaN_Rdl, m_proofProvider.GetUtilizationOfRailProof_DeltaNRdl()));
            fatiqueLoadingProofs.Add(getLine(ResultResource.Anchor, deltaN_Rda, m_proofProvider.GetUtilizationOfAnchorProof_DeltaNRda()));
            return fatiqueLoadingProofs.ToArray();
        }
        /// <summary>
        /// Gets a <see cref="string"/> for the provided proof information.
        /// </summary>
        /// <param name="description">Description of the line.</param>
        /// <param name="operand">Symbol of the proof.</param>
        /// <param name="proof"></param>
        /// <param name="notApplicableUtilization">True, if the not calculated value is not to be displayed.</param>
        /// <returns></returns>
        private string getLine(string description, IOperand operand, IUtilizationProof proof, bool notApplicableUtilization = false)
        {
            // The three slots hold the description, the symbol text and the result text; only the
            // last two are passed through ToTab at the end.
            string[] splits = new string[3] { description, null, null };
            if (operand != null)
                splits[1] = operand.ToPrintableString();
            // A missing proof is checked first, so it always reads as "verification unnecessary",
            // even when notApplicableUtilization is true.
            if (proof == null)
                splits[2] = ResultResource.VerificationUnnecessary;
            else if (notApplicableUtilization)
                splits[2] = $"N/A</TOP/*/>";
            else
                splits[2] = UtilizationFormater.Format(proof);
            // The decisive marker goes after the result text, including an N/A text, whenever the
            // symbols match; a null proof never gets it.
            if (IsDecisiveProof(proof))
                splits[2] = $"{splits[2]} </Segoe_UI_Symbol_Bold/#8678/>";
            // The description is not tabbed; the symbol and the result are passed through ToTab
            // with TabVarname and TabValue, in that order.
            return $"{splits[0]}{splits[1].ToTab(TabVarname)}{splits[2].ToTab(TabValue)}";
        }
        private bool IsDecisiveProof(IUtilizationProof proof)
        {
            // Without a stored decisive proof, no line is marked.
            if (m_decisiveProof == null)
                return false;
            if (proof == null)
                return false;
            // The match uses object.Equals on the Symbol values, so it depends on how the symbol
            // type defines equality, and every line whose symbol equals the decisive one is
            // marked.
            return object.Equals(proof.Symbol, m_decisiveProof.Symbol);
        }
        /// <summary>
        /// Gets a <see cref="string"/> representation of the provided <see cref="IOperand"/>.
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private string getDescription(IOperand symbol)
        {
            // Maps only a few known reinforcement symbols to resource texts; anything else falls
            // through to the fallback at the end.
            symbol.ThrowIfNull(nameof(symbol));
            // IsAssignableFrom on the runtime type means subclasses of VarnameOperand are also
            // checked here by Name and Index.
            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                VarnameOperand op = (VarnameOperand)symbol;
                // Name and Index are compared with ordinal, case-sensitive string.Equals: "N" with
                // "Rd,re" gives the steel-failure text, and "N" with "Rd,a" gives the cone-area
                // anchorage text.
                if (string.Equals(op.Name, "N") && string.Equals(op.Index, "Rd,re"))
                    return ResultResource.SteelFailure;
                if (string.Equals(op.Name, "N") && string.Equals(op.Index, "Rd,a"))
                    return ResultResource.AnchorageInConeFailureArea;
            }
            else if (typeof(Operation).IsAssignableFrom(symbol.GetType()))
            {
                Operation operation = (Operation)symbol;
                // Only the operation "N Rd,c - V Rd,re" is recognised; any other operator or
                // operand pair drops to the fallback.
                if (string.Equals(operation.Operator, "-")
                    && IsVarname(operation.Operand1, "N", "Rd,c")
                    && IsVarname(operation.Operand2, "V", "Rd,re"))
                    return ResultResource.AnchorageInConeFailureArea;
            }
            // The fallback text holds the printable symbol, so an unmapped reinforcement proof
            // still shows which symbol lacks a description.
            return $"Missing Description for {symbol.ToPrintableString()}.";
        }
        /// <summary>
        /// Determines if the provided <paramref name="symbol"/> equals a visuall representation of <paramref name="name"/>
        /// and <paramref name="index"/>.
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsVarname(IOperand symbol, string name, string index)
        {
            // Helper for getDescription: true only for a VarnameOperand, or a subclass, whose Name
            // and Index both match exactly.
            symbol.ThrowIfNull(nameof(symbol));
            if (typeof(VarnameOperand).IsAssignableFrom(symbol.GetType()))
            {
                VarnameOperand op = (VarnameOperand)symbol;
                return string.Equals(op.Name, name) && string.Equals(op.Index, index);
            }
            // An Operation or any other operand type never matches, even when it would print the
            // same way.
            return false;
        }
    }
}
