/*
 * Collects per-bolt lip-flexure proof results grouped by bolt diameter and derives an overall pass
 * flag and worst-bolt indices from them. GetProofOfDiameter creates the list for a diameter on
 * first request and hands it out for callers to fill. Every GetMax method goes through it first,
 * so asking about an unseen diameter registers an empty list. SetIsSuccessful must run after the
 * lists are filled, because IsSuccessful only returns the value it last stored.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    internal class LocalFlexureOfLipsProofTotal : ILocalFlexureOfLipsProofTotalETAD, IProof
    {
        /// <summary>
        /// Cached result of SetIsSuccessful; it stays false until that method runs.
        /// </summary>
        private bool isSuccessful;
        /// <summary>
        /// Keyed by DiameterKey rather than by the Linear value, so equal diameters given as
        /// different Linear objects reach the same list.
        /// </summary>
        private Dictionary<int, IList<ILocalFlexureOfLipsBoltProofETAD>> diameterLists = new Dictionary<int, IList<ILocalFlexureOfLipsBoltProofETAD>>();

        public bool IsSuccessful
        {
            get { return isSuccessful; }
        }

        /// <summary>
        /// Converts the diameter to hundredths of a millimetre and truncates, e.g. 16 mm gives key
        /// 1600; diameters that differ only below that step can share a key and so a list.
        /// </summary>
        private int DiameterKey(Linear diameter)
        {
            return (int)(diameter.get_Value(Linear.mm) * 100);
        }

        /// <summary>
        /// Passes when no diameter is registered, or when at least one diameter's list has every
        /// bolt successful, even if other lists contain failing bolts; an empty list counts as all
        /// passed.
        /// </summary>
        internal void SetIsSuccessful()
        {
            isSuccessful = diameterLists.Values.Count == 0;
            foreach (IList<ILocalFlexureOfLipsBoltProofETAD> list in diameterLists.Values)
            {
                bool allPassed = true;
                foreach (ILocalFlexureOfLipsBoltProofETAD b in list)
                {
                    if (!b.IsSuccessful)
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

        /// <summary>
        /// Finds the bolt with the largest of its tension, shear and interaction ratios, scanning
        /// in list order; strict comparisons let an earlier bolt keep the index on an exact tie. An
        /// empty or null list gives -1.
        /// </summary>
        public int GetMaxProofBoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            IList<ILocalFlexureOfLipsBoltProofETAD> boltList = diameterLists[key];
            if (boltList == null)
            {
                return -1;
            }
            int boltIndex = -1;
            double maxUtilisation = -1;
            double maxIntBeta = 0;
            foreach (ILocalFlexureOfLipsBoltProofETAD b in boltList)
            {
                if (b.BetaNRd_s_l > maxUtilisation)
                {
                    maxUtilisation = b.BetaNRd_s_l;
                    // IndexOf returns the first position holding this object, so a bolt stored
                    // twice reports its earlier index.
                    boltIndex = boltList.IndexOf(b);
                }
                if (b.BetaVRd_s_l > maxUtilisation)
                {
                    maxUtilisation = b.BetaVRd_s_l;
                    boltIndex = boltList.IndexOf(b);
                }
                // The interaction ratio also selects this bolt when its own tension or shear ratio
                // equals the running maximum within 0.0001 and its interaction ratio exceeds the
                // largest one taken so far; it then becomes the running maximum.
                if (b.inter_s_l > maxUtilisation || ((Math.Abs(b.BetaNRd_s_l - maxUtilisation) < 0.0001) && b.inter_s_l > maxIntBeta) || ((Math.Abs(b.BetaVRd_s_l - maxUtilisation) < 0.0001) && b.inter_s_l > maxIntBeta))
                {
                    maxUtilisation = b.inter_s_l;
                    boltIndex = boltList.IndexOf(b);
                    maxIntBeta = b.inter_s_l;
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Same scan restricted to BetaNRd_s_l; starting at -1 means any non-negative ratio,
        /// including 0, selects the first bolt.
        /// </summary>
        public int GetMaxBeta_Nsl_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            IList<ILocalFlexureOfLipsBoltProofETAD> boltList = diameterLists[key];
            if (boltList == null)
            {
                return -1;
            }
            int boltIndex = -1;
            double maxUtilisation = -1;
            foreach (ILocalFlexureOfLipsBoltProofETAD b in boltList)
            {
                if (b.BetaNRd_s_l > maxUtilisation)
                {
                    maxUtilisation = b.BetaNRd_s_l;
                    boltIndex = boltList.IndexOf(b);
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Shear-ratio counterpart of the BetaNRd_s_l scan, with the same tie and empty-list
        /// behaviour.
        /// </summary>
        public int GetMaxBeta_Vsl_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            IList<ILocalFlexureOfLipsBoltProofETAD> boltList = diameterLists[key];
            if (boltList == null)
            {
                return -1;
            }
            int boltIndex = -1;
            double maxUtilisation = -1;
            foreach (ILocalFlexureOfLipsBoltProofETAD b in boltList)
            {
                if (b.BetaVRd_s_l > maxUtilisation)
                {
                    maxUtilisation = b.BetaVRd_s_l;
                    boltIndex = boltList.IndexOf(b);
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Interaction-ratio counterpart; only inter_s_l is compared.
        /// </summary>
        public int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                GetProofOfDiameter(diameter);
            }
            IList<ILocalFlexureOfLipsBoltProofETAD> boltList = diameterLists[key];
            if (boltList == null)
            {
                return -1;
            }
            int boltIndex = -1;
            double maxUtilisation = -1;
            foreach (ILocalFlexureOfLipsBoltProofETAD b in boltList)
            {
                if (b.inter_s_l > maxUtilisation)
                {
                    maxUtilisation = b.inter_s_l;
                    boltIndex = boltList.IndexOf(b);
                }
            }
            return boltIndex;
        }

        /// <summary>
        /// Returns the stored list itself, so bolts the caller adds to it are what SetIsSuccessful
        /// and the GetMax methods later read.
        /// </summary>
        public IList<ILocalFlexureOfLipsBoltProofETAD> GetProofOfDiameter(Linear diameter)
        {
            int key = DiameterKey(diameter);
            if (!diameterLists.ContainsKey(key))
            {
                diameterLists.Add(key, new List<ILocalFlexureOfLipsBoltProofETAD>());
            }
            return diameterLists[key];
        }
    }
}
