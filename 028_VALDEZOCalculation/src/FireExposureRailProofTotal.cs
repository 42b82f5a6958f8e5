/*
 * Collects the fire-exposure rail proofs for every point load of a calculation model and chooses
 * one governing proof and bolt diameter for the whole set. Calculate builds one per-load set per
 * point load, each holding a proof for each candidate bolt diameter. It then scans these sets in
 * load order to pick the selection and fill the result fields. If any load has no successful
 * proof, the selection falls back to SetSelectedProofPerDiameter at the largest candidate
 * diameter, which also sets the selected proof inside each per-load set. The GetMax methods read
 * the same per-load sets, so Calculate must run before them.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation
{
    class FireExposureRailProofTotal : IFireExposureRailProofTotal
    {
        IValueService valueService;

        /// <summary>
        /// Governing proof, its diameter and the index of its load in proofsPerLoad; null, 0 and -1
        /// mean nothing is selected.
        /// </summary>
        private IFireExposureRailProof selectedProof;
        /// <summary>
        /// Changed in place through ValueSI rather than replaced, so a caller holding the instance
        /// returned by SelectedProofDiameter sees later changes.
        /// </summary>
        private Linear selectedProofDiameter = Linear.Create();
        private int selectedProofIndex = -1;
        /// <summary>
        /// Null until Calculate finds a selection; then set to a mm copy of the selected proof's
        /// diameter.
        /// </summary>
        private Linear minBoltDiameterforProofIsSuccessful;
        /// <summary>
        /// Holds the smallest, over the successful loads scanned, of each load's last successful
        /// diameter in candidate order; set to null when a load fails.
        /// </summary>
        private Linear maxBoltDiameterforProofIsSuccessful;

        private ICalculationModel calculationModel;
        private IPosition position;

        IApplicationService applicationService;

        public FireExposureRailProofTotal(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueService = applicationService.GetService<IValueService>();
        }
        private IList<IFireExposureRailProofsPerLoad> proofsPerLoad = new List<IFireExposureRailProofsPerLoad>();

        public Linear MaxBoltDiameterforProofIsSuccessful
        {
            get
            {
                return maxBoltDiameterforProofIsSuccessful;
            }
        }
        public Linear MinBoltDiameterforProofIsSuccessful
        {
            get
            {
                return minBoltDiameterforProofIsSuccessful;
            }
        }
        public IList<IFireExposureRailProofsPerLoad> ProofsPerLoad
        {
            get
            {
                return proofsPerLoad;
            }
        }
        public IFireExposureRailProof SelectedProof
        {
            get
            {
                return selectedProof;
            }
        }
        public Linear SelectedProofDiameter
        {
            get
            {
                return selectedProofDiameter;
            }
        }
        public int SelectedProofIndex
        {
            get
            {
                return selectedProofIndex;
            }
        }
        public bool IsSuccessful
        {
            get
            {
                // With no point loads there is nothing to prove, so the result counts as
                // successful. With no model yet, the null-conditional makes the comparison false
                // and the stored flag is returned.
                if (calculationModel?.Pointloads.Count == 0)
                    return true;
                return isSuccessful;
            }
        }

        /// <summary>
        /// Resets only the proof results and the selection; calculationModel, position and the
        /// isSuccessful flag keep their values.
        /// </summary>
        public void Clear()
        {
            proofsPerLoad.Clear();
            selectedProof = null;
            selectedProofDiameter.ValueSI = 0;
            selectedProofIndex = -1;
            minBoltDiameterforProofIsSuccessful = null;
            maxBoltDiameterforProofIsSuccessful = null;
        }

        public void Calculate(IPosition position, IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            this.position =  position;
            calculationModel = model;
            // Clear also resets the min and max successful diameters, so no values are kept
            // from an earlier run.
            Clear();
            // One per-load set per point load, in model order, so index i here matches
            // SelectedProofIndex and the indices returned by the GetMax methods.
            for (int i = 0; i < model.Pointloads.Count; i++)
            {
                IDesignLoad load = model.Pointloads[i];
                proofsPerLoad.Add(new FireExposureRailProofsPerLoad(valueService, position, load, rail, boltsDiameter));
            }

            // Utilization of the current selection, used to break ties between equal diameters; -1
            // lies below any non-negative utilization.
            double maxValueFound = -1;
            for (int i = 0; i < proofsPerLoad.Count; i++)
            {
                if (proofsPerLoad[i].IsSuccessful)
                {
                    IFireExposureRailProof proof = proofsPerLoad[i].SelectedProof;
                    Linear minBoltDiameterforProofIsSuccessful = null;
                    // Walks the load's proofs from the end, and the break stops at the first
                    // successful one found. The value is therefore the diameter of the last
                    // successful proof in candidate order.
                    for (int j = proofsPerLoad[i].Proofs.Count - 1; j >= 0; j--)
                    {
                        if(proofsPerLoad[i].Proofs[j].IsSuccessful)
                        {
                            if(minBoltDiameterforProofIsSuccessful == null || proofsPerLoad[i].Proofs[j].BoltDiameter < minBoltDiameterforProofIsSuccessful)
                            {
                                minBoltDiameterforProofIsSuccessful = proofsPerLoad[i].Proofs[j].BoltDiameter;
                                break;
                            }
                        }
                    }
                    if (minBoltDiameterforProofIsSuccessful != null)
                    {
                        // Keeps the smallest of these diameters across loads, stored as a fresh mm
                        // copy.
                        if (this.maxBoltDiameterforProofIsSuccessful == null || this.maxBoltDiameterforProofIsSuccessful > minBoltDiameterforProofIsSuccessful)
                        {
                            this.maxBoltDiameterforProofIsSuccessful = Linear.Create(minBoltDiameterforProofIsSuccessful[Linear.mm], Linear.mm);
                        }
                    }
                    // The governing utilization of a proof is the largest of its axial, shear and
                    // interaction ratios; for example, 0.4, 0.7 and 0.65 give 0.7.
                    double temporaryValue = System.Math.Max(System.Math.Max(proof.BetaNRd_fi_l, proof.BetaVRd_fi_l), proof.BetaNdfil2_BetaVdfil2);
                    if (selectedProof == null)
                    {
                        selectedProof = proof;
                        selectedProofDiameter.ValueSI = selectedProof.BoltDiameter.ValueSI;
                        selectedProofIndex = i;
                        maxValueFound = temporaryValue;
                    }
                    else
                    {
                        // A larger diameter always replaces the selection, and an equal one
                        // (within 0.0001 mm) replaces it only with a higher utilization. Example:
                        // load 0 selects 12 mm at 0.6, load 1 selects 12 mm at 0.8 and load 2
                        // selects 16 mm at 0.5. Load 1 replaces load 0, then load 2 wins on
                        // diameter, so the index is 2.
                        if (selectedProofDiameter < proof.BoltDiameter ||
                            (System.Math.Abs(selectedProofDiameter[Linear.mm] - proof.BoltDiameter[Linear.mm]) < 0.0001 && temporaryValue > maxValueFound))
                        {
                            selectedProof = proof;
                            selectedProofDiameter.ValueSI = selectedProof.BoltDiameter.ValueSI;
                            selectedProofIndex = i;
                            if (System.Math.Abs(selectedProofDiameter[Linear.mm] - proof.BoltDiameter[Linear.mm]) < 0.0001)
                            {
                                maxValueFound = temporaryValue;
                            }
                        }
                    }
                }
                else
                {
                    // One failing load fails the whole set, so all selection results are dropped
                    // and later loads are not inspected; proofsPerLoad still holds every load for
                    // the fallback below.
                    selectedProof = null;
                    selectedProofDiameter.ValueSI = 0;
                    selectedProofIndex = -1;
                    this.minBoltDiameterforProofIsSuccessful = null;
                    maxBoltDiameterforProofIsSuccessful = null;
                    break;
                }
            }
            if (selectedProof == null)
            {
                isSuccessful = false;
                Linear minValue = Linear.Create();
                // The loop keeps the largest candidate diameter; for example, 10, 16 and 12 mm
                // give 16 mm.
                IList<Linear> bolts = boltsDiameter as IList<Linear>;
                for (int i = 0; i < bolts.Count; i++)
                {
                    if(minValue < bolts[i])
                    {
                        minValue = bolts[i];
                    }
                }
                // That call resets and recomputes isSuccessful, so the final flag is whatever it
                // finds at this diameter.
                SetSelectedProofPerDiameter(minValue);

            }
            else
            {
                isSuccessful = true;
                // Copied in mm so the field does not share the proof's Linear instance.
                this.minBoltDiameterforProofIsSuccessful = Linear.Create(selectedProof.BoltDiameter[Linear.mm], Linear.mm);
            }
        }
        /// <summary>
        /// Starts false; Calculate and SetSelectedProofPerDiameter set it, and IsSuccessful reads
        /// it.
        /// </summary>
        bool isSuccessful = false;

        /// <summary>
        /// Forces the selection to one diameter. For each load it takes the proof at that diameter,
        /// keeps the one with the highest governing utilization, and makes each per-load set select
        /// its proof at that diameter. Success requires every per-load set to be successful
        /// afterwards. A null diameter leaves nothing selected and the result unsuccessful, while
        /// an empty load list counts as successful.
        /// </summary>
        public void SetSelectedProofPerDiameter(Linear diameter)
        {
            selectedProof = null;
            selectedProofDiameter.ValueSI = 0;
            selectedProofIndex = -1;
            double maxValue = -1;
            isSuccessful = false;
            if(diameter == null)
            {
                return;
            }

            isSuccessful = true;
            for (int i = 0; i < proofsPerLoad.Count; i++)
            {
                IFireExposureRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
                double temporaryValue = System.Math.Max(System.Math.Max(proof.BetaNRd_fi_l, proof.BetaVRd_fi_l), proof.BetaNdfil2_BetaVdfil2);
                if (selectedProof == null)
                {
                    selectedProof = proof;
                    selectedProofDiameter.ValueSI = proof.BoltDiameter.ValueSI;
                    selectedProofIndex = i;
                    maxValue = temporaryValue;
                }
                else
                {
                    if (temporaryValue > maxValue)
                    {
                        selectedProof = proof;
                        selectedProofDiameter.ValueSI = diameter.ValueSI;
                        selectedProofIndex = i;
                        maxValue = temporaryValue;
                    }
                }
                // Passes the current selected diameter, which after the first load matches the
                // requested one within 0.0001 mm, so every per-load set selects its proof for the
                // same size.
                proofsPerLoad[i].SetSelectedProofPerDiameter(selectedProofDiameter);
                if(isSuccessful && !proofsPerLoad[i].IsSuccessful)
                {
                    isSuccessful = false;
                }
            }
        }

        /// <summary>
        /// Returns the index of the load whose proof at this diameter has the highest axial ratio,
        /// keeping the first load on ties. It returns -1 when there are no loads or when any load
        /// has no proof at that diameter.
        /// </summary>
        public int GetMaxBeta_Nfil_BoltIndex(Linear diameter)
        {
            double maxValue = -1;
            int boltIndex = -1;
            for (int i = 0; i < proofsPerLoad.Count; i++)
            {
                IFireExposureRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
                if(proof == null)
                {
                    return -1;
                }
                double temporaryValue = proof.BetaNRd_fi_l;
                if (temporaryValue > maxValue)
                {
                    boltIndex = i;
                    maxValue = temporaryValue;
                }
            }
            return boltIndex;
        }
        /// <summary>
        /// Same scan as the axial version, ranking loads by the shear ratio instead.
        /// </summary>
        public int GetMaxBeta_Vfil_BoltIndex(Linear diameter)
        {
            double maxValue = -1;
            int boltIndex = -1;
            for (int i = 0; i < proofsPerLoad.Count; i++)
            {
                IFireExposureRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
                if (proof == null)
                {
                    return -1;
                }
                double temporaryValue = proof.BetaVRd_fi_l;
                if (temporaryValue > maxValue)
                {
                    boltIndex = i;
                    maxValue = temporaryValue;
                }
            }
            return boltIndex;
        }
        /// <summary>
        /// Same scan again, ranking loads by the interaction value.
        /// </summary>
        public int GetMaxBeta_Nfil_Vfil_Interaction_BoltIndex(Linear diameter)
        {
            double maxValue = -1;
            int boltIndex = -1;
            for (int i = 0; i < proofsPerLoad.Count; i++)
            {
                IFireExposureRailProof proof = proofsPerLoad[i].GetProofPerDiameter(diameter);
                if (proof == null)
                {
                    return -1;
                }
                double temporaryValue = proof.BetaNdfil2_BetaVdfil2;
                if (temporaryValue > maxValue)
                {
                    boltIndex = i;
                    maxValue = temporaryValue;
                }
            }
            return boltIndex;
        }
    }
}
