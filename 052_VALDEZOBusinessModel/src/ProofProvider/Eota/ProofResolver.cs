/*
 * Resolves, for whatever rail and bolt the calculation service currently has selected, the proof
 * result object behind each individual check: rail, lips, bolt, fire, fatigue and anchor. Every
 * public getter starts from GetRailProof or GetBoltProofTotal. These fetch ICalculationService
 * from the application container on each call and throw InvalidOperationException when the
 * service, the selection or the expected EOTA proof type is missing. From there the rail, lips and
 * bolt getters pick one entry by the index that a total's GetMaxBeta_*_BoltIndex method reports.
 * The anchor getters walk AnchorProofTotal.MaxLoadedAnchor to the anchor stored for one check and
 * return that check's entry from the anchor proof's MaxProofs. Nothing is cached, so each call
 * reflects the current selection, and missing intermediate data mostly yields null rather than an
 * exception.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    /// <summary>
    /// Apart from the container, the class holds no state, so two calls can return different
    /// objects if the calculation service's selection changes between them.
    /// </summary>
    internal class ProofResolver : IProofResolver
    {
        #region Constructor
        /// <summary>
        /// Only the container is captured. ICalculationService is resolved later, on every call, so
        /// the resolver can be built before that service exists and never works from a stale
        /// selection.
        /// </summary>
        public ProofResolver(
            IApplicationService serviceContainer
            )
        {
            m_serviceContainer = serviceContainer.ThrowIfNull(nameof(serviceContainer));
        }
        #endregion

        #region private method

        /// <summary>
        /// Looks the calculation service up afresh each time. A missing service throws
        /// InvalidOperationException, while a null SelectedRail is returned as is for GetRailProof
        /// to reject.
        /// </summary>
        private IRail getRail()
        {
            var calcService = m_serviceContainer.GetService<ICalculationService>();
            if (calcService is null)
            {
                throw new System.InvalidOperationException();
            }

            return calcService.SelectedRail;
        }

        #endregion

        #region public method

        /// <summary>
        /// Entry point for every rail, lips, fire, fatigue and anchor getter. It never returns
        /// null: it throws InvalidOperationException when no rail is selected, the rail has no
        /// proof, or the proof's runtime type does not implement IRailProofEOTA. That last test
        /// guarantees the cast on the return line succeeds.
        /// </summary>
        public IRailProofEOTA GetRailProof()
        {
            IRail rail = getRail();
            if (rail is null)
            {
                throw new System.InvalidOperationException();
            }

            // The null test has to come first, because GetType on a null proof would throw
            // NullReferenceException instead of the intended InvalidOperationException.
            // IsAssignableFrom on the runtime type is the same test as an "is IRailProofEOTA"
            // check.
            if (rail.Proof is null || !typeof(IRailProofEOTA).IsAssignableFrom(rail.Proof.GetType()))
            {
                throw new System.InvalidOperationException();
            }

            return (IRailProofEOTA)rail.Proof;
        }

        /// <summary>
        /// Bolt-side counterpart of GetRailProof. It reads BoltProofTotal straight from the
        /// calculation service instead of from the rail. It never returns null and throws
        /// InvalidOperationException for a missing service, a missing total, or a total that is not
        /// an IBoltProofTotalEOTA. The fire and lips getters call it only to get the selected
        /// diameter; the bolt getters also use its per-load proofs.
        /// </summary>
        public IBoltProofTotalEOTA GetBoltProofTotal()
        {
            var calcService = m_serviceContainer.GetService<ICalculationService>();
            if (calcService is null)
            {
                throw new System.InvalidOperationException();
            }

            if (calcService.BoltProofTotal is null || !typeof(IBoltProofTotalEOTA).IsAssignableFrom(calcService.BoltProofTotal.GetType()))
            {
                throw new System.InvalidOperationException();
            }

            return (IBoltProofTotalEOTA)calcService.BoltProofTotal;
        }

        /// <summary>
        /// Follows rail proof, AnchorProofTotal, MaxLoadedAnchor, its SupplementaryReinforcement
        /// anchor, that anchor's proof, MaxProofs and finally SupplementaryReinforcement. The first
        /// two links and MaxProofs go through ThrowIfNull. A missing reinforcement anchor or a
        /// missing proof on it returns null, so callers must handle both outcomes.
        /// </summary>
        public ISupplementaryReinforcement GetReinforcementProof()
        {
            var railProof = GetRailProof();

            var anchorProofTotal = railProof.AnchorProofTotal.ThrowIfNull("railProof.AnchorProofTotal");
            var maxProofs = anchorProofTotal.MaxLoadedAnchor.ThrowIfNull("anchorProofTotal.MaxProofs");

            IAnchor anchor = maxProofs.SupplementaryReinforcement;
            if (anchor is null)
            {
                return null;
            }

            // The direct cast lets a null Proof through as null, which the next check turns into a
            // null result. A Proof of any type other than IAnchorProofEOTA makes the cast throw
            // InvalidCastException.
            IAnchorProofEOTA proof = (IAnchorProofEOTA)anchor.Proof;
            if (proof is null)
            {
                return null;
            }

            return proof.MaxProofs.ThrowIfNull("proof.MaxProofs").SupplementaryReinforcement;
        }

        /// <summary>
        /// Both GetRailProof and GetBoltProofTotal run before the fire-total test. A missing bolt
        /// proof total therefore throws even when the rail has no fire exposure results and null
        /// would otherwise be returned.
        /// </summary>
        public IFireExposureRailProof GetRailProof_Nfil()
        {
            var railProof = GetRailProof();
            var diameter = GetBoltProofTotal().SelectedBoltProofDiameter;

            var railProofTotal = railProof.FireExposureRailProofTotal;
            if (railProofTotal is null)
            {
                return null;
            }

            // The total computes the index for the selected diameter, and it is used directly on
            // ProofsPerLoad, so it must be a valid position there. The chosen per-load entry then
            // yields its proof for that same diameter.
            var index = railProofTotal.GetMaxBeta_Nfil_BoltIndex(diameter);
            return railProofTotal.ProofsPerLoad[index].GetProofPerDiameter(diameter);
        }

        /// <summary>
        /// Same path as GetRailProof_Nfil. Only the selector differs: the per-load entry is the one
        /// GetMaxBeta_Vfil_BoltIndex reports for the selected diameter.
        /// </summary>
        public IFireExposureRailProof GetRailProof_Vfil()
        {
            var railProof = GetRailProof();
            var diameter = GetBoltProofTotal().SelectedBoltProofDiameter;

            var railProofTotal = railProof.FireExposureRailProofTotal;
            if (railProofTotal is null)
            {
                return null;
            }

            var index = railProofTotal.GetMaxBeta_Vfil_BoltIndex(diameter);
            return railProofTotal.ProofsPerLoad[index].GetProofPerDiameter(diameter);
        }

        /// <summary>
        /// Same path as the other two fire getters, with the index taken from the combined
        /// Nfil/Vfil interaction selector.
        /// </summary>
        public IFireExposureRailProof GetRailProof_NfilVfilInteraction()
        {
            var railProof = GetRailProof();
            var diameter = GetBoltProofTotal().SelectedBoltProofDiameter;

            var railProofTotal = railProof.FireExposureRailProofTotal;
            if (railProofTotal is null)
            {
                return null;
            }

            var index = railProofTotal.GetMaxBeta_Nfil_Vfil_Interaction_BoltIndex(diameter);
            return railProofTotal.ProofsPerLoad[index].GetProofPerDiameter(diameter);
        }

        /// <summary>
        /// Returns one entry of the lips list for the selected bolt diameter. The result is null
        /// when the rail has no lips total, the total has no list for that diameter, or the index
        /// falls outside the list. Only the rail proof and the bolt proof total are hard
        /// requirements, and both throw when absent.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Nsl()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            Linear diameter = boltProofTotal.SelectedBoltProofDiameter;

            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
            if (localFlexureOfLipsProofTotal is null)
            {
                return null;
            }

            System.Collections.Generic.IList<ILocalFlexureOfLipsBoltProofEOTA> list = localFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            if (list is null)
            {
                return null;
            }

            // The total computes the index from the diameter, and the list's own Count is the
            // bound it is checked against. With three entries, indices 0 to 2 return an entry,
            // while -1 or 3 return null instead of throwing.
            var index = localFlexureOfLipsProofTotal.GetMaxBeta_Nsl_BoltIndex(diameter);
            if (index < 0 || index >= list.Count)
            {
                return null;
            }

            return list[index];
        }

        /// <summary>
        /// Identical flow to GetLipsProof_Nsl. The only difference is that the list position comes
        /// from GetMaxBeta_Vsl_BoltIndex.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Vsl()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            Linear diameter = boltProofTotal.SelectedBoltProofDiameter;

            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
            if (localFlexureOfLipsProofTotal is null)
            {
                return null;
            }

            System.Collections.Generic.IList<ILocalFlexureOfLipsBoltProofEOTA> list = localFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            if (list is null)
            {
                return null;
            }

            var index = localFlexureOfLipsProofTotal.GetMaxBeta_Vsl_BoltIndex(diameter);
            if (index < 0 || index >= list.Count)
            {
                return null;
            }

            return list[index];
        }

        /// <summary>
        /// Identical flow to GetLipsProof_Nsl, with the position taken from
        /// GetMaxBeta_Vsl_x_BoltIndex. Out-of-range indices again give null.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_Vsl_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            Linear diameter = boltProofTotal.SelectedBoltProofDiameter;

            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
            if (localFlexureOfLipsProofTotal is null)
            {
                return null;
            }

            System.Collections.Generic.IList<ILocalFlexureOfLipsBoltProofEOTA> list = localFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            if (list is null)
            {
                return null;
            }

            var index = localFlexureOfLipsProofTotal.GetMaxBeta_Vsl_x_BoltIndex(diameter);
            if (index < 0 || index >= list.Count)
            {
                return null;
            }

            return list[index];
        }

        /// <summary>
        /// Identical flow to GetLipsProof_Nsl, with the position taken from the Nsl/Vsl interaction
        /// selector.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofEOTA GetLipsProof_NslVslInteraction()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            Linear diameter = boltProofTotal.SelectedBoltProofDiameter;

            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
            if (localFlexureOfLipsProofTotal is null)
            {
                return null;
            }

            System.Collections.Generic.IList<ILocalFlexureOfLipsBoltProofEOTA> list = localFlexureOfLipsProofTotal.GetProofOfDiameter(diameter);
            if (list is null)
            {
                return null;
            }

            var index = localFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(diameter);
            if (index < 0 || index >= list.Count)
            {
                return null;
            }

            return list[index];
        }

        /// <summary>
        /// Needs only the rail proof, not the bolt proof total, so it works without a bolt proof
        /// total. It returns the fatigue total's SelectedProof, or null when the rail has no
        /// fatigue total.
        /// </summary>
        public IFatigueLoadingRailProof GetRailProof_DeltaNRdl()
        {
            var railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = railProof.FatigueLoadingRailProofTotal;
            if (fatigueLoadingRailProofTotal is null)
            {
                return null;
            }

            return fatigueLoadingRailProofTotal.SelectedProof;
        }

        /// <summary>
        /// A null bending result is returned as null.
        /// </summary>
        public IBendingResistanceChannelProofEOTA GetRailProof_Mflex()
        {
            // No bolt data or diameter is involved here. The result is the rail proof's
            // BendingResistance object exactly as stored.
            var railProof = GetRailProof();
            if (railProof is null)
            {
                throw new System.InvalidOperationException();
            }

            return railProof.BendingResistance;
        }

        /// <summary>
        /// Falls back to BSC4_6 when there is no calculation service or no selected bolt, so this
        /// never throws.
        /// </summary>
        private EBoltStrengthClass GetStrengthClass()
        {
            // Unlike getBolt, a missing calculation service is not an error here; it falls through
            // to the default the summary names.
            var calcSerivce = m_serviceContainer.GetService<ICalculationService>();
            if (!(calcSerivce is null) && !(calcSerivce.SelectedBolt is null))
            {
                return calcSerivce.SelectedBolt.Values.StrengthClass;
            }

            return EBoltStrengthClass.BSC4_6;
        }

        /// <summary>
        /// Takes the per-load bolt proof set at the index the bolt total reports for the selected
        /// bolt, then asks that set for the selected bolt's proof. Out-of-range indices and null
        /// lists or entries give null. Only a missing calculation service, or a bolt proof total
        /// that GetBoltProofTotal rejects, throws.
        /// </summary>
        public IBoltProofEOTA GetBoltProof_Nss()
        {
            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            var diameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();
            // Unlike the rail and lips getters, which key on the diameter, this index is keyed by
            // the selected bolt. It is computed before the BoltProofsPerLoad null test, so the
            // selector runs even when there is no list.
            var index = boltProofTotal.GetMaxBeta_Nss_BoltIndex(getBolt());
            if (boltProofTotal.BoltProofsPerLoad is null)
            {
                return null;
            }

            // A negative index, or one at or past Count, returns null; with two per-load sets,
            // only 0 and 1 reach the indexer.
            if (index < 0 || index >= boltProofTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }

            IBoltProofsPerLoadEOTA boltProofPerLoad = boltProofTotal.BoltProofsPerLoad[index];
            if (boltProofPerLoad is null)
            {
                return null;
            }

            // getBolt resolves the service again instead of reusing the earlier value, so the bolt
            // passed here is whatever is selected at this moment.
            return boltProofPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same flow as GetBoltProof_Nss, with the per-load set chosen by GetMaxBeta_Vss_BoltIndex
        /// for the selected bolt.
        /// </summary>
        public IBoltProofEOTA GetBoltProof_Vss()
        {
            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            var diameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();
            var index = boltProofTotal.GetMaxBeta_Vss_BoltIndex(getBolt());
            if (boltProofTotal.BoltProofsPerLoad is null)
            {
                return null;
            }

            if (index < 0 || index >= boltProofTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }

            IBoltProofsPerLoadEOTA boltProofPerLoad = boltProofTotal.BoltProofsPerLoad[index];
            if (boltProofPerLoad is null)
            {
                return null;
            }

            return boltProofPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same flow as GetBoltProof_Nss, with the per-load set chosen by the Nss/Vss interaction
        /// selector.
        /// </summary>
        public IBoltProofEOTA GetBoltProof_NssVssInteraction()
        {
            IBoltProofTotalEOTA boltProofTotal = GetBoltProofTotal();
            if (boltProofTotal is null)
            {
                throw new System.InvalidOperationException();
            }

            var diameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();
            var index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(getBolt());
            if (boltProofTotal.BoltProofsPerLoad is null)
            {
                return null;
            }

            if (index < 0 || index >= boltProofTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }

            IBoltProofsPerLoadEOTA boltProofPerLoad = boltProofTotal.BoltProofsPerLoad[index];
            if (boltProofPerLoad is null)
            {
                return null;
            }

            return boltProofPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Throws InvalidOperationException only when the calculation service is missing. A null
        /// SelectedBolt is returned unchanged and passed on as is to the selector and GetBoltProof
        /// calls.
        /// </summary>
        private IBolt getBolt()
        {
            var calcService = m_serviceContainer.GetService<ICalculationService>();
            if (calcService is null)
            {
                throw new System.InvalidOperationException();
            }

            return calcService.SelectedBolt;
        }

        /// <summary>
        /// MaxLoadedAnchor exposes one anchor per check, here the one under N_c. The method reads
        /// that anchor's EOTA proof and returns the N_c entry of the proof's MaxProofs. Each
        /// missing link after the rail proof gives null; the rail proof itself throws when missing.
        /// </summary>
        public ITensionAnchorProofEOTA GetAnchorProof_Nc()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_c is null)
            {
                return null;
            }

            // N_c.Proof must be an IAnchorProofEOTA: another type makes the cast throw
            // InvalidCastException. A null proof fails when MaxProofs is read, because only the
            // anchor is null-checked, not its proof.
            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_c.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_c;
        }

        /// <summary>
        /// Same walk as GetAnchorProof_Nc, starting from the anchor stored under N_cp. The same
        /// cast requirement applies to its proof.
        /// </summary>
        public ITensionAnchorProofEOTA GetAnchorProof_Ncp()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_cp is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_cp.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_p;
        }

        /// <summary>
        /// Same walk as GetAnchorProof_Nc, starting from the anchor under N_sp and returning the
        /// matching N_sp entry.
        /// </summary>
        public ITensionAnchorProofEOTA GetAnchorProof_Nsp()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_sp is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_sp.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_sp;
        }
        /// <summary>
        /// Same walk as GetAnchorProof_Nc, starting from the anchor under N_cb and returning its
        /// N_cb entry.
        /// </summary>
        public ITensionAnchorProofEOTA GetAnchorProof_Ncb()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_cb is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_cb.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_cb;
        }
        /// <summary>
        /// Same walk as GetAnchorProof_Nc, starting from the anchor under N_sc and returning its
        /// N_sc entry.
        /// </summary>
        public ITensionAnchorProofEOTA GetAnchorProof_Nsc()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_sc;
        }
        /// <summary>
        /// Fire-exposure variant of the anchor walk. It returns IFireExposureAnchorProof from the
        /// N_fi_a entry of the MaxProofs of the anchor stored under N_fi_a.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_Nfia()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_fi_a is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_fi_a.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_fi_a;
        }
        /// <summary>
        /// First of the shear getters. They follow the same null-returning walk but return
        /// IShearAnchorProofEOTA entries, here from V_c.
        /// </summary>
        public IShearAnchorProofEOTA GetAnchorProof_Vc()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_c is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.V_c.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.V_c;
        }
        /// <summary>
        /// Shear walk for the anchor stored under V_c_90, returning the V_c_90 entry of its
        /// MaxProofs.
        /// </summary>
        public IShearAnchorProofEOTA GetAnchorProof_Vc90()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_c_90 is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.V_c_90.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.V_c_90;
        }
        /// <summary>
        /// Shear walk for the anchor stored under V_cp, returning the V_cp entry of its MaxProofs.
        /// </summary>
        public IShearAnchorProofEOTA GetAnchorProof_Vcp()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.V_cp;
        }
        /// <summary>
        /// Shear walk for the anchor stored under V_sc, returning the V_sc entry of its MaxProofs.
        /// </summary>
        public IShearAnchorProofEOTA GetAnchorProof_Vsc()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.V_sc;
        }
        /// <summary>
        /// Fire-exposure shear counterpart of GetAnchorProof_Nfia. It reads the anchor under V_fi_a
        /// and returns the V_fi_a entry.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_Vfia()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_fi_a is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.V_fi_a.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.V_fi_a;
        }
        /// <summary>
        /// Combined tension/shear interaction result for the anchor stored under
        /// Nc_p_sp_Vc_cp_Interaction. The return type differs from the single-action getters, but
        /// the null handling is the same.
        /// </summary>
        public IAnchorProofEOTATensionShearInteraction GetAnchorProof_Nc_p_sp_Vc_cp_Interaction()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction;
        }
        /// <summary>
        /// Interaction result for the anchor stored under Nsac_Vsac_Interaction. It follows the
        /// same null-returning walk and has the same cast requirement on that anchor's proof.
        /// </summary>
        public IAnchorProofEOTATensionShearInteraction GetAnchorProof_NsacVsacInteraction()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nsac_Vsac_Interaction is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Nsac_Vsac_Interaction.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Nsac_Vsac_Interaction;
        }
        /// <summary>
        /// Fire-exposure interaction result for the anchor stored under N_V_fi_a_Interaction, typed
        /// as IFireExposureAnchorProof like the single fire getters.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_NfiaVfiaInteraction()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_V_fi_a_Interaction is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.N_V_fi_a_Interaction.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.N_V_fi_a_Interaction;
        }

        /// <summary>
        /// Anchor-side fatigue result taken from the anchor under DeltaN. Unlike
        /// GetRailProof_DeltaNRdl, it goes through MaxLoadedAnchor rather than a fatigue total's
        /// SelectedProof.
        /// </summary>
        public IFatigueLoadingAnchorProof GetAnchorProof_DeltaNRda()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.DeltaN is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.DeltaN.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.DeltaN;
        }

        /// <summary>
        /// First of the x-direction getters. Each returns its own dedicated EOTA type but walks
        /// MaxLoadedAnchor exactly like the tension and shear getters, here via Vsa_x.
        /// </summary>
        public IVsa_xEOTA GetProof_Vsa_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vsa_x is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Vsa_x.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Vsa_x;
        }

        /// <summary>
        /// x-direction walk for the anchor under Vsc_x, returning the Vsc_x entry of its MaxProofs.
        /// </summary>
        public IVsc_xEOTA GetProof_Vsc_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vsc_x is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Vsc_x.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Vsc_x;
        }

        /// <summary>
        /// x-direction walk for the anchor under Vc_x, returning the Vc_x entry of its MaxProofs.
        /// </summary>
        public IVc_xEOTA GetProof_Vc_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vc_x is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Vc_x.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Vc_x;
        }

        /// <summary>
        /// x-direction walk for the anchor under Vc90_x, returning the Vc90_x entry of its
        /// MaxProofs.
        /// </summary>
        public IVc90_xEOTA GetProof_Vc90_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vc90_x is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Vc90_x.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Vc90_x;
        }

        /// <summary>
        /// x-direction walk for the anchor under Vcp_x. It ends the anchor getters and keeps the
        /// same rule: null for missing links, an exception only for a non-EOTA or missing proof on
        /// the found anchor.
        /// </summary>
        public IVcp_xEOTA GetProof_Vcp_x()
        {
            IRailProofEOTA railProof = GetRailProof();
            if (railProof is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor is null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vcp_x is null)
            {
                return null;
            }

            IAnchorProofEOTA anchorProof = (IAnchorProofEOTA)railProof.AnchorProofTotal.MaxLoadedAnchor.Vcp_x.Proof;
            if (anchorProof.MaxProofs is null)
            {
                return null;
            }

            return anchorProof.MaxProofs.Vcp_x;
        }

        #endregion

        #region private member
        /// <summary>
        /// The resolver's only state, assigned once in the constructor. Every getter re-queries it
        /// for ICalculationService, so changes to SelectedRail, SelectedBolt or BoltProofTotal show
        /// up on the next call.
        /// </summary>
        private readonly IApplicationService m_serviceContainer;
        #endregion
    }
}
