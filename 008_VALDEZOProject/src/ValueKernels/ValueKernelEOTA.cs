/*
 * Supplies the resistances, partial factors, minimum spacings, heights and displacement values
 * used for channel profiles and their bolts under EDesignCode.EOTA. Most methods are pure lookups:
 * a switch on the profile name string, then on rail material (fv against every other grade,
 * through an sh flag), intended use and performance category, returning literals. The fatigue and
 * fire methods instead query IDataBaseService from the inherited ServiceContainer and return one
 * column of the first row times 1000. getNRks and getM0Rks write corrected values onto the bolt
 * before returning them. Depending on the method, unknown input leads to ArgumentException,
 * NotImplementedException, 0 or NaN.
 */
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Measurement;
using VALDEZO.Contracts.Enum;
using System;
using System.Data;
using System.Linq;

namespace VALDEZO.Project.ValueKernels
{
    /// <summary>
    /// Has no fields of its own. Every value comes from literals in the switches, from the database
    /// service reached through the inherited ServiceContainer, or from the rail and bolt objects
    /// passed in. Without an access modifier the class is internal to its assembly, so outside code
    /// reaches it through IValueKernelEOTA.
    /// </summary>
    class ValueKernelEOTA : AValueKernelBase, IValueKernelEOTA
    {
        #region Constructors

        /// <summary>
        /// Only hands the container to the base class. The database-backed methods below later
        /// resolve IDataBaseService from it on every call, so the container must be able to supply
        /// that service by the time they run.
        /// </summary>
        public ValueKernelEOTA(IApplicationService serviceContainer) : base(serviceContainer)
        {

        }
        #endregion
        #region IValueKernelEOTA Members

        /// <summary>
        /// The result depends on profile and concrete state, and on rail material only for "30/10"
        /// and "30/20". The other profiles read railMaterial not at all. In every case, default
        /// included, the cracked figure is the larger one. For example, "30/20" on fv gives 10.5
        /// cracked and 7.5 uncracked, and on A4 or HCR it gives 9.1 and 6.5.
        /// </summary>
        public double getK12(string profileName, ECrackedConcreteType crackedConcrete, ERailMaterial railMaterial)
        {
            // "sh" is true for every material other than fv, so A4 and HCR are treated alike
            // wherever only this flag is tested.
            bool sh = (railMaterial != ERailMaterial.fv);

            // A C# string switch matches exactly and is case-sensitive. "30/20 " with a trailing
            // space, or "30/20ps", does not match "30/20" or "29/20 PS" and falls to the default
            // pair.
            switch (profileName)
            {
                case "28/15":
                    {
                        return crackedConcrete == ECrackedConcreteType.Cracked ? 6.3 : 4.5;
                    }
                // For "30/10" the fv grade has the higher value in both concrete states: 7.7
                // against 7.3 cracked and 5.5 against 5.2 uncracked. For "30/20" the gap is wider,
                // 10.5 against 9.1 and 7.5 against 6.5.
                case "30/10":
                    {
                        if (crackedConcrete == ECrackedConcreteType.Cracked)
                        {
                            return sh ? 7.3 : 7.7;
                        }
                        else
                        {
                            return sh ? 5.2 : 5.5;
                        }
                    }
                case "30/20":
                    {
                        if (crackedConcrete == ECrackedConcreteType.Cracked)
                        {
                            return sh ? 9.1 : 10.5;
                        }
                        else
                        {
                            return sh ? 6.5 : 7.5;
                        }
                    }
                case "29/20":
                    {
                        return crackedConcrete == ECrackedConcreteType.Cracked ? 8.7 : 6.1;
                    }
                    // "41/22" shares the cracked 8.7 with "29/20" but has 6.5 uncracked instead of
                    // 6.1. "29/20 PS" differs from "29/20" only in the cracked figure, 8.5 against
                    // 8.7.
                    case "41/22":
                    {
                        return crackedConcrete == ECrackedConcreteType.Cracked ? 8.7 : 6.5;
                    }
                case "29/20 PS":
                    {
                        return crackedConcrete == ECrackedConcreteType.Cracked ? 8.5 : 6.1;
                    }
                // Unlike most lookups in this class, an unknown profile does not throw here. It
                // gets the same pair as fv "30/20", 10.5 cracked and 7.5 uncracked, so a
                // misspelled name passes silently.
                default:
                    {
                        return crackedConcrete == ECrackedConcreteType.Cracked ? 10.5 : 7.5;
                    }
            }

        }

        /// <summary>
        /// Delegates to getSmin_s, so both methods return the same number for every diameter and
        /// throw for the same unlisted ones. For example, 16 gives 80 and 14 throws
        /// ArgumentException.
        /// </summary>
        public double getCmin_s(int boltDiameter)
        {
            return getSmin_s(boltDiameter);
        }

