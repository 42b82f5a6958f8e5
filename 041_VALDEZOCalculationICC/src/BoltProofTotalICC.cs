/*
 * Runs the bolt proof for every point load of a calculation model and picks one governing bolt
 * proof to report. Calculate stores the position and model, builds the candidate bolt list and
 * creates one per-load proof set for each point load. It then scans those sets to choose a
 * governing proof and two diameter bounds. If no bolt passes every load, it falls back to the
 * largest and strongest candidate through SetSelectedBoltProof. SetSelectedBoltProof and the
 * GetMaxBeta index lookups work on the per-load sets that Calculate fills, and IsSuccessful reads
 * the stored model, so Calculate must run first.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.ICC
{
    internal class BoltProofTotalICC : IBoltProofTotalICC
    {
        private IFactoryService FactoryService;
        /// <summary>
        /// Governing proof; null when no bolt is selected.
        /// </summary>
        private IBoltProofICC selectedBoltProof;
        private Linear minBoltDiameterforProofIsSuccessful;
        private Linear maxBoltDiameterforProofIsSuccessful;

        private IPosition position;
        private IApplicationService applicationService;
        private bool isSuccessful;
        private ICalculationModel calculationModel;

        private IList<IBoltProofsPerLoadICC> boltProofsPerLoad = new List<IBoltProofsPerLoadICC>();
        /// <summary>
        /// Changed in place through ValueSI and never replaced, so the instance returned by
        /// SelectedBoltProofDiameter stays the same across runs.
        /// </summary>
        private Linear selectedBoltProofDiameter = Linear.Create();
        /// <summary>
        /// -1 when nothing is selected; otherwise an index into boltProofsPerLoad.
        /// </summary>
        private int selectedBoltProofIndex = -1;

        public BoltProofTotalICC(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            FactoryService = applicationService.GetService<IFactoryService>();
        }

        public IList<IBoltProofsPerLoadICC> BoltProofsPerLoad { get { return boltProofsPerLoad; } }
        public IBoltProofICC SelectedBoltProof { get { return selectedBoltProof; } }
        public Linear SelectedBoltProofDiameter { get { return selectedBoltProofDiameter; } }
        public int SelectedBoltProofIndex { get { return selectedBoltProofIndex; } }

        public Linear MinBoltDiameterforProofIsSuccessful { get { return minBoltDiameterforProofIsSuccessful; } }
        public Linear MaxBoltDiameterforProofIsSuccessful { get { return maxBoltDiameterforProofIsSuccessful; } }

        public bool IsSuccessful
        {
            // With no point loads there is nothing to prove, so the result counts as passed
            // whatever isSuccessful holds.
            get { return (calculationModel.Pointloads.Count == 0) || isSuccessful; }
        }

        /// <summary>
        /// Resets only the per-load sets and the selection; Calculate sets isSuccessful and the
        /// diameter bounds on each of its paths.
        /// </summary>
        public void Clear()
        {
            boltProofsPerLoad.Clear();
            selectedBoltProof = null;
            selectedBoltProofDiameter.ValueSI = 0;
            selectedBoltProofIndex = -1;
        }

        /// <summary>
        /// Stores the position for the overload below and builds the candidates without any rail.
        /// </summary>
        private IList<IBolt> GetBoltList(IPosition position)
        {
            this.position = position;

            return GetBoltList((IList<IRail>)null);
        }

        /// <summary>
        /// With no rails, a single createBolts call is made with a null rail. Otherwise one call is
        /// made per rail and the results are concatenated, with null results skipped. A clamping
        /// length, when enabled, is passed as a new length in millimetres; otherwise null is
        /// passed.
        /// </summary>
        private IList<IBolt> GetBoltList(IList<IRail> rails)
        {
            IEnumerable<IBolt> boltList = null;

            if (rails == null)
            {
                if (!position.Bolt.IsClampingLength)
                {
                    boltList = FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material, null) as IList<IBolt>;
                }
                else
                {
                    Linear length = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                    boltList = FactoryService.createBolts(position.Common.DesignCode, null, position.Bolt.Material, length) as IList<IBolt>;
                }
            }
            else
            {
                List<IBolt> bolts = new List<IBolt>();
                for (int index = 0; index < rails.Count; index++)
                {
                    IEnumerable<IBolt> b = null;

                    if (!position.Bolt.IsClampingLength)
                        b = FactoryService.createBolts(position.Common.DesignCode, rails[index], position.Bolt.Material, null);
                    else
                    {
                        Linear length = Linear.Create(position.Bolt.ClampingLength[Linear.mm], Linear.mm);
                        b = FactoryService.createBolts(position.Common.DesignCode, rails[index], position.Bolt.Material, length);
                    }

                    if (b != null)
                    {
                        bolts.AddRange(b);
                    }
                }

                boltList = bolts;
            }

            // Bolts without Values are dropped, because the strength-class filter and the fallback
            // in Calculate read Values.StrengthClass.
            boltList = boltList.Where(n => n.Values != null);

            //  Festigkeitklasse der Schraube
            if (position.Bolt.StrengthClass != EBoltStrengthClass.None)
                boltList = boltList.Where(n => n.Values.StrengthClass == position.Bolt.StrengthClass);

            // With StrengthClass None every class is kept; the filtered sequence is materialised
            // so it can be indexed and counted.
            return boltList.ToList();
        }

        /// <summary>
        /// Order matters: position and model are stored before GetBoltList and the per-load proofs
        /// use them, and Clear runs before new per-load sets are appended.
        /// </summary>
        public void Calculate(IPosition position, IList<IRail> rails, ICalculationModel model)
        {
            this.position = position;
            this.calculationModel = model;

            Clear();

            IList<IBolt> boltList = GetBoltList(rails);
            // With no candidates no per-load sets are built, the run fails, and both diameter
            // bounds are null.
            if (boltList.Count == 0)
            {
                isSuccessful = false;
                minBoltDiameterforProofIsSuccessful = null;
                maxBoltDiameterforProofIsSuccessful = null;
                return;
            }

            // Each per-load set receives the full candidate list and proves it against a single
            // point load.
            for (int index = 0; index < calculationModel.Pointloads.Count; index++)
            {
                IDesignLoad loadD = calculationModel.Pointloads[index];
                boltProofsPerLoad.Add(new BoltProofsPerLoadICC(applicationService, position, loadD, boltList, calculationModel));
            }

            double maxBeta = -1d;
            maxBoltDiameterforProofIsSuccessful = null;

            // The scan succeeds only if every load has a passing selected proof; one failing load
            // ends it.
            for (int index = 0; index < boltProofsPerLoad.Count; index++)
            {
                if (boltProofsPerLoad[index].IsSuccessful)  // ist ein Nachweis erfüllt => gibt einen max. Durchmesser
                {

                    IBoltProofICC boltProof = boltProofsPerLoad[index].SelectedBoltProof;

                    Linear diameter = null;
                    // Finds the largest diameter among this load's passing proofs by scanning all
                    // of them, last to first.
                    for (int i = boltProofsPerLoad[index].BoltProofs.Count - 1; i >= 0; i--)
                        if (boltProofsPerLoad[index].BoltProofs[i].IsSuccessful)
                        {
                            if (diameter == null || boltProofsPerLoad[index].BoltProofs[i].Bolt.Geometry.Diameter > diameter)
                            {
                                diameter = boltProofsPerLoad[index].BoltProofs[i].Bolt.Geometry.Diameter;
                            }
                        }

                    if (diameter != null)
                    {
                        // Keeps the smallest of these per-load maxima. Example: load A passes up
                        // to 16 mm and load B up to 12 mm, so the upper bound becomes 12 mm. A new
                        // length is created so later changes to the bolt geometry do not affect
                        // it.
                        if (maxBoltDiameterforProofIsSuccessful == null || maxBoltDiameterforProofIsSuccessful > diameter)
                            maxBoltDiameterforProofIsSuccessful = Linear.Create(diameter.Value(Linear.mm), Linear.mm);
                    }


                    // The governing ratio of a proof is the largest of its four utilisation
                    // values. Example: 0.4, 0.7, 0.5 and 0.6 give 0.7.
                    double beta = Math.Max(Math.Max(Math.Max(boltProof.BetaN_ss, boltProof.BetaNx_ss), boltProof.BetaV_ss), boltProof.BetaNss2_BetaVss2);
                    // The first load's proof is taken directly. A later load's proof replaces it
                    // when its bolt diameter is larger, or when the diameter is equal within
                    // 0.0001 mm and its ratio is higher. Example: M12 at 0.6, then M16 at 0.3,
                    // then M16 at 0.5 ends with the last proof.
                    if (selectedBoltProof == null)
                    {
                        selectedBoltProof = boltProof;
                        selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                        selectedBoltProofIndex = index;
                        maxBeta = beta;
                    }
                    else if (this.selectedBoltProofDiameter < boltProof.Bolt.Geometry.Diameter ||
                        (Math.Abs(selectedBoltProofDiameter.Value(Linear.mm) - boltProof.Bolt.Geometry.Diameter.Value(Linear.mm)) < 0.0001 && beta > maxBeta))
                    {
                        selectedBoltProof = boltProof;
                        selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                        selectedBoltProofIndex = index;
                        if (Math.Abs(selectedBoltProofDiameter.Value(Linear.mm) - boltProof.Bolt.Geometry.Diameter.Value(Linear.mm)) < 0.0001)
                            maxBeta = beta;
                    }
                }
                else
                {
                    // zumindest ein Nachweis für diese Punktlast nicht erfüllt => kein Nachweis erfüllt
                    selectedBoltProof = null;
                    // Clearing the selection and bounds before breaking makes the whole run fail
                    // and leaves the remaining loads unchecked.
                    selectedBoltProofDiameter.ValueSI = 0;
                    selectedBoltProofIndex = -1;

                    minBoltDiameterforProofIsSuccessful = null;
                    maxBoltDiameterforProofIsSuccessful = null; ;
                    break;
                }
            }

            // Fallback: the candidates with the largest diameter (within 0.0001 mm) are collected.
            // Among them the highest strength class is taken, and the first matching bolt is used.
            if (selectedBoltProof == null)
            {
                isSuccessful = false;

                Linear maxdiameter = Linear.Create();
                for (int index = 0; index < boltList.Count; index++)
                {
                    if (maxdiameter < boltList[index].Geometry.Diameter)
                        maxdiameter = boltList[index].Geometry.Diameter;
                }

                var infos = boltList.Where(n => Math.Abs(n.Geometry.Diameter.Value(Linear.mm) - maxdiameter.Value(Linear.mm)) < 0.0001);
                // Max over the enum compares the underlying numeric values of the strength
                // classes.
                EBoltStrengthClass sc = infos.Max(m => m.Values.StrengthClass);
                IBolt bolt = infos.Where(n => n.Values.StrengthClass == sc).FirstOrDefault();

                // Forces every per-load set onto this bolt so that its results can still be
                // reported; isSuccessful is recomputed there.
                SetSelectedBoltProof(bolt);
            }
            else
            {
                isSuccessful = true;
                // The lower bound is a copy of the selected proof's diameter, which is the largest
                // of the per-load selected diameters.
                minBoltDiameterforProofIsSuccessful = Linear.Create(selectedBoltProof.Bolt.Geometry.Diameter.Value(Linear.mm), Linear.mm);
            }
        }

        /// <summary>
        /// Selects one given bolt across all loads. The governing proof is taken from the load with
        /// the highest ratio, and the first load wins ties because the comparison is strict.
        /// </summary>
        public void SetSelectedBoltProof(IBolt bolt)
        {
            selectedBoltProof = null;
            selectedBoltProofDiameter.ValueSI = 0;
            selectedBoltProofIndex = -1;

            double maxBeta = -1d;
            isSuccessful = false;

            // A null bolt or diameter leaves nothing selected and the result failed.
            if (bolt == null || bolt.Geometry.Diameter == null)
                return;

            isSuccessful = true;
            for (int index = 0; index < boltProofsPerLoad.Count; index++)
            {
                IBoltProofICC boltProof = boltProofsPerLoad[index].GetBoltProof(bolt);
                double beta = Math.Max(Math.Max(Math.Max(boltProof.BetaN_ss, boltProof.BetaNx_ss), boltProof.BetaV_ss), boltProof.BetaNss2_BetaVss2);
                if (selectedBoltProof == null)
                {
                    selectedBoltProof = boltProof;
                    selectedBoltProofDiameter.ValueSI = selectedBoltProof.Bolt.Geometry.Diameter.ValueSI;
                    selectedBoltProofIndex = index;
                    maxBeta = beta;
                }
                else if (beta > maxBeta)
                {
                    selectedBoltProof = boltProof;
                    selectedBoltProofDiameter.ValueSI = bolt.Geometry.Diameter.ValueSI;
                    selectedBoltProofIndex = index;
                    maxBeta = beta;
                }

                // Each per-load set is switched to this bolt before its IsSuccessful is read. The
                // total passes only if every load passes after the switch.
                boltProofsPerLoad[index].SetSelectedBoltProof(bolt);

                if (isSuccessful && !boltProofsPerLoad[index].IsSuccessful)
                    isSuccessful = false;
            }
        }

        /// <summary>
        /// Returns this object cast to T when it implements T, otherwise default(T), which is null
        /// for reference types.
        /// </summary>
        public T getAs<T>() where T : IBoltProofTotal
        {
            if (this is T)
            {
                return (T)(object)this;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns the index of the load with the highest BetaN_ss for the given bolt, with the
        /// first index winning ties. Example: 0.2, 0.8 and 0.8 give 1. The result is -1 when there
        /// are no loads, when any load has no proof for the bolt, or when no ratio exceeds -1.
        /// </summary>
        public int GetMaxBeta_Nss_BoltIndex(IBolt bolt)
        {
            double max = -1d;
            int index = -1;
            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                IBoltProofICC boltProof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltProof == null)
                    return -1;

                if (boltProof.BetaN_ss > max)
                {
                    index = i;
                    max = boltProof.BetaN_ss;
                }
            }
            return index;
        }

        /// <summary>
        /// Same search as GetMaxBeta_Nss_BoltIndex, using BetaV_ss.
        /// </summary>
        public int GetMaxBeta_Vss_BoltIndex(IBolt bolt)
        {
            double max = -1d;
            int index = -1;
            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                IBoltProofICC boltProof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltProof == null)
                    return -1;

                if (boltProof.BetaV_ss > max)
                {
                    index = i;
                    max = boltProof.BetaV_ss;
                }
            }
            return index;
        }

        /// <summary>
        /// Same search, using the interaction value BetaNss2_BetaVss2.
        /// </summary>
        public int GetMaxBeta_Nss_Vss_Interaction_BoltIndex(IBolt bolt)
        {
            double max = -1d;
            int index = -1;
            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                IBoltProofICC boltProof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltProof == null)
                    return -1;

                if (boltProof.BetaNss2_BetaVss2 > max)
                {
                    index = i;
                    max = boltProof.BetaNss2_BetaVss2;
                }
            }
            return index;
        }

        /// <summary>
        /// Same search, using BetaV_ssM.
        /// </summary>
        public int GetMaxBeta_Mss_BoltIndex(IBolt bolt)
        {
            double max = -1d;
            int index = -1;
            for (int i = 0; i < boltProofsPerLoad.Count; i++)
            {
                IBoltProofICC boltProof = boltProofsPerLoad[i].GetBoltProof(bolt);

                if (boltProof == null)
                    return -1;

                if (boltProof.BetaV_ssM > max)
                {
                    index = i;
                    max = boltProof.BetaV_ssM;
                }
            }
            return index;
        }
    }
}
