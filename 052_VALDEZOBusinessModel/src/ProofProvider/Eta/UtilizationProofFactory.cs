/*
 * Turns proofs from the proof resolver into IUtilizationProof objects by passing three things to
 * createUtilizationProof from the base class: a delegate that yields the proof object, a symbol
 * from the symbol resolver, and a lambda that picks which member of that proof holds the value.
 * The standard anchor, bolt, lips and rail methods follow this shape and pass the resolver's
 * getter as a method group, so createUtilizationProof makes the call. The three reinforcement
 * methods differ: they fetch the reinforcement proof first, return null unless it implements the
 * interface they need, and then pass a lambda over the object already fetched.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;
using System.Linq.Expressions;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// A factory that creates utilization proofs.
    /// </summary>
    /// <seealso cref="VALDEZO.BusinessModel.ProofProvider.AbstractUtilizationProofFactory" />
    /// <seealso cref="VALDEZO.BusinessModel.ProofProvider.IUtilizationProofFactory" />
    internal sealed class UtilizationProofFactory : AbstractUtilizationProofFactory, IUtilizationProofFactory
    {
        /// <summary>
        /// When built by ProofProvider, this is the same instance that provider holds; every Get
        /// method reads its proof object through it.
        /// </summary>
        private readonly IProofResolver m_proofResolver;

        /// <summary>
        /// Read by each Get method for the symbol that goes with its proof; when built by
        /// ProofProvider it is that provider's instance.
        /// </summary>
        private readonly ISymbolResolver m_symbolResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="UtilizationProofFactory"/> class.
        /// </summary>
        /// <param name="proofResolver">The proof resolver.</param>
        /// <param name="symbolResolver">The symbol resolver.</param>
        public UtilizationProofFactory(IProofResolver proofResolver, ISymbolResolver symbolResolver)
        {
            // Every Get method uses both fields without further checks, so this constructor is the
            // only place they go through ThrowIfNull.
            m_proofResolver = proofResolver.ThrowIfNull(nameof(proofResolver));
            m_symbolResolver = symbolResolver.ThrowIfNull(nameof(symbolResolver));
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_DeltaNRda()
        {
            // Pattern for all standard methods: getter, symbol, selector. The getter is passed as
            // a method group and not invoked here, so the resolver is called only when
            // createUtilizationProof calls the delegate.
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_DeltaNRda,
                m_symbolResolver.AnchorSymbol_DeltaNRda,
                p => p.BetaDeltaNRd_a);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Nc()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Nc,
                m_symbolResolver.AnchorSymbol_Nc,
                p => p.Beta_N_c);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Ncp()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Ncp,
                m_symbolResolver.AnchorSymbol_Ncp,
                p => p.Beta_N_cp);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_NcVc90Interaction()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_NcVc90Interaction,
                m_symbolResolver.AnchorSymbol_NcVc90Interaction,
                p => p.BetaNc15_BetaVc15);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_NcVcInteraction()
        {
            // Only the selector differs between the interaction methods; this code reads a single
            // member of the proof object and does no combining of values itself.
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_NcVcInteraction,
                m_symbolResolver.AnchorSymbol_NcVcInteraction,
                p => p.MinimumBeta_BetaNc15_BetaVc15_AND_BetaNc_BetaVc_Div_1dot2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_NcVcpInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_NcVcpInteraction,
                m_symbolResolver.AnchorSymbol_NcVcpInteraction,
                p => p.MinimumBeta_BetaNc15_BetaVcp15_AND_BetaNc_BetaVcp_Div_1dot2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Nfia()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Nfia,
                m_symbolResolver.AnchorSymbol_Nfia,
                p => p.BetaNRd_fi_a);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_NfiaVfiaInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_NfiaVfiaInteraction,
                m_symbolResolver.AnchorSymbol_NfiaVfiaInteraction,
                p => p.BetaNdfia2_BetaVdfia2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Nsc()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Nsc,
                m_symbolResolver.AnchorSymbol_Nsc,
                p => p.Beta_N_sc);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_NscVscInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_NscVscInteraction,
                m_symbolResolver.AnchorSymbol_NscVscInteraction,
                p => p.BetaNsc2_BetaVsc2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Vc()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Vc,
                m_symbolResolver.AnchorSymbol_Vc,
                p => p.Beta_V_c);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Vc90()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Vc90,
                m_symbolResolver.AnchorSymbol_Vc90,
                p => p.Beta_V_c);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Vcp()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Vcp,
                m_symbolResolver.AnchorSymbol_Vcp,
                p => p.Beta_V_cp);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Vfia()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Vfia,
                m_symbolResolver.AnchorSymbol_Vfia,
                p => p.BetaVRd_fi_a);
        }

        /// <inheritdoc />
        public IUtilizationProof GetAnchorProof_Vsc()
        {
            return createUtilizationProof(
                m_proofResolver.GetAnchorProof_Vsc,
                m_symbolResolver.AnchorSymbol_Vsc,
                p => p.Beta_V_sc);
        }

        /// <inheritdoc />
        public IUtilizationProof GetBoltProof_Nss()
        {
            return createUtilizationProof(
                m_proofResolver.GetBoltProof_Nss,
                m_symbolResolver.BoltSymbol_Nss,
                p => p.BetaNd_s);
        }

        /// <inheritdoc />
        public IUtilizationProof GetBoltProof_NssVssInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetBoltProof_NssVssInteraction,
                m_symbolResolver.BoltSymbol_NssVssInteraction,
                p => p.BetaNds2_BetaVds2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetBoltProof_Vss()
        {
            return createUtilizationProof(
                m_proofResolver.GetBoltProof_Vss,
                m_symbolResolver.BoltSymbol_Vss,
                p => p.BetaVd_s);
        }

        /// <inheritdoc />
        public IUtilizationProof GetLipsProof_Nsl()
        {
            return createUtilizationProof(
                m_proofResolver.GetLipsProof_Nsl,
                m_symbolResolver.LipsSymbol_Nsl,
                p => p.BetaNRd_s_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetLipsProof_NslVslInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetLipsProof_NslVslInteraction,
                m_symbolResolver.LipsSymbol_NslVslInteraction,
                p => p.inter_s_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetLipsProof_Vsl()
        {
            return createUtilizationProof(
                m_proofResolver.GetLipsProof_Vsl,
                m_symbolResolver.LipsSymbol_Vsl,
                p => p.BetaVRd_s_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetRailProof_DeltaNRdl()
        {
            return createUtilizationProof(
                m_proofResolver.GetRailProof_DeltaNRdl,
                m_symbolResolver.RailSymbol_DeltaNRdl,
                p => p.BetaDeltaNRd_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetRailProof_Mflex()
        {
            return createUtilizationProof(
                m_proofResolver.GetRailProof_Mflex,
                m_symbolResolver.RailSymbol_Mflex,
                p => p.BetaM_flex);
        }

        /// <inheritdoc />
        public IUtilizationProof GetRailProof_Nfil()
        {
            return createUtilizationProof(
                m_proofResolver.GetRailProof_Nfil,
                m_symbolResolver.RailSymbol_Nfil,
                p => p.BetaNRd_fi_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetRailProof_NfilVfilInteraction()
        {
            return createUtilizationProof(
                m_proofResolver.GetRailProof_NfilVfilInteraction,
                m_symbolResolver.RailSymbol_NfilVfilInteraction,
                p => p.BetaNdfil2_BetaVdfil2);
        }

        /// <inheritdoc />
        public IUtilizationProof GetRailProof_Vfil()
        {
            return createUtilizationProof(
                m_proofResolver.GetRailProof_Vfil,
                m_symbolResolver.RailSymbol_Vfil,
                p => p.BetaVRd_fi_l);
        }

        /// <inheritdoc />
        public IUtilizationProof GetReinforcementProof_VrdRe()
        {
            // Each of the three reinforcement methods calls GetReinforcementProof again, so one
            // GetUtilizationsOfReinforcementProof run makes three resolver calls.
            var proof = m_proofResolver.GetReinforcementProof();

            // The check uses the runtime type, so any object implementing
            // ISupplementaryReinforcementETAD passes. Null, or a proof that is only of the CEN
            // kind, gives null, which ProofProvider treats as not applicable and leaves out of its
            // list.
            if (proof == null || !typeof(ISupplementaryReinforcementETAD).IsAssignableFrom(proof.GetType()))
            {
                return null;
            }

            // The lambda captures the proof already fetched, so createUtilizationProof works on
            // the same object that passed the type check, not on a new resolver result; because of
            // that check the cast cannot throw.
            return createUtilizationProof(
                () => (ISupplementaryReinforcementETAD)proof,
                m_symbolResolver.ReinforcementSymbol_NRdcVRdreInteraction,
                p => p.Beta);
        }

        /// <inheritdoc />
        public IUtilizationProof GetReinforcementProof_NrdRe()
        {
            // Shares its fetch and its CEN type check with GetReinforcementProof_NrdA; the two
            // differ only in the symbol and in reading Beta or BetaA.
            var proof = m_proofResolver.GetReinforcementProof();

            if (proof == null || !typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(proof.GetType()))
            {
                return null;
            }

            // The cast to the CEN interface decides which Beta member the selector binds to; it is
            // not the Beta read through the ETAD interface in GetReinforcementProof_VrdRe.
            return createUtilizationProof(
                () => (ISupplementaryReinforcementCEN)proof,
                m_symbolResolver.ReinforcementSymbol_NrdRe,
                p => p.Beta);
        }

        /// <inheritdoc />
        public IUtilizationProof GetReinforcementProof_NrdA()
        {
            // Applies the same check as GetReinforcementProof_NrdRe, so for a given proof object
            // the two methods either both return a result or both return null.
            var proof = m_proofResolver.GetReinforcementProof();

            if (proof == null || !typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(proof.GetType()))
            {
                return null;
            }

            // Reads BetaA rather than Beta and pairs it with ReinforcementSymbol_NrdA.
            return createUtilizationProof(
               () => (ISupplementaryReinforcementCEN)proof,
               m_symbolResolver.ReinforcementSymbol_NrdA,
               p => p.BetaA);
        }
    }
}
