/*
 * Provides per-profile and per-bolt design values by mixing hard-coded switch tables with database
 * lookups. Some getters reduce the profile name to its "dd/dd" core through the base helper, so
 * variants such as "40/22P" share the core entry. Others (getMRk_s_flex, getNRk_s_l, getVRk_s_l,
 * getEA and getTinstGeneral) switch on the name as given and list "P" variants separately. The
 * fatigue and fire getters fetch IDataBaseService from the inherited container on each call, query
 * with EDesignCode.ETAD, and scale the first row by 1000, returning 0 when nothing comes back. The
 * torque getters return a PointMoment in Nm and use NaN for unlisted combinations.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;

namespace VALDEZO.Project.ValueKernels
{
    internal class ValueKernelETA :  AValueKernelBase, IValueKernelETA
    {
        public ValueKernelETA(IApplicationService serviceContainer) : base(serviceContainer)
        {
        }

        #region IValueKernelETA Members

        /// <summary>
        /// Returns the alpha_p factor for the given rail profile.
        /// </summary>
        public double getAlfa_p(string profileName, bool isRotationallySoft)
        {
            // The core decides the value, so "38/17 P" gives 3.50. A name with no "dd/dd" part
            // reduces to an empty string and reaches the ArgumentException default.
            profileName = base.GetShortRailName(profileName);

            switch (profileName)
            {
                case "28/15":
                    return 2.50;
                case "38/17":
                    return 3.50;
                // All the larger listed cores share 4. Cores such as 29/20 or 41/22, which
                // getH_eff does list, are absent here and throw.
                case "40/22":
                case "40/25":
                case "55/42":
                case "49/30":
                case "50/30":
                case "54/33":
                case "52/34":
                case "72/49":
                case "72/48":
                    return 4;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// Returns the same value as getSmin_s, so an unlisted bolt diameter throws the same
        /// ArgumentException. For example, 16 gives 80.
        /// </summary>
        public double getCmin_s(int boltDiameter)
        {
            return getSmin_s(boltDiameter);
        }

        /// <summary>
        /// Passes the full profileName and a bolt diameter of 0 to the query builder; the 0 is what
        /// separates this anchor-level lookup from getDeltaNRd_l. A null table and an empty one
        /// both yield 0, the same result as a stored zero.
        /// </summary>
        public double getDeltaNRd_a(string profileName, bool isStainlessSteel)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFatigueLoadingQuery(EDesignCode.ETAD, profileName, 0, isStainlessSteel), "FatigueLoading");

            if (reader != null)
            {
                // Only the first row matters: the loop returns on its first pass, so any further
                // rows the query returns are ignored.
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    // The cell is unboxed straight to double, so a DBNull or non-double cell
                    // throws InvalidCastException. A stored 2.5 comes back as 2500.
                    return 1000 * (double)row["deltaNRd"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs the same lookup as getDeltaNRd_a but passes boltDiameter, so the row returned
        /// depends on both profile and bolt. The first-row read, the 1000 scaling and the 0
        /// fallback are unchanged.
        /// </summary>
        public double getDeltaNRd_l(string profileName, double boltDiameter, bool isStainlessSteel)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFatigueLoadingQuery(EDesignCode.ETAD, profileName, boltDiameter, isStainlessSteel), "FatigueLoading");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 * (double)row["deltaNRd"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs the same anchor-level fatigue query as getDeltaNRd_a (diameter 0) but reads the
        /// deltaVRd column instead, scaled by 1000.
        /// </summary>
        public double getDeltaVRd_a(string profileName, bool isStainlessSteel)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFatigueLoadingQuery(EDesignCode.ETAD, profileName, 0, isStainlessSteel), "FatigueLoading");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 * (double)row["deltaVRd"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Bolt-level counterpart of getDeltaVRd_a; a null or empty result returns 0.
        /// </summary>
        public double getDeltaVRd_l(string profileName, double boltDiameter, bool isStainlessSteel)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFatigueLoadingQuery(EDesignCode.ETAD, profileName, boltDiameter, isStainlessSteel), "FatigueLoading");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000* (double)row["deltaVRd"];
                }
            }

            return 0;
        }

        /// <summary>
        /// A core-keyed table that, unlike getAlfa_p, also lists 29/20, 38/23 and 41/22. For
        /// example, "49/30 P" reduces to "49/30" and gives 94.
        /// </summary>
        public double getH_eff(string profileName)
        {
            profileName = base.GetShortRailName(profileName);

            switch (profileName)
            {
                
                case "28/15":
                    return 45;
                case "29/20":
                    return 28.1;
                case "38/17":
                    return 76;
                case "38/23":
                    return 93.8;
                case "40/22":
                case "40/25":
                    return 79;
                case "41/22":
                    return 69.8;
                case "50/30":
                case "49/30":
                    return 94;
                case "53/34":
                case "54/33":
                case "52/34":
                    return 155;
                case "55/42":
                    return 175;
                case "72/48":
                case "72/49":
                    return 179;
                
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// Switches on the name as given rather than its core, so "40/22P" (1389 for fv) and
        /// "40/22" (1076) differ, and a name carrying extra text throws. The material chooses the
        /// table, with A4 and HCR sharing one. Any other material throws an ArgumentException whose
        /// message names the profile, not the material.
        /// </summary>
        public double getMRk_s_flex(string profileName, ERailMaterial material)
        {
            switch (material)
            {
                case ERailMaterial.fv:
                    switch (profileName)
                    {
                        case "28/15":
                            return 317;
                        case "38/17":
                            return 580;
                        case "40/22P":
                            return 1389;
                        case "40/22":
                            return 1076;
                        case "40/25":
                            return 1099;
                        case "49/30":
                            return 1673;
                        case "50/30P":
                            return 2803;
                        case "50/30":
                            return 2038;
                        case "54/33":
                            return 2984;
                        case "52/34":
                            return 3373;
                        case "55/42":
                            return 6447;
                        case "72/49":
                            return 8617;
                        case "72/48":
                            return 8593;
                        default:
                            throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                    }

                case ERailMaterial.A4:
                case ERailMaterial.HCR:
                    switch (profileName)
                    {
                        case "28/15":
                            return 324;
                        case "38/17":
                            return 593;
                        case "40/22P":
                            return 1562;
                        case "40/22":
                            return 1080;
                        case "40/25":
                            return 1071;
                        case "49/30":
                            return 1708;
                        case "50/30P":
                            return 3154;
                        case "50/30":
                            return 2081;
                        case "52/34":
                            return 3445;
                        case "54/33":
                            return 2984;
                        case "55/42":
                            return 0;
                        case "72/49":
                            return 8617;
                        case "72/48":
                            return 8775;
                        default:
                            throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                    }

                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

       
        /// <summary>
        /// Anchor-level fire lookup: diameter 0 and the fireResistance string go straight into the
        /// query builder, and the first row's NRd_fi_a is scaled by 1000. No row or a null table
        /// gives 0.
        /// </summary>
        public double getNRd_fi_a(string profileName, string fireResistance)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFireExposureQuery(EDesignCode.ETAD, profileName, 0, fireResistance), "fireResistance");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 *(double)row["NRd_fi_a"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Bolt-level fire lookup reading NRd_fi_l; otherwise it follows getNRd_fi_a.
        /// </summary>
        public double getNRd_fi_l(string profileName, double boltDiameter, string fireResistance)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFireExposureQuery(EDesignCode.ETAD, profileName, boltDiameter, fireResistance), "fireResistance");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 * (double)row["NRd_fi_l"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Reduces the name to its core, so "50/30P" and "50/30" both give 31000 here. getNRk_s_l
        /// keeps the full name and gives 39000 and 36000 for them.
        /// </summary>
        public double getNRk_s_c(string profileName)
        {
            profileName = base.GetShortRailName(profileName);

            switch (profileName)
            {
                case "28/15":
                    return 9000;
                case "38/17":
                    return 18000;
                case "40/22":
                case "40/25":
                    return 20000;
                case "50/30":
                case "49/30":
                    return 31000;
                case "54/33":
                case "52/34":
                    return 55000;
                case "55/42":
                    return 80000;
                case "72/48":
                case "72/49":
                    return 100000;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// No reduction happens here, so names must match exactly: "40/22 P" with a space throws.
        /// The "P" entries carry their own values.
        /// </summary>
        public double getNRk_s_l(string profileName)
        {
            switch (profileName)
            {
                case "28/15":
                    return 9000;
                case "38/17":
                    return 18000;
                case "40/22":
                    return 35000;
                case "40/22P":
                    return 35000;
                case "40/25":
                    return 20000;
                case "50/30":
                    return 36000;
                case "50/30P":
                    return 39000;
                case "49/30":
                    return 31000;
                case "54/33":
                    return 55000;
                case "52/34":
                    return 65000;
                case "55/42":
                    return 80000;
                case "72/48":
                case "72/49":
                    return 100000;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// For cracked concrete, concreteEdgeFailure is ignored and one profile table is used;
        /// otherwise the edge failure type picks the value. The two constant-1 types return before
        /// the profile is checked, so any name, even one that reduces to an empty string, gives 1
        /// for them.
        /// </summary>
        public double getPsi_reV(string profileName, EConcreteEdgeFailureType concreteEdgeFailure, ECrackedConcreteType crackedConcrete)
        {
            profileName = base.GetShortRailName(profileName);

            if (crackedConcrete == ECrackedConcreteType.Cracked)
            {
                switch (profileName)
                {

                    case "28/15":
                        return 1.4;

                    case "38/17":
                        return 1.342857142857143;

                    case "40/25":
                    case "40/22":
                    case "49/30":
                    case "50/30":
                    case "54/33":
                    case "52/34":
                    case "55/42":
                    case "72/48":
                    case "72/49":
                        return 1.325;
                    default:
                        // Unknown cores here throw InvalidOperationException with no message,
                        // unlike the ArgumentException used by the other getters.
                        throw new InvalidOperationException();
                }
            }
            else
            {
                // On the non-cracked path, the edge failure type decides whether the profile
                // matters at all.
                switch (concreteEdgeFailure)
                {

                    case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    case EConcreteEdgeFailureType.CalculatedReinforcement:
                        return 1;
                    case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                        switch (profileName)
                        {
                            case "28/15":
                                return 1.2;

                            case "38/17":
                                return 1.1714285714285713;

                            case "40/25":
                            case "40/22":
                            case "49/30":
                            case "50/30":
                            case "54/33":
                            case "52/34":
                            case "55/42":
                            case "72/48":
                            case "72/49":
                                return 1.175;

                        }
                        // An unlisted core breaks out of the inner switch and reaches the throw
                        // after the outer switch.
                        break;
                    case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                        switch (profileName)
                        {

                            case "28/15":
                                return 1.4;

                            case "38/17":
                                return 1.342857142857143;

                            case "40/25":
                            case "40/22":
                            case "49/30":
                            case "54/33":
                            case "50/30":
                            case "52/34":
                            case "55/42":
                            case "72/48":
                            case "72/49":
                                return 1.325;
                        }
                        break;
                        
                }

                // Reached for unlisted cores in the two profile-dependent cases, or for any edge
                // failure type not named in the switch.
                throw new InvalidOperationException();
            }
        }

       
        /// <summary>
        /// Each listed diameter maps to five times its value, so 12 gives 60 and 27 gives 135. Any
        /// diameter not listed throws.
        /// </summary>
        public double getSmin_s(int boltDiameter)
        {
            switch (boltDiameter)
            {
                case 6:
                    return 30;
                case 8:
                    return 40;
                case 10:
                    return 50;
                case 12:
                    return 60;
                case 16:
                    return 80;
                case 20:
                    return 100;
                case 24:
                    return 120;
                case 27:
                    return 135;
                case 30:
                    return 150;
                default:
                    throw new ArgumentException(string.Format("Boltdiameter {0} not found.", boltDiameter));
            }
        }

        /// <summary>
        /// A core-keyed table in which 29/20, 38/23, 41/22 and 53/34 have no entry, so those throw.
        /// </summary>
        public double getSslb(string profileName)
        {
            profileName = base.GetShortRailName(profileName);
            switch (profileName)
            {
                case "28/15":
                    return 42;
                case "38/17":
                    return 52;
                case "40/22":
                case "40/25":
                    return 65;
                case "49/30":
                case "50/30":
                    return 81;
                case "54/33":
                case "52/34":
                    return 88;
                case "55/42":    
                    return 109;
                case "72/49":
                case "72/48":
                    return 129;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// Switches on the name as given and on the diameter truncated to int, so 12.9 is treated
        /// as 12. Any miss, whether of profile, diameter or both, leaves Tinst at NaN, so callers
        /// get a NaN moment rather than an exception. For example, "38/17" gives NaN with 20 and 40
        /// Nm with 16.
        /// </summary>
        public PointMoment getTinstGeneral(string profileName, double diameter)
        {
            // NaN marks "no listed value" and carries through into the returned PointMoment.
            double Tinst = double.NaN;

            switch (profileName)
            {

                case "28/15":
                    switch ((int)diameter)
                    {
                        case 8:
                            Tinst = 8;
                            break;
                        case 10:
                            Tinst = 13;
                            break;
                        case 12:
                            Tinst = 15;
                            break;
                        default:
                            break;
                    }

                    break;
                case "38/17":
                    switch ((int)diameter)
                    {
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 40;
                            break;
                        default:
                            break;
                    }
                    break;
                case "40/25":
                case "40/22":
                    switch ((int)diameter)
                    {
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 45;
                            break;
                        default:
                            break;
                    }
                    break;
                case "50/30":
                case "49/30":
                    switch ((int)diameter)
                    {
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 60;
                            break;
                        case 20:
                            Tinst = 75;
                            break;
                        default:
                            break;
                    }
                    break;

                // 53/34 is listed here together with 54/33, while 52/34 has no entry and yields
                // NaN.
                case "53/34":
                case "54/33":
                    switch ((int)diameter)
                    {
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 60;
                            break;
                        case 20:
                            Tinst = 120;
                            break;
                        default:
                            break;
                    }
                    break;
                case "55/42":

                    switch ((int)diameter)
                    {
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 60;
                            break;
                        case 20:
                            Tinst = 120;
                            break;
                        case 24:
                            Tinst = 200;
                            break;
                        default:
                            break;
                    }
                    break;
                case "72/49":
                case "72/48":

                    switch ((int)diameter)
                    {
                        case 20:
                            Tinst = 120;
                            break;
                        case 24:
                            Tinst = 200;
                            break;
                        case 27:
                            Tinst = 300;
                            break;
                        case 30:
                            Tinst = 380;
                            break;
                        default:
                            break;
                    }
                    break;

                
                default:
                    break;
            }

            // The moment is created with PointMoment.Nm, so the table numbers are taken as
            // newton-metres.
            return PointMoment.Create(Tinst, PointMoment.Nm);
        }

        /// <summary>
        /// Keyed by bolt strength class instead of profile: BSC4_6 shares a table with BSCA4_50,
        /// and BSC8_8 with BSCA4_70. The diameter is truncated to int as in getTinstGeneral, and
        /// any other class or diameter gives NaN. For example, BSC8_8 with 20 gives 360 Nm.
        /// </summary>
        public PointMoment getTinstSteelSteel(EBoltStrengthClass bsc, double diameter)
        {
            var Tinst = double.NaN;

            switch (bsc)
            {
                case EBoltStrengthClass.BSC4_6:
                case EBoltStrengthClass.BSCA4_50:
                    switch ((int)diameter)
                    {
                        case 8:
                            Tinst = 8;
                            break;
                        case 10:
                            Tinst = 15;
                            break;
                        case 12:
                            Tinst = 25;
                            break;
                        case 16:
                            Tinst = 65;
                            break;
                        case 20:
                            Tinst = 130;
                            break;
                        case 24:
                            Tinst = 230;
                            break;
                        case 27:
                            Tinst = 340;
                            break;
                        case 30:
                            Tinst = 460;
                            break;
                        default:
                            break;
                    }
                    break;
                case EBoltStrengthClass.BSC8_8:
                case EBoltStrengthClass.BSCA4_70:
                    switch ((int)diameter)
                    {
                        case 8:
                            Tinst = 20;
                            break;
                        case 10:
                            Tinst = 40;
                            break;
                        case 12:
                            Tinst = 70;
                            break;
                        case 16:
                            Tinst = 180;
                            break;
                        case 20:
                            Tinst = 360;
                            break;
                        case 24:
                            Tinst = 620;
                            break;
                        case 27:
                            Tinst = 900;
                            break;
                        case 30:
                            Tinst = 1200;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            return PointMoment.Create(Tinst, PointMoment.Nm);
        }

        /// <summary>
        /// Runs the same query as getNRd_fi_a and reads VRd_fi_a from the first row, scaled by
        /// 1000, or returns 0 when no row comes back.
        /// </summary>
        public double getVRd_fi_a(string profileName, string fireResistance)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFireExposureQuery(EDesignCode.ETAD, profileName, 0, fireResistance), "fireResistance");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 *(double)row["VRd_fi_a"];
                }
            }

            return 0;
        }

        /// <summary>
        /// Bolt-level counterpart of getVRd_fi_a, reading VRd_fi_l with the same 0 fallback.
        /// </summary>
        public double getVRd_fi_l(string profileName, double boltDiameter, string fireResistance)
        {
            var db = ServiceContainer.GetService<IDataBaseService>();

            var reader = db.readDataTable(db.getFireExposureQuery(EDesignCode.ETAD, profileName, boltDiameter, fireResistance), "fireResistance");

            if (reader != null)
            {
                foreach (System.Data.DataRow row in reader.Rows)
                {
                    return 1000 * (double)row["VRd_fi_l"];
                }
            }

            return 0;

        }


        /// <summary>
        /// A name-as-given table like getNRk_s_l, but several entries differ from it; for example,
        /// "40/22" gives 26000 here against 35000 there.
        /// </summary>
        public double getVRk_s_l(string profileName)
        {
            switch (profileName)
            {
                case "28/15":
                    return 9000;
                case "38/17":
                    return 18000;
                case "40/22":
                    return 26000;
                case "40/22P":
                    return 35000;
                case "40/25":
                    return 20000;
                case "50/30":
                    return 40300;
                case "50/30P":
                    return 40300;
                case "49/30":
                    return 31000;
                case "54/33":
                    return 55000;
                case "52/34":
                    return 71500;
                case "55/42":
                    return 104000;
                case "72/49":
                    return 100000;
                case "72/48":
                    return 130000;
                default:
                    throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
            }
        }

        /// <summary>
        /// Never throws: any name not listed, including full names with suffix text other than the
        /// listed "P" variants, falls to the 15375 * 1000 default shared with 28/15 and 38/17. The
        /// products are int constants, all within int range, widened to double on return.
        /// </summary>
        public double getEA(string railProfileName)
        {
            switch (railProfileName)
            {
                case "28/15":
                case "38/17":
                    return 15375*1000;

                case "40/22":
                case "40/25":
                case "40/22P":
                    return 26035 * 1000;

                case "50/30":
                case "49/30":
                case "50/30P":
                    return 30750 * 1000;

                case "52/34":
                case "54/33":
                    return 47970 * 1000;

                case "55/42":
                    return 58220 * 1000;

                case "72/48": 
                case "72/49":
                    return 72775 * 1000;

                case "29/20":
                    return 26035 * 1000;

                case "38/23":
                    return 30750 * 1000;

                case "53/34":
                    return 47970 * 1000;

                case "64/44":
                    return 58220 * 1000;

                case "41/22":
                    return 20500 * 1000;

                default:
                    return 15375 * 1000;
            }
        }

        /// <summary>
        /// Custom rails are detected by "Custom" appearing anywhere in rail.Name (an ordinal,
        /// case-sensitive Contains) and use hef plus a fixed 6, read in mm. All other rails add the
        /// head height of the first anchor, so a non-custom rail needs at least one anchor. For
        /// example, hef 100 mm with a head height of 12 mm gives 112.
        /// </summary>
        public double getH_min(IRail rail)
        {
            var profileName = rail.Profile.Name;

            if (rail.Name.Contains("Custom"))
            {
                return rail.Properties.hef[Linear.mm] + 6;
            }


            return rail.Properties.hef[Linear.mm] + rail.Anchors[0].Properties.Geometry.HeadHeight[Linear.mm];
        }
        #endregion
    }
}
