/*
 * Runs the bolt check for every design load at one rail location and picks a governing bolt proof.
 * Calculate builds one per-load proof per load. Across the loads that pass, it selects the proof
 * with the largest selected diameter (highest Beta on ties) and records diameter limits. If any
 * load fails or none exist, it falls back to the largest bolt of the rail through
 * SetSelectedProofPerDiameter. Both methods rewrite the selection fields and isSuccessful, and
 * IsSuccessful reads the position stored by Calculate, so Calculate must run first.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    /// <summary>
    /// Bolt Proof Total for German Detailvalidation
    /// </summary>
    internal class BoltProofTotalDIBt : IBoltProofTotalDIBt
    {

        #region Fields

        private IValueService valueService;

        private IPosition position;

        private IApplicationService applicationService;

        private bool isSuccessful = false;

        private IList<IBoltProofperLoadDIBt> proofsPerLoad = new List<IBoltProofperLoadDIBt>();

        private IBoltProofDIBt selectedProof = null;

        private Linear selectedProofDiameter = Linear.Create();

        private Linear minBoltDiameterforProofIsSuccessful;

        private Linear maxBoltDiameterforProofIsSuccessful;

        private int selectedProofIndex = -1;

        /// <summary>
        /// 0 selects the position's Pointloads and 1 its PointloadsRailPair; any other value yields
        /// no complex loads and an IsSuccessful of false.
        /// </summary>
        private int railLocationIndex = -1;
        #endregion
        #region Constructors
        public BoltProofTotalDIBt(IApplicationService applicationService, int railLocationIndex)
        {
            this.applicationService = applicationService;

            this.valueService = applicationService.GetService<IValueService>();

            this.railLocationIndex = railLocationIndex;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Max value of diameter of selected bolts. Value is set to 0, when proof for all diameter is not successfull 
        /// </summary>
        public Linear MaxBoltDiameterforProofIsSuccessful
        {
            get { return this.maxBoltDiameterforProofIsSuccessful; }
        }

        /// <summary>
        /// Min value of diameter of selected bolts. Value is set to 0, when proof for all diameter is not successfull 
        /// </summary>
        public Linear MinBoltDiameterforProofIsSuccessful
        {
            get { return this.minBoltDiameterforProofIsSuccessful; }
        }

        public IList<IBoltProofperLoadDIBt> ProofsPerLoad
        {
            get { return this.proofsPerLoad; }
        }

        public IBoltProofDIBt SelectedProof
        {
            get { return this.selectedProof; }
        }

        public Linear SelectedProofDiameter
        {
            get { return this.selectedProofDiameter; }
        }

        public int SelectedProofIndex
        {
            get { return this.selectedProofIndex; }
        }

        /// <summary>
        /// Selects the highest-Beta proof among the per-load proofs that exist for the given
        /// diameter and re-derives success from them. A null diameter leaves no selection and a
        /// failed result.
        /// </summary>
        public void SetSelectedProofPerDiameter(Linear diameter)
        {
            this.selectedProof = null;
            this.selectedProofDiameter.ValueSI = 0;
            this.selectedProofIndex = -1;

            double betaments = -1;

            this.isSuccessful = false;

            if (diameter == null)
            {
                return;
            }
            else
            {
                this.isSuccessful = true;

                // Loads without a proof at this diameter are skipped and do not affect the result.
                for (int i = 0; i < this.proofsPerLoad.Count; i++)
                {
                    IBoltProofDIBt selectedproofperload = this.proofsPerLoad[i].GetProofPerDiameter(diameter);

                    if (selectedproofperload != null)
                    {
                        double beta = selectedproofperload.Beta;

                        if (this.selectedProof == null)
                        {
                            this.selectedProof = selectedproofperload;
                            this.selectedProofDiameter.ValueSI = selectedproofperload.Bolt.Geometry.Diameter.ValueSI;
                            this.selectedProofIndex = i;
                            betaments = beta;
                        }
                        else
                        {
                            // The strict comparison keeps the earlier load on equal Beta, e.g.
                            // Betas 0.5, 0.8, 0.8 select index 1.
                            if (beta > betaments)
                            {
                                this.selectedProof = selectedproofperload;
                                this.selectedProofDiameter.ValueSI = diameter.ValueSI;
                                this.selectedProofIndex = i;
                                betaments = beta;
                            }
                        }

                        // Each load that has a proof here is given the current selected diameter,
                        // and any of them reporting failure fails the total.
                        this.proofsPerLoad[i].SetSelectedProofPerDiameter(this.selectedProofDiameter);

                        if (this.isSuccessful &&  !this.proofsPerLoad[i].IsSuccessful)
                        {
                            this.isSuccessful = false;
                        }
                    }
                }

                // When no load offers this diameter, including an empty load list, nothing is
                // selected and the result fails.
                if (this.selectedProof == null)
                {
                    this.isSuccessful = false;
                }

                return;
            }
        }

        /// <summary>
        /// Index of the load whose proof at this diameter has the highest Beta; -1 when no load
        /// has a proof for it.
        /// </summary>
        public int GetMaxBetaBoltIndex(Linear diameter)
        {
            int index = -1;
            double beta = -1;
            for (int i = 0; i < this.proofsPerLoad.Count; i++)
            {
                IBoltProofDIBt proof = this.proofsPerLoad[i].GetProofPerDiameter(diameter);
                // Starting from -1 lets any Beta above -1 win, and on equal Beta the first index
                // stays.
                if (proof != null && proof.Beta > beta)
                {
                    index = i;
                    beta = proof.Beta;
                }
            }
            return index;
        }

        public bool IsSuccessful
        {
            get
            {
                // For complex input with no point loads on this rail there is nothing to prove, so
                // the result counts as successful; otherwise the stored flag decides. position is
                // only set by Calculate.
                switch (this.railLocationIndex)
                {
                    case 0:
                        return (this.position.Loads.LoadInputType == ELoadInputType.Complex && this.position.Loads.Pointloads.Count == 0) || this.isSuccessful;
                    case 1:
                        return  (this.position.Loads.LoadInputType == ELoadInputType.Complex && this.position.Loads.PointloadsRailPair.Count == 0) || this.isSuccessful;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Resets the list, the selection and the diameter limits but leaves isSuccessful alone;
        /// Calculate and SetSelectedProofPerDiameter set it themselves.
        /// </summary>
        public void Clear()
        {
            this.proofsPerLoad.Clear();
            this.selectedProof = null;
            this.selectedProofDiameter.ValueSI = 0;
            this.selectedProofIndex = -1;
            this.minBoltDiameterforProofIsSuccessful = null;
            this.maxBoltDiameterforProofIsSuccessful = null;
        }

        /// <summary>
        /// A local delegate type lets the same loop fill proofsPerLoad from whichever load list the
        /// rail location selects.
        /// </summary>
        delegate void Delegate(INotifyPropertyChangedList<IDesignLoad> loads);
        public void Calculate(IPosition position, IRail rail)
        {
            this.position = position;

            // Clear also resets the min and max diameter fields, so no values from an earlier call
            // carry over.
            this.Clear();

            // Complex input yields one per-load proof per point load of this rail location, simple
            // input yields one for the single simple load, and any other input type yields none.
            if (position.Loads.LoadInputType == ELoadInputType.Complex)
            {
                Delegate d = loads =>
                {
                    for (int i = 0; i < loads.Count; i++)
                    {
                        IDesignLoad load = loads[i];
                        this.proofsPerLoad.Add(new BoltProofperLoadDIBt(this.applicationService, position, load, rail));
                    }
                };

                switch (this.railLocationIndex)
                {
                    case 0:
                        d(position.Loads.Pointloads);
                        break;
                    case 1:
                        d(position.Loads.PointloadsRailPair);
                        break;
                    default:
                        break;
                }
            }
            else if (position.Loads.LoadInputType == ELoadInputType.Simple)
            {
                this.proofsPerLoad.Add(new BoltProofperLoadDIBt(this.applicationService, position, position.Loads.SimpleLoad, rail));
            }

            double Beta = -1;

            for (int i = 0; i < this.proofsPerLoad.Count; i++)
            {
                if (this.proofsPerLoad[i].IsSuccessful)
                {
                    IBoltProofDIBt selectedProofperLoad = this.proofsPerLoad[i].SelectedProof;

                    Linear minboltdiameter = null;

                    // Scans the load's proofs from the end and stops at the first successful one,
                    // so the diameter taken is that of the last passing entry in the list.
                    for (int j = this.proofsPerLoad[i].Proofs.Count - 1; j >= 0; j--)
                    {
                        if (this.proofsPerLoad[i].Proofs[j].IsSuccessful)
                        {
                            if (minboltdiameter == null || this.proofsPerLoad[i].Proofs[j].Bolt.Geometry.Diameter < minboltdiameter)
                            {
                                minboltdiameter = this.proofsPerLoad[i].Proofs[j].Bolt.Geometry.Diameter;
                                break;
                            }
                        }
                    }

                    if (minboltdiameter != null)
                    {
                        // Across loads the smallest of these diameters is kept, e.g. 16 mm and 12
                        // mm give 12 mm. A new Linear is created so the field does not share the
                        // bolt's instance.
                        if (this.maxBoltDiameterforProofIsSuccessful == null || this.maxBoltDiameterforProofIsSuccessful > minboltdiameter)
                        {
                            this.maxBoltDiameterforProofIsSuccessful = Linear.Create(minboltdiameter[Linear.mm], Linear.mm);
                        }
                    }

                    double beta = selectedProofperLoad.Beta;

                    if (this.selectedProof == null)
                    {
                        this.selectedProof = selectedProofperLoad;
                        this.selectedProofDiameter.ValueSI = this.selectedProof.Bolt.Geometry.Diameter.ValueSI;
                        this.selectedProofIndex = i;
                        Beta = beta;

                    }
                    else
                    {
                        // A load replaces the current selection when its selected diameter is
                        // larger, or equal within 0.0001 mm with a higher Beta. Starting from 10
                        // mm at Beta 0.7, a 12 mm proof at 0.4 wins, a following 12 mm proof at
                        // 0.6 wins, and a 12 mm proof at 0.5 does not.
                        if (this.selectedProofDiameter < selectedProofperLoad.Bolt.Geometry.Diameter || (Math.Abs(this.selectedProofDiameter[Linear.mm] - selectedProofperLoad.Bolt.Geometry.Diameter[Linear.mm]) < 0.0001  && beta > Beta))
                        {
                            this.selectedProof = selectedProofperLoad;
                            this.selectedProofDiameter.ValueSI = this.selectedProof.Bolt.Geometry.Diameter.ValueSI;
                            this.selectedProofIndex = i;
                            if (Math.Abs(this.selectedProofDiameter[Linear.mm] - selectedProofperLoad.Bolt.Geometry.Diameter[Linear.mm]) < 0.0001)
                            {
                                Beta = beta;
                            }
                            
                        }
                    }
                }
                else
                {
                    // One failing load discards everything collected so far and ends the loop, so
                    // the fallback below runs.
                    this.selectedProof = null;
                    this.selectedProofDiameter.ValueSI = 0;
                    this.selectedProofIndex = -1;
                    this.minBoltDiameterforProofIsSuccessful = null;
                    this.maxBoltDiameterforProofIsSuccessful = null;
                    break;
                }
            }

            // Reached when a load failed or no load exists, and in this case the min and max
            // limits stay null.
            if (this.selectedProof == null)
            {
                this.isSuccessful = false;

                Linear maxDiameter = Linear.Create();

                // Finds the largest bolt diameter offered by the rail. SetSelectedProofPerDiameter
                // then picks the highest-Beta proof at that diameter and recomputes isSuccessful,
                // leaving it false with no selection when no load has a proof there.
                for (int i = 0; i < rail.Bolts.Count; i++)
                {
                    if (maxDiameter < rail.Bolts[i].Geometry.Diameter)
                    {
                        maxDiameter = rail.Bolts[i].Geometry.Diameter;
                    }
                }

                this.SetSelectedProofPerDiameter(maxDiameter);
            }
            else
            {
                this.isSuccessful = true;
                // On success the lower limit is a copy of the governing diameter, which is the
                // largest selected diameter over all loads.
                this.minBoltDiameterforProofIsSuccessful = Linear.Create(this.selectedProof.Bolt.Geometry.Diameter[Linear.mm], Linear.mm);
            }
        }

        #endregion

    }
}
