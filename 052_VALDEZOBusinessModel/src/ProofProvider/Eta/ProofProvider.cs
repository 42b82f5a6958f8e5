/*
 * Collects utilization proofs by passing every request to a UtilizationProofFactory, which the
 * constructor wires to a new ProofResolver and SymbolResolver. Each public GetUtilizationOf method
 * forwards to the matching factory method, with no caching or filtering. GetProofList builds the
 * full set: a fixed block of standard anchor, bolt, lips and rail proofs, then either the
 * reinforcement proofs or, when none apply, the anchor proofs Vc and NcVcInteraction in their
 * place. That choice depends on GetUtilizationsOfReinforcementProof returning null, not an empty
 * list, when nothing matches.
 */
using System.Collections.Generic;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using System.Collections;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// The provider that creates proofs for the ETAD.
    /// </summary>
    /// <seealso cref="VALDEZO.BusinessModel.ProofProvider.AbstractProofProvider" />
    /// <seealso cref="VALDEZO.Contracts.IProofProviderEta" />
    internal sealed class ProofProvider : AbstractProofProvider, IProofProviderEta
    {
        /// <summary>
        /// Created in the constructor and handed to the factory, so this resolver and the symbol
        /// resolver below are the same instances the factory works with; after construction the
        /// provider reaches proofs only through m_utilizationFactory.
        /// </summary>
        private readonly IProofResolver m_proofResolver;

        private readonly ISymbolResolver m_symbolResolver;

        /// <summary>
        /// Source of every proof this class returns: each public method and GetProofList go through
        /// it.
        /// </summary>
        private readonly IUtilizationProofFactory m_utilizationFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProofProvider"/> class.
        /// </summary>
        public ProofProvider(IApplicationService serviceContainer)
        {
            // The service container is used only here, to build the proof resolver; this class
            // does not store it.
            m_proofResolver = new ProofResolver(serviceContainer);
            m_symbolResolver = new SymbolResolver();
            // Must run after both resolvers are assigned, because the factory receives them as
            // arguments; if the order were swapped it would get the fields while they are still
            // null.
            m_utilizationFactory = new UtilizationProofFactory(m_proofResolver, m_symbolResolver);
        }

        /// <inheritdoc />
        protected override List<IUtilizationProof> GetProofList()
        {
            // Entries keep the order in which they are added: the 24 standard proofs first, then
            // the reinforcement or fallback entries.
            var stdResultList = new List<IUtilizationProof>();

            {
                // standard proofs
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_DeltaNRda());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Nc());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Ncp());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_NcVc90Interaction());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_NcVcpInteraction());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Nfia());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_NfiaVfiaInteraction());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Nsc());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_NscVscInteraction());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Vc90());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Vcp());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Vfia());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Vsc());
                stdResultList.Add(m_utilizationFactory.GetBoltProof_Nss());
                stdResultList.Add(m_utilizationFactory.GetBoltProof_NssVssInteraction());
                stdResultList.Add(m_utilizationFactory.GetBoltProof_Vss());
                stdResultList.Add(m_utilizationFactory.GetLipsProof_Nsl());
                stdResultList.Add(m_utilizationFactory.GetLipsProof_NslVslInteraction());
                stdResultList.Add(m_utilizationFactory.GetLipsProof_Vsl());
                stdResultList.Add(m_utilizationFactory.GetRailProof_DeltaNRdl());
                stdResultList.Add(m_utilizationFactory.GetRailProof_Mflex());
                stdResultList.Add(m_utilizationFactory.GetRailProof_Nfil());
                stdResultList.Add(m_utilizationFactory.GetRailProof_NfilVfilInteraction());
                stdResultList.Add(m_utilizationFactory.GetRailProof_Vfil());
            }

            // Called once per list build; its result decides which of the two tails below is
            // appended.
            var reinforcementResultList = GetUtilizationsOfReinforcementProof();

            // Null means no reinforcement proof matched. Example: a resolver that reports only an
            // ISupplementaryReinforcementCEN proof yields two entries, so the list ends with NrdRe
            // and NrdA (26 in all). With no reinforcement proof, Vc and NcVcInteraction are
            // appended instead, which also gives 26.
            if (reinforcementResultList == null)
            {
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_Vc());
                stdResultList.Add(m_utilizationFactory.GetAnchorProof_NcVcInteraction());
            }
            else
            {
                // When reinforcement proofs exist, Vc and NcVcInteraction are left out of the
                // list; they can then be reached only through their own GetUtilizationOf methods.
                stdResultList.AddRange(reinforcementResultList);
            }

            return stdResultList;
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_DeltaNRda()
        {
            // Like every GetUtilizationOf method below, this forwards straight to the factory;
            // nothing is cached, so each call asks the factory again.
            return m_utilizationFactory.GetAnchorProof_DeltaNRda();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Nc()
        {
            return m_utilizationFactory.GetAnchorProof_Nc();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Ncp()
        {
            return m_utilizationFactory.GetAnchorProof_Ncp();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_NcVc90Interaction()
        {
            return m_utilizationFactory.GetAnchorProof_NcVc90Interaction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_NcVcInteraction()
        {
            // Returned here whatever the reinforcement state, although GetProofList includes this
            // proof, and Vc, only when GetUtilizationsOfReinforcementProof yields null.
            return m_utilizationFactory.GetAnchorProof_NcVcInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_NcVcpInteraction()
        {
            return m_utilizationFactory.GetAnchorProof_NcVcpInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Nfia()
        {
            return m_utilizationFactory.GetAnchorProof_Nfia();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_NfiaVfiaInteraction()
        {
            return m_utilizationFactory.GetAnchorProof_NfiaVfiaInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Nsc()
        {
            return m_utilizationFactory.GetAnchorProof_Nsc();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_NscVscInteraction()
        {
            return m_utilizationFactory.GetAnchorProof_NscVscInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Vc()
        {
            return m_utilizationFactory.GetAnchorProof_Vc();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Vc90()
        {
            return m_utilizationFactory.GetAnchorProof_Vc90();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Vcp()
        {
            return m_utilizationFactory.GetAnchorProof_Vcp();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Vfia()
        {
            return m_utilizationFactory.GetAnchorProof_Vfia();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfAnchorProof_Vsc()
        {
            return m_utilizationFactory.GetAnchorProof_Vsc();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfBoltProof_Nss()
        {
            return m_utilizationFactory.GetBoltProof_Nss();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfBoltProof_NssVssInteraction()
        {
            return m_utilizationFactory.GetBoltProof_NssVssInteraction();
        }
        
        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfBoltProof_Vss()
        {
            return m_utilizationFactory.GetBoltProof_Vss();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfLipsProof_Nsl()
        {
            return m_utilizationFactory.GetLipsProof_Nsl();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfLipsProof_NslVslInteraction()
        {
            return m_utilizationFactory.GetLipsProof_NslVslInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfLipsProof_Vsl()
        {
            return m_utilizationFactory.GetLipsProof_Vsl();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfRailProof_DeltaNRdl()
        {
            return m_utilizationFactory.GetRailProof_DeltaNRdl();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfRailProof_Mflex()
        {
            return m_utilizationFactory.GetRailProof_Mflex();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfRailProof_Nfil()
        {
            return m_utilizationFactory.GetRailProof_Nfil();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfRailProof_NfilVfilInteraction()
        {
            return m_utilizationFactory.GetRailProof_NfilVfilInteraction();
        }

        /// <inheritdoc />
        public IUtilizationProof GetUtilizationOfRailProof_Vfil()
        {
            return m_utilizationFactory.GetRailProof_Vfil();
        }

        /// <inheritdoc />
        public IEnumerable<IUtilizationProof> GetUtilizationsOfReinforcementProof()
        {
            // Builds up to three entries in the order VrdRe, NrdRe, NrdA; each factory call
            // resolves the reinforcement proof itself and returns null when the proof is absent or
            // of the other kind.
            var resultList = new List<IUtilizationProof>();

            var reinforcementProof_VrdRe = m_utilizationFactory.GetReinforcementProof_VrdRe();
            // Skipping nulls keeps proofs that do not apply out of the list; an ETAD-type proof
            // fills only this slot, while a CEN-type proof fills the next two.
            if (reinforcementProof_VrdRe != null)
            {
                resultList.Add(reinforcementProof_VrdRe);
            }

            var reinforcementProof_NrdRe = m_utilizationFactory.GetReinforcementProof_NrdRe();
            if (reinforcementProof_NrdRe != null)
            {
                resultList.Add(reinforcementProof_NrdRe);
            }

            var reinforcementProof_NrdA = m_utilizationFactory.GetReinforcementProof_NrdA();
            if (reinforcementProof_NrdA != null)
            {
                resultList.Add(reinforcementProof_NrdA);
            }

            // An empty list here would make GetProofList skip its Vc and NcVcInteraction fallback
            // and add nothing in their place, so null is returned instead.
            if (resultList.Count == 0)
            {
                return null;
            }

            return resultList;
        }
    }
}
