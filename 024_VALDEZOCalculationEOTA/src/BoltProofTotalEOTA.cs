/*
 * Runs the bolt proof of a position across all point loads and picks the governing bolt. Calculate
 * builds candidate bolts from the factory per rail and filters them by loading, profile, strength
 * class and available values. It then creates one BoltProofsPerLoadEOTA per point load and merges
 * their results into one selected proof, the smallest passing diameter and a largest passing
 * diameter. When a load fails, or there are no loads, the widest and strongest bolt is forced
 * through SetSelectedBoltProof. Calculate must run before IsSuccessful, SetSelectedBoltProof or
 * the GetMaxBeta lookups, since they read the model and the per-load list it fills.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.EOTA
{
    class BoltProofTotalEOTA : IBoltProofTotalEOTA
    {
        private IFactoryService FactoryService;
        /// <summary>
        /// One entry per point load, in the model's order, so an index into this list is also a
        /// point-load index.
        /// </summary>
        private IList<IBoltProofsPerLoadEOTA> boltProofsPerLoad = new List<IBoltProofsPerLoadEOTA>();
        private IBoltProofEOTA selectedBoltProof;
        /// <summary>
        /// Kept as one instance whose ValueSI is overwritten and never reassigned, so a caller
        /// holding SelectedBoltProofDiameter sees later changes; 0 means no selection.
        /// </summary>
        private Linear selectedBoltProofDiameter = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        /// <summary>
        /// -1 means no load is selected.
        /// </summary>
        private int selectedBoltProofIndex = -1;
        /// <summary>
        /// Both stay null when no bolt passes or Calculate stops on a failing load.
        /// </summary>
        private Linear minBoltDiameterforProofIsSuccessful;
        private Linear maxBoltDiameterforProofIsSuccessful;
        private IPosition position;
        private IApplicationService applicationService;
        private bool isSuccessful = false;
        private ICalculationModel calculationModel;
        private IRail rail;

        public BoltProofTotalEOTA (IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            FactoryService = applicationService.GetService<IFactoryService>();
        }

        public IList<IBoltProofsPerLoadEOTA> BoltProofsPerLoad { get => boltProofsPerLoad; }

        public IBoltProofEOTA SelectedBoltProof { get => selectedBoltProof; }

        public Linear SelectedBoltProofDiameter { get => selectedBoltProofDiameter; }

        public int SelectedBoltProofIndex { get => selectedBoltProofIndex; }

        public Linear MinBoltDiameterforProofIsSuccessful { get => minBoltDiameterforProofIsSuccessful; }

        public Linear MaxBoltDiameterforProofIsSuccessful { get => maxBoltDiameterforProofIsSuccessful; }

        /// <summary>
        /// With no point loads the proof counts as passed whatever the stored flag says;
        /// calculationModel is only set by Calculate, so this needs Calculate to have run.
        /// </summary>
        public bool IsSuccessful { get => (this.calculationModel.Pointloads.Count == 0) ? true : isSuccessful; }

        /// <summary>
        /// Resets the per-load results and the selection but not isSuccessful or the min/max
        /// diameters, which Calculate sets afterwards.
        /// </summary>
        public void Clear ()
        {
            this.boltProofsPerLoad.Clear();
            selectedBoltProof = null;
            selectedBoltProofDiameter.ValueSI = 0;
            selectedBoltProofIndex = -1;
        }

        /// <summary>
        /// Stores the position and builds the rail-independent list by passing null rails to the
        /// overload below.
        /// </summary>
        private IList<IBolt> GetBoltList (IPosition position)
        {
            this.position = position;

            return GetBoltList(null, null);
        }

        /// <summary>
        /// With no rails the factory is called once without a rail; otherwise once per rail, each
        /// result filtered and tagged before being pooled. The pooled list then loses bolts without
        /// Values and, when the position names a strength class, every bolt of another class.
        /// </summary>
        private IList<IBolt> GetBoltList (IList<IRail> rails, ICalculationModel calculationModel)
        {
            IEnumerable<IBolt> boltlist = null;

            if (rails == null)
            {
                if (!position.Bolt.IsClampingLength)
                {
                    boltlist = FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material,null) as IList<IBolt>;
                }
                else
                {
                    // A set clamping length is rebuilt in mm and passed to the factory; otherwise
                    // null is passed.
                    Linear clampingLength = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                    boltlist = FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material, clampingLength) as IList<IBolt>;
                }
            }
            else
            {
                List<IBolt> boltsOfAllRails = new List<IBolt>();

                for (int i = 0; i < rails.Count; i++)
                {
                    IEnumerable<IBolt> bolts = null;

                    if (!position.Bolt.IsClampingLength)
                    {
                        bolts = FactoryService.createBolts(position.Common.DesignCode, rails[i], position.Bolt.Material, null);
                    }
                    else
                    {
                        var clampingLength = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                        bolts = FactoryService.createBolts(position.Common.DesignCode, rails[i], position.Bolt.Material, clampingLength);
                    }

                    // Accidental loading keeps only strength classes 4.6 and 8.8.
                    if (position.Common.Loading.Loading == ELoading.Accidential)
                        bolts = bolts.Where(n => n.Values.StrengthClass == EBoltStrengthClass.BSC4_6 ||
                                                n.Values.StrengthClass == EBoltStrengthClass.BSC8_8).ToList();

                    // The && binds first, so this runs when the model has a point load with
                    // nonzero Nxd, or for seismic loading whatever the model holds.
                    if (calculationModel != null && calculationModel.Pointloads.Any(n => n.Nxd.ValueSI != 0) || position.Common.Loading.Loading == ELoading.Seismic)
                    {
                        if (rails[i].Profile.Name == "40/22P")
                        {
                            // hsrbolts collects bolts whose name lacks HSR; when there are any
                            // they are removed, so on profile 40/22P only bolts named with HSR
                            // remain.
                            var hsrbolts = bolts.Where(n => !n.Name.Contains("HSR"));
                            if (hsrbolts.Count() > 0)
                            {
                                bolts = bolts.Except(hsrbolts);
                            }
                        }
                    }

                    if (bolts != null)
                    {
                        // Each bolt records the rail it came from before the per-rail lists are
                        // merged.
                        bolts.ToList().ForEach(n => n.Rail = rails[i]);

                        boltsOfAllRails.AddRange(bolts);
                    }
                }
                boltlist = boltsOfAllRails;
            }

            // Dropping bolts without Values keeps the strength-class filter below and the fallback
            // in Calculate from reading a null Values.
            boltlist = boltlist.Where(n => n.Values != null);

            if (position.Bolt.StrengthClass != EBoltStrengthClass.None)
            {
                boltlist = boltlist.Where(n => n.Values.StrengthClass == position.Bolt.StrengthClass);
            }

            return boltlist.ToList();
        }


        public void Calculate (IPosition position, IList<IRail> rails, ICalculationModel model)
        {
            this.position = position;
            this.calculationModel = model;

            Clear();

            var boltlist = GetBoltList (rails, model);

            if (boltlist.Count == 0)
            {
                // An empty bolt list returns unsuccessful, with no successful diameters.
                isSuccessful = false;
                minBoltDiameterforProofIsSuccessful = null;
                maxBoltDiameterforProofIsSuccessful = null;
                return;
            }
            else
            {

                // Each point load gets its own proof over the whole bolt list.
                for (int i = 0; i < calculationModel.Pointloads.Count; i++)
                {
                    var pointload = calculationModel.Pointloads[i];
                    boltProofsPerLoad.Add(new BoltProofsPerLoadEOTA(applicationService, position, pointload, boltlist, calculationModel));
                }

                // MaxValue holds the governing beta of the current selection and breaks ties
                // between equal diameters.
                double MaxValue = -1;

                maxBoltDiameterforProofIsSuccessful = null;
                for (int i = 0; i < boltProofsPerLoad.Count; i++)
                {
                    if (boltProofsPerLoad[i].IsSuccessful)
                    {
                        var boltProof = boltProofsPerLoad[i].SelectedBoltProof;
                        var maxboltdiameter = null as Linear;
                        // Scans this load's proofs for the largest diameter passing both the proof
                        // and the lips proof.
                        for(var k = boltProofsPerLoad[i].BoltProofs.Count - 1; k >= 0;  k--)
                            if (boltProofsPerLoad[i].BoltProofs[k].IsSuccessful && boltProofsPerLoad[i].BoltProofs[k].IsLipsProofSuccessful)
                            {
                                if (maxboltdiameter == null || boltProofsPerLoad[i].BoltProofs[k].Bolt.Geometry.Diameter > maxboltdiameter)
                                {
                                    maxboltdiameter = boltProofsPerLoad[i].BoltProofs[k].Bolt.Geometry.Diameter;
                                }
                            }
                        if (maxboltdiameter != null)
                        {
                            // Keeps the smallest of the per-load maxima; for example maxima of 16,
                            // 12 and 20 mm give 12 mm.
                            if (maxBoltDiameterforProofIsSuccessful == null || maxBoltDiameterforProofIsSuccessful > maxboltdiameter)
                            {
                                maxBoltDiameterforProofIsSuccessful = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(maxboltdiameter.get_Value(Linear.mm), Linear.mm);
                            }
                        }

                        // Governing value of this load's selected proof: the largest of its four
                        // beta values.
                        var value = Math.Max(Math.Max(Math.Max(boltProof.BetaNd_s, boltProof.BetaVd_x_s), boltProof.BetaVd_s), boltProof.Sqrt_BetaNds2_BetaVds2);

                        // The load whose selected bolt is widest wins; diameters within 0.0001 mm
                        // count as equal, and then the higher beta wins. Example: loads selecting
                        // 10 mm at 0.6, 12 mm at 0.5 and 12 mm at 0.7 end with index 2.
                        if (selectedBoltProof == null)
                        {
                            selectedBoltProof = boltProof;
                            selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                            selectedBoltProofIndex = i;
                            MaxValue = value;
                        }
                        else if (selectedBoltProofDiameter < boltProof.Bolt.Geometry.Diameter || (Math.Abs(selectedBoltProofDiameter.get_Value(Linear.mm) - boltProof.Bolt.Geometry.Diameter.get_Value(Linear.mm)) < 0.0001 && value > MaxValue))
                        {
                            selectedBoltProof = boltProof;
                            selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                            selectedBoltProofIndex = i;
                            if (Math.Abs(selectedBoltProofDiameter.get_Value(Linear.mm) - boltProof.Bolt.Geometry.Diameter.get_Value(Linear.mm)) < 0.0001)
                            {
                                MaxValue = value;
                            }
                        }
                    }
                    else
                    {
                        // One failing load fails the whole position: the selection and the
                        // diameter range are discarded and the loop stops without examining later
                        // loads.
                        selectedBoltProof = null;
                        selectedBoltProofDiameter.ValueSI = 0;
                        selectedBoltProofIndex = -1;
                        minBoltDiameterforProofIsSuccessful = null;
                        maxBoltDiameterforProofIsSuccessful = null;

                        break;
                    }

                }
            }

            // Reached after a failing load or with no point loads; SetSelectedBoltProof below sets
            // isSuccessful again from the per-load results for the forced bolt.
            if (selectedBoltProof == null)
            {
                isSuccessful = false;

                Linear maxdiameter = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

                for (int i = 0; i < boltlist.Count; i++)
                {
                    if (maxdiameter < boltlist[i].Geometry.Diameter)
                    {
                        maxdiameter = boltlist[i].Geometry.Diameter;
                    }
                }

                var maxbolts = boltlist.Where(n => Math.Abs(n.Geometry.Diameter.get_Value(Linear.mm) - maxdiameter.get_Value(Linear.mm)) < 0.0001);

                // Max compares the enum values, so the highest-ranked strength class among the
                // widest bolts wins, and FirstOrDefault takes the first such bolt in list order.
                EBoltStrengthClass sc = maxbolts.Max(m => m.Values.StrengthClass);

                IBolt maxbolt = maxbolts.Where(n => n.Values.StrengthClass == sc).FirstOrDefault();

                SetSelectedBoltProof(maxbolt);

                return;
            }

            isSuccessful = true;

            // A separate Linear built from the mm value, so it shares no instance with the bolt
            // geometry.
            minBoltDiameterforProofIsSuccessful = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(selectedBoltProof.Bolt.Geometry.Diameter.get_Value(Linear.mm), Linear.mm);
        }

        /// <summary>
        /// Forces one bolt on every load: the load with the highest governing beta for that bolt
        /// becomes the selection (first wins on ties), each load is told to select the bolt, and
        /// isSuccessful ends false if any load then fails. A null bolt or diameter leaves
        /// everything cleared and unsuccessful; with no loads the result is successful with no
        /// selection.
        /// </summary>
        public void SetSelectedBoltProof (IBolt bolt)
        {
            selectedBoltProof = null;
            selectedBoltProofDiameter.ValueSI = 0;
            selectedBoltProofIndex = -1;
            double MaxValue = -1;
            isSuccessful = false;

            if (bolt == null || bolt.Geometry.Diameter == null)
            {
                return;
            }

            isSuccessful = true;

            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                var boltProof = boltProofsPerLoad[i].GetBoltProof(bolt);

                var value = Math.Max(Math.Max(Math.Max(boltProof.BetaNd_s, boltProof.BetaVd_x_s), boltProof.BetaVd_s), boltProof.Sqrt_BetaNds2_BetaVds2);

                if (selectedBoltProof == null)
                {
                    selectedBoltProof = boltProof;
                    selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                    selectedBoltProofIndex = i;
                    MaxValue = value;
                }
                else if (value > MaxValue)
                {
                    selectedBoltProof = boltProof;
                    selectedBoltProofDiameter.ValueSI = bolt.Geometry.Diameter.ValueSI;
                    selectedBoltProofIndex = i;
                    MaxValue = value;
                }

                boltProofsPerLoad[i].SetSelectedBoltProof(bolt);

                if (isSuccessful && !boltProofsPerLoad[i].IsSuccessful)
                {
                    isSuccessful = false;
                }
            }
        }

        /// <summary>
        /// Returns this object when it implements T, otherwise default(T), which is null for
        /// reference types.
        /// </summary>
        public T getAs<T>() where T : IBoltProofTotal
        {
            if (this is T)
            {
                return (T)(IBoltProofTotal)this;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns the index of the load where this bolt's BetaNd_s is largest, the first on ties;
        /// -1 when there are no loads or any load has no proof for the bolt. Starting at -1.0 lets
        /// any nonnegative beta win.
        /// </summary>
        public int GetMaxBeta_Nss_BoltIndex (IBolt bolt)
        {
            var maxBeta_Nss = -1.0;
            var index = -1;

            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                var boltproof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if(boltproof == null)
                {
                    return -1;
                }

                if(boltproof.BetaNd_s > maxBeta_Nss)
                {
                    index = i;
                    maxBeta_Nss = boltproof.BetaNd_s;
                }
            }

            return index;
        }

        /// <summary>
        /// Same search as GetMaxBeta_Nss_BoltIndex, over BetaVd_s.
        /// </summary>
        public int GetMaxBeta_Vss_BoltIndex (IBolt bolt)
        {
            var maxBeta_Vss = -1.0;
            var index = -1;

            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                var boltproof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltproof == null)
                {
                    return -1;
                }

                if (boltproof.BetaVd_s > maxBeta_Vss)
                {
                    index = i;
                    maxBeta_Vss = boltproof.BetaVd_s;
                }
            }

            return index;
        }

        /// <summary>
        /// Same search as GetMaxBeta_Nss_BoltIndex, over Sqrt_BetaNds2_BetaVds2.
        /// </summary>
        public int GetMaxBeta_Nss_Vss_Interaction_BoltIndex (IBolt bolt)
        {
            var maxBeta_Nss_Vss_Interacation = -1.0;
            var index = -1;

            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                var boltproof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltproof == null)
                {
                    return -1;
                }

                if (boltproof.Sqrt_BetaNds2_BetaVds2 > maxBeta_Nss_Vss_Interacation)
                {
                    index = i;
                    maxBeta_Nss_Vss_Interacation = boltproof.Sqrt_BetaNds2_BetaVds2;
                }
            }

            return index;
        }

        /// <summary>
        /// Setting the rail pushes it to every per-load proof; the cast expects each entry to be a
        /// BoltProofsPerLoadEOTA, which is what Calculate adds.
        /// </summary>
        public IRail Rail { get => rail; set
            {
                rail = value;
                foreach(var boltProof in boltProofsPerLoad)
                {
                    ((BoltProofsPerLoadEOTA)boltProof).Rail = rail;
                }
            } }
    }
}
