/*
 * Reads single ICC proof results out of the current calculation's object graph, fetching the
 * calculation service from the application service container again on every call. Anchor getters
 * go from the selected rail's ICC proof to the anchor summary's MaxLoadedAnchor, cast that check's
 * proof to IAnchorProofICC and pick the matching member of its MaxProofs, returning null where a
 * link is missing. Lip flexure getters combine the rail proof with the bolt proof total's selected
 * diameter and read the per-bolt proof at the index that a GetMaxBeta selector returns for one
 * check. Bolt getters pick a per-load entry by such an index and then the selected bolt's proof
 * inside it. Nothing is cached, so results follow whatever rail, bolt and proof totals the
 * calculation service holds when the getter runs.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    /// <summary>
    /// Resolves proof models from the calculation object graph.
    /// </summary>
    internal class ProofResolver : IProofResolver
    {
        #region Private fields

        /// <summary>
        /// The only state the class keeps. Each lookup asks it for ICalculationService anew, so a
        /// change of selected rail or bolt shows up on the next call without resetting anything.
        /// </summary>
        private readonly IApplicationService m_serviceContainer;

        #endregion

        #region Ctor

        public ProofResolver(IApplicationService serviceContainer)
        {
            // The container is checked once here, because every getter goes through it and none of
            // them tests the field again.
            m_serviceContainer = serviceContainer.ThrowIfNull(nameof(serviceContainer));
        }

        #endregion

        #region IProofResolver Members

        /// <summary>
        /// A null at any step of the walk (rail proof, AnchorProofTotal, MaxLoadedAnchor, N_p)
        /// gives null rather than an exception, so callers must treat null as "no result". A
        /// missing rail or a non-ICC rail proof still throws inside GetRailProof before the walk
        /// starts.
        /// </summary>
        public INpnICC GetProof_Np()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_p == null)
                return null;

            // The check's Proof must implement IAnchorProofICC. Any other type makes this explicit
            // cast throw InvalidCastException instead of returning null like the checks around it.
            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.N_p.Proof;

            // MaxProofs holds the governing result per check. This getter descends into its N_p
            // member and hands back that member's Npn value.
            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.N_p == null)
                return null;

            return proof.MaxProofs.N_p.Npn;
        }

        /// <summary>
        /// Same walk as GetProof_Np, entered through the anchor's N_cb check and ending at the Ncb
        /// value of the N_cb entry in MaxProofs.
        /// </summary>
        public INcbICC GetProof_Ncb()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_cb == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.N_cb.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.N_cb == null)
                return null;

            return proof.MaxProofs.N_cb.Ncb;
        }

        /// <summary>
        /// Same walk as GetProof_Np through N_sc, returning the Nsc value of the governing entry.
        /// </summary>
        public INscICC GetProof_Nsc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.N_sc == null)
                return null;

            return proof.MaxProofs.N_sc.Nsc;
        }

        /// <summary>
        /// Same walk through N_sa, returning the Nsa value of the governing entry.
        /// </summary>
        public INsaICC GetProof_Nsa()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.N_sa == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.N_sa.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.N_sa == null)
                return null;

            return proof.MaxProofs.N_sa.Nsa;
        }

        /// <summary>
        /// Same walk through V_cp, returning the Vcp value of the governing entry.
        /// </summary>
        public IVcpICC GetProof_Vcp()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.V_cp == null)
                return null;

            return proof.MaxProofs.V_cp.Vcp;
        }

        /// <summary>
        /// Unlike the getters that descend one level further, this one returns the MaxProofs member
        /// Vcp_x itself and reads no inner property.
        /// </summary>
        public IVcp_xICC GetProof_Vcp_x()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vcp_x == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Vcp_x.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Vcp_x == null)
                return null;

            // The null test above already ensures this returned value is non-null.
            return proof.MaxProofs.Vcp_x;
        }

        /// <summary>
        /// Same walk through V_sa, returning the Vsa value of the governing entry.
        /// </summary>
        public IVsaICC GetProof_Vsa()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_sa == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.V_sa.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.V_sa == null)
                return null;

            return proof.MaxProofs.V_sa.Vsa;
        }

        /// <summary>
        /// Like GetProof_Vcp_x, this returns the Vsa_x member of MaxProofs directly.
        /// </summary>
        public IVsa_xICC GetProof_Vsa_x()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vsa_x == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Vsa_x.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Vsa_x == null)
                return null;

            return proof.MaxProofs.Vsa_x;
        }

        /// <summary>
        /// Same walk through V_sc, returning the Vsc value of the governing entry.
        /// </summary>
        public IVscICC GetProof_Vsc()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.V_sc == null)
                return null;

            return proof.MaxProofs.V_sc.Vsc;
        }

        /// <summary>
        /// Returns the Vsc_x member of MaxProofs directly, with no inner property read.
        /// </summary>
        public IVsc_xICC GetProof_Vsc_x()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vsc_x == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Vsc_x.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Vsc_x == null)
                return null;

            return proof.MaxProofs.Vsc_x;
        }

        /// <summary>
        /// Same walk through V_cb, returning the Vcb value of the governing entry.
        /// </summary>
        public IVcbICC GetProof_Vcb()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_cb == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.V_cb.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.V_cb == null)
                return null;

            return proof.MaxProofs.V_cb.Vcb;
        }

        /// <summary>
        /// Returns the Vcb_x member of MaxProofs directly.
        /// </summary>
        public IVcb_xICC GetProof_Vcb_x()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vcb_x == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Vcb_x.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Vcb_x == null)
                return null;

            return proof.MaxProofs.Vcb_x;
        }

        /// <summary>
        /// Returns the Vcb_x1 member of MaxProofs directly.
        /// </summary>
        public IVcb_x1ICC GetProof_Vcb_x1()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Vcb_x1 == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Vcb_x1.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Vcb_x1 == null)
                return null;

            return proof.MaxProofs.Vcb_x1;
        }

        /// <summary>
        /// Same walk through V_cb90, returning the Vcb90 value of the governing entry.
        /// </summary>
        public IVcb90ICC GetProof_Vcb90()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.V_cb90 == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.V_cb90.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.V_cb90 == null)
                return null;

            return proof.MaxProofs.V_cb90.Vcb90;
        }

        /// <summary>
        /// Interaction results are returned as the whole MaxProofs member. The anchor's check and
        /// the MaxProofs member share the same property name.
        /// </summary>
        public IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction == null)
                return null;

            return proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;
        }

        /// <summary>
        /// Same shape as the other interaction getter: the Nnc_Vncy_VncxInteraction member of
        /// MaxProofs is returned as a whole.
        /// </summary>
        public IAnchorProofICCNnc_Vncy_VncxInteraction GetProof_Nnc_Vncy_VncxInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                return null;
            if (railProof.AnchorProofTotal == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor == null)
                return null;
            if (railProof.AnchorProofTotal.MaxLoadedAnchor.Nnc_Vncy_VncxInteraction == null)
                return null;

            var proof = (IAnchorProofICC)railProof.AnchorProofTotal.MaxLoadedAnchor.Nnc_Vncy_VncxInteraction.Proof;

            if (proof.MaxProofs == null)
                return null;
            if (proof.MaxProofs.Nnc_Vncy_VncxInteraction == null)
                return null;

            return proof.MaxProofs.Nnc_Vncy_VncxInteraction;
        }

        /// <summary>
        /// Unlike the anchor getters, a missing rail proof here throws InvalidOperationException.
        /// BendingResistance is returned as stored, without a further null check.
        /// </summary>
        public IBendingResistanceChannelProofICC GetProof_BendingResistance()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            return railProof.BendingResistance;
        }

        /// <summary>
        /// Both the rail proof and the bolt proof total are required, and their absence throws.
        /// Pieces missing further down (lip flexure total, list for the diameter, index out of
        /// range) return null instead.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_NslMslVslInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            // The diameter chosen in the bolt proof total decides which list of per-bolt lip
            // flexure proofs is read, so the result depends on the bolt selection as well as on
            // the rail.
            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            // Null here means the lip flexure total holds no proofs for the selected diameter.
            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            // The selector is given the same diameter, so its index refers to a position in the
            // list fetched above.
            var boltIndex = localFlexureProof.GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(boltDiameter);

            // The index is bounds-checked against that list. With 3 proofs, index 2 reads the last
            // entry, while 3 or -1 give null instead of an out-of-range access.
            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Same steps as GetProof_NslMslVslInteraction. The bolt index comes from
        /// GetMaxBeta_Nsl_BoltIndex.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_Nsl()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            // The selector and the list both use boltDiameter. A different diameter here would
            // index a list the index was not computed for.
            var boltIndex = localFlexureProof.GetMaxBeta_Nsl_BoltIndex(boltDiameter);

            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Same steps as the other lip flexure getters. The index comes from
        /// GetMaxBeta_Vsl_BoltIndex.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_Vsl()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            var boltIndex = localFlexureProof.GetMaxBeta_Vsl_BoltIndex(boltDiameter);

            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Same steps as the other lip flexure getters. The index comes from
        /// GetMaxBeta_Vslx_BoltIndex.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_Vsl_x()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            var boltIndex = localFlexureProof.GetMaxBeta_Vslx_BoltIndex(boltDiameter);

            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Same steps as the other lip flexure getters. The index comes from the Nsl–Vsl
        /// interaction selector.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_NslVslInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            var boltIndex = localFlexureProof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(boltDiameter);

            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Same steps as the other lip flexure getters. The index comes from
        /// GetMaxBeta_Mu_Vsl_Interaction_BoltIndex.
        /// </summary>
        public ILocalFlexureOfLipsBoltProofICC GetProof_MuMsflexVslInteraction()
        {
            var railProof = GetRailProof();

            if (railProof == null)
                throw new InvalidOperationException();

            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var localFlexureProof = railProof.LocalFlexureOfLipsProofTotal;

            if (localFlexureProof == null)
                return null;

            var proofs = localFlexureProof.GetProofOfDiameter(boltDiameter);

            if (proofs == null)
                return null;

            var boltIndex = localFlexureProof.GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(boltDiameter);

            if (boltIndex < 0 || boltIndex >= proofs.Count)
                return null;

            return proofs[boltIndex];
        }

        /// <summary>
        /// Unlike getBolt, this does not throw. When the calculation service or its selected bolt
        /// is missing, it returns the enum's zero value.
        /// </summary>
        private EBoltStrengthClass GetStrengthClass()
        {
            var calculationService = m_serviceContainer.GetService<ICalculationService>();

            if (calculationService?.SelectedBolt == null)
                return default(EBoltStrengthClass);

            return calculationService.SelectedBolt.Values.StrengthClass;
        }

        /// <summary>
        /// Only the bolt proof total is required here; the rail proof is not read. A missing or
        /// non-ICC total throws from GetBoltProofTotal.
        /// </summary>
        public IBoltProofICC GetProof_Nss()
        {
            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();

            // The selector receives the currently selected bolt, and the result is an index into
            // BoltProofsPerLoad, one entry per load.
            var boltIndex = boltProofTotal.GetMaxBeta_Nss_BoltIndex(getBolt());

            // The list is checked only after the index has been computed, so the selector runs
            // even when no per-load proofs exist.
            if (boltProofTotal.BoltProofsPerLoad == null)
                return null;

            // For example, with 2 load entries, index 1 reads the second entry, while 2 or -1 give
            // null.
            if (boltIndex < 0 || boltIndex >= boltProofTotal.BoltProofsPerLoad.Count)
                return null;

            var boltProofsPerLoad = boltProofTotal.BoltProofsPerLoad[boltIndex];

            if (boltProofsPerLoad == null)
                return null;

            // getBolt is queried again here. Inside the chosen load entry, GetBoltProof picks the
            // proof for that bolt, so both lookups see the same bolt unless the selection changes
            // in between.
            return boltProofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same steps as GetProof_Nss, with the load entry chosen by GetMaxBeta_Vss_BoltIndex.
        /// </summary>
        public IBoltProofICC GetProof_Vss()
        {
            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();

            var boltIndex = boltProofTotal.GetMaxBeta_Vss_BoltIndex(getBolt());

            if (boltProofTotal.BoltProofsPerLoad == null)
                return null;

            if (boltIndex < 0 || boltIndex >= boltProofTotal.BoltProofsPerLoad.Count)
                return null;

            var boltProofsPerLoad = boltProofTotal.BoltProofsPerLoad[boltIndex];

            if (boltProofsPerLoad == null)
                return null;

            return boltProofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same steps as GetProof_Nss, with the load entry chosen by the Nss–Vss interaction
        /// selector.
        /// </summary>
        public IBoltProofICC GetProof_NssVssInteraction()
        {
            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();

            var boltIndex = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(getBolt());

            if (boltProofTotal.BoltProofsPerLoad == null)
                return null;

            if (boltIndex < 0 || boltIndex >= boltProofTotal.BoltProofsPerLoad.Count)
                return null;

            var boltProofsPerLoad = boltProofTotal.BoltProofsPerLoad[boltIndex];

            if (boltProofsPerLoad == null)
                return null;

            return boltProofsPerLoad.GetBoltProof(getBolt());
        }

        /// <summary>
        /// Same steps as GetProof_Nss, with the load entry chosen by GetMaxBeta_Mss_BoltIndex, the
        /// load with the highest shear utilisation with lever arm.
        /// </summary>
        public IBoltProofICC GetProof_VssM()
        {
            var boltProofTotal = GetBoltProofTotal();

            if (boltProofTotal == null)
                throw new InvalidOperationException();

            var boltDiameter = boltProofTotal.SelectedBoltProofDiameter;

            var strengthClass = GetStrengthClass();

            var boltIndex = boltProofTotal.GetMaxBeta_Mss_BoltIndex(getBolt());

            if (boltProofTotal.BoltProofsPerLoad == null)
                return null;

            if (boltIndex < 0 || boltIndex >= boltProofTotal.BoltProofsPerLoad.Count)
                return null;

            var boltProofsPerLoad = boltProofTotal.BoltProofsPerLoad[boltIndex];

            if (boltProofsPerLoad == null)
                return null;

            // As in the other bolt getters, the final lookup uses the selected bolt, not the
            // diameter read earlier.
            return boltProofsPerLoad.GetBoltProof(getBolt());
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Throws when no calculation service is available. A null SelectedRail is passed through
        /// and then rejected by GetRailProof.
        /// </summary>
        private IRail getRail()
        {
            var calculationService = m_serviceContainer.GetService<ICalculationService>();

            if (calculationService == null)
                throw new InvalidOperationException();

            return calculationService.SelectedRail;
        }

        /// <summary>
        /// Throws only when the calculation service is missing. A null SelectedBolt is passed
        /// unchanged to the selectors and to GetBoltProof.
        /// </summary>
        private IBolt getBolt()
        {
            var calculationService = m_serviceContainer.GetService<ICalculationService>();

            if (calculationService == null)
                throw new InvalidOperationException();

            return calculationService.SelectedBolt;
        }

        /// <summary>
        /// Returns the ICC rail proof model.
        /// Throws InvalidOperationException if the calculation model or rail is missing.
        /// Throws InvalidOperationException if the rail proof is not an ICC proof.
        /// </summary>
        public IRailProofICC GetRailProof()
        {
            IRail rail = getRail();

            if (rail == null)
                throw new InvalidOperationException();

            // The type test accepts any class that implements IRailProofICC, so the as-cast below
            // succeeds for the object just tested. A null proof and a proof of another model type
            // both end in the same exception.
            if (rail.Proof == null || !typeof(IRailProofICC).IsAssignableFrom(rail.Proof.GetType()))
                throw new InvalidOperationException();

            return rail.Proof as IRailProofICC;
        }

        /// <summary>
        /// Returns the ICC bolt proof total model.
        /// Throws InvalidOperationException if the calculation model is missing.
        /// Throws InvalidOperationException if the bolt proof total is not an ICC model.
        /// </summary>
        public IBoltProofTotalICC GetBoltProofTotal()
        {
            var calculationService = m_serviceContainer.GetService<ICalculationService>();

            if (calculationService == null)
                throw new InvalidOperationException();

            // A null total and a non-ICC total both throw the same exception, so a caller cannot
            // tell them apart by exception type. When the test passes, the as-cast below yields
            // the tested object.
            if (calculationService.BoltProofTotal == null ||
                !typeof(IBoltProofTotalICC).IsAssignableFrom(calculationService.BoltProofTotal.GetType()))
                throw new InvalidOperationException();

            return calculationService.BoltProofTotal as IBoltProofTotalICC;
        }

        #endregion
    }
}
