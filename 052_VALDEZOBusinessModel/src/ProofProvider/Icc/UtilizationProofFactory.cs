/*
 * Builds utilization proofs by pairing each proof lookup on an IProofResolver with its matching
 * symbol from an ISymbolResolver and a selector that picks one beta value from the resolved proof.
 * Every public method hands these three to the inherited createUtilizationProof, typed to the
 * proof interface that the lookup returns. Most selectors read a single beta property. The Vsa and
 * Vsc selectors also depend on the combined Nsa/Nsc/Vsa/Vsc interaction proof, and the Vsl
 * selector compares two betas of the same proof. The class keeps no state beyond the two
 * resolvers.
 */
using System;
using VALDEZO.Contracts;
using FentaVan.Extensions;


namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    /// <summary>
    /// Implements IUtilizationProofFactory on top of AbstractUtilizationProofFactory, which
    /// supplies createUtilizationProof.
    /// </summary>
    internal sealed class UtilizationProofFactory : AbstractUtilizationProofFactory, IUtilizationProofFactory
    {
        /// <summary>
        /// Supplies the method groups that fetch each proof, passed as delegates rather than
        /// invoked here.
        /// </summary>
        private readonly IProofResolver m_proofResolver;
        private readonly ISymbolResolver m_symbolResolver;

        /// <summary>
        /// Both resolvers go through ThrowIfNull before they are stored, and nothing later
        /// reassigns them.
        /// </summary>
        public UtilizationProofFactory(IProofResolver proofResolver, ISymbolResolver symbolResolver)
        {
            m_proofResolver = proofResolver.ThrowIfNull(nameof(proofResolver));
            m_symbolResolver = symbolResolver.ThrowIfNull(nameof(symbolResolver));
        }

        public IUtilizationProof GetProof_Np()
        {
            // The method group is passed uninvoked, together with the symbol and a selector that
            // reads Beta from the INpnICC proof.
            return createUtilizationProof<INpnICC>(m_proofResolver.GetProof_Np, m_symbolResolver.Np, p => p.Beta);
        }

        public IUtilizationProof GetProof_Ncb()
        {
            return createUtilizationProof<INcbICC>(m_proofResolver.GetProof_Ncb, m_symbolResolver.Ncb, p => p.Beta);
        }

        public IUtilizationProof GetProof_Nsa()
        {
            return createUtilizationProof<INsaICC>(m_proofResolver.GetProof_Nsa, m_symbolResolver.Nsa, p => p.Beta);
        }

        public IUtilizationProof GetProof_Nsc()
        {
            return createUtilizationProof<INscICC>(m_proofResolver.GetProof_Nsc, m_symbolResolver.Nsc, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcp()
        {
            return createUtilizationProof<IVcpICC>(m_proofResolver.GetProof_Vcp, m_symbolResolver.Vcp, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcp_x()
        {
            return createUtilizationProof<IVcp_xICC>(m_proofResolver.GetProof_Vcp_x, m_symbolResolver.Vcp_x, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vsa()
        {
            // The interaction proof is fetched once, when GetProof_Vsa runs, and the selector
            // below captures this local. It therefore sees that result rather than fetching again.
            var interaction = m_proofResolver.GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction();

            // A missing interaction proof, or one whose DecisiveBlock is 1, selects the full
            // Beta_Vsa. Any other block selects Beta_Vsa_red; for example, DecisiveBlock 2 gives
            // the reduced value.
            return createUtilizationProof<IVsaICC>(m_proofResolver.GetProof_Vsa, m_symbolResolver.Vsa, p => interaction == null || interaction.DecisiveBlock == 1 ? p.Beta_Vsa : p.Beta_Vsa_red);
        }


        public IUtilizationProof GetProof_Vsa_x()
        {
            return createUtilizationProof<IVsa_xICC>(m_proofResolver.GetProof_Vsa_x, m_symbolResolver.Vsa_x, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vsc()
        {
            // Uses the same interaction rule as GetProof_Vsa, applied to Beta_Vsc and
            // Beta_Vsc_red.
            var interaction = m_proofResolver.GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction();

            return createUtilizationProof<IVscICC>(m_proofResolver.GetProof_Vsc, m_symbolResolver.Vsc, p => interaction == null || interaction.DecisiveBlock == 1 ? p.Beta_Vsc : p.Beta_Vsc_red);
        }

        public IUtilizationProof GetProof_Vsc_x()
        {
            return createUtilizationProof<IVsc_xICC>(m_proofResolver.GetProof_Vsc_x, m_symbolResolver.Vsc_x, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcb()
        {
            return createUtilizationProof<IVcbICC>(m_proofResolver.GetProof_Vcb, m_symbolResolver.Vcb, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcb_x()
        {
            return createUtilizationProof<IVcb_xICC>(m_proofResolver.GetProof_Vcb_x, m_symbolResolver.Vcb_x, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcb_x1()
        {
            return createUtilizationProof<IVcb_x1ICC>(m_proofResolver.GetProof_Vcb_x1, m_symbolResolver.Vcb_x1, p => p.Beta);
        }

        public IUtilizationProof GetProof_Vcb90()
        {
            return createUtilizationProof<IVcb90ICC>(m_proofResolver.GetProof_Vcb90, m_symbolResolver.Vcb90, p => p.Beta);
        }

        public IUtilizationProof GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction()
        {
            return createUtilizationProof<IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction>(m_proofResolver.GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction, m_symbolResolver.NsaNsc_VsaVsc_VsaxVscxInteraction, p => p.Beta);
        }

        public IUtilizationProof GetProof_NncVncyVncxInteraction()
        {
            return createUtilizationProof<IAnchorProofICCNnc_Vncy_VncxInteraction>(m_proofResolver.GetProof_Nnc_Vncy_VncxInteraction, m_symbolResolver.NncVncyVncxInteraction, p => p.Beta);
        }

        public IUtilizationProof GetProof_BendingResistance()
        {
            return createUtilizationProof<IBendingResistanceChannelProofICC>(m_proofResolver.GetProof_BendingResistance, m_symbolResolver.BendingResistance, p => p.Beta);
        }

        public IUtilizationProof GetUtilizationOfProof_Nsl_Msl_VslInteraction()
        {
            // Reads BetaMsflexVslVsl_x from the proof returned by GetProof_NslMslVslInteraction.
            // GetProof_MuMsflexVslInteraction reads the same property through a different lookup.
            return createUtilizationProof<ILocalFlexureOfLipsBoltProofICC>(m_proofResolver.GetProof_NslMslVslInteraction, m_symbolResolver.NslMslVslInteraction, p => p.BetaMsflexVslVsl_x);
        }

        public IUtilizationProof GetProof_Nsl()
        {
            // The Nsl, Vsl, Vsl_x and NslVslInteraction methods share
            // ILocalFlexureOfLipsBoltProofICC and differ only in lookup, symbol and chosen beta.
            return createUtilizationProof<ILocalFlexureOfLipsBoltProofICC>(m_proofResolver.GetProof_Nsl, m_symbolResolver.Nsl, p => p.BetaNsl);
        }

        public IUtilizationProof GetProof_Vsl()
        {
            // BetaVsl is chosen when BetaNV1 and BetaNslVslVsl_x differ by less than 0.001. For
            // example, 0.8504 against 0.8500 gives 0.0004 and selects BetaVsl, while 0.85 against
            // 0.86 selects BetaVsl_red.
            return createUtilizationProof<ILocalFlexureOfLipsBoltProofICC>(m_proofResolver.GetProof_Vsl,
                                     m_symbolResolver.Vsl,
                                     p => Math.Abs(p.BetaNV1 - p.BetaNslVslVsl_x) < .001 ? p.BetaVsl : p.BetaVsl_red);
        }

        public IUtilizationProof GetProof_Vsl_x()
        {
            return createUtilizationProof<ILocalFlexureOfLipsBoltProofICC>(m_proofResolver.GetProof_Vsl_x, m_symbolResolver.Vsl_x, p => p.BetaVsl_x);
        }

        public IUtilizationProof GetProof_NslVslInteraction()
        {
            return createUtilizationProof<ILocalFlexureOfLipsBoltProofICC>(m_proofResolver.GetProof_NslVslInteraction, m_symbolResolver.NslVslInteraction, p => p.BetaNslVslVsl_x);

        }

        public IUtilizationProof GetProof_Nss()
        {
            // The bolt proofs (Nss, Vss, NssVssInteraction and VssM) all use IBoltProofICC, each
            // selecting its own beta property.
            return createUtilizationProof<IBoltProofICC>(m_proofResolver.GetProof_Nss, m_symbolResolver.Nss, p => p.BetaN_ss);
        }

        public IUtilizationProof GetProof_Vss()
        {
            return createUtilizationProof<IBoltProofICC>(m_proofResolver.GetProof_Vss, m_symbolResolver.Vss, p => p.BetaV_ss);
        }

        public IUtilizationProof GetProof_NssVssInteraction()
        {
            // Selects BetaNss2_BetaVss2 from the proof returned by the interaction lookup.
            return createUtilizationProof<IBoltProofICC>(m_proofResolver.GetProof_NssVssInteraction, m_symbolResolver.NssVssInteraction, p => p.BetaNss2_BetaVss2);
        }

        public IUtilizationProof GetProof_MuMsflexVslInteraction()
        {
            // Same proof type and beta as GetUtilizationOfProof_Nsl_Msl_VslInteraction, but
            // fetched through GetProof_MuMsflexVslInteraction and labelled with
            // MuMsflexVslInteraction.
            return createUtilizationProof < ILocalFlexureOfLipsBoltProofICC > (
                m_proofResolver.GetProof_MuMsflexVslInteraction, m_symbolResolver.MuMsflexVslInteraction, p => p.BetaMsflexVslVsl_x);
        }


        public IUtilizationProof GetProof_VssM()
        {
            // Selects BetaV_ssM, which is distinct from the BetaV_ss used by GetProof_Vss.
            return createUtilizationProof<IBoltProofICC>(
                m_proofResolver.GetProof_VssM, m_symbolResolver.VssM, p => p.BetaV_ssM);
        }
    }
}
