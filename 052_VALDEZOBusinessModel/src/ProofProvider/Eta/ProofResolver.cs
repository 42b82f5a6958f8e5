/*
 * Resolves the proof results of the current calculation into their ETAD-specific interfaces. Every
 * lookup starts again from the ICalculationService taken from the injected container, so each
 * result reflects whatever rail, bolt and bolt proof total that service holds at the moment of the
 * call. The rail proof and bolt proof totals are checked strictly: a missing service, a missing
 * selection or a proof of the wrong runtime type throws InvalidOperationException. Below those
 * totals, most per-check getters return null when an intermediate result is absent. They pick the
 * governing entry by an index that the total reports for the selected bolt diameter or bolt. The
 * container reference is the only state kept.
 */
using SellaVia.Measurement;
using FentaVan.Extensions;

using VALDEZO.Contracts;

using System;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// Caches nothing, so one instance can serve any number of lookups. Because each getter fetches
    /// the calculation service anew, two calls made across a change of selection can describe
    /// different rails or bolts.
    /// </summary>
    internal class ProofResolver : IProofResolver
    {
        #region members  

        /// <summary>
        /// Assigned once in the constructor after passing through ThrowIfNull. It is queried for
        /// ICalculationService on every lookup.
        /// </summary>
        private readonly IApplicationService m_serviceContainer;
        #endregion
        #region ctor

        public ProofResolver(IApplicationService serviceContainer)
        {
            // No service is resolved here. The calculation service only has to be available in the
            // container by the first getter call, not at construction.
            m_serviceContainer = serviceContainer.ThrowIfNull(nameof(serviceContainer));            
        }
    #endregion

    #region private methods
    /// <summary>
    /// Returns the rail currently selected in the calculation service, which may be null. Only a
    /// missing service throws here; GetRailProof handles a null rail.
    /// </summary>
    private IRail getRail()
    {
           var calculationService = m_serviceContainer.GetService<ICalculationService>();

           if (calculationService == null)
               throw new InvalidOperationException();

            return calculationService.SelectedRail;
    }
    /// <summary>
    /// Same lookup as getRail, but for the selected bolt. The bolt-level getters fetch it anew for
    /// both the index query and the final proof lookup.
    /// </summary>
    private IBolt getBolt()
    {
           var calculationService = m_serviceContainer.GetService<ICalculationService>();

           if (calculationService == null)
               throw new InvalidOperationException();

            return calculationService.SelectedBolt;
    }

    #endregion

    #region public methods
    /// <summary>
    /// Every rail-side getter starts here. The three failures are no rail, no proof, and a proof
    /// not implementing IRailProofETAD. All of them throw InvalidOperationException without a
    /// message, so callers cannot tell them apart from the exception alone. A successful return is
    /// therefore never null and always of the ETAD type.
    /// </summary>
    public IRailProofETAD GetRailProof()
    {
            var rail = this.getRail();

            if (rail == null)
                throw new InvalidOperationException();

            if (rail.Proof == null)
                throw new InvalidOperationException();

            // IsAssignableFrom on the runtime type accepts any class implementing the interface,
            // including subclasses. The cast below therefore cannot fail once this check passes.
            if (!typeof(IRailProofETAD).IsAssignableFrom(rail.Proof.GetType()))
                throw new InvalidOperationException();

            return (IRailProofETAD)rail.Proof;
    }

    /// <summary>
    /// The bolt proof total is read straight from the calculation service, not from the selected
    /// bolt, so this method does not depend on getBolt. It is as strict as GetRailProof: a null
    /// service, a null total or a wrong type all throw.
    /// </summary>
    public IBoltProofTotalETAD GetBoltProofTotal()
    {

            var calculationService = m_serviceContainer.GetService<ICalculationService>();
            if (calculationService == null)
                throw new InvalidOperationException();
            if (calculationService.BoltProofTotal == null)
                throw new InvalidOperationException();

            else if (!typeof(IBoltProofTotalETAD).IsAssignableFrom(calculationService.BoltProofTotal.GetType()))
                throw new InvalidOperationException();

        return (IBoltProofTotalETAD)calculationService.BoltProofTotal;
    }

    /// <summary>
    /// Follows the chain rail proof, anchor total, most loaded anchor, that anchor's supplementary
    /// reinforcement, the reinforcement's proof, and its max proofs, then returns the reinforcement
    /// entry found there. A missing anchor total, most loaded anchor or max proofs goes through
    /// ThrowIfNull. A missing reinforcement or reinforcement proof returns null instead.
    /// </summary>
    public ISupplementaryReinforcement GetReinforcementProof()
    {
        var railProof = this.GetRailProof();
        var anchorProofTotal = railProof.AnchorProofTotal.ThrowIfNull("railProof.AnchorProofTotal");

        var anchorMaxProofs = anchorProofTotal.MaxLoadedAnchor.ThrowIfNull("anchorProofTotal.MaxProofs");


        var reinforcement = anchorMaxProofs.SupplementaryReinforcement;
        if (reinforcement == null)
            return null;


        // This is a direct cast, so a reinforcement proof that does not implement IAnchorProofETAD
        // throws InvalidCastException. Casting null yields null, which the next check turns into a
        // null result.
        var totalProof = (IAnchorProofETAD)reinforcement.Proof;
        if (totalProof == null)
            return null;

        var anchorMaxProofsETAD = totalProof.MaxProofs.ThrowIfNull("proof.MaxProofs");


        return anchorMaxProofsETAD.SupplementaryReinforcement;
    }

    /// <summary>
    /// Fire-exposure rail proof for the load case with the largest Nfil beta at the selected bolt
    /// diameter. GetBoltProofTotal runs before the fire total is examined, so a missing bolt total
    /// throws even when the rail has no fire results. The index must lie within ProofsPerLoad,
    /// because it is used directly. For example, with three load cases and a reported index of 2,
    /// the third entry's proof for the selected diameter is returned.
    /// </summary>
    public IFireExposureRailProof GetRailProof_Nfil()
    {
        var railProof = GetRailProof();
        var boltDiameter = GetBoltProofTotal().SelectedBoltProofDiameter;
        var fireExposureRailProofTotal = railProof.FireExposureRailProofTotal;
        if (fireExposureRailProofTotal == null)
            return null;
        var maxIndex = fireExposureRailProofTotal.GetMaxBeta_Nfil_BoltIndex(boltDiameter);
        return fireExposureRailProofTotal.ProofsPerLoad[maxIndex].GetProofPerDiameter(boltDiameter);

    }

    /// <summary>
    /// Same path as GetRailProof_Nfil, but the index comes from the Vfil maximum. The two getters
    /// can therefore return proofs from different load cases.
    /// </summary>
    public IFireExposureRailProof GetRailProof_Vfil()
    {
        var railProof = GetRailProof();
        var boltDiameter = GetBoltProofTotal().SelectedBoltProofDiameter;
        var fireExposureRailProofTotal = railProof.FireExposureRailProofTotal;
        if (fireExposureRailProofTotal == null)
            return null;
        var maxIndex = fireExposureRailProofTotal.GetMaxBeta_Vfil_BoltIndex(boltDiameter);
        return fireExposureRailProofTotal.ProofsPerLoad[maxIndex].GetProofPerDiameter(boltDiameter);
    }

        /// <summary>
        /// Interaction variant: the index comes from the combined Nfil/Vfil maximum and need not
        /// match either single-component index.
        /// </summary>
        public IFireExposureRailProof GetRailProof_NfilVfilInteraction()
        {
            var railProof = GetRailProof();
            var boltDiameter = GetBoltProofTotal().SelectedBoltProofDiameter;
            var fireExposureRailProofTotal = railProof.FireExposureRailProofTotal;
            if (fireExposureRailProofTotal == null)
                return null;
            var maxIndex = fireExposureRailProofTotal.GetMaxBeta_Nfil_Vfil_Interaction_BoltIndex(boltDiameter);
            return fireExposureRailProofTotal.ProofsPerLoad[maxIndex].GetProofPerDiameter(boltDiameter);
        }


    

    /// <summary>
    /// Lip flexure proof for the selected bolt diameter. Here the list belongs to one diameter, and
    /// the reported index selects the governing entry within it. Any index outside 0 to Count-1
    /// yields null instead of an exception. For example, with four proofs an index of 3 returns the
    /// last proof, while 4 or -1 returns null.
    /// </summary>
    public ILocalFlexureOfLipsBoltProofETAD GetLipsProof_Nsl()
    {
        var railProof = GetRailProof();
        if (railProof == null)
        {
            throw new InvalidOperationException();
        }

        var boltTotal = GetBoltProofTotal();
        if (boltTotal == null)
        {
            throw new InvalidOperationException();
        }

        var boltDiameter = boltTotal.SelectedBoltProofDiameter;
        var lipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
        if (lipsProofTotal == null)
        {
            return null;
        }

        // The list is fetched before the index, so a diameter without lip proofs returns null
        // without querying its maximum.
        var proofs = lipsProofTotal.GetProofOfDiameter(boltDiameter);
        if (proofs == null)
        {
            return null;
        }

        var maxIndex = lipsProofTotal.GetMaxBeta_Nsl_BoltIndex(boltDiameter);
        if (maxIndex < 0 || maxIndex >= proofs.Count)
        {
            return null;
        }

        return proofs[maxIndex];
    }

    /// <summary>
    /// Identical to GetLipsProof_Nsl except that the index comes from the Vsl maximum within the
    /// same per-diameter list.
    /// </summary>
    public ILocalFlexureOfLipsBoltProofETAD GetLipsProof_Vsl()
    {
        var railProof = GetRailProof();
        if (railProof == null)
        {
            throw new InvalidOperationException();
        }

        var boltTotal = GetBoltProofTotal();
        if (boltTotal == null)
        {
            throw new InvalidOperationException();
        }

        var boltDiameter = boltTotal.SelectedBoltProofDiameter;
        var lipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
        if (lipsProofTotal == null)
        {
            return null;
        }

        var proofs = lipsProofTotal.GetProofOfDiameter(boltDiameter);
        if (proofs == null)
        {
            return null;
        }

        var maxIndex = lipsProofTotal.GetMaxBeta_Vsl_BoltIndex(boltDiameter); 
        if (maxIndex < 0 || maxIndex >= proofs.Count)
        {
            return null;
        }

        return proofs[maxIndex];
    }

    /// <summary>
    /// Index from the combined Nsl/Vsl maximum, with the same range guard as the single-component
    /// lip getters.
    /// </summary>
    public ILocalFlexureOfLipsBoltProofETAD GetLipsProof_NslVslInteraction()
    {
        var railProof = GetRailProof();
        if (railProof == null)
        {
            throw new InvalidOperationException();
        }

        var boltTotal = GetBoltProofTotal();
        if (boltTotal == null)
        {
            throw new InvalidOperationException();
        }

        var boltDiameter = boltTotal.SelectedBoltProofDiameter;
        var lipsProofTotal = railProof.LocalFlexureOfLipsProofTotal;
        if (lipsProofTotal == null)
        {
            return null;
        }

        var proofs = lipsProofTotal.GetProofOfDiameter(boltDiameter);
        if (proofs == null)
        {
            return null;
        }

        var maxIndex = lipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(boltDiameter);
        if (maxIndex < 0 || maxIndex >= proofs.Count)
        {
            return null;
        }

        return proofs[maxIndex];
    }

    /// <summary>
    /// Returns whichever fatigue proof the rail's fatigue total has marked as selected. That choice
    /// is made inside the total, not here. A rail without fatigue results yields null.
    /// </summary>
    public IFatigueLoadingRailProof GetRailProof_DeltaNRdl()
    {
        var railProof = GetRailProof();
        if (railProof == null)
        {
            throw new InvalidOperationException();
        }

        var fatigueRailProof = railProof.FatigueLoadingRailProofTotal;
        if (fatigueRailProof == null)
        {
            return null;
        }

        return fatigueRailProof.SelectedProof;
    }


        /// <summary>
        /// Returns the rail's bending resistance result as it is, which may be null. The only type
        /// check is the one GetRailProof already performed.
        /// </summary>
        public IBendingResistanceChannelProofETAD GetRailProof_Mflex()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                throw new InvalidOperationException();
            }

            return railProof.BendingResistance;

        }


        /// <summary>
        /// Reads the strength class of the selected bolt. When the service or the bolt is missing
        /// it falls back to the enum's default, its zero value, so this helper never throws.
        /// </summary>
        private EBoltStrengthClass GetStrengthClass()
        {
            var calcService = m_serviceContainer.GetService<ICalculationService>();
            if (calcService?.SelectedBolt != null)
            {
                return calcService.SelectedBolt.Values.StrengthClass;
            }
            return default;
        }

        /// <summary>
        /// Governing bolt proof for Nss. The total reports the load case with the largest Nss beta
        /// for the selected bolt. That index is range-checked against BoltProofsPerLoad, and the
        /// per-load entry is asked for the proof belonging to the selected bolt. The index is
        /// requested before BoltProofsPerLoad is checked for null, so the max-beta query runs even
        /// when there are no per-load proofs.
        /// </summary>
        public IBoltProofETAD GetBoltProof_Nss()
        {
            var boltTotal = GetBoltProofTotal();
            if (boltTotal == null)
            {
                throw new InvalidOperationException();
            }

            var selectedDia = boltTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();


            var proofs = boltTotal.GetMaxBeta_Nss_BoltIndex(getBolt());

            if (boltTotal.BoltProofsPerLoad == null)
            {
                return null;
            }

            // For example, with two per-load entries, indices 0 and 1 pass, while -1 or 2 return
            // null.
            if (proofs < 0 || proofs >= boltTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }


            var proofsPerLoad = boltTotal.BoltProofsPerLoad[proofs];
            if (proofsPerLoad == null)
            {
                return null;
            }

            // The per-load entry may hold proofs for several bolts, so the selected bolt is passed
            // again to pick its own proof.
            return proofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same as GetBoltProof_Nss, but the load-case index comes from the Vss maximum.
        /// </summary>
        public IBoltProofETAD GetBoltProof_Vss()
        {
            var boltTotal = GetBoltProofTotal();
            if (boltTotal == null)
            {
                throw new InvalidOperationException();
            }
            var selectedDia = boltTotal.SelectedBoltProofDiameter;
            var strengthClass = GetStrengthClass();




            var proofs = boltTotal.GetMaxBeta_Vss_BoltIndex(getBolt());

            if (boltTotal.BoltProofsPerLoad == null)
            {
                return null;
            }

            if (proofs < 0 || proofs >= boltTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }


            var proofsPerLoad = boltTotal.BoltProofsPerLoad[proofs];
            if (proofsPerLoad == null)
            {
                return null;
            }

            return proofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Interaction variant: the load-case index comes from the combined Nss/Vss maximum, with
        /// the same range and null guards.
        /// </summary>
        public IBoltProofETAD GetBoltProof_NssVssInteraction()
        {
            var boltTotal = GetBoltProofTotal();
            if (boltTotal == null)
            {
                throw new InvalidOperationException();
            }
            var selectedDia = boltTotal.SelectedBoltProofDiameter;
            var strengthClass = GetStrengthClass();


            var proofs = boltTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(getBolt());

            if (boltTotal.BoltProofsPerLoad == null)
            {
                return null;
            }

            if (proofs < 0 || proofs >= boltTotal.BoltProofsPerLoad.Count)
            {
                return null;
            }


            var proofsPerLoad = boltTotal.BoltProofsPerLoad[proofs];

            if (proofsPerLoad == null)
            {
                return null;
            }

            return proofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Anchor getters share one chain: rail proof, anchor total, most loaded anchor, that
        /// anchor's result for this check, its proof cast to IAnchorProofETAD, MaxProofs, and
        /// finally the same check's entry there. A missing link up to MaxProofs returns null.
        /// GetReinforcementProof, by contrast, throws when the anchor total or anchor is missing.
        /// The value returned is the N_c entry of MaxProofs, not the anchor's own N_c result.
        /// </summary>
        public ITensionAnchorProofETAD GetAnchorProof_Nc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_c == null)
            {
                return null;
            }

            // A proof that does not implement IAnchorProofETAD makes this cast throw
            // InvalidCastException.
            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.N_c.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.N_c;
        }

        /// <summary>
        /// Same chain as GetAnchorProof_Nc, reading N_cp on the most loaded anchor and in
        /// MaxProofs.
        /// </summary>
        public ITensionAnchorProofETAD GetAnchorProof_Ncp()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_cp == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.N_cp.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.N_cp;
        }


        /// <summary>
        /// Same chain as GetAnchorProof_Nc, reading N_sc at both levels.
        /// </summary>
        public ITensionAnchorProofETAD GetAnchorProof_Nsc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.N_sc;
        }


        /// <summary>
        /// Fire-exposure tension check through the same anchor chain. It returns
        /// IFireExposureAnchorProof rather than a tension ETAD type.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_Nfia()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }


            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_fi_a == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.N_fi_a.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.N_fi_a;
        }


        /// <summary>
        /// Shear checks use the same anchor chain as the tension ones. This one reads V_c at both
        /// levels.
        /// </summary>
        public IShearAnchorProofETAD GetAnchorProof_Vc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_c == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.V_c.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.V_c;
        }

        /// <summary>
        /// Same chain, reading V_c_90, which is held separately from V_c on the anchor and in
        /// MaxProofs.
        /// </summary>
        public IShearAnchorProofETAD GetAnchorProof_Vc90()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_c_90 == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.V_c_90.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.V_c_90;
        }

        /// <summary>
        /// Same chain, reading V_cp at both levels.
        /// </summary>
        public IShearAnchorProofETAD GetAnchorProof_Vcp()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.V_cp;
        }

        /// <summary>
        /// Same chain, reading V_sc at both levels.
        /// </summary>
        public IShearAnchorProofETAD GetAnchorProof_Vsc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.V_sc;
        }

        /// <summary>
        /// Fire-exposure shear check through the same chain, returning IFireExposureAnchorProof.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_Vfia()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_fi_a == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.V_fi_a.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.V_fi_a;
        }


        /// <summary>
        /// Interaction results come through the same chain. This one returns the Nc_Vc interaction
        /// entry of the governing anchor's MaxProofs.
        /// </summary>
        public IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVcInteraction()
        {
            var railProof = GetRailProof();
            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vc_Interaction == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vc_Interaction.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.Nc_Vc_Interaction;
        }


        /// <summary>
        /// Same chain, reading the Nc_Vc90 interaction at both levels.
        /// </summary>
        public IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVc90Interaction()
        {
            var railProof = GetRailProof();
            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vc90_Interaction == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vc90_Interaction.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.Nc_Vc90_Interaction;
        }

        /// <summary>
        /// Same chain, reading the Nc_Vcp interaction at both levels.
        /// </summary>
        public IAnchorProofETADTensionShearInteraction GetAnchorProof_NcVcpInteraction()
        {
            var railProof = GetRailProof();
            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vcp_Interaction == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.Nc_Vcp_Interaction.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.Nc_Vcp_Interaction;
        }

        /// <summary>
        /// Same chain, reading the Nsc_Vsc interaction at both levels.
        /// </summary>
        public IAnchorProofETADTensionShearInteraction GetAnchorProof_NscVscInteraction()
        {
            var railProof = GetRailProof();
            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nsc_Vsc_Interaction == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.Nsc_Vsc_Interaction.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.Nsc_Vsc_Interaction;
        }


        /// <summary>
        /// Fire-exposure interaction through the same chain, reading N_V_fi_a_Interaction and
        /// returning IFireExposureAnchorProof.
        /// </summary>
        public IFireExposureAnchorProof GetAnchorProof_NfiaVfiaInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }

            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }


            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_V_fi_a_Interaction == null)
            {
                return null;
            }

            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.N_V_fi_a_Interaction.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.N_V_fi_a_Interaction;
        }

        /// <summary>
        /// Fatigue check for the most loaded anchor. It reads DeltaN through the same chain and
        /// returns it as IFatigueLoadingAnchorProof. This differs from the rail fatigue getter,
        /// which takes the total's selected proof.
        /// </summary>
        public IFatigueLoadingAnchorProof GetAnchorProof_DeltaNRda()
        {
            var railProof = GetRailProof();
            if (railProof == null)
            {
                return null;
            }
            if (railProof.AnchorProofTotal == null)
            {
                return null;
            }
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
            {
                return null;
            }
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.DeltaN == null)
            {
                return null;
            }
            var proof = (IAnchorProofETAD)railProof.AnchorProofTotal.MaxLoadedAnchor.DeltaN.Proof;
            if (proof.MaxProofs == null)
            {
                return null;
            }

            return proof.MaxProofs.DeltaN;
        }












        #endregion


    }
}
