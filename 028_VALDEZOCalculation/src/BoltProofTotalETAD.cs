/*
 * Combines per-load bolt proofs into one result across all point loads of a calculation model.
 * Calculate asks the factory service for candidate bolts that match the position's design code,
 * material, optional clamping length and rails. It then builds one BoltProofsPerLoadETAD per point
 * load over that shared bolt list. From those it picks a governing proof: the largest diameter any
 * load selected, with ties broken by the highest of four beta values. When any load fails, it
 * falls back to the largest, strongest candidate bolt and re-evaluates every load through
 * SetSelectedBoltProof.
 */
namespace VALDEZO.Calculation
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;

    class BoltProofTotalETAD : IBoltProofTotalETAD
    {
        #region Private Fields

        private IFactoryService FactoryService;
        /// <summary>
        /// Governing proof across all loads, or null when none is chosen; its diameter and load
        /// index are held in selectedBoltProofDiameter and selectedBoltProofIndex.
        /// </summary>
        private IBoltProofETAD selectedBoltProof;
        /// <summary>
        /// Lower end of the successful diameter range, copied in mm from the selected proof; nulled
        /// when no bolts are found or any load fails.
        /// </summary>
        private Linear minBoltDiameterforProofIsSuccessful;
        /// <summary>
        /// Smallest, over all loads, of the diameter of the last successful proof in each load's
        /// list; nulled when no bolts are found or any load fails.
        /// </summary>
        private Linear maxBoltDiameterforProofIsSuccessful;
        private IPosition position;
        private IApplicationService applicationService;
        /// <summary>
        /// Overall flag read through IsSuccessful, which also reports success when the model has no
        /// point loads.
        /// </summary>
        private bool isSuccessful;
        private ICalculationModel calculationModel;
        /// <summary>
        /// One entry per point load, added in the model's order, so an index here matches the same
        /// index in Pointloads.
        /// </summary>
        private IList<IBoltProofsPerLoadETAD> boltProofsPerLoad = new List<IBoltProofsPerLoadETAD>();
        /// <summary>
        /// Changed in place through ValueSI and never replaced, so the instance returned by
        /// SelectedBoltProofDiameter is the same object and shows later changes; zero means no
        /// selection.
        /// </summary>
        private Linear selectedBoltProofDiameter = Linear.Create();
        /// <summary>
        /// -1 means no selection; otherwise the index into BoltProofsPerLoad of the governing load.
        /// </summary>
        private int selectedBoltProofIndex = -1;

        #endregion Private Fields

        #region Public Constructors

        public BoltProofTotalETAD(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.FactoryService = applicationService.GetService<IFactoryService>();
        }

        #endregion Public Constructors

        #region Public Properties

        public IList<IBoltProofsPerLoadETAD> BoltProofsPerLoad
        {
            get
            {
                return this.boltProofsPerLoad;
            }
        }

        public IBoltProofETAD SelectedBoltProof
        {
            get
            {
                return this.selectedBoltProof;
            }
        }

        public Linear SelectedBoltProofDiameter
        {
            get
            {
                return this.selectedBoltProofDiameter;
            }
        }

        public int SelectedBoltProofIndex
        {
            get
            {
                return this.selectedBoltProofIndex;
            }
        }

        public Linear MinBoltDiameterforProofIsSuccessful
        {
            get
            {
                return this.minBoltDiameterforProofIsSuccessful;
            }
        }

        public Linear MaxBoltDiameterforProofIsSuccessful
        {
            get
            {
                return this.maxBoltDiameterforProofIsSuccessful;
            }
        }

        /// <summary>
        /// Reads calculationModel, so it is meaningful only after Calculate has stored a model;
        /// with zero point loads it reports success whatever the stored flag holds.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                return this.calculationModel.Pointloads.Count == 0 || this.isSuccessful;
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Stores the position for the rail-list overload, which reads the field, then requests
        /// bolts without rails.
        /// </summary>
        private IList<IBolt> GetBoltList(IPosition position)
        {
            this.position = position;
            return this.GetBoltList((IList<IRail>)null);
        }

        /// <summary>
        /// Asks the factory for candidate bolts matching the stored position's design code and
        /// material, once without a rail or once per rail, then narrows them to the position's
        /// strength class. The position field must be set before this runs.
        /// </summary>
        private IList<IBolt> GetBoltList(IList<IRail> rails)
        {
            IEnumerable<IBolt> bList = null;
            if (rails == null)
            {

                if (!position.Bolt.IsClampingLength)
                {
                    bList = (FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material, null)) as IList<IBolt>;
                }
                else
                {
                    // The clamping length is passed as a new Linear built from its mm value only
                    // when the position enables it; otherwise null is passed.
                    Linear clampingLength = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                    bList = (FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material, clampingLength)) as IList<IBolt>;
                }
            }
            else
            {
                // Per-rail results are concatenated in rail order; a rail for which the factory
                // returns null adds nothing.
                List<IBolt> tempBNew = new List<IBolt>();
                for (int n = 0; n < rails.Count; n++)
                {
                    IEnumerable<IBolt> tempB = null;

                    if (!position.Bolt.IsClampingLength)
                    {
                        tempB = FactoryService.createBolts(position.Common.DesignCode, rails[n], position.Bolt.Material, null);
                    }
                    else
                    {
                        Linear clampingLength = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                        tempB = FactoryService.createBolts(position.Common.DesignCode, rails[n], position.Bolt.Material, clampingLength);
                    }
                    if (tempB != null)
                    {
                        tempBNew.AddRange(tempB);
                    }
                }
                bList = tempBNew;
            }

            // EBoltStrengthClass.None means no filter; any other class keeps only bolts of exactly
            // that class, which can leave the list empty.
            if (position.Bolt.StrengthClass != EBoltStrengthClass.None)
            {
                bList = bList.Where(n => n.Values.StrengthClass == position.Bolt.StrengthClass);
            }
            // Materialised so the filter runs once and the caller gets an indexable list.
            return bList.ToList();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Resets the per-load results and the selection only; isSuccessful and the diameter range
        /// keep their values until Calculate or a SetSelected method changes them.
        /// </summary>
        public void Clear()
        {
            this.boltProofsPerLoad.Clear();
            this.selectedBoltProof = null;
            this.selectedBoltProofDiameter.ValueSI = 0;
            this.selectedBoltProofIndex = -1;
        }

        public void Calculate(IPosition position, IList<IRail> rails, ICalculationModel model)
        {
            this.position = position;
            this.calculationModel = model;
            // Clear runs after position and model are stored, and GetBoltList below reads the
            // stored position.
            this.Clear();
            IList<IBolt> boltList = GetBoltList(rails);
            // With no candidate bolts, the per-load list stays empty and the selection stays
            // cleared. isSuccessful is reset to false and the diameter range is cleared.
            if (boltList.Count == 0)
            {
                this.isSuccessful = false;
                this.minBoltDiameterforProofIsSuccessful = null;
                this.maxBoltDiameterforProofIsSuccessful = null;
                return;
            }
            // Every load is checked against the same full bolt list, so the fallback below can
            // re-evaluate all loads with any bolt from it.
            for (int n = 0; n < this.calculationModel.Pointloads.Count; n++)
            {
                IDesignLoad p = this.calculationModel.Pointloads[n];
                this.boltProofsPerLoad.Add(new BoltProofsPerLoadETAD(this.applicationService, this.position, p, boltList, this.calculationModel));
            }
            // Tracks the highest beta among loads whose selected diameter equals the current
            // selection.
            double newBeta = -1;
            this.maxBoltDiameterforProofIsSuccessful = null;
            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                if (this.boltProofsPerLoad[n].IsSuccessful)
                {
                    IBoltProofETAD bp = this.boltProofsPerLoad[n].SelectedBoltProof;
                    Linear tempMinDiaInPerLoad = null;
                    // Scans the load's proofs from the end and stops at the first successful one,
                    // so tempMinDiaInPerLoad holds the diameter of the last successful proof in
                    // list order.
                    for (int i = this.boltProofsPerLoad[n].BoltProofs.Count - 1; i >= 0; i--)
                    {
                        if (this.boltProofsPerLoad[n].BoltProofs[i].IsSuccessful)
                        {
                            if (tempMinDiaInPerLoad == null || this.boltProofsPerLoad[n].BoltProofs[i].Bolt.Geometry.Diameter < tempMinDiaInPerLoad)
                            {
                                tempMinDiaInPerLoad = this.boltProofsPerLoad[n].BoltProofs[i].Bolt.Geometry.Diameter;
                                break;
                            }
                        }
                    }
                    if (tempMinDiaInPerLoad != null)
                    {
                        // Keeps the smallest such diameter over all loads; for example, last
                        // successful proofs of 16 mm and 12 mm give 12 mm.
                        if (maxBoltDiameterforProofIsSuccessful == null || maxBoltDiameterforProofIsSuccessful > tempMinDiaInPerLoad)
                        {
                            maxBoltDiameterforProofIsSuccessful = Linear.Create(tempMinDiaInPerLoad.get_Value(Linear.mm), Linear.mm);
                        }
                    }
                    // The governing beta of this load's selected proof is the largest of its four
                    // beta values.
                    double newMaxBeta = Math.Max(Math.Max(Math.Max(bp.BetaNd_s, bp.BetaNxd_s), bp.BetaVd_s), bp.BetaNds2_BetaVds2);
                    // The first successful load sets the selection. A later load replaces it when
                    // its bolt diameter is larger, or equal within 0.0001 mm with a higher beta.
                    // Example: loads selecting 12 mm (beta 0.8), 16 mm (0.5) and 16 mm (0.7) end
                    // on the third load, index 2.
                    if (selectedBoltProof == null)
                    {
                        selectedBoltProof = bp;
                        selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                        selectedBoltProofIndex = n;
                        newBeta = newMaxBeta;
                        continue;
                    }
                    else if (selectedBoltProofDiameter < bp.Bolt.Geometry.Diameter || (Math.Abs(selectedBoltProofDiameter.get_Value(Linear.mm) - bp.Bolt.Geometry.Diameter.get_Value(Linear.mm)) < 0.0001 && newMaxBeta > newBeta))
                    {
                        selectedBoltProof = bp;
                        selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                        selectedBoltProofIndex = n;
                        // After the assignment above the two diameters are equal, so this check
                        // passes and newBeta takes this load's beta.
                        if (Math.Abs(selectedBoltProofDiameter.get_Value(Linear.mm) - bp.Bolt.Geometry.Diameter.get_Value(Linear.mm)) < 0.0001)
                        {
                            newBeta = newMaxBeta;
                        }
                    }
                }
                else
                {
                    // One failing load fails the whole result: the selection and range are cleared
                    // and the remaining loads are not examined.
                    this.selectedBoltProof = null;
                    this.selectedBoltProofDiameter.ValueSI = 0;
                    this.selectedBoltProofIndex = -1;
                    this.minBoltDiameterforProofIsSuccessful = null;
                    this.maxBoltDiameterforProofIsSuccessful = null;
                    break;
                }
            }
            // Reached when a load failed or the model has no point loads. The fallback takes the
            // candidates within 0.0001 mm of the largest diameter, keeps the highest strength
            // class among them, and evaluates every load with that bolt.
            if (this.selectedBoltProof == null)
            {
                isSuccessful = false;

                var maxdiameter = Linear.Create();
                for (int n = 0; n < boltList.Count; n++)
                {
                    if (maxdiameter < boltList[n].Geometry.Diameter)
                    {
                        maxdiameter = boltList[n].Geometry.Diameter;
                    }
                }
                var newBoltList = boltList.Where(n => Math.Abs(n.Geometry.Diameter.get_Value(Linear.mm) - maxdiameter.get_Value(Linear.mm)) < 0.0001);
                // Max uses the enum's ordering, so the highest-valued class wins; FirstOrDefault
                // then takes the first bolt of that class in list order.
                EBoltStrengthClass sc = (newBoltList).Max(m => m.Values.StrengthClass);
                IBolt bolt = newBoltList.Where(n => n.Values.StrengthClass == sc).FirstOrDefault();
                // SetSelectedBoltProof recomputes isSuccessful, so the false set above is
                // overwritten when a bolt is found.
                this.SetSelectedBoltProof(bolt);
                return;
            }
            // All loads passed, so the governing diameter becomes the lower end of the range,
            // copied in mm so later changes to the selection do not alter it.
            this.isSuccessful = true;
            this.minBoltDiameterforProofIsSuccessful = Linear.Create(this.selectedBoltProof.Bolt.Geometry.Diameter.get_Value(Linear.mm), Linear.mm);
        }

        /// <summary>
        /// Re-selects the given bolt in every per-load result and makes the load where the bolt's
        /// largest beta is highest the governing one; ties keep the earlier load. Success needs
        /// every per-load result to succeed with the bolt. A null bolt or diameter leaves the
        /// selection empty and the result failed.
        /// </summary>
        public void SetSelectedBoltProof(IBolt bolt)
        {
            this.selectedBoltProof = null;
            this.selectedBoltProofDiameter.ValueSI = 0;
            this.selectedBoltProofIndex = -1;
            double newBeta = -1;
            this.isSuccessful = false;
            if (bolt == null || bolt.Geometry.Diameter == null)
            {
                return;
            }
            this.isSuccessful = true;
            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProof(bolt);
                double newMaxBeta = Math.Max(Math.Max(Math.Max(bp.BetaNd_s, bp.BetaNxd_s), bp.BetaVd_s), bp.BetaNds2_BetaVds2);
                if (selectedBoltProof == null)
                {
                    this.selectedBoltProof = bp;
                    this.selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                    this.selectedBoltProofIndex = n;
                    newBeta = newMaxBeta;
                }
                else
                {
                    if (newMaxBeta > newBeta)
                    {
                        this.selectedBoltProof = bp;
                        this.selectedBoltProofDiameter.ValueSI = bolt.Geometry.Diameter.ValueSI;
                        this.selectedBoltProofIndex = n;
                        newBeta = newMaxBeta;
                    }
                }
                // Each per-load result switches its own selection to this bolt, and its
                // IsSuccessful is read only after that switch.
                this.boltProofsPerLoad[n].SetSelectedBoltProof(bolt);
                if (this.isSuccessful && !this.boltProofsPerLoad[n].IsSuccessful)
                {
                    this.isSuccessful = false;
                }
            }
        }

        /// <summary>
        /// Returns this instance typed as T when it implements T; otherwise returns T's default,
        /// which is null for reference types.
        /// </summary>
        public T getAs<T>() where T : IBoltProofTotal
        {
            if (this is T)
            {
                return (T)(object)this;
            }
            return default(T);
        }

        /// <summary>
        /// Index of the load where the bolt's BetaNd_s is highest; the strict comparison keeps the
        /// earliest load on ties, so betas 0.4, 0.9, 0.9 give 1. Returns -1 when there are no loads
        /// or any load has no proof for the bolt.
        /// </summary>
        public int GetMaxBeta_Nss_BoltIndex(IBolt bolt)
        {
            double maxBeta = -1;
            int boltIndex = -1;
            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProof(bolt);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaNd_s > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaNd_s;
                }
            }
            return boltIndex;
        }
        /// <summary>
        /// Same search as GetMaxBeta_Nss_BoltIndex but over BetaVd_s.
        /// </summary>
        public int GetMaxBeta_Vss_BoltIndex(IBolt bolt)
        {
            double maxBeta = -1;
            int boltIndex = -1;

            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProof(bolt);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaVd_s > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaVd_s;
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Same search over the interaction value BetaNds2_BetaVds2.
        /// </summary>
        public int GetMaxBeta_Nss_Vss_Interaction_BoltIndex(IBolt bolt)
        {
            double maxBeta = -1;
            int boltIndex = -1;

            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProof(bolt);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaNds2_BetaVds2 > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaNds2_BetaVds2;
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Obsolete form of SetSelectedBoltProof that looks proofs up by diameter and strength
        /// class instead of by bolt. Each per-load result receives selectedBoltProofDiameter as it
        /// stands after this load's comparison, not the diameter argument itself.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"SetSelectedBoltProof\" ersetzt!", false)]
        public void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
        {
            this.selectedBoltProof = null;
            this.selectedBoltProofDiameter.ValueSI = 0;
            this.selectedBoltProofIndex = -1;
            double newBeta = -1;
            this.isSuccessful = false;
            if (diameter == null)
            {
                return;
            }
            this.isSuccessful = true;
            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProofPerDiameter(diameter, strengthClass);
                double newMaxBeta = Math.Max(Math.Max(Math.Max(bp.BetaNd_s, bp.BetaNxd_s), bp.BetaVd_s), bp.BetaNds2_BetaVds2);
                if (selectedBoltProof == null)
                {
                    this.selectedBoltProof = bp;
                    this.selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                    this.selectedBoltProofIndex = n;
                    newBeta = newMaxBeta;
                }
                else
                {
                    if (newMaxBeta > newBeta)
                    {
                        this.selectedBoltProof = bp;
                        this.selectedBoltProofDiameter.ValueSI = diameter.ValueSI;
                        this.selectedBoltProofIndex = n;
                        newBeta = newMaxBeta;
                    }
                }
                this.boltProofsPerLoad[n].SetSelectedBoltProofPerDiameter(selectedBoltProofDiameter, strengthClass);
                if (this.isSuccessful && !this.boltProofsPerLoad[n].IsSuccessful)
                {
                    this.isSuccessful = false;
                }
            }
        }

        /// <summary>
        /// Obsolete diameter-and-class form of the BetaNd_s index search; same rules, with proofs
        /// found through GetBoltProofPerDiameter.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetMaxBeta_Nss_BoltIndex(IBolt bolt)\" ersetzt!", false)]
        public int GetMaxBeta_Nss_BoltIndex(Linear diameter, EBoltStrengthClass strengthClass)
        {
            double maxBeta = -1;
            int boltIndex = -1;
            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProofPerDiameter(diameter, strengthClass);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaNd_s > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaNd_s;
                }
            }
            return boltIndex;
        }
        /// <summary>
        /// Obsolete diameter-and-class form of the BetaVd_s index search.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetMaxBeta_Vss_BoltIndex(IBolt bolt)\" ersetzt!", false)]
        public int GetMaxBeta_Vss_BoltIndex(Linear diameter, EBoltStrengthClass strengthClass)
        {
            double maxBeta = -1;
            int boltIndex = -1;

            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProofPerDiameter(diameter, strengthClass);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaVd_s > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaVd_s;
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Obsolete diameter-and-class form of the interaction index search.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetMaxBeta_Nss_Vss_Interaction_BoltIndex(IBolt bolt)\" ersetzt!", false)]
        public int GetMaxBeta_Nss_Vss_Interaction_BoltIndex(Linear diameter, EBoltStrengthClass strengthClass)
        {
            double maxBeta = -1;
            int boltIndex = -1;

            for (int n = 0; n < this.boltProofsPerLoad.Count; n++)
            {
                IBoltProofETAD bp = this.boltProofsPerLoad[n].GetBoltProofPerDiameter(diameter, strengthClass);
                if (bp == null)
                {
                    return -1;
                }
                if (bp.BetaNds2_BetaVds2 > maxBeta)
                {
                    boltIndex = n;
                    maxBeta = bp.BetaNds2_BetaVds2;
                }
            }
            return boltIndex;
        }

        #endregion Public Methods
    }
}
