/*
 * Collects the utilization checks for one calculation. The constructor builds a proof resolver
 * from the application service container and a symbol resolver, and hands both to a utilization
 * factory that creates every check. GetProofList, the base-class override, assembles a fixed,
 * ordered list of anchor, bolt, lip and rail checks, then appends reinforcement checks when any
 * exist. The interface members return single checks by delegating one-to-one to the same factory.
 * GetUtilizationsOfReinforcementProof gathers the optional reinforcement checks and skips any the
 * factory returns as null.
 */
namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    using VALDEZO.Contracts;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Enthält die Nachweise des ETA-Codes
    /// </summary>
    internal class ProofProvider : AbstractProofProvider, IProofProviderEota
    {
        /// <summary>
        /// The three fields are assigned only in the constructor, so the factory always works
        /// against these same resolver instances; a subclass replacing one of them later would not
        /// reach the factory's copy.
        /// </summary>
        protected IProofResolver m_proofResolver;
        protected ISymbolResolver m_symbolResolver;
        protected IUtilizationProofFactory m_utilizationFactory;

        /// <summary>
        /// Holds no reference to the service container itself; only the proof resolver receives it.
        /// </summary>
        public ProofProvider(IApplicationService serviceContainer)
        {
            this.m_proofResolver = new ProofResolver(serviceContainer);
            this.m_symbolResolver = new SymbolResolver();
            // Must run after both resolvers are assigned, because the factory receives them as
            // arguments; reordering these lines would hand it null references.
            this.m_utilizationFactory = new UtilizationProofFactory(this.m_proofResolver, this.m_symbolResolver);
        }

        /// <summary>
        /// Erzeugt die Nachweismodelle
        /// </summary>
        /// <remarks>Hier werden die einzelnen Proof-Objekte erzeugt und für die Berechnung instantiiert</remarks>
        protected override List<IUtilizationProof> GetProofList()
        {
            // Each call builds a new list, so callers may change it without affecting later calls.
            // The order of additions is the order consumers receive. It runs 19 anchor checks,
            // then 3 bolt, 4 lip and 5 rail checks, 31 entries in all before any reinforcement.
            List<IUtilizationProof> list = new List<IUtilizationProof>();
            // Unlike the reinforcement checks, entries in this fixed block are added exactly as
            // the factory returns them, with no null test.
            list.Add(m_utilizationFactory.GetAnchorProof_DeltaNRda());
            list.Add(m_utilizationFactory.GetAnchorProof_Nc());
            list.Add(m_utilizationFactory.GetAnchorProof_Ncp());
            list.Add(m_utilizationFactory.GetAnchorProof_Nsp());
            list.Add(m_utilizationFactory.GetAnchorProof_Ncb());
            list.Add(m_utilizationFactory.GetAnchorProof_Nc_p_sp_Vc_cp_Interaction());
            list.Add(m_utilizationFactory.GetAnchorProof_Nfia());
            list.Add(m_utilizationFactory.GetAnchorProof_NfiaVfiaInteraction());
            list.Add(m_utilizationFactory.GetAnchorProof_Nsc());
            list.Add(m_utilizationFactory.GetAnchorProof_NsacVsacInteraction());
            list.Add(m_utilizationFactory.GetAnchorProof_Vc());
            list.Add(m_utilizationFactory.GetAnchorProof_Vc_x());
            list.Add(m_utilizationFactory.GetAnchorProof_Vc90());
            list.Add(m_utilizationFactory.GetAnchorProof_Vc90_x());
            list.Add(m_utilizationFactory.GetAnchorProof_Vcp());
            list.Add(m_utilizationFactory.GetAnchorProof_Vcp_x());
            list.Add(m_utilizationFactory.GetAnchorProof_Vfia());
            list.Add(m_utilizationFactory.GetAnchorProof_Vsc());
            list.Add(m_utilizationFactory.GetAnchorProof_Vsc_x());
            // Bolt checks start here: the normal check, the combined normal/shear interaction
            // check, then the shear check.
            list.Add(m_utilizationFactory.GetBoltProof_Nss());
            list.Add(m_utilizationFactory.GetBoltProof_NssVssInteraction());
            list.Add(m_utilizationFactory.GetBoltProof_Vss());
            // Lip checks: normal, interaction, shear and the x-variant of shear.
            list.Add(m_utilizationFactory.GetLipsProof_Nsl());
            list.Add(m_utilizationFactory.GetLipsProof_NslVslInteraction());
            list.Add(m_utilizationFactory.GetLipsProof_Vsl());
            list.Add(m_utilizationFactory.GetLipsProof_Vslx());
            // Rail checks close the fixed block; the interaction check sits between Nfil and Vfil,
            // as in the interface region.
            list.Add(m_utilizationFactory.GetRailProof_DeltaNRdl());
            list.Add(m_utilizationFactory.GetRailProof_Mflex());
            list.Add(m_utilizationFactory.GetRailProof_Nfil());
            list.Add(m_utilizationFactory.GetRailProof_NfilVfilInteraction());
            list.Add(m_utilizationFactory.GetRailProof_Vfil());
            // Called on every GetProofList call, so the factory's reinforcement methods are
            // queried anew each time. A null result leaves the list at its 31 fixed entries.
            IEnumerable<IUtilizationProof> enumerable = this.GetUtilizationsOfReinforcementProof();
            if (enumerable != null)
            {
                // With reinforcement, the reinforcement checks follow. With or without it, the
                // concrete shear check and the combined concrete interaction check appear once,
                // from the fixed block above.
                list.AddRange(enumerable);
            }
            // With all three reinforcement checks present, the result has 34 entries: 31 fixed
            // plus VrdRe, NrdRe and NrdA in that order.
            return list;
        }
        #region IProofProviderEota Member


        /// <summary>
        /// Each interface member below passes the factory's result straight through. Whether
        /// repeated calls yield the same object or a new one is decided by the factory, not here.
        /// </summary>
        public IUtilizationProof GetUtilizationOfAnchorProof_DeltaNRda()
        {
            return this.m_utilizationFactory.GetAnchorProof_DeltaNRda();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Nc()
        {
            return this.m_utilizationFactory.GetAnchorProof_Nc();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Ncp()
        {
            return this.m_utilizationFactory.GetAnchorProof_Ncp();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Nsp()
        {
            return this.m_utilizationFactory.GetAnchorProof_Nsp();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Ncb()
        {
            return this.m_utilizationFactory.GetAnchorProof_Ncb();
        }

        /// <summary>
        /// Same factory call as the sixth entry of GetProofList, so a caller asking for it
        /// separately gets whatever that call produces.
        /// </summary>
        public IUtilizationProof GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction()
        {
            return this.m_utilizationFactory.GetAnchorProof_Nc_p_sp_Vc_cp_Interaction();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Nfia()
        {
            return this.m_utilizationFactory.GetAnchorProof_Nfia();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_NfiaVfiaInteraction()
        {
            return this.m_utilizationFactory.GetAnchorProof_NfiaVfiaInteraction();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Nsc()
        {
            return this.m_utilizationFactory.GetAnchorProof_Nsc();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_NsacVsacInteraction()
        {
            return this.m_utilizationFactory.GetAnchorProof_NsacVsacInteraction();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vc()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vc();
        }

        /// <summary>
        /// The _x variants are separate factory calls, each with its own list position right after
        /// its base check.
        /// </summary>
        public IUtilizationProof GetUtilizationOfAnchorProof_Vc_x()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vc_x();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vc90()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vc90();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vc90_x()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vc90_x();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vcp()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vcp();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vcp_x()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vcp_x();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vfia()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vfia();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vsc()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vsc();
        }

        public IUtilizationProof GetUtilizationOfAnchorProof_Vsc_x()
        {
            return this.m_utilizationFactory.GetAnchorProof_Vsc_x();
        }

        public IUtilizationProof GetUtilizationOfBoltProof_Nss()
        {
            return this.m_utilizationFactory.GetBoltProof_Nss();
        }

        public IUtilizationProof GetUtilizationOfBoltProof_NssVssInteraction()
        {
            return this.m_utilizationFactory.GetBoltProof_NssVssInteraction();
        }

        public IUtilizationProof GetUtilizationOfBoltProof_Vss()
        {
            return this.m_utilizationFactory.GetBoltProof_Vss();
        }

        public IUtilizationProof GetUtilizationOfLipsProof_Nsl()
        {
            return this.m_utilizationFactory.GetLipsProof_Nsl();
        }

        public IUtilizationProof GetUtilizationOfLipsProof_NslVslInteraction()
        {
            return this.m_utilizationFactory.GetLipsProof_NslVslInteraction();
        }

        public IUtilizationProof GetUtilizationOfLipsProof_Vsl()
        {
            return this.m_utilizationFactory.GetLipsProof_Vsl();
        }

        public IUtilizationProof GetUtilizationOfLipsProof_Vslx()
        {
            return this.m_utilizationFactory.GetLipsProof_Vslx();
        }

        /// <summary>
        /// Rail accessors follow the same pattern and order as the rail block in GetProofList.
        /// </summary>
        public IUtilizationProof GetUtilizationOfRailProof_DeltaNRdl()
        {
            return this.m_utilizationFactory.GetRailProof_DeltaNRdl();
        }

        public IUtilizationProof GetUtilizationOfRailProof_Mflex()
        {
            return this.m_utilizationFactory.GetRailProof_Mflex();
        }

        public IUtilizationProof GetUtilizationOfRailProof_Nfil()
        {
            return this.m_utilizationFactory.GetRailProof_Nfil();
        }

        public IUtilizationProof GetUtilizationOfRailProof_NfilVfilInteraction()
        {
            return this.m_utilizationFactory.GetRailProof_NfilVfilInteraction();
        }

        /// <summary>
        /// Last single-check accessor; the reinforcement checks have no individual accessors here
        /// and are only available as a group.
        /// </summary>
        public IUtilizationProof GetUtilizationOfRailProof_Vfil()
        {
            return this.m_utilizationFactory.GetRailProof_Vfil();
        }

        /// <summary>
        /// Builds a fresh list on each call and keeps the fixed order VrdRe, NrdRe, NrdA, skipping
        /// nulls. Example: if VrdRe is null and the other two are not, the result is a two-element
        /// list holding NrdRe then NrdA.
        /// </summary>
        public IEnumerable<IUtilizationProof> GetUtilizationsOfReinforcementProof()
        {
            List<IUtilizationProof> list = new List<IUtilizationProof>();
            // Each factory result is tested before adding, so the returned list never contains
            // null entries. A check the factory declines to create simply drops out.
            IUtilizationProof utilizationProof = this.m_utilizationFactory.GetReinforcementProof_VrdRe();
            if (utilizationProof != null)
            {
                list.Add(utilizationProof);
            }

            utilizationProof = this.m_utilizationFactory.GetReinforcementProof_NrdRe();
            if (utilizationProof != null)
            {
                list.Add(utilizationProof);
            }

            // NrdA is checked last, so if only it is available the result is a one-element list
            // rather than null.
            utilizationProof = this.m_utilizationFactory.GetReinforcementProof_NrdA();
            if (utilizationProof != null)
            {
                list.Add(utilizationProof);
            }
            // Returning null instead of an empty list is the signal GetProofList and the printed
            // overview test for; the overview would read an empty list as reinforcement present.
            if (list.Count == 0)
            {
                return null;
            }
            // Reached only when at least one check was added, so a non-null result always has
            // between one and three entries.
            return list;
        }

        #endregion
    }
}
