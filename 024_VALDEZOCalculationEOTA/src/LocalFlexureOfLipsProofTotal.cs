/*
 * Groups per-bolt lip flexure proofs by bolt diameter and derives an overall pass flag from them.
 * Diameters are keyed as hundredths of a millimetre, truncated to int. GetProofOfDiameter creates
 * an empty list for a new diameter and hands out the stored list, which callers fill in place. The
 * GetMax methods scan one diameter's list for the entry with the largest of one beta value. The
 * success flag is cached and only recomputed when SelectedBolt is set or SetIsSuccessful is
 * called, so it must be called again after lists are filled.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.EOTA
{
    internal class LocalFlexureOfLipsProofTotal :
        ILocalFlexureOfLipsProofTotalEOTA
    {
        /// <summary>
        /// Cached result of SetIsSuccessful; adding proofs to a list does not update it.
        /// </summary>
        private bool isSuccessful = false;
        private IBolt selectedBolt;

        /// <summary>
        /// One live proof list per diameter key; the same list instances are returned to callers
        /// and read back here.
        /// </summary>
        private Dictionary<int, IList<ILocalFlexureOfLipsBoltProofEOTA>> diameterLists =
            new Dictionary<int, IList<ILocalFlexureOfLipsBoltProofEOTA>>();
        /// <summary>
        /// Truncates rather than rounds: 12 mm gives 1200, 12.349 mm gives 1234, so diameters
        /// closer than 0.01 mm can share a key.
        /// </summary>
        private int DiameterKey(Linear diameter)
        {
            return (int)(diameter.get_Value(Linear.mm) * 100);
        }

        public LocalFlexureOfLipsProofTotal()
        {

        }

        public bool IsSuccessful
        {
            get { return isSuccessful; }
        }

        public IBolt SelectedBolt
        {
            get { return selectedBolt; }
            set
            {
                selectedBolt = value;
                // Setting the bolt, including setting it to null, immediately recomputes the flag
                // against the current lists.
                SetIsSuccessful();
            }
        }

        internal void SetIsSuccessful()
        {
            // Starts true only when no diameter has been registered; with a null bolt that result
            // stands.
            isSuccessful = diameterLists.Values.Count == 0;
            // Without a selected bolt, success means at least one diameter whose proofs all pass;
            // a registered but empty list counts as all passed.
            if (selectedBolt == null)
            {
                foreach (var proofs in diameterLists.Values)
                {
                    bool allPassed = true;
                    foreach (var proof in proofs)
                    {
                        if (proof.IsSuccessful == false)
                        {
                            allPassed = false;
                            break;
                        }
                    }
                    if (allPassed)
                    {
                        isSuccessful = true;
                        break;
                    }
                }
            }
            else
            {
                // With a bolt, only the list for that bolt's diameter key decides the result; any
                // other diameter is ignored.
                int key = DiameterKey(selectedBolt.Geometry.Diameter);
                if (diameterLists.ContainsKey(key))
                {
                    var proof = diameterLists[key];
                    bool allPassed = true;
                    foreach (var item in proof)
                    {
                        if (item.IsSuccessful == false)
                        {
                            allPassed = false;
                            break;
                        }
                    }
                    isSuccessful = allPassed;
                }
                else
                {
                    // A bolt whose diameter was never registered fails, even when no lists exist
                    // at all.
                    isSuccessful = false;
                }
            }
        }

        /// <summary>
        /// Returns the position of the proof with the largest Beta, or -1 when the list is empty;
        /// for Beta values 0.4, 0.9, 0.9 the result is 1, because only a strictly greater value
        /// replaces the current one.
        /// </summary>
        public int GetMaxProofBoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                // Registers an empty list for an unseen diameter, so the lookup below cannot
                // throw; this adds a key that SetIsSuccessful will later see.
                GetProofOfDiameter(diameter);
            }
            var proofList = diameterLists[key];
            if (proofList == null)
            {
                return -1;
            }
            int iMax = -1;
            // Starting at -1 means any Beta of -1 or below is never selected.
            double Max = -1;
            foreach (var item in proofList)
            {
                if (item.Beta > Max)
                {
                    Max = item.Beta;
                    // IndexOf finds the first equal entry, so a proof stored twice reports its
                    // first position.
                    iMax = proofList.IndexOf(item);
                }
            }
            return iMax;
        }

        /// <summary>
        /// Same scan as GetMaxProofBoltIndex, but ranked by BetaNRd_s_l.
        /// </summary>
        public int GetMaxBeta_Nsl_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            var proofList = diameterLists[key];
            if (proofList == null)
            {
                return -1;
            }
            int iMax = -1;
            double Max = -1;
            foreach (var item in proofList)
            {
                if (item.BetaNRd_s_l > Max)
                {
                    Max = item.BetaNRd_s_l;
                    iMax = proofList.IndexOf(item);
                }
            }
            return iMax;
        }

        /// <summary>
        /// Same scan, ranked by BetaVRd_s_l.
        /// </summary>
        public int GetMaxBeta_Vsl_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            var proofList = diameterLists[key];
            if (proofList == null)
            {
                return -1;
            }
            int iMax = -1;
            double Max = -1;
            foreach (var item in proofList)
            {
                if (item.BetaVRd_s_l > Max)
                {
                    Max = item.BetaVRd_s_l;
                    iMax = proofList.IndexOf(item);
                }
            }
            return iMax;
        }

        /// <summary>
        /// Same scan, ranked by BetaVsl_x.
        /// </summary>
        public int GetMaxBeta_Vsl_x_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            var proofList = diameterLists[key];
            if (proofList == null)
            {
                return -1;
            }
            int iMax = -1;
            double Max = -1;
            foreach (var item in proofList)
            {
                if (item.BetaVsl_x > Max)
                {
                    Max = item.BetaVsl_x;
                    iMax = proofList.IndexOf(item);
                }
            }
            return iMax;
        }

        /// <summary>
        /// Same scan, ranked by Beta_Interaction.
        /// </summary>
        public int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            var proofList = diameterLists[key];
            if (proofList == null)
            {
                return -1;
            }
            int iMax = -1;
            double Max = -1;
            foreach (var item in proofList)
            {
                if (item.Beta_Interaction > Max)
                {
                    Max = item.Beta_Interaction;
                    iMax = proofList.IndexOf(item);
                }
            }
            return iMax;
        }

        /// <summary>
        /// Creates the list on first request and returns the stored instance, so entries a caller
        /// adds are seen by the GetMax methods and by SetIsSuccessful.
        /// </summary>
        public IList<ILocalFlexureOfLipsBoltProofEOTA> GetProofOfDiameter(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                diameterLists.Add(key,
                    new List<ILocalFlexureOfLipsBoltProofEOTA>());
            }
            return diameterLists[key];
        }
    }
}
