/*
 * Supplies fixed spacing, distance and height values for a set of rail profiles. It first maps a
 * full profile name to its "dd/dd" core through the base class helper, then switches on that core.
 * Because each getter reduces the name first, suffixes share the core's value, and a name with no
 * "dd/dd" part becomes an empty string. The spacing and distance getters raise their table value
 * by 30 % when isReinforcedConcrete is false, getHmin adds the caller's c, and getminLoadDistance
 * falls back to a default instead of throwing. No state is held beyond the inherited service
 * container, so calls can come in any order.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;

namespace VALDEZO.Project.ValueKernels
{
    internal class ValueKernelDIBt : AValueKernelBase, IValueKernelDIBt
    {
        public ValueKernelDIBt(IApplicationService serviceContainer) : base(serviceContainer)
        {
        }

        #region IValueKernelDIBt Members

        /// <summary>
        /// Looks the reduced name up in a single table. Unknown cores, including the empty string,
        /// throw ArgumentException before the concrete adjustment runs. Example: "38/23" with
        /// isReinforcedConcrete false gives 150 + 150 * 0.3 = 195.
        /// </summary>
        public double getAmin(string profileName, bool isReinforcedConcrete)
        {
            profileName = base.GetShortRailName(profileName);

            double amin;

            switch (profileName)
            {
                case "29/20":
                    amin = 125;
                    break;
                case "38/23":
                    amin = 150;
                    break;
                case "53/34":
                // 53/34 falls through to share 64/44's value of 400.
                case "64/44":
                    amin = 400;
                    break;
                case "41/22":
                    amin = 100;
                    break;

                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
            
            // Non-reinforced concrete adds 30 % of the table value, so 400 becomes 520.
            if (!isReinforcedConcrete)
            {
                amin += amin * 0.3;
            }

            return amin;
        }

        /// <summary>
        /// Chooses between two tables by railPairUsed. Only 29/20 (140 against 100) and 38/23 (225
        /// against 150) differ; the other cores give the same value either way. Example: "29/20"
        /// with a rail pair in non-reinforced concrete gives 140 + 42 = 182.
        /// </summary>
        public double getCmin_s(string profileName, bool railPairUsed, bool isReinforcedConcrete)
        {
            profileName = base.GetShortRailName(profileName);

            double cmin_s;

            if (railPairUsed)
            {
                switch (profileName)
                {
                    case "29/20":
                        cmin_s = 140;
                        break;
                    case "38/23":
                        cmin_s = 225;
                        break;
                    case "53/34":
                        cmin_s = 200;
                        break;
                    case "41/22":
                        cmin_s = 100;
                        break;
                    case "64/44":
                        cmin_s = 250;
                        break;

                    default:
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                }
            }
            else
            {
                switch (profileName)
                {
                    case "29/20":
                        cmin_s = 100;
                        break;
                    case "38/23":
                        cmin_s = 150;
                        break;
                    case "53/34":
                        cmin_s = 200;
                        break;
                    case "41/22":
                        cmin_s = 100;
                        break;
                    case "64/44":
                        cmin_s = 250;
                        break;

                    default:
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                }
            }


            // The 30 % increase is applied after the table choice, so it multiplies whichever
            // branch value was picked.
            if (!isReinforcedConcrete)
            {
                cmin_s += cmin_s * 0.3;
            }

            return cmin_s;
        }

        /// <summary>
        /// Both railPairUsed branches hold the same values, so the result depends only on the
        /// profile core and the concrete flag. For example, "64/44" unreinforced gives 225 + 67.5 =
        /// 292.5.
        /// </summary>
        public double getEmin(string profileName, bool railPairUsed, bool isReinforcedConcrete)
        {
            profileName = base.GetShortRailName(profileName);

            double emin;

            if (railPairUsed)
            {
                switch (profileName)
                {
                    case "29/20":
                        emin = 80;
                        break;
                    case "38/23":
                        emin = 130;
                        break;
                    case "53/34":
                        emin = 175;
                        break;
                    case "41/22":
                        emin = 80;
                        break;
                    case "64/44":
                        emin = 225;
                        break;

                    default:
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                }
            }
            else
            {
                switch (profileName)
                {
                    case "29/20":
                        emin = 80;
                        break;
                    case "38/23":
                        emin = 130;
                        break;
                    case "53/34":
                        emin = 175;
                        break;
                    case "41/22":
                        emin = 80;
                        break;
                    case "64/44":
                        emin = 225;
                        break;

                    default:
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                }
            }

            if (!isReinforcedConcrete)
            {
                emin += emin * 0.3;
            }
            
            return emin;
        }

        /// <summary>
        /// Returns a per-profile base plus c, with no concrete adjustment. For example, "53/34"
        /// with c = 30 gives 195. Unknown cores throw ArgumentException.
        /// </summary>
        public double getHmin(string profileName, double c)
        {
            profileName = base.GetShortRailName(profileName);

            switch (profileName)
            {
                
                case "29/20":
                    return 80 + c;
                case "38/23":
                    return 96 + c;
                case "53/34":
                    return 165 + c;
                case "41/22":
                    return 85 + c;
                case "64/44":
                    return 185 + c;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// Unlike the other getters, this one never throws: an unrecognised or empty core reaches
        /// the default case, giving 50 for load pairs and 250 otherwise. For load pairs, 41/22,
        /// 53/34 and 64/44 give 100; without a pair, every profile gives 250.
        /// </summary>
        public double getminLoadDistance(string profileName, bool isLoadPair)
        {
            profileName = base.GetShortRailName(profileName);
            double loadDistance;

            if (isLoadPair)
            {
                switch (profileName)
                {
                    case "29/20":
                    case "38/23":
                        loadDistance = 50;
                        break;

                    case "41/22":
                    case "53/34":
                    case "64/44":
                        loadDistance = 100;
                        break;

                    default:
                        loadDistance = 50;
                        break;
                }
            }
            else
            {
                switch (profileName)
                {
                    case "29/20":
                    case "38/23":
                    case "53/34":
                    case "64/44":
                    case "41/22":
                        loadDistance = 250;
                        break;

                    default:
                        loadDistance = 250;
                        break;
                }
            }

            return loadDistance;
        }

        #endregion
    }
}
