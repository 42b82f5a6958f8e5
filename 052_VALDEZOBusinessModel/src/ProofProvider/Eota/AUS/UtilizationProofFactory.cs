using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eota.AUS
{
    /// <summary>
    /// This AUS variant overrides only the two reinforcement proofs. Every other proof comes from
    /// the shared Eota factory.
    /// </summary>
    internal sealed class UtilizationProofFactory : Eota.UtilizationProofFactory
    {
        public UtilizationProofFactory(IProofResolver proofResolver, ISymbolResolver symbolResolver)
            : base(proofResolver, symbolResolver)
        { }

        /// <summary>
        /// Returns a proof only when the resolved reinforcement also implements the AUS interface.
        /// Otherwise, including when no reinforcement exists, it returns null.
        /// </summary>
        public override IUtilizationProof GetReinforcementProof_VrdRe()
        {
            var proof = m_proofResolver.GetReinforcementProof();

            if (proof != null && typeof(ISupplementaryReinforcementEOTAAUS).IsAssignableFrom(proof.GetType()))
            {
                // The utilization is read as Beta through the base ISupplementaryReinforcement
                // interface, cast back from the AUS type.
                return createUtilizationProof(
                        () => (ISupplementaryReinforcementEOTAAUS)proof,
                        m_symbolResolver.ReinforcementSymbol_VrdRe,
                        (ISupplementaryReinforcementEOTAAUS p) => ((ISupplementaryReinforcement)p).Beta);
            }

            return null;
        }

        /// <summary>
        /// This is the particular proof of AUS EOTA, within this Proof, no calculation of NRd,re
        /// and SupplementaryReinforcement is inside, yield null indicate no correspondings
        /// </summary>
        public override IUtilizationProof GetReinforcementProof_NrdRe()
        {
            // This always returns null, so callers must expect no NRd,re proof for AUS.
            return null;
        }
    }
}