        /// <summary>
        /// Builds the fatigue query for this profile with diameter 0 and the stainless flag, then
        /// reads it into a table named "FatigueLoading". It returns the deltaNRd column of the
        /// first row multiplied by 1000, so a stored 2.5 gives 2500. The service is resolved twice,
        /// once to build the query and once to read it. A null table or one with no rows gives 0,
        /// so a caller cannot tell missing data from a stored zero.
        /// </summary>
        public double getDeltaNRd_a(string profileName, bool isStainlessSteel)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFatigueLoadingQuery(EDesignCode.EOTA, profileName, 0, isStainlessSteel),"FatigueLoading");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    // The loop returns on its first pass, so only the first row is used and any
                    // further rows are ignored. The unboxing cast needs the column to hold a boxed
                    // double. A DBNull or another numeric type such as decimal throws
                    // InvalidCastException here instead of returning 0.
                    return (double)row["deltaNRd"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Works like getDeltaNRd_a, except that the bolt diameter goes into the query in place of
        /// 0, so the row can differ per diameter. The first-row, times-1000 and zero-on-empty rules
        /// are the same.
        /// </summary>
        public double getDeltaNRd_l(string profileName, double boltDiameter, bool isStainlessSteel)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFatigueLoadingQuery(EDesignCode.EOTA, profileName, boltDiameter, isStainlessSteel),"FatigueLoading");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    return (double)row["deltaNRd"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Same query and table as getDeltaNRd_a, with diameter 0, but it returns the deltaVRd
        /// column. A single row can therefore serve both the tension and the shear variants for one
        /// profile and stainless flag.
        /// </summary>
        public double getDeltaVRd_a(string profileName, bool isStainlessSteel)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFatigueLoadingQuery(EDesignCode.EOTA, profileName, 0, isStainlessSteel), "FatigueLoading");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    // As in the tension variant, only the first row counts. A non-double value in
                    // deltaVRd throws instead of giving 0.
                    return (double)row["deltaVRd"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Works like getDeltaVRd_a with the bolt diameter passed to the query. A diameter that has
        /// no row gives an empty table and therefore 0, not an exception.
        /// </summary>
        public double getDeltaVRd_l(string profileName, double boltDiameter, bool isStainlessSteel)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFatigueLoadingQuery(EDesignCode.EOTA, profileName, boltDiameter, isStainlessSteel), "FatigueLoading");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    return (double)row["deltaVRd"] * 1000;
                }
            }

            return 0;
        }        
        /// <summary>
        /// Characteristic flexural resistance of the channel. Two different tests pick the value
        /// here. Some profiles check for A4 explicitly, so HCR gets the fv figure. Others use
        /// "sh", so A4 and HCR share one figure.
        /// </summary>
        public double getMRk_s_flex(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);

            // intendedUse is read only in the three PS cases that test for EvaluationReport, and
            // every other case ignores it. Unlike getK12, an unlisted name throws
            // ArgumentException here instead of falling back to a default pair.
            switch (profileName)
            {
                // Only A4 gets the higher value; HCR and fv both return 317.
                case "28/15":
                    {
                        // Trace for "28/15": A4 returns 432, while HCR fails the A4 test and
                        // returns 317 like fv. Profiles that use sh instead would give HCR the A4
                        // figure.
                        return railMaterial == ERailMaterial.A4 ? 432 : 317;
                    }
                case "30/10":
                    {
                        return sh ? 319 : 364;
                    }
                case "30/20":
                    {
                        return sh ? 575 : 583;
                    }
                case "38/17":
                    {
                        return railMaterial == ERailMaterial.A4 ? 836 : 580;
                    }
                case "40/25":
                    {
                        return railMaterial == ERailMaterial.A4 ? 1262 : 1071;
                    }
                // "40/22" and "40/22P" return 1389 for every grade, as do the later single-value
                // cases "50/30", "50/30P", "52/34", "54/33", "55/42", "72/48" and "72/49".
                // Material plays no part for them.
                case "40/22":
                    {
                        return 1389;
                    }
                case "40/22P":
                    {
                        return 1389;
                    }
                case "49/30":
                    {
                        return railMaterial == ERailMaterial.A4 ? 2528 : 1673;
                    }
                case "50/30":
                    {
                        return 2803;
                    }
                case "50/30P":
                    {
                        return 2803;
                    }
                case "52/34":
                    {
                        return 3373;
                    }
                case "54/33":
                    {
                        return 2984;
                    }
                case "55/42":
                    {
                        return 6447;
                    }
                case "72/48":
                    {
                        return 8593;
                    }
                case "72/49":
                    {
                        return 8617;
                    }
                // The PS profiles list an A4/HCR value only for high seismic use. For other
                // uses those materials return 0, meaning "no value", while fv keeps its own
                // figure.
                case "53/34 PS":
                    {
                        // Trace for "53/34 PS": A4 or HCR with EvaluationReport returns 3608. The
                        // same grades with ETA skip the if and reach the ternary, which gives 0.
                        // fv skips the if because sh is false and gets 4069 under any use.
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 3608;
                        }

                        return sh ? 0 : 4069;
                    }
                // These profiles have no value for A4 or HCR and return 0 for them.
                case "29/20":
                    {
                        return sh ? 0 : 873;
                    }
                // The plain "38/23", "53/34" and "64/44" give the higher grades the same figures,
                // 1670, 3608 and 7922, that their PS variants return only under EvaluationReport,
                // but here with no intendedUse condition.
                case "38/23":
                    {
                        return sh ? 1670 : 1497;
                    }
                case "41/27":
                    {
                        return sh ? 0 : 2289;
                    }
                case "53/34":
                    {
                        return sh ? 3608 : 3452;
                    }
                case "64/44":
                    {
                        return sh ? 7922 : 6935;
                    }
                case "41/22":
                    {
                        return sh ? 749 : 733;
                    }
                case "29/20 PS":
                    {
                        return sh ? 0 : 872;
                    }
                case "38/23 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 1670;
                        }

                        return sh ? 0 : 1663;
                    }
                case "41/27 PS":
                    {
                        return sh ? 0 : 2289;
                    }
                case "64/44 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 7922;
                        }

                        return sh ? 0 : 7183;
                    }
                default:
                    {
                        // The message carries the name exactly as passed, which helps to spot case
                        // or spacing differences that the exact string match rejects.
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                    }
            }
            
        }
        /// <summary>
        /// Reads the fire-exposure query for the profile, diameter 0 and the fireResistance string
        /// into a table named "fireResistance", and returns the NRd_fi_a column of the first row
        /// times 1000. The fireResistance string is handed to getFireExposureQuery as given. As
        /// with the fatigue methods, a null or empty table gives 0.
        /// </summary>
        public double getNRd_fi_a(string profileName, string fireResistance)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFireExposureQuery(EDesignCode.EOTA,profileName,0, fireResistance),"fireResistance");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    // Only the first row is read, and the column must hold a double for the
                    // unboxing cast to succeed.
                    return (double)row["NRd_fi_a"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Like getNRd_fi_a, but it passes the bolt diameter and returns the NRd_fi_l column. It
        /// reuses the table name "fireResistance", so both variants read into tables of the same
        /// name.
        /// </summary>
        public double getNRd_fi_l(string profileName, double boltDiameter, string fireResistance)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFireExposureQuery(EDesignCode.EOTA, profileName,boltDiameter, fireResistance),"fireResistance");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    return (double)row["NRd_fi_l"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Values are written either as literals or as 1000 times a smaller figure. For example,
        /// "30/10" on HCR gives 1000 * 12.6 = 12600, and on fv it gives 11000. Unlisted profiles
        /// throw ArgumentException. intendedUse matters only in the three PS cases with an
        /// EvaluationReport branch.
        /// </summary>
        public double getN0Rk_s_l(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "28/15":
                    {
                        // Three grades are listed separately here. Any material that is neither
                        // HCR nor A4 takes the fv value of 9000.
                        switch (railMaterial)
                        {
                            case ERailMaterial.HCR:
                                {
                                    return 12700;
                                }
                            case ERailMaterial.A4:
                                {
                                    return 16100;
                                }
                            default:
                                {
                                    return 9000;
                                }
                        }
                    }
                case "30/10":
                    {
                        // "30/10" and "30/20" use sh, so A4 and HCR share 12600 and 20900, while
                        // fv gets 11000 and 18900.
                        return 1000*(sh ? 12.6 : 11);
                    }
                case "30/20":
                    {
                        return 1000*(sh ? 20.9 : 18.9);
                    }
                case "38/17":
                    {
                        switch (railMaterial)
                        {
                            case ERailMaterial.HCR:
                                {
                                    return 22600;
                                }
                            case ERailMaterial.A4:
                                {
                                    return 35400;
                                }
                            default:
                                {
                                    return 18000;
                                }
                        }
                    }
                // "40/25" returns 20000 for every grade here, although getMRk_s_flex gives A4 a
                // different value for it.
                case "40/25":
                    {
                        return 20000;
                    }
                case "40/22":
                    {
                        return 38000;
                    }
                case "40/22P":
                    {
                        return 38000;
                    }
                // Only A4 differs here; HCR shares the fv value.
                case "49/30":
                    {
                        return railMaterial == ERailMaterial.A4 ? 35300 : 31000;
                    }
                case "50/30":
                    {
                        return 43000;
                    }
                case "50/30P":
                    {
                        return 43000;
                    }
                case "52/34":
                    {
                        return 72000;
                    }
                // As with "49/30", only A4 gets the higher value, 56500. HCR and fv share 55000.
                case "54/33":
                    {
                        return railMaterial == ERailMaterial.A4 ? 56500 : 55000; 
                    }
                case "55/42":
                    {
                        return 110000;
                    }
                case "72/48":
                    {
                        return 120000;
                    }
                case "72/49":
                    {
                        return 100000;
                    }
                // For A4 or HCR, high seismic use returns 70000. Every other use returns 0 for
                // those grades, and fv always gets 82500.
                case "53/34 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 70000; 
                        }

                        return (sh ? 0 : 82.5) * 1000;
                    }
                // "29/20", "41/27", "29/20 PS" and "41/27 PS" give 0 to every grade other than fv,
                // whatever intendedUse is. Only fv receives 22900 or 53600.
                case "29/20":
                    {
                        return 1000 * (sh ? 0 : 22.9);
                    }
                case "38/23":
                    {
                        return 1000 * (sh ? 40 : 39.3);
                    }
                case "41/27":
                    {
                        return 1000 * (sh ? 0 : 53.6);
                    }
                case "53/34":
                    {
                        return 1000 * (sh ? 70 : 82.5);
                    }
                case "64/44":
                    {
                        return 1000 * (sh ? 94.4 : 119.5);
                    }
                case "41/22":
                    {
                        return 1000 * (sh ? 26.1 : 20.1);
                    }
                case "29/20 PS":
                    {
                        return 1000 * (sh ? 0 : 22.9);
                    }
                case "38/23 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 40000;
                        }

                        return 1000 * (sh ? 0 : 39.3);
                    }
                case "41/27 PS":
                    {
                        return 1000 * (sh ? 0 : 53.6);
                    }
                case "64/44 PS":
                    {
                        // Trace for "64/44 PS": A4 with EvaluationReport gives 94400, the same as
                        // the higher-grade figure of plain "64/44". fv gives 106.1 * 1000 = 106100
                        // under any use, below the 119500 of plain "64/44".
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 94400;
                        }

                        return (sh ? 0 : 106.1)*1000;
                    }
                default:
                    {
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                    }
            }
        }        
        /// <summary>
        /// Cracked concrete returns 1 before the edge type is read, so the factor varies only for
        /// uncracked concrete. rail is dereferenced only in the first edge case, so a null rail
        /// passes for cracked concrete and for the other edge types.
        /// </summary>
        public double getPsi_reV(IRail rail, EConcreteEdgeFailureType concreteEdgeFailure, ECrackedConcreteType crackedConcrete)
        {
            if (crackedConcrete == ECrackedConcreteType.Cracked)
            {
                return 1;
            }

            switch (concreteEdgeFailure)
            {
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    // Hch is read in mm. The bound 40.0001 lets 40 and anything up to 0.0001 above
                    // it take 1.4, so 40 mm gives 1.4 and 45 mm gives 1.
                    return rail.Properties.Hch.get_Value(Linear.mm) <= 40.0001 ? 1.4 : 1;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return 1.2;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                // CrackedConcreteWithoutReinforcement and any unlisted enum value share the
                // default of 1.
                default:
                    return 1;
            }
        }
        /// <summary>
        /// Each listed diameter maps to five times itself, from 6 to 30 up to 30 to 150, with 27
        /// giving 135. Any other integer, such as 14 or 0, throws ArgumentException. The table is
        /// not extended by the same rule.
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
                    {
                        throw new ArgumentException(string.Format("Boltdiameter {0} not found.", boltDiameter));
                    }
            }
        }
        /// <summary>
        /// Names grouped in one case share a value. For example, "40/25" and "40/22" both give 65,
        /// and "50/30" and "49/30" both give 81. Each PS profile listed gives the same value as its
        /// plain form. "53/34 PS", "40/22P" and "50/30P" have no case, so if the shortened name is
        /// one of these it throws ArgumentException.
        /// </summary>
        public double getS1N(string profileName)
        {
            // The parameter is overwritten with the result of the inherited GetShortRailName
            // before matching. The exception message therefore shows the shortened name, not the
            // one the caller passed.
            profileName = GetShortRailName(profileName);
            switch (profileName)
            {
                case "28/15":
                    return 42;
                case "30/10":
                    return 55;
                case "30/20":
                    return 58;
                case "38/17":
                    return 52;
                case "40/25":
                case "40/22":
                    return 65;
                case "50/30":
                case "49/30":
                    return 81;
                case "54/33":
                case "52/34":
                    return 88;
                case "55/42":
                    return 109;
                case "72/49":
                case "72/48":
                    return 129;
                case "53/34":
                    return 105;
                case "29/20":
                case "29/20 PS":
                    return 58;
                case "38/23":
                case "38/23 PS":
                    return 76;
                case "41/27":
                case "41/27 PS":
                    return 80;
                case "64/44":
                case "64/44 PS":
                    return 128;
                case "41/22":
                    return 83;
                default:
                    {
                        throw new ArgumentException(string.Format("Profile {0} not found.", profileName));
                    }
            }
        }
        /// <summary>
        /// The Obsolete attribute has its error flag set to true, so any code that calls this
        /// method fails to compile. The body below returns a PointMoment in Nm that is looked up by
        /// profile and truncated diameter.
        /// </summary>
        [Obsolete("Der Wert wird aktuell nicht mehr benötigt!", true)]
        public PointMoment getTinstGeneral(string profileName, double diameter)
        {
            // NaN is the result for any profile or diameter not listed, for example "28/15" with
            // 16, or "40/22P" with any diameter. It is wrapped into a PointMoment instead of
            // raising an error.
            double ergValue = double.NaN;            
            switch (profileName)
            {
                case "28/15":
                    {
                        // The (int) cast truncates toward zero, so 12.9 selects case 12 and 7.9
                        // matches nothing and leaves NaN.
                        switch ((int)diameter)
                        {
                            case 8:
                                ergValue = 8;
                                break;
                            case 10:
                                ergValue = 13;
                                break;
                            case 12:
                                ergValue = 15;
                                break;
                        }
                        break;
                    }
                case "38/17":
                    {
                        switch ((int)diameter)
                        {
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 40;
                                break;
                        }
                        break;
                    }
                // "40/25" and "40/22" share one table, as do the other paired cases below. Within
                // the listed diameters the values rise with diameter, for example 15, 25 and 45
                // here.
                case "40/25":
                case "40/22":
                    {
                        switch ((int)diameter)
                        {
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 45;
                                break;
                        }
                        break;
                    }
                case "49/30":
                case "50/30":
                    {
                        switch ((int)diameter)
                        {
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 60;
                                break;
                            case 20:
                                ergValue = 75;
                                break;
                        }
                        break;
                    }
                case "53/34":
                case "54/33":
                    {
                        switch ((int)diameter)
                        {
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 60;
                                break;
                            case 20:
                                ergValue = 120;
                                break;
                        }
                        break;
                    }
                case "55/42":
                    {
                        switch ((int)diameter)
                        {
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 60;
                                break;
                            case 20:
                                ergValue = 120;
                                break;
                            case 24:
                                ergValue = 200;
                                break;
                        }
                        break;
                    }
                case "72/48":
                case "72/49":
                    {
                        switch ((int)diameter)
                        {
                            case 20:
                                ergValue = 120;
                                break;
                            case 24:
                                ergValue = 200;
                                break;
                            case 27:
                                ergValue = 300;
                                break;
                            case 30:
                                ergValue = 380;
                                break;
                        }
                        break;
                    }
                // "53/34 PS" lists only 16 and 20, at 185 and 235, both above the 60 and 120 of
                // "53/34" at those diameters.
                case "53/34 PS":
                    {
                        switch ((int)diameter)
                        {
                            case 16:
                                ergValue = 185;
                                break;
                            case 20:
                                ergValue = 235;
                                break;
                        }

                        break;
                    }
            }
            // The method builds a fresh PointMoment from ergValue on every call. No path throws,
            // so an unknown input shows up only as NaN in the result.
            return PointMoment.Create(ergValue, PointMoment.Nm);
        }
        /// <summary>
        /// Also fails to compile at any call site because of the error flag. The body looks up by
        /// strength class and truncated diameter.
        /// </summary>
        [Obsolete("Der Wert wird aktuell nicht mehr benötigt!", true)]
        public PointMoment getTinstSteelSteel(EBoltStrengthClass bsc, double diameter)
        {
            double ergValue = double.NaN;
            // 4.6 shares a table with A4-50, and 8.8 shares one with A4-70. Any other class,
            // HCR-50 among them, matches no case and keeps NaN.
            switch (bsc)
            {
                case EBoltStrengthClass.BSC4_6:
                case EBoltStrengthClass.BSCA4_50:
                    {
                        switch ((int)diameter)
                        {
                            case 8:
                                ergValue = 8;
                                break;
                            case 10:
                                ergValue = 15;
                                break;
                            case 12:
                                ergValue = 25;
                                break;
                            case 16:
                                ergValue = 65;
                                break;
                            case 20:
                                ergValue = 130;
                                break;
                            case 24:
                                ergValue = 230;
                                break;
                            case 27:
                                ergValue = 340;
                                break;
                            case 30:
                                ergValue = 460;
                                break;
                        }
                        break;
                        
                    }
                // At M12 this table gives 70 against the 25 of the 4.6/A4-50 table. At M30 it
                // gives 1200 against 460.
                case EBoltStrengthClass.BSC8_8:
                case EBoltStrengthClass.BSCA4_70:
                    {
                        switch ((int)diameter)
                        {
                            case 8:
                                ergValue = 20;
                                break;
                            case 10:
                                ergValue = 40;
                                break;
                            case 12:
                                ergValue = 70;
                                break;
                            case 16:
                                ergValue = 180;
                                break;
                            case 20:
                                ergValue = 360;
                                break;
                            case 24:
                                ergValue = 620;
                                break;
                            case 27:
                                ergValue = 900;
                                break;
                            case 30:
                                ergValue = 1200;
                                break;
                        }
                        break;
                    }
            }
            // As in getTinstGeneral, an unknown class or a diameter such as 14 gives a NaN
            // PointMoment instead of an exception.
            return PointMoment.Create(ergValue, PointMoment.Nm);
        }        
        /// <summary>
        /// Reads the same "fireResistance" query as getNRd_fi_a, with diameter 0, but returns the
        /// VRd_fi_a column times 1000. A null or empty table gives 0.
        /// </summary>
        public double getVRd_fi_a(string profileName, string fireResistance)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFireExposureQuery(EDesignCode.EOTA, profileName,0, fireResistance), "fireResistance");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    return (double)row["VRd_fi_a"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Passes the bolt diameter to the fire-exposure query and returns VRd_fi_l times 1000 from
        /// the first row, or 0 when there is no row.
        /// </summary>
        public double getVRd_fi_l(string profileName, double boltDiameter, string fireResistance)
        {
            DataTable loading = ServiceContainer.GetService<IDataBaseService>().readDataTable(
                ServiceContainer.GetService<IDataBaseService>().getFireExposureQuery(EDesignCode.EOTA, profileName,boltDiameter, fireResistance), "fireResistance");

            if (loading != null)
            {
                foreach (DataRow row in loading.Rows)
                {
                    return (double)row["VRd_fi_l"] * 1000;
                }
            }

            return 0;
        }
        /// <summary>
        /// Follows the same layout as getN0Rk_s_l, but several figures differ. "28/15" on A4 gives
        /// 18000 here against 16100 there, and "49/30" separates HCR at 35300 from A4 at 58900
        /// instead of treating HCR like fv. Unlisted profiles throw ArgumentException.
        /// </summary>
        public double getV0Rk_s_l(string profileName, ERailMaterial railMaterial, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "28/15":
                    {
                        switch (railMaterial)
                        {
                            case ERailMaterial.HCR:
                                {
                                    return 12700;
                                }
                            case ERailMaterial.A4:
                                {
                                    return 18000;
                                }
                            default:
                                {
                                    return 9000;
                                }
                        }
                    }
                case "30/10":
                    {
                        // "30/10" on fv gives 10200 here, against 11000 in getN0Rk_s_l, while the
                        // higher grades give 12600 in both.
                        return 1000*(sh ? 12.6 : 10.2);
                    }
                case "30/20":
                    {
                        return 1000*(sh ? 20.9 : 18.9);
                    }
                case "38/17":
                    {
                        switch (railMaterial)
                        {
                            case ERailMaterial.HCR:
                                {
                                    return 22600;
                                }
                            case ERailMaterial.A4:
                                {
                                    return 30000;
                                }
                            default:
                                {
                                    return 18000;
                                }
                        }
                        
                    }
                case "40/25":
                    {
                        // For this profile only A4 has the higher value, while HCR shares the
                        // fv value.
                        return railMaterial == ERailMaterial.A4 ? 31000 : 20000;
                    }
                case "40/22":
                    {
                        return 35000;
                    }
                case "40/22P":
                    {
                        return 35000;
                    }
                case "49/30":
                    {
                        switch (railMaterial)
                        {
                            case ERailMaterial.HCR:
                                {
                                    return 35300;
                                }
                            case ERailMaterial.A4:
                                {
                                    return 58900;
                                }
                            default:
                                {
                                    return 31000;
                                }
                        }
                    }
                case "50/30":
                    {
                        return 52000;
                    }
                // Here "50/30P" gets 59000 and "50/30" gets 52000, while getN0Rk_s_l returns 43000
                // for both.
                case "50/30P":
                    {
                        return 59000;
                    }
                case "52/34":
                    {
                        return 78000;
                    }
                case "54/33":
                    {
                        return railMaterial == ERailMaterial.A4 ? 56500 : 55000;
                    }
                case "55/42":
                    {
                        return 110000;
                    }
                case "72/48":
                    {
                        return 146000;
                    }
                case "72/49":
                    {
                        return 100000;
                    }
                // High seismic use with the higher grade returns 95500. That grade otherwise gets
                // 0, and fv gets 101100.
                case "53/34 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 95500;
                        }

                        return 1000 * (sh ? 0 : 101.1);
                    }
                    case "29/20":
                    {
                        return 1000*(sh ? 0 : 20.1);
                    }
                    // For "38/23" and "41/22" the fv figure exceeds the higher-grade one here:
                    // 43900 against 39000, and 29700 against 22600.
                    case "38/23":
                    {
                        return 1000 * (sh ? 39 : 43.9);
                    }
                    case "41/27":
                    {
                        return 1000 * (sh ? 0 : 53.6);
                    }
                    case "53/34":
                    {
                        return 1000 * (sh ? 95.5 : 101.1);
                    }
                    case "64/44":
                    {
                        return 1000*(sh ? 94.4 : 156.3);
                    }
                    case "41/22":
                    {
                        return 1000 * (sh ? 22.6 : 29.7);
                    }
                // "29/20 PS" on fv gives 22900, against the 20100 of plain "29/20".
                case "29/20 PS":
                    {
                        return 1000*(sh ? 0 : 22.9);
                    }
                    case "38/23 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 38900;
                        }

                        return 1000 * (sh ? 0 : 43.9);
                    }
                    case "41/27 PS":
                    {
                        return 1000 * (sh ? 0 : 53.6);
                    }
                    // Trace for "64/44 PS": A4 with EvaluationReport gives 94400. A4 with ETA
                    // gives 0, and fv gives 156300 under any use, the same as plain "64/44".
                    case "64/44 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 94400;
                        }

                        return 1000*(sh ? 0 : 156.3);
                    }
                default:
                    {
                        throw new ArgumentException(String.Format("Profile {0} not found.", profileName));
                    }
            }
        }
        /// <summary>
        /// Each listed result is a per-profile base plus hnom, which is 10. For example, "30/20"
        /// gives 84 + 10 = 94 and "29/20 PS" gives 170. Unlisted profile names throw
        /// ArgumentException.
        /// </summary>
        public double getH_nom(IRail rail)
        {
            double hnom = 10.0;

            string profileName = rail.Profile.Name;
            // The custom test looks at rail.Name, while the table below matches rail.Profile.Name.
            // Contains is case-sensitive, so a name with "custom" in lower case goes to the table.
            // The custom result is hef read in mm plus 6 plus hnom, so hef 80 gives 96.
            if (rail.Name.Contains("Custom"))
            {
                return rail.Properties.hef[Linear.mm] + 6 + hnom;
            }

            switch (profileName)
            {
                case "28/15":
                    return 50 + hnom;
                case "30/10":
                    return 50 + hnom;
                case "30/20":
                    return 84 + hnom;
                case "38/17":
                    return 82 + hnom;
                case "40/25":
                    return 89 + hnom;
                case "40/22":
                    return 87 + hnom;
                case "40/22P":
                    return 97 + hnom;
                case "49/30":
                    return 103 + hnom;
                case "50/30":
                    return 102 + hnom;
                case "50/30P":
                    return 112 + hnom;
                case "52/34":
                    return 164 + hnom;
                case "54/33":
                    return 161 + hnom;
                case "55/42":
                    return 185 + hnom;
                case "72/48":
                    return 191 + hnom;
                case "72/49":
                    return 189 + hnom;
                case "53/34 PS":
                    return 177 + hnom;
                case "29/20":
                    return 91 + hnom;
                case "38/23":
                    return 99 + hnom;
                case "41/27":
                    return 158 + hnom;
                case "53/34":
                    return 165 + hnom;
                case "64/44":
                    return 187 + hnom;
                case "41/22":
                    return 91 + hnom;
                case "29/20 PS":
                    return 160 + hnom;
                case "38/23 PS":
                    return 163 + hnom;
                case "41/27 PS":
                    return 167 + hnom;
                case "64/44 PS":
                    return 184 + hnom;
                default:
                    {
                        throw new ArgumentException(String.Format("Profile {0} not found.", profileName));
                    }
            }
        }
        /// <summary>
        /// For custom rails it computes the same hef + 6 + 10 as getH_nom, so both methods agree
        /// there. Listed profiles use separate literals. For example, "30/20" gives 90 here against
        /// 94 from getH_nom, and "28/15" gives 55 against 60.
        /// </summary>
        public double getH_min(IRail rail)
        {
            string profileName = rail.Profile.Name;
            if (rail.Name.Contains("Custom"))
            {
                return rail.Properties.hef[Linear.mm] + 6 + 10;
            }

            switch (profileName)
            {
                case "28/15":
                    return 55;
                case "30/10":
                    return 55;
                case "30/20":
                    return 90;
                case "38/17":
                    return 90;
                case "40/25":
                    return 90;
                case "40/22":
                    return 90;
                case "40/22P":
                    return 105;
                case "49/30":
                    return 105;
                case "50/30":
                    return 105;
                case "50/30P":
                    return 120;
                case "52/34":
                    return 170;
                case "54/33":
                    return 170;
                case "55/42":
                    return 190;
                case "72/48":
                    return 195;
                case "72/49":
                    return 195;
                case "53/34 PS":
                    return 190;
                case "29/20":
                    return 125;
                case "38/23":
                    return 125;
                case "41/27":
                    return 170;
                case "53/34":
                    return 200;
                case "64/44":
                    return 200;
                case "41/22":
                    return 125;
                case "29/20 PS":
                    return 170;
                case "38/23 PS":
                    return 173;
                case "41/27 PS":
                    return 177;
                case "64/44 PS":
                    return 200;
                default:
                    {
                        throw new ArgumentException(String.Format("Profile {0} not found.", profileName));
                    }
            }
        }
        /// <summary>
        /// Profiles share values in groups. "30/10", "38/17", "29/20" and "41/22" all give
        /// 17703000, and both the 40- and the 50-series give 32970000. An unlisted name returns
        /// 15375000 instead of throwing, so a misspelled profile gets a value silently.
        /// </summary>
        public double getEA(string railProfileName)
        {
            switch (railProfileName)
            {
                case "28/15":
                    return 12180000;
                case "38/17":
                    return 17703000;
                case "30/10":
                    return 17703000;
                case "30/20":
                    return 30200000;
                case "40/22":
                case "40/25":
                case "40/22P":
                    return 32970000;
                case "50/30":
                case "49/30":
                case "50/30P":
                    return 32970000;
                case "52/34":
                case "54/33":
                    return 51450000;
                case "55/42":
                    return 51450000;
                case "72/48":
                case "72/49":
                    return 74130000;
                case "29/20":
                case "29/20 PS":
                    return 17703000;
                case "38/23":
                case "38/23 PS":
                    return 32970000;
                case "64/44":
                case "64/44 PS":
                    return 74130000;
                case "41/22":
                    return 17703000;
                case "53/34":
                case "53/34 PS":
                    return 51450000;
                case "41/27":
                case "41/27 PS":
                    return 32970000;
                default:
                    return 15375000;
            }

        }
        /// <summary>
        /// Only the newer profiles and "40/22P" have cases. Every other profile, such as "28/15" or
        /// "50/30", returns 0 through the default, as do the grades that are set to 0.
        /// performanceCategory is not read, and rail is read only for "40/22P".
        /// </summary>
        public double getVsa_x(string railProfileName, ERailMaterial railMaterial, IRail rail,EPerformanceCategory performanceCategory,EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);

            switch (railProfileName)
            {
                case "29/20":
                    return 1000*(sh ? 0 : 12);
                case "38/23":
                    // For "38/23", "53/34" and "64/44" both arms hold the same number, so fv and
                    // the higher grades get 18800, 33900 and 60000 alike.
                    return 1000 * (sh ? 18.8d : 18.8);
                case "41/27":
                    return 1000 * (sh ? 0 : 32.4);
                case "53/34":
                    return 1000 * (sh ? 33.9 : 33.9);
                case "64/44":
                    return 1000 * (sh ? 60 : 60);
                case "41/22":
                    return 1000 * (sh ? 13.5 : 12);
                case "29/20 PS":
                    return 1000 * (sh ? 0 : 14.8);
                case "38/23 PS":
                    {
                        // Trace for "38/23 PS": A4 with EvaluationReport gives 22200, the same as
                        // fv. A4 with ETA gives 0. The "53/34 PS" and "64/44 PS" branches repeat
                        // this shape with 48200 and 64300.
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 22200;
                        }

                        return 1000 * (sh ? 0 : 22.2);
                    }
                case "41/27 PS":
                    return 1000 * (sh ? 0 : 38.6);
                case "53/34 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 48200;
                        }

                        return 1000 * (sh ? 0 : 48.2);
                    }
                case "64/44 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 64300;
                        }

                        return 1000 * (sh ? 0 : 64.3);
                    }
                case "40/22P":
                    {
                        // This value exists only for fv in default use and only when every bolt
                        // is of the HSR type. All() is true for a rail without bolts, so such a
                        // rail also gets 18600. A null rail gives 0.
                        if (rail != null && !sh && intendedUse == EIntendedUse.ETA)
                        {
                            // rail.Bolts must be non-null, and so must each bolt's Name, because
                            // Contains is called on it. The HSR match is case-sensitive and finds
                            // the substring anywhere in the name.
                            if (rail.Bolts.All(n => n.Name.Contains("HSR")))
                            {
                                return 18600;
                            }
                        }

                        return 0;
                    }
                default:
                    return 0;
            }
            
        }
        /// <summary>
        /// Has the same layout and default of 0 as getVsa_x, with its own figures. For example,
        /// "41/22" gives 15700 for the higher grades and 10900 for fv. In each PS case with an
        /// EvaluationReport branch, that branch returns the fv figure, so all grades match under
        /// that use, such as 46700 for "38/23 PS".
        /// </summary>
        public double getVsc_x(string railProfileName, ERailMaterial railMaterial,IRail rail, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);

            switch (railProfileName)
            {
                case "29/20":
                    return 1000 * (sh ? 0 : 13.7);
                case "38/23":
                    return 1000 * (sh ? 24 : 21.6);
                case "41/27":
                    return 1000 * (sh ? 0 : 32.2);
                case "53/34":
                    return 1000 * (sh ? 33 : 35.8);
                case "64/44":
                    return 1000 * (sh ? 56.6 : 63.7);
                case "41/22":
                    return 1000 * (sh ? 15.7 : 10.9);
                case "29/20 PS":
                    // "29/20 PS" on fv gives 46700 here, far above the 13700 of plain "29/20". The
                    // higher grades get 0 for both.
                    return 1000 * (sh ? 0 : 46.7);
                case "38/23 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 46700;
                        }

                        return 1000 * (sh ? 0 : 46.7);
                    }
                case "41/27 PS":
                    return 1000 * (sh ? 0 : 58.3);
                case "53/34 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 68000;
                        }

                        return 1000 * (sh ? 0 : 68);
                    }
                case "64/44 PS":
                    {
                        if (sh && intendedUse == EIntendedUse.EvaluationReport)
                        {
                            return 77800;
                        }

                        return 1000 * (sh ? 0 : 77.8);
                    }
                case "40/22P":
                    {
                        // Uses the same rail, grade, use and HSR test as the "40/22P" branch of
                        // getVsa_x, but returns 17400 instead of 18600.
                        if (rail != null && !sh && intendedUse == EIntendedUse.ETA)
                        {
                            if (rail.Bolts.All(n => n.Name.Contains("HSR")))
                            {
                                return 17400;
                            }
                        }

                        return 0;
                    }
                default:
                    return 0;
            }
        }
        /// <summary>
        /// The diameter is read in mm and truncated to int, so 15.9 counts as 15 and matches
        /// nothing. Each profile case admits only its listed diameters. Any other diameter breaks
        /// out, and the method returns 0, as it does for profiles without a case. Trace: "53/34"
        /// with M20 gives 51700 on A4 and 39500 on fv, and with M24 it gives 0.
        /// </summary>
        public double getVRksl_x(string railProfileName, ERailMaterial railMaterial, Linear boltsDiameter,IRail rail, EIntendedUse intendedUse)
        {
            var bd = (int)boltsDiameter.get_Value(Linear.mm);
            bool sh = (railMaterial != ERailMaterial.fv);

            switch (railProfileName)
            {
                case "29/20":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    return (railMaterial == ERailMaterial.fv) ? 12600 : 0;
                                }
                        }
                        break;
                    }
                case "38/23":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    // fv gives 23600 for both diameters. The higher grades have
                                    // a value only for M16 and return 0 for M12.
                                    return railMaterial == ERailMaterial.fv ? 23600 : bd == 16 ? 24900 : 0;
                                }
                        }                        
                        break;
                    }
                case "41/27":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    // Only fv has values here, 32000 for M16 and 23600 for M12.
                                    // Any other material gives 0.
                                    return railMaterial == ERailMaterial.fv ? bd == 16 ? 32000 : bd == 12 ? 23600 : 0 : 0;
                                }
                        }
                        break;
                    }
                // The grade order is reversed between "53/34" and "64/44". On "53/34" the higher
                // grade beats fv, 51700 against 39500, and on "64/44" it falls below, 68800
                // against 85800.
                case "53/34":
                    {
                        switch (bd)
                        {
                            case 16:
                            case 20:
                                {
                                    return railMaterial == ERailMaterial.fv ? 39500 : 51700;
                                }
                        }

                        break;
                    }
                case "64/44":
                    {
                        switch (bd)
                        {
                            case 20:
                            case 24:
                                {
                                    return railMaterial == ERailMaterial.fv ? 85800 : 68800;
                                }
                        }
                        break;
                    }
                // "41/22" gives fv 14400 and the higher grades 12100 for both M12 and M16. Other
                // diameters return 0.
                case "41/22":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    return railMaterial == ERailMaterial.fv ? 14400 : 12100;
                                }
                        }
                        break;
                    }
                case "29/20 PS":
                    {
                        // Unlike "29/20", the PS variant admits only M12, so M16 on "29/20 PS"
                        // returns 0 even for fv.
                        if (bd == 12)
                        {
                            return (railMaterial == ERailMaterial.fv) ? 12600 : 0;
                        }
                        break;
                    }
                case "38/23 PS":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    if (sh && intendedUse == EIntendedUse.EvaluationReport)
                                    {
                                        return 23600;
                                    }

                                    // With any use other than EvaluationReport the higher grades
                                    // get 0 and fv gets 25400. For example, fv M16 with ETA gives
                                    // 25400, above the 23600 of plain "38/23".
                                    return railMaterial == ERailMaterial.fv ? 25400 : 0;
                                }
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    // fv gives 32100 for M16 and 27200 for M12, compared with
                                    // 32000 and 23600 for plain "41/27". Every other grade gets 0.
                                    return railMaterial == ERailMaterial.fv ? bd == 16 ? 32100 : bd == 12 ? 27200 : 0 : 0;
                                }
                        }
                        break;
                    }
                case "53/34 PS":
                    {
                        switch (bd)
                        {
                            case 16:
                            case 20:
                                {
                                    if (sh && intendedUse == EIntendedUse.EvaluationReport)
                                    {
                                        return 51700;
                                    }

                                    // fv M16 or M20 with any use gives 59000. A4 gives 51700 only
                                    // under EvaluationReport, and 0 otherwise.
                                    return 1000 * (sh ? 0 : 59);
                                }
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (bd)
                        {
                            case 20:
                            case 24:
                                {
                                    if (sh && intendedUse == EIntendedUse.EvaluationReport)
                                    {
                                        return 68800;
                                    }

                                    return 1000 * (sh ? 0 : 85.8);
                                }
                        }
                        break;
                    }
                case "40/22P":
                    {
                        // The value is valid only for M16 bolts on fv in default use, with every
                        // bolt of the HSR type.
                        if (rail != null && !sh && bd == 16 && intendedUse == EIntendedUse.ETA)
                        {
                            if (rail.Bolts.All(n => n.Name.Contains("HSR")))
                            {
                                return 13500;
                            }
                        }

                        return 0;
                    }
            }


            // This final 0 is reached by every profile without a case and by every diameter that a
            // case did not accept.
            return 0;
        }
        /// <summary>
        /// Switches on bolt.Profile.Name and, for two profiles, writes a new NRkss onto the bolt
        /// before returning it, so the call changes the bolt. The written value depends only on
        /// material, diameter and strength class, so repeated calls give the same result. Other
        /// profiles return the stored value untouched.
        /// </summary>
        public Pointload getNRks(IBolt bolt)
        {
            switch (bolt.Profile.Name)
            {
                case "41/22":
                    {
                        // The bolt material decides the value. A4 and GV share the higher
                        // figure, and every other material gets the lower one.
                        var b = bolt.ValuesAs<IBoltValuesEOTA>().Material;
                        // The diameter is truncated to whole mm, so any value from 12.0 up to
                        // below 13 selects case 12. Trace: an M16 bolt in GV is set to 96.3 kN,
                        // and one in any other material to 64 kN. M20 keeps its stored value.
                        switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                        {
                            case 12:
                                bolt.ValuesAs<IBoltValuesEOTA>().NRkss.set_Value(Pointload.kN, b == EBoltMaterial.A4 || b == EBoltMaterial.GV ? 48.5 : 40.3);
                                break;
                            case 16:
                                bolt.ValuesAs<IBoltValuesEOTA>().NRkss.set_Value(Pointload.kN, b == EBoltMaterial.A4 || b == EBoltMaterial.GV ? 96.3 : 64);
                                break;
                        }
                        break;
                    }
                case "HS 30":
                    {
                        var b = bolt.ValuesAs<IBoltValuesEOTA>().Material;
                        // The diameter test also truncates, so 12.5 counts as M12. Only strength
                        // class BSC8_8 leads to the 50.7 kN write.
                        if ((int)bolt.Geometry.Diameter.get_Value(Linear.mm) == 12)
                        {
                            if (b == EBoltMaterial.A4 || b == EBoltMaterial.GV)
                            {
                                // This override applies only to M12 of material A4 or GV
                                // whose strength class is 8.8. Any other combination keeps
                                // the stored value.
                                if (bolt.ValuesAs<IBoltValuesEOTA>().StrengthClass == EBoltStrengthClass.BSC8_8)
                                {
                                    bolt.ValuesAs<IBoltValuesEOTA>().NRkss.set_Value(Pointload.kN,50.7);
                                }
                            }
                        }

                        break;
                    }
            }

            // Returns the bolt's NRkss after any overwrite above. For profiles other than "41/22"
            // and "HS 30" this is just the stored value.
            return bolt.ValuesAs<IBoltValuesEOTA>().NRkss;
        }
        /// <summary>
        /// Seismic tension resistance of the bolt by strength class and diameter. The 8.8
        /// values are the same in both categories. HCR-50 has a value only in the seismic category and
        /// returns 0 otherwise.
        /// </summary>
        public double getN0Rks_eq(IBolt bolt, EPerformanceCategory performanceCategory)
        {
            // Reads the strength class from bolt.Values, while the other bolt methods here go
            // through ValuesAs<IBoltValuesEOTA>(). Any class other than 8.8 or HCR-50, or a
            // diameter outside 12, 16, 20 and 24, breaks out to the NotImplementedException at the
            // end. For example, 8.8 M30 throws.
            var sc = bolt.Values.StrengthClass;
            switch (sc)
            {
                case EBoltStrengthClass.BSC8_8:
                    {
                        switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                        {
                            case 12:
                                return performanceCategory == EPerformanceCategory.C2 ? 67400 : 67400;
                            case 16:
                                return performanceCategory == EPerformanceCategory.C2 ? 125600 : 125600;
                            case 20:
                                return performanceCategory == EPerformanceCategory.C2 ? 196000 : 196000;
                            case 24:
                                return performanceCategory == EPerformanceCategory.C2 ? 282400 : 282400;
                            default:
                                break;
                        }
                        break;
                    }
                case EBoltStrengthClass.BSCHCR_50:
                    {
                        switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                        {
                            case 12:
                                // HCR-50 returns 0 in any category other than C2 instead of
                                // throwing. Trace: M16 gives 109900 in C2 and 0 in C1.
                                return performanceCategory == EPerformanceCategory.C2 ? 59000 : 0;
                            case 16:
                                return performanceCategory == EPerformanceCategory.C2 ? 109900 : 0;
                            case 20:
                                return performanceCategory == EPerformanceCategory.C2 ? 171500 : 0;
                            case 24:
                                return performanceCategory == EPerformanceCategory.C2 ? 247100 : 0;
                            default:
                                break;                                
                        }
                        break;
                    }
            }

            // Reached only through the breaks above, that is for an unlisted class or diameter.
            // Callers must check class and diameter first, or handle the exception.
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns the bolt's bending resistance. For "41/22" M12 and M16 it first overwrites the
        /// stored value, with A4 and GV taking the higher figure.
        /// </summary>
        public PointMoment getM0Rks(IBolt bolt)
        {
            // Trace: "41/22" M16 in GV has its M0Rks set to 261 Nm, and in any other material to
            // 167 Nm. "41/22" with M20, or any other profile, returns the stored M0Rks untouched.
            // Like getNRks, the write stays on the bolt.
            if (bolt.Profile.Name == "41/22")
            {
                var b = bolt.ValuesAs<IBoltValuesEOTA>().Material;
                switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                {
                    case 12:
                        bolt.ValuesAs<IBoltValuesEOTA>().M0Rks.set_Value(PointMoment.Nm, b == EBoltMaterial.A4 || b == EBoltMaterial.GV ? 105 : 66);
                        break;
                    case 16:
                        bolt.ValuesAs<IBoltValuesEOTA>().M0Rks.set_Value(PointMoment.Nm, b == EBoltMaterial.A4 || b == EBoltMaterial.GV ? 261 : 167);
                        break;
                }
            }

            // The diameter in the switch above is truncated to whole mm, as in getNRks, so 12.7
            // takes the M12 figure.
            return bolt.ValuesAs<IBoltValuesEOTA>().M0Rks;
        }
        /// <summary>
        /// Partial safety factor for steel failure of the bolt under tension. Static and
        /// accidental loading both use the factor stored on the bolt, while seismic loading uses fixed
        /// values only for 8.8 and HCR-50.
        /// </summary>
        public double getGamma_Ms_N(IBolt bolt, ELoading loading)
        {
            // Static and Accidential return the stored GammaNMss, a different property from the
            // GammaMss that getGamma_Ms_V reads. Seismic 8.8 gives 1.31 and seismic HCR-50 gives
            // 1.63. Any other ELoading value falls to the outer default and throws
            // NotImplementedException.
            switch (loading)
            {
                case ELoading.Static:
                case ELoading.Accidential:
                    {
                        return bolt.ValuesAs<IBoltValuesEOTA>().GammaNMss;
                    }

                case ELoading.Seismic:
                    {
                        switch (bolt.ValuesAs<IBoltValuesEOTA>().StrengthClass)
                        {
                            // A4-70, 4.6, A4-50 and any unlisted class throw under seismic
                            // loading, so a seismic check with such a bolt stops here instead of
                            // using the stored factor.
                            case EBoltStrengthClass.BSCA4_70:
                                throw new NotImplementedException();
                            case EBoltStrengthClass.BSC8_8:
                                return 1.31;
                            case EBoltStrengthClass.BSC4_6:
                                throw new NotImplementedException();
                            case EBoltStrengthClass.BSCHCR_50:
                                return 1.63;
                            case EBoltStrengthClass.BSCA4_50:
                                throw new NotImplementedException();
                            default:
                                {
                                    throw new NotImplementedException();
                                }
                        }
                    }

                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// loading is not read. Every loading, seismic included, returns the stored GammaMss, which
        /// differs from getGamma_Ms_N's fixed seismic values.
        /// </summary>
        public double getGamma_Ms_V(IBolt bolt, ELoading loading)
        {
            return bolt.ValuesAs<IBoltValuesEOTA>().GammaMss;
        }
        /// <summary>
        /// Seismic shear resistance of the bolt. 8.8 has separate seismic and non-seismic
        /// values, while HCR-50 has only seismic values and gives 0 otherwise. Anything else throws.
        /// </summary>
        public double getV0Rks_eq(IBolt bolt, EPerformanceCategory performanceCategory)
        {
            // In each listed 8.8 diameter the C2 figure is below the one for other categories. For
            // example, M16 gives 44600 in C2 and 62800 otherwise. As in getN0Rks_eq, HCR-50 gives
            // 0 outside C2, and unlisted classes or diameters reach the exception at the end.
            var sc = bolt.Values.StrengthClass;
            switch (sc)
            {
                case EBoltStrengthClass.BSC8_8:
                    {
                        switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                        {
                            case 12:
                                return performanceCategory == EPerformanceCategory.C2 ? 24600 : 33700;
                            case 16:
                                return performanceCategory == EPerformanceCategory.C2 ? 44600 : 62800;
                            case 20:
                                return performanceCategory == EPerformanceCategory.C2 ? 77400 : 98000;
                            case 24:
                                return performanceCategory == EPerformanceCategory.C2 ? 113000 : 141200;
                            default:
                                break;
                        }
                        break;
                    }
                case EBoltStrengthClass.BSCHCR_50:
                    {
                        switch ((int)bolt.Geometry.Diameter.get_Value(Linear.mm))
                        {
                            case 12:
                                return performanceCategory == EPerformanceCategory.C2 ? 25100 : 0;
                            case 16:
                                return performanceCategory == EPerformanceCategory.C2 ? 46800 : 0;
                            case 20:
                                return performanceCategory == EPerformanceCategory.C2 ? 73100 : 0;
                            case 24:
                                return performanceCategory == EPerformanceCategory.C2 ? 105300 : 0;
                            default:
                                break;
                        }
                        break;
                    }
            }

            // Same rule as getN0Rks_eq: only an unlisted strength class or diameter gets here.
            throw new NotImplementedException();
        }
        /// <summary>
        /// Handles only the PS profiles and "40/22P". Every other name, including the plain
        /// profiles that getN0Rk_s_l knows, returns 0 without an exception. Inside a PS case, an
        /// unmatched category or use breaks out to the same final 0. For example, "38/23 PS" in C2
        /// with ETA gives 0.
        /// </summary>
        public double getN0Rk_s_l_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory,EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                { 
                                    // In C1, "38/23 PS" ignores intendedUse and gives fv 39300 and
                                    // the higher grades 0, the same as getN0Rk_s_l without
                                    // EvaluationReport.
                                    return 1000 * (sh ? 0 : 39.3);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
	                                {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 39.3);
                                        case EIntendedUse.EvaluationReport:
                                            // Trace: A4 in C2 with EvaluationReport gives 40000,
                                            // while A4 in C2 with ZiE gives 0. fv gets 39300 in
                                            // both uses.
                                            return 1000 * (sh ? 40 : 39.3);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        // Higher grades have no value for this profile. fv gets one only in the
                        // seismic category with high seismic use.
                        if (sh)
                        {
                            return 0;
                        }

                        switch (performanceCategory)
                        {                            
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
	                                {
                                        case EIntendedUse.EvaluationReport:
                                            return 53600;
                                    }
                                    break;
                                }                            
                        }

                        // This return also covers fv in C1 and fv in C2 with ZiE or ETA, so "41/27
                        // PS" has a value only for fv, C2 and EvaluationReport.
                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 82.5);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
	                                {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 82.5);
                                        case EIntendedUse.EvaluationReport:
                                            // Trace for "53/34 PS": A4 in C2 with EvaluationReport
                                            // gives 70000, and with ZiE it gives 0. fv gives 82500
                                            // in C1 and in C2 with either listed use. C2 with ETA
                                            // breaks out to 0.
                                            return 1000 * (sh ? 70 : 82.5);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    // "64/44 PS" gives 0 in C1 for every grade, unlike "38/23 PS"
                                    // and "53/34 PS", which give fv a value there.
                                    return 0;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
	                                {                                        
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 94.4 : 106.1);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        return 0;
                    }
                case "40/22P":
                    {
                        // "40/22P" returns its standard value only for fv in default use and the
                        // default category. It returns 0 in every seismic case.
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            // The values returned here match getN0Rk_s_l's "40/22P" figure. Any
                            // seismic category or other use gives 0.
                            return 38000;
                        }

                        return 0;
                    }
            }

            return 0;
        }
        /// <summary>
        /// Has the same structure and zero fallbacks as getN0Rk_s_l_eq. For fv, the C2 figures are
        /// below the C1 ones. "38/23 PS" gives 43900 in C1, against 32000 with ZiE and 31000 with
        /// EvaluationReport.
        /// </summary>
        public double getV0Rksl_y_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 43.9);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 32);
                                        case EIntendedUse.EvaluationReport:
                                            // Trace: A4 in C2 with EvaluationReport gives 24000
                                            // and with ZiE gives 0. fv gives 31000 and 32000
                                            // respectively.
                                            return 1000 * (sh ? 24 : 31);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        if (sh)
                        {
                            return 0;
                        }

                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            return 37000;
                                    }
                                    break;
                                }
                        }

                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 101.1);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 79.9);
                                        case EIntendedUse.EvaluationReport:
                                            // "53/34 PS" with EvaluationReport gives 67000 and
                                            // 79600, and "64/44 PS" below returns the same pair
                                            // under the same use.
                                            return 1000 * (sh ? 67 : 79.6);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 0;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 67 : 79.6);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        return 0;
                    }
                case "40/22P":
                    {
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            // The C1 figure for "40/22P" fv under ETA is 35000, the same as
                            // getV0Rk_s_l returns for "40/22P".
                            return 35000;
                        }

                        return 0;
                    }
            }

            return 0;
        }
        /// <summary>
        /// The diameter is truncated to whole mm and checked only in the PS cases. "40/22P" returns
        /// 13500 for fv, ETA and C1 at any diameter, and no HSR test is made because this method
        /// takes no rail. Other profiles, and unmatched diameters, categories or uses, return 0.
        /// </summary>
        public double getV0Rksl_x_eq(string profileName, ERailMaterial railMaterial, Linear boltsDiameter, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            var bd = (int)boltsDiameter.get_Value(Linear.mm);
            bool sh = (railMaterial != ERailMaterial.fv);

            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        // Only M12 and M16 reach a value, so "38/23 PS" with M20 returns 0. In C1,
                        // fv gets 25400, the same as getVRksl_x for that profile.
                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    switch (performanceCategory)
                                    {
                                        case EPerformanceCategory.C1:
                                            {
                                                return 1000 * (sh ? 0 : 25.4);
                                            }
                                        case EPerformanceCategory.C2:
                                            {
                                                switch (intendedUse)
                                                {
                                                    case EIntendedUse.ZiE:
                                                        return 1000 * (sh ? 0 : 14.2);
                                                    case EIntendedUse.EvaluationReport:
                                                        // Under EvaluationReport the higher grades get
                                                        // 18000, above fv's 15000. With ZiE they get 0, and
                                                        // fv gets 14200.
                                                        return 1000 * (sh ? 18 : 15);
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        if (sh)
                        {
                            return 0;
                        }

                        switch (bd)
                        {
                            case 12:
                            case 16:
                                {
                                    switch (performanceCategory)
                                    {
                                        case EPerformanceCategory.C2:
                                            {
                                                switch (intendedUse)
                                                {
                                                    case EIntendedUse.EvaluationReport:
                                                        // fv with high seismic use gives 20000 for M16 and
                                                        // 17000 for M12.
                                                        return (bd == 16) ? 20000 : 17000;                                                        
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    break;
                                }
                        }

                        // Reached by the higher grades, by diameters other than 12 and 16, and by
                        // every category or use except C2 with EvaluationReport.
                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (bd)
                        {
                            case 16:
                            case 20:
                                {
                                    switch (performanceCategory)
                                    {
                                        case EPerformanceCategory.C1:
                                            {
                                                return 1000 * (sh ? 0 : 59);
                                            }
                                        case EPerformanceCategory.C2:
                                            {
                                                switch (intendedUse)
                                                {
                                                    case EIntendedUse.ZiE:
                                                        return 1000 * (sh ? 0 : 41.3);
                                                    case EIntendedUse.EvaluationReport:
                                                        // Trace for "53/34 PS" M16: fv gives 59000 in C1,
                                                        // 41300 in C2 with ZiE and 41100 in C2 with
                                                        // EvaluationReport. A4 gives 0, 0 and 46000.
                                                        return 1000 * (sh ? 46 : 41.1);
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // "64/44 PS" admits only M20 and M24. Under C2 with EvaluationReport it reuses the
                // "53/34 PS" pair of 46000 and 41100. In C1 it gives 0.
                case "64/44 PS":
                    {
                        switch (bd)
                        {
                            case 20:
                            case 24:
                                {
                                    switch (performanceCategory)
                                    {
                                        case EPerformanceCategory.C1:
                                            {
                                                return 0;
                                            }
                                        case EPerformanceCategory.C2:
                                            {
                                                switch (intendedUse)
                                                {                                                    
                                                    case EIntendedUse.EvaluationReport:
                                                        return 1000 * (sh ? 46 : 41.1);
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case "40/22P":
                    {
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            return 13500;
                        }

                        return 0;
                    }
            }

            return 0;
        }
        /// <summary>
        /// Has the same profile set and zero fallbacks as the other _eq methods. For "38/23 PS" and
        /// "53/34 PS" the C1 results equal getMRk_s_flex's results outside EvaluationReport: fv
        /// gets 1663 and 4069, and the higher grades get 0.
        /// </summary>
        public double getM0Rk_s_flex_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);

            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return sh ? 0 : 1663;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return sh ? 0 : 1663;
                                        case EIntendedUse.EvaluationReport:
                                            // Under EvaluationReport in C2 the higher grades get
                                            // 1670, just above fv's 1663. With ZiE they get 0.
                                            return sh ? 1670 : 1663;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        if (sh)
                        {
                            return 0;
                        }

                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            // fv in C2 with EvaluationReport gives 2289, matching
                                            // the fv figure of getMRk_s_flex for "41/27 PS". Every
                                            // other combination gives 0.
                                            return 2289;
                                    }
                                    break;
                                }
                        }

                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return sh ? 0 : 4069;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return sh ? 0 : 4069;
                                        case EIntendedUse.EvaluationReport:
                                            return sh ? 3608 : 4069;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 0;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {                                       
                                        case EIntendedUse.EvaluationReport:
                                           // Only C2 with EvaluationReport gives a value for
                                           // "64/44 PS". Both C1 and C2 with ZiE return 0.
                                           return sh ? 7922 : 7183; 
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        return 0;
                    }
                case "40/22P":
                    {
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            return 1389;
                        }

                        return 0;
                    }
            }

            return 0;
        }

        /// <summary>
        /// The C1 fv values equal getVsa_x's fv figures, 22200 for "38/23 PS" and 48200 for "53/34
        /// PS", and "40/22P" gets the same 18600. Under EvaluationReport both grades share one
        /// figure: 11000, 28800 and 28800.
        /// </summary>
        public double getV0Rk_sa_x_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 22.2);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            // With ZiE in C2, fv gets 12400 and the higher grades
                                            // get 0. Under EvaluationReport both get 11000.
                                            return 1000 * (sh ? 0 : 12.4);
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 11 : 11);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        if (sh)
                        {
                            return 0;
                        }

                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            // fv in C2 with EvaluationReport gives 20000.
                                            // Everything else for "41/27 PS" gives 0.
                                            return 20000;
                                    }
                                    break;
                                }
                        }

                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 48.2);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 33.7);
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 28.8 : 28.8);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 0;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 28.8 : 28.8);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        return 0;
                    }
                case "40/22P":
                    {
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            return 18600;
                        }

                        return 0;
                    }
            }

            return 0;
        }

        /// <summary>
        /// The C1 fv values equal getVsc_x's fv figures, 46700 for "38/23 PS" and 68000 for "53/34
        /// PS", and "40/22P" gets 17400 as there. Under EvaluationReport both grades share 29000 or
        /// 47700.
        /// </summary>
        public double getV0Rk_sc_x_eq(string profileName, ERailMaterial railMaterial, EPerformanceCategory performanceCategory, EIntendedUse intendedUse)
        {
            bool sh = (railMaterial != ERailMaterial.fv);
            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return 0;
                    }
                case "38/23 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 46.7);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            return 1000 * (sh ? 0 : 26.2);
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 29 : 29);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "41/27 PS":
                    {
                        if (sh)
                        {
                            return 0;
                        }

                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            return 36000;
                                    }
                                    break;
                                }
                        }

                        return 0;
                    }
                case "53/34 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 1000 * (sh ? 0 : 68);
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.ZiE:
                                            // With ZiE in C2, fv gets 47600 and the higher grades
                                            // 0. Under EvaluationReport both get 47700.
                                            return 1000 * (sh ? 0 : 47.6);
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 47.7 : 47.7);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        break;
                    }
                case "64/44 PS":
                    {
                        switch (performanceCategory)
                        {
                            case EPerformanceCategory.C1:
                                {
                                    return 0;
                                }
                            case EPerformanceCategory.C2:
                                {
                                    switch (intendedUse)
                                    {
                                        case EIntendedUse.EvaluationReport:
                                            return 1000 * (sh ? 47.7 : 47.7);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        return 0;
                    }
                case "40/22P":
                    {
                        if (intendedUse == EIntendedUse.ETA && performanceCategory == EPerformanceCategory.C1 && !sh)
                        {
                            return 17400;
                        }

                        return 0;
                    }
            }

            return 0;
        }

        /// <summary>
        /// railMaterial is not read, so every grade gets the same result. "29/20 PS" gives NaN, and
        /// any comparison with NaN is false. The other four PS profiles give 1.5. Any other name,
        /// including the plain profiles, throws NotImplementedException.
        /// </summary>
        public double getDelta_N_DLS(string profileName, ERailMaterial railMaterial)
        {
            switch (profileName)
            {
                case "29/20 PS":
                    {
                        return double.NaN;
                    }
                case "38/23 PS":
                case "41/27 PS":
                case "53/34 PS":
                case "64/44 PS":
                    {
                        return 1.5;
                    }
            }

            // Reached by every profile name not listed in the switch above.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Transverse displacement value for the damage limitation state. Only fv and HCR are
        /// listed, so A4 or any other material throws even for a PS profile.
        /// </summary>
        public double getDelta_Vy_DLS(string profileName, ERailMaterial railMaterial)
        {
            // Material is switched first, so an A4 call throws before the profile is examined. A
            // non-PS profile under fv or HCR breaks out of its inner switch and throws as well.
            // "38/23 PS" and "41/27 PS" give 3.8 for fv, and "53/34 PS" and "64/44 PS" give 4.2.
            switch (railMaterial)
            {
                case ERailMaterial.fv:
                    {
                        switch (profileName)
                        {
                            case "29/20 PS":
                                {
                                    return double.NaN;
                                }
                            case "38/23 PS":
                                {
                                    return 3.8;
                                }
                            case "41/27 PS":
                                {
                                    return 3.8;
                                }
                            case "53/34 PS":
                                {
                                    return 4.2;
                                }
                            case "64/44 PS":
                                {
                                    return 4.2;
                                }
                        }
                        break;
                    }
                case ERailMaterial.HCR:
                    {
                        switch (profileName)
                        {
                            case "29/20 PS":
                                {
                                    return double.NaN;
                                }
                            case "38/23 PS":
                                {
                                    return 3.8;
                                }
                            // For HCR this profile has no value and returns NaN, while fv lists
                            // 3.8.
                            case "41/27 PS":
                                {
                                    return double.NaN;
                                }
                            case "53/34 PS":
                                {
                                    return 4.2;
                                }
                            case "64/44 PS":
                                {
                                    return 4.2;
                                }
                        }
                        break;
                    }
            }

            // Reached for any material other than fv and HCR, and for any profile missing from the
            // chosen material's table.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Longitudinal displacement value for the damage limitation state. It follows the same
        /// material and profile rules as the transverse value, including the exception for A4.
        /// </summary>
        public double getDelta_Vx_DLS(string profileName, ERailMaterial railMaterial)
        {
            // The figures differ from the transverse ones. For fv, "38/23 PS" gives 0.6, "41/27
            // PS" 0.8, and "53/34 PS" and "64/44 PS" 2.8 each, against 3.8 and 4.2 in
            // getDelta_Vy_DLS.
            switch (railMaterial)
            {
                case ERailMaterial.fv:
                    {
                        switch (profileName)
                        {
                            case "29/20 PS":
                                {
                                    return double.NaN;
                                }
                            case "38/23 PS":
                                {
                                    return 0.6;
                                }
                            case "41/27 PS":
                                {
                                    return 0.8;
                                }
                            case "53/34 PS":
                                {
                                    return 2.8;
                                }
                            case "64/44 PS":
                                {
                                    return 2.8;
                                }
                        }
                        break;
                    }
                case ERailMaterial.HCR:
                    {
                        switch (profileName)
                        {
                            case "29/20 PS":
                                {
                                    return double.NaN;
                                }
                            case "38/23 PS":
                                {
                                    return 0.6;
                                }
                            case "41/27 PS":
                                {
                                    // As in the transverse method, HCR has no figure for "41/27
                                    // PS" and returns NaN, while fv gives 0.8.
                                    return double.NaN;
                                }
                            case "53/34 PS":
                                {
                                    return 2.8;
                                }
                            case "64/44 PS":
                                {
                                    return 2.8;
                                }
                        }
                        break;
                    }
            }

            // As in getDelta_Vy_DLS, any other material, or a profile outside the chosen table,
            // throws NotImplementedException.
            throw new NotImplementedException();
        }
        #endregion
    }
} //end of root namespace
