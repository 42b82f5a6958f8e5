/*
 * Supplies fixed values for rails, keyed by profile name and material, and bolt values read from a
 * database table. The constructor calls initSource, which builds the in-memory table m_valueSource
 * from hard-coded AddRow calls. Each rail getter asks getRailRow for the first row matching
 * profile and material, reads one named column, and wraps it in a unit type where the result is a
 * quantity. The bolt getters instead query IDataBaseService on every call and read the first
 * returned row. A missing row or an empty result leaves the getter's starting value in place
 * rather than throwing, while getEA maps profile names to constants through a switch that never
 * touches the table.
 */
using System.Data;
using System.Linq;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using System;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Project.ValueKernels
{
    /// <summary>
    /// The rail data lives in an instance field, so each instance builds and keeps its own copy of
    /// the table, filled once in the constructor and only read afterwards.
    /// </summary>
    internal class ValueKernelICC : AValueKernelBase, IValueKernelICC
    {
        /// <summary>
        /// Hands the service container to the base class, whose ServiceContainer the bolt getters
        /// use later, then fills the rail table before any getter can run.
        /// </summary>
        public ValueKernelICC(IApplicationService serviceContainer) : base (serviceContainer)
        {
            // Must run here, because getRailRow calls Select on m_valueSource; without it the
            // field would still be null when the first rail getter runs.
            initSource();
        }

        #region IValueKernelICC Members

        /// <summary>
        /// Builds a query from profile, bolt strength class and diameter, reads it into a table
        /// named BoltValuesICC, and takes the Nss cell of the first row as a load in N. Any further
        /// rows are ignored. With a null table or zero rows, the Pointload from Create() is
        /// returned unchanged.
        /// </summary>
        public Pointload getNss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            // This instance is returned as is when no row comes back, so callers receive it rather
            // than null.
            Pointload retVal = Pointload.Create();
            // The database service is resolved on each call rather than held in a field, so every
            // bolt getter goes through the container afresh.
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            // Every bolt getter repeats this same query on its own, so fetching all six bolt
            // values for one bolt costs six separate database reads.
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                // The cast unboxes the cell as a double, so a DBNull or a cell of another numeric
                // type such as decimal would throw InvalidCastException here.
                retVal.set_Value(Pointload.N, (double)resultTable.Rows[0]["Nss"]);
            }
            return retVal;
        }

        /// <summary>
        /// Same lookup as getNss but reads the Vss cell. The result is also set in N on the
        /// Pointload from Create(), which is returned unchanged when no row is found.
        /// </summary>
        public Pointload getVss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            Pointload retVal = Pointload.Create();
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                // Vss is stored with the unit Pointload.N, the same unit getNss uses for Nss.
                retVal.set_Value(Pointload.N, (double)resultTable.Rows[0]["Vss"]);
            }
            return retVal;
        }

        /// <summary>
        /// Reads M0ss from the first row of the bolt query as a moment in N·mm. It starts from
        /// PointMoment.Create() instead of a Pointload, and an empty or null result leaves that
        /// instance as is.
        /// </summary>
        public PointMoment getM0ss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            PointMoment retVal = PointMoment.Create();
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                retVal.set_Value(PointMoment.Nmm, (double)resultTable.Rows[0]["M0ss"]);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the PhiNss factor as a plain double. It starts at 0, so an empty query result
        /// and a stored 0 look the same to the caller.
        /// </summary>
        public double getPhiNss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            double retVal = 0;
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                // As in the other bolt getters, only the first returned row is read even if the
                // query yields several.
                retVal = (double)resultTable.Rows[0]["PhiNss"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads the PhiVss factor from the first row of the same bolt query, returning 0 when the
        /// table is null or has no rows.
        /// </summary>
        public double getPhiVss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            double retVal = 0;
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                retVal = (double)resultTable.Rows[0]["PhiVss"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads the PhiM0ss factor from the first row of the bolt query, again with 0 when nothing
        /// is found.
        /// </summary>
        public double getPhiM0ss(string profile, EBoltStrengthClass bsc, double boltDiameter)
        {
            double retVal = 0;
            IDataBaseService service = ServiceContainer.GetService<IDataBaseService>();
            DataTable resultTable = service.readDataTable(service.getBoltValuesICCQuery(profile, bsc, boltDiameter), "BoltValuesICC");
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                retVal = (double)resultTable.Rows[0]["PhiM0ss"];
            }
            return retVal;
        }

        /// <summary>
        /// Every rail getter has this shape: getRailRow picks the row, and a null row keeps the
        /// starting value. For ("28/15", fv) this returns 4, and for ("40/25", fv) it returns 3.4.
        /// </summary>
        public double getAlphaChV(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            // The profile name has to match exactly, including suffixes such as " R" or " TA",
            // because getRailRow compares the whole string.
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["AlphaChV"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads AlphaSa. For ("28/15", fv) the stored value is 2, and for ("40/22", fv) it is 1.2.
        /// A profile and material pair without a row gives 0.
        /// </summary>
        public double getAlphaSa(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["AlphaSa"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads AlphaSc. It is 2 for ("28/15", fv) and 1.2 for ("50/30", A4), and 0 for a pair the
        /// table lacks.
        /// </summary>
        public double getAlphaSc(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["AlphaSc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads AlphaSl. Every row in the table stores 2 here, so a found row yields 2 and a
        /// missing one yields 0.
        /// </summary>
        public double getAlphaSl(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["AlphaSl"];
            }
            return retVal;
        }

        /// <summary>
        /// Wraps Beta in a Lineload with unit Lineload.N_mm. For ("28/15", fv) this gives 8000, and
        /// for ("52/34", fv) it gives 30000. A missing row returns the Lineload from Create().
        /// </summary>
        public Lineload getBeta(string railProfileName, ERailMaterial railMaterial)
        {
            Lineload retVal = Lineload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                // The found value replaces retVal with a new instance instead of setting a value
                // on the one created above.
                retVal = Lineload.Create((double)inspectionRow["Beta"], Lineload.N_mm);
            }
            return retVal;
        }

        /// <summary>
        /// Reads Beta1, which is 0.5 in every row, so a found row yields 0.5 and a missing one
        /// yields 0.
        /// </summary>
        public double getBeta1(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["Beta1"];
            }
            return retVal;
        }

        /// <summary>
        /// Returns CaMin in mm. This value depends on material as well as profile: ("52/34", fv)
        /// holds 75 while ("52/34", A4) holds 100.
        /// </summary>
        public Linear getCaMin(string railProfileName, ERailMaterial railMaterial)
        {
            Linear retVal = Linear.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Linear.Create((double)inspectionRow["CaMin"], Linear.mm);
            }
            return retVal;
        }

        /// <summary>
        /// Looks up Hef in mm by profile and material. ("40/22", fv) gives 89 mm, but the " R" rows
        /// store 0, so ("40/22 R", fv) gives 0 mm, the same as a missing row.
        /// </summary>
        public Linear getHef(string railProfileName, ERailMaterial railMaterial)
        {
            Linear retVal = Linear.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Linear.Create((double)inspectionRow["Hef"], Linear.mm);
            }
            return retVal;
        }

        /// <summary>
        /// This overload never touches the table. It reads hef from the rail's own properties in
        /// mm, and the railMaterial argument plays no part in the result.
        /// </summary>
        public Linear getHef(IRail rail, ERailMaterial railMaterial)
        {
            string railProfileName = rail.Profile.Name;
            Linear retVal = Linear.Create();
            // The null-conditional chain falls back to 0 when Properties or hef is null. Otherwise
            // it reads the hef value in mm, so a rail with hef of 89 mm gives 89 mm.
            retVal.set_Value(Linear.mm, rail?.Properties?.hef != null ? rail.Properties.hef[Linear.mm] : 0);
            return retVal;
        }

        /// <summary>
        /// Rails whose Name contains "Custom" skip the table, and the check is ordinal and
        /// case-sensitive. For them Hmin is hef plus 6 mm, so hef 100 mm gives 106 mm. Every other
        /// rail looks Hmin up by profile name and material, so "40/22 R" with fv gives 405 mm.
        /// </summary>
        public Linear getHmin(IRail rail, ERailMaterial railMaterial)
        {
            string railProfileName = rail.Profile.Name;
            Linear retVal = Linear.Create();
            if (rail.Name.Contains("Custom"))
            {
                // Unlike getHef(IRail), this branch reads hef without null checks, so a custom
                // rail must have Properties.hef set before this is called.
                retVal.set_Value(Linear.mm, (rail.Properties.hef[Linear.mm] + 6));
                return retVal;
            }
            // The lookup uses the rail's profile name, not its Name, so the "Custom" test and the
            // table key come from different properties.
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Linear.Create((double)inspectionRow["Hmin"], Linear.mm);
            }
            return retVal;
        }

        /// <summary>
        /// Reads Kp. The 28/15 rows store 1 and every other row stores 2, so ("40/22", fv) gives 2.
        /// </summary>
        public double getKp(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["Kp"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaNb, which every row sets to 0.85. It returns 0 only when getRailRow finds no
        /// row.
        /// </summary>
        public double getLambdaNb(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaNb"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaNp. AddRow takes LambdaNp as the fifteenth positional value, after LambdaVb,
        /// and every row supplies 1 there.
        /// </summary>
        public double getLambdaNp(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaNp"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaVb, the fourteenth positional value in AddRow, which is 1 in every row.
        /// </summary>
        public double getLambdaVb(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaVb"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaVsa, 0.85 in every row, or 0 when the profile and material pair is absent.
        /// </summary>
        public double getLambdaVsa(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaVsa"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaVsc, 0.85 in every row, falling back to 0 for a pair without a row.
        /// </summary>
        public double getLambdaVsc(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaVsc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads LambdaVsl, which is 1 in every row and 0 only for a missing pair.
        /// </summary>
        public double getLambdaVsl(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["LambdaVsl"];
            }
            return retVal;
        }

        /// <summary>
        /// Returns Msflex as a moment in N·mm. The value can differ by material alone: ("28/15",
        /// fv) holds 310000 while ("28/15", A4) holds 320000.
        /// </summary>
        public PointMoment getMsflex(string railProfileName, ERailMaterial railMaterial)
        {
            PointMoment retVal = PointMoment.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = PointMoment.Create((double)inspectionRow["Msflex"], PointMoment.Nmm);
            }
            return retVal;
        }

        /// <summary>
        /// Returns NpB6 in N. For ("28/15", fv) this is 11500, and for ("72/48", fv) it is 82000.
        /// </summary>
        public Pointload getNpB6(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["NpB6"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns NpI in N. For example, ("28/15", fv) gives 17700 and ("55/42", fv) gives 56100.
        /// </summary>
        public Pointload getNpI(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["NpI"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Nsa in N. ("38/17", fv) gives 20100, and ("40/22 R", fv) gives 71200.
        /// </summary>
        public Pointload getNsa(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Nsa"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns NsaEq in N. Some rows store 0, for example ("38/17", fv), which comes back as a
        /// zero load just like a missing row.
        /// </summary>
        public Pointload getNsaEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["NsaEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Nsc in N. ("40/22", fv) gives 29000, and ("40/22 R", fv) gives 29700.
        /// </summary>
        public Pointload getNsc(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Nsc"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns NscEq in N. The value is 0 for profiles whose rows store 0 there, such as 38/17,
        /// 40/25 and 49/30.
        /// </summary>
        public Pointload getNscEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["NscEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Nsl in N. The value varies with material: ("72/48", fv) holds 120000 while
        /// ("72/48", A4) holds 110000.
        /// </summary>
        public Pointload getNsl(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Nsl"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns NslEq in N. For ("40/22", fv) this is 35000, and for ("38/17", fv) it is the
        /// stored 0.
        /// </summary>
        public Pointload getNslEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["NslEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiMsflex, 0.85 in every row, or 0 when no row matches.
        /// </summary>
        public double getPhiMsflex(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiMsflex"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads the PhiNc column, which every row sets to 0.7.
        /// </summary>
        public double getPhiNcb(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiNc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads the same PhiNc column as getPhiNcb, so both return the same value for any rail:
        /// 0.7 for any row in the table, and 0 for a missing pair.
        /// </summary>
        public double getPhiNp(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiNc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiNsa, which is 0.75 in every row.
        /// </summary>
        public double getPhiNsa(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiNsa"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiNsc, which is 0.75 in every row, and 0 for a missing pair.
        /// </summary>
        public double getPhiNsc(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiNsc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiNsl, which is 0.75 in every row.
        /// </summary>
        public double getPhiNsl(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiNsl"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiVc, which is 0.7 in every row.
        /// </summary>
        public double getPhiVc(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiVc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiVsa, which is 0.75 in every row.
        /// </summary>
        public double getPhiVsa(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiVsa"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiVsc, which is 0.75 in every row.
        /// </summary>
        public double getPhiVsc(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiVsc"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PhiVsl, which is 0.75 in every row, and 0 when getRailRow returns null.
        /// </summary>
        public double getPhiVsl(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PhiVsl"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsicN, which is 1.25 in every row.
        /// </summary>
        public double getPsicN(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsicN"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsicP, which is 1.4 in every row.
        /// </summary>
        public double getPsicP(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsicP"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsicpN, which is 1 in every row, so a missing row is the only way to get 0.
        /// </summary>
        public double getPsicpN(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsicpN"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsiCvRe1, which is 1 in every row.
        /// </summary>
        public double getPsiCvRe1(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsiCvRe1"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsiCvRe2, which is 1.2 in every row.
        /// </summary>
        public double getPsiCvRe2(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsiCvRe2"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsiCvRe3, which is 1.4 in every row.
        /// </summary>
        public double getPsiCvRe3(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsiCvRe3"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads PsiCvUcr, which is 1.4 in every row.
        /// </summary>
        public double getPsiCvUcr(string railProfileName, ERailMaterial railMaterial)
        {
            double retVal = 0;
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = (double)inspectionRow["PsiCvUcr"];
            }
            return retVal;
        }

        /// <summary>
        /// Returns Smax in mm. It grows with profile: 200 for 28/15, 250 for 40/22, 300 for 55/42
        /// and 400 for 72/48.
        /// </summary>
        public Linear getSmax(string railProfileName, ERailMaterial railMaterial)
        {
            Linear retVal = Linear.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Linear.Create((double)inspectionRow["Smax"], Linear.mm);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Smin in mm. For example, 28/15 gives 50, 52/34 gives 80, and the " R" rows give
        /// 100.
        /// </summary>
        public Linear getSmin(string railProfileName, ERailMaterial railMaterial)
        {
            Linear retVal = Linear.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Linear.Create((double)inspectionRow["Smin"], Linear.mm);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsa in N. The value can depend on material: ("50/30", fv) holds 45000 while
        /// ("50/30", A4) holds 39000.
        /// </summary>
        public Pointload getVsa(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsa"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsa_x in N. Only seven rows pass the five _x values; all others get AddRow's
        /// default of 0. For example, ("53/34", fv) gives 50500 and ("38/23 R", fv) gives 42700.
        /// </summary>
        public Pointload getVsa_x(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsa_x"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VsaEq in N. ("50/30", fv) gives 55000, and 40/25 gives its stored 0.
        /// </summary>
        public Pointload getVsaEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VsaEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VsaEq_x in N. ("38/23 R", fv) gives 32400, and any row without _x arguments
        /// gives 0.
        /// </summary>
        public Pointload getVsaEq_x(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VsaEq_x"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsc in N. ("52/34", fv) gives 70000, and ("52/34", A4) gives 65000.
        /// </summary>
        public Pointload getVsc(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsc"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsc_x in N. ("53/34", fv) gives 47200 while ("53/34 TA", fv) gives 44700, and
        /// rows without _x arguments give 0.
        /// </summary>
        public Pointload getVsc_x(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsc_x"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VscEq in N. For ("50/30", fv) this is 55000, and for the 38/17 rows it is 0.
        /// </summary>
        public Pointload getVscEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VscEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VscEq_x in N. For ("29/20", fv) this is 13700, and it is 0 for rows added
        /// without _x arguments.
        /// </summary>
        public Pointload getVscEq_x(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VscEq_x"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsl in N. For ("55/42 R", fv) this is 100000, and for ("38/23 R", fv) it is
        /// 39300.
        /// </summary>
        public Pointload getVsl(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsl"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Vsl_x in N, the last of the _x columns. For ("29/20", fv) this is 12600, and for
        /// ("53/34", fv) it is 59000.
        /// </summary>
        public Pointload getVsl_x(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["Vsl_x"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VslEq in N. For ("72/48", fv) this is 100000, and for 40/25 it is the stored 0.
        /// </summary>
        public Pointload getVslEq(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VslEq"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns Abrg as a Surface in mm². For ("28/15", fv) this is 84.8, and for 40/25 and
        /// 49/30 it is 330.2. A missing row gives the Surface from Create().
        /// </summary>
        public Surface getAbrg(string railProfileName, ERailMaterial railMaterial)
        {
            Surface retVal = Surface.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Surface.Create((double)inspectionRow["Abrg"], Surface.mm2);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VslRed in N, for example 39000 for ("50/30", fv) and 120000 for ("72/48", A4).
        /// </summary>
        public Pointload getVslRed(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VslRed"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VsaRed in N, for example 39000 for ("50/30", fv) and 36200 for ("50/30 R", fv).
        /// </summary>
        public Pointload getVsaRed(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VsaRed"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Returns VscRed in N, for example 65000 for ("52/34", fv) and 0 for ("40/25", fv).
        /// </summary>
        public Pointload getVscRed(string railProfileName, ERailMaterial railMaterial)
        {
            Pointload retVal = Pointload.Create();
            DataRow inspectionRow = getRailRow(railProfileName, railMaterial);
            if (inspectionRow != null)
            {
                retVal = Pointload.Create((double)inspectionRow["VscRed"], Pointload.N);
            }
            return retVal;
        }

        /// <summary>
        /// Does not use the table at all. It switches on the exact profile name and returns a plain
        /// double, so it also covers names with no table row, such as "41/22", which returns the
        /// same value as "38/17".
        /// </summary>
        public double getEA(string railProfileName)
        {
            // A C# string switch compares with ordinal equality, so case or extra spaces send the
            // name to default. A null name also goes to default, since there is no null case.
            switch (railProfileName)
            {
                case "28/15":
                    return 15375000;
                case "38/17":
                    return 17703000;
                case "40/25":
                    return 26035000;
                case "40/22":
                    return 32970000;
                case "40/22 R":
                    return 32970000;
                case "50/30":
                    return 30750000;
                case "50/30 R":
                    return 32970000;
                case "50/30 TA":
                    return 32970000;
                case "52/34":
                    return 51450000;
                case "52/34 R":
                    return 51450000;
                case "52/34 TA":
                    return 51450000;
                case "55/42":
                    return 51450000;
                case "55/42 R":
                    return 51450000;
                case "55/42 TA":
                    return 51450000;
                case "54/33":
                    return 47970000;
                case "72/48":
                    return 74130000;
                case "72/49":
                    return 72775000;
                case "49/30":
                    return 30750000;
                case "29/20":
                    return 26035000;
                case "38/23":
                    return 32970000;
                case "38/23 R":
                    return 32970000;
                case "38/23 TA":
                    return 32970000;
                case "53/34":
                    return 51450000;
                case "53/34 R":
                    return 51450000;
                case "53/34 TA":
                    return 51450000;
                case "64/44":
                    return 74130000;
                case "41/22":
                    return 17703000;
                // Breaking here instead of returning leads to the shared fallback after the
                // switch, which returns the same value as "28/15".
                default:
                    break;
            }
            return 15375000;
        }

        #endregion

        /// <summary>
        /// Holds every rail row. initSource fills it once in the constructor, and after that it is
        /// only read through getRailRow.
        /// </summary>
        DataTable m_valueSource;

        /// <summary>
        /// Defines the columns and then adds the rows. The columns have to exist first, because
        /// AddRow writes each cell by column name into a row from NewRow.
        /// </summary>
        private void initSource()
        {
            m_valueSource = new DataTable();

            // These column names are the keys shared by AddRow and every rail getter, so renaming
            // a column means changing it in all three places.
            m_valueSource.Columns.Add("RailProfile", typeof(string));
            // The Steel column is typed as the enum, and getRailRow filters it by comparing
            // against the enum's integer value.
            m_valueSource.Columns.Add("Steel", typeof(ERailMaterial));
            m_valueSource.Columns.Add("AlphaChV", typeof(double));
            m_valueSource.Columns.Add("AlphaSa", typeof(double));
            m_valueSource.Columns.Add("AlphaSc", typeof(double));
            m_valueSource.Columns.Add("AlphaSl", typeof(double));
            m_valueSource.Columns.Add("Beta", typeof(double));
            m_valueSource.Columns.Add("Beta1", typeof(double));
            m_valueSource.Columns.Add("CaMin", typeof(double));
            m_valueSource.Columns.Add("Hef", typeof(double));
            m_valueSource.Columns.Add("Hmin", typeof(double));
            m_valueSource.Columns.Add("Kp", typeof(double));
            m_valueSource.Columns.Add("LambdaNb", typeof(double));
            m_valueSource.Columns.Add("LambdaNp", typeof(double));
            m_valueSource.Columns.Add("LambdaVb", typeof(double));
            m_valueSource.Columns.Add("LambdaVsa", typeof(double));
            m_valueSource.Columns.Add("LambdaVsc", typeof(double));
            m_valueSource.Columns.Add("LambdaVsl", typeof(double));
            m_valueSource.Columns.Add("Msflex", typeof(double));
            m_valueSource.Columns.Add("NpB6", typeof(double));
            m_valueSource.Columns.Add("NpI", typeof(double));
            m_valueSource.Columns.Add("Nsa", typeof(double));
            m_valueSource.Columns.Add("NsaEq", typeof(double));
            m_valueSource.Columns.Add("Nsc", typeof(double));
            m_valueSource.Columns.Add("NscEq", typeof(double));
            m_valueSource.Columns.Add("Nsl", typeof(double));
            m_valueSource.Columns.Add("NslEq", typeof(double));
            m_valueSource.Columns.Add("PhiMsflex", typeof(double));
            m_valueSource.Columns.Add("PhiNc", typeof(double));
            m_valueSource.Columns.Add("PhiNsa", typeof(double));
            m_valueSource.Columns.Add("PhiNsc", typeof(double));
            m_valueSource.Columns.Add("PhiNsl", typeof(double));
            m_valueSource.Columns.Add("PhiVc", typeof(double));
            m_valueSource.Columns.Add("PhiVsa", typeof(double));
            m_valueSource.Columns.Add("PhiVsc", typeof(double));
            m_valueSource.Columns.Add("PhiVsl", typeof(double));
            m_valueSource.Columns.Add("PsicN", typeof(double));
            m_valueSource.Columns.Add("PsicP", typeof(double));
            m_valueSource.Columns.Add("PsicpN", typeof(double));
            m_valueSource.Columns.Add("PsiCvRe1", typeof(double));
            m_valueSource.Columns.Add("PsiCvRe2", typeof(double));
            m_valueSource.Columns.Add("PsiCvRe3", typeof(double));
            m_valueSource.Columns.Add("PsiCvUcr", typeof(double));
            m_valueSource.Columns.Add("Smax", typeof(double));
            m_valueSource.Columns.Add("Smin", typeof(double));
            m_valueSource.Columns.Add("Vsa", typeof(double));
            m_valueSource.Columns.Add("VsaEq", typeof(double));
            m_valueSource.Columns.Add("VsaRed", typeof(double));
            m_valueSource.Columns.Add("Vsc", typeof(double));
            m_valueSource.Columns.Add("VscEq", typeof(double));
            m_valueSource.Columns.Add("VscRed", typeof(double));
            m_valueSource.Columns.Add("Vsl", typeof(double));
            m_valueSource.Columns.Add("VslEq", typeof(double));
            m_valueSource.Columns.Add("VslRed", typeof(double));
            m_valueSource.Columns.Add("Abrg", typeof(double));
            // The five _x columns come last and are filled only by rows that pass the optional
            // trailing arguments; every other row stores 0 in them.
            m_valueSource.Columns.Add("Vsa_x", typeof(double));
            m_valueSource.Columns.Add("VsaEq_x", typeof(double));
            m_valueSource.Columns.Add("Vsc_x", typeof(double));
            m_valueSource.Columns.Add("VscEq_x", typeof(double));
            m_valueSource.Columns.Add("Vsl_x", typeof(double));

            // Positional values follow AddRow's parameter order, not the column order above: the
            // value after LambdaNb goes to LambdaVb, and the next one goes to LambdaNp. One
            // profile can have a row per material, as 28/15 does for fv, A4 and HCR.
            AddRow("28/15", ERailMaterial.fv, 4, 2, 2, 2, 8000, 0.5, 40, 45, 93.2, 1, 0.85, 1, 1, 0.85, 0.85, 1, 310000, 11500, 17700, 9000, 9000, 9000, 9000, 9000, 9000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 84.8);
            AddRow("38/17", ERailMaterial.fv, 7.5, 2, 2, 2, 14000, 0.5, 50, 76, 95.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 580000, 20500, 17700, 20100, 0, 18000, 0, 18000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 18000, 0, 18000, 18000, 0, 18000, 18000, 0, 18000, 150.8);
            AddRow("40/22", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 89, 109.2, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 45700, 20000, 29000, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 30000, 30000, 29000, 30000, 30000, 29000, 30000, 35000, 30000, 235.6);
            AddRow("50/30", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 96, 124.7, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 45000, 55000, 39000, 45000, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("52/34", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 75, 155, 177.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("55/42", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 175, 198, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 100000, 80000, 80000, 100000, 96000, 80000, 100000, 80000, 95000, 516);
            AddRow("72/48", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 150, 179, 204.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 8782000, 82000, 70200, 127800, 100000, 108000, 100000, 120000, 100000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 400, 80, 120000, 130000, 108000, 120000, 130000, 108000, 120000, 100000, 120000, 645);
            // This A4 row matches the 28/15 fv row above except for Msflex, which is 320000
            // instead of 310000.
            AddRow("28/15", ERailMaterial.A4, 4, 2, 2, 2, 8000, 0.5, 40, 45, 93.2, 1, 0.85, 1, 1, 0.85, 0.85, 1, 320000, 11500, 17700, 9000, 9000, 9000, 9000, 9000, 9000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 84.8);
            AddRow("38/17", ERailMaterial.A4, 7.5, 2, 2, 2, 14000, 0.5, 50, 76, 95.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 593000, 20500, 17700, 20100, 0, 18000, 0, 18000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 18000, 0, 18000, 18000, 0, 18000, 18000, 0, 18000, 150.8);
            AddRow("28/15", ERailMaterial.HCR, 4, 2, 2, 2, 8000, 0.5, 40, 45, 93.2, 1, 0.85, 1, 1, 0.85, 0.85, 1, 320000, 11500, 17700, 9000, 9000, 9000, 9000, 9000, 9000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 9000, 84.8);
            AddRow("38/17", ERailMaterial.HCR, 7.5, 2, 2, 2, 14000, 0.5, 50, 76, 95.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 593000, 20500, 17700, 20100, 0, 18000, 0, 18000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 18000, 0, 18000, 18000, 0, 18000, 18000, 0, 18000, 150.8);
            // Rows for one profile are not kept together; later lookups find them by profile and
            // material, not by position.
            AddRow("40/22", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 89, 109.2, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 45700, 20000, 29000, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 30000, 30000, 30000, 30000, 30000, 30000, 30000, 35000, 30000, 235.6);
            AddRow("50/30", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 94, 124.7, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 39000, 55000, 39000, 39000, 55000, 39000, 39000, 39000, 39000, 377.8);
            AddRow("52/34", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 155, 177.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 65000, 79000, 65000, 65000, 79000, 65000, 65000, 65000, 65000, 429);
            AddRow("55/42", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 175, 198, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 80000, 80000, 80000, 80000, 96000, 80000, 95000, 80000, 95000, 516);
            AddRow("72/48", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 150, 179, 204.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 8782000, 82000, 70200, 127800, 100000, 108000, 100000, 110000, 100000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 400, 80, 108000, 130000, 108000, 108000, 130000, 108000, 110000, 100000, 120000, 645);
            AddRow("40/22", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 89, 109.2, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 45700, 20000, 29000, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 30000, 30000, 30000, 30000, 30000, 30000, 30000, 35000, 30000, 235.6);
            AddRow("50/30", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 94, 124.7, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 39000, 55000, 39000, 39000, 55000, 39000, 39000, 39000, 39000, 377.8);
            AddRow("52/34", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 155, 177.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 65000, 79000, 65000, 65000, 79000, 65000, 65000, 65000, 65000, 429);
            AddRow("55/42", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 175, 198, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 80000, 80000, 80000, 80000, 96000, 80000, 95000, 80000, 95000, 516);
            AddRow("72/48", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 150, 179, 204.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 8782000, 82000, 70200, 127800, 100000, 108000, 100000, 110000, 100000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 400, 80, 108000, 130000, 108000, 108000, 130000, 108000, 110000, 100000, 120000, 645);
            // Several later rows store 0 in columns such as NsaEq, NscEq and NslEq. Getters return
            // those zeros as found values, which callers cannot tell apart from a missing row.
            AddRow("40/25", ERailMaterial.fv, 3.4, 2, 2, 2, 13000, 0.5, 50, 79, 90, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1099000, 20500, 21200, 20000, 0, 20000, 0, 20000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 20000, 0, 0, 20000, 0, 0, 20000, 0, 0, 330.2);
            AddRow("49/30", ERailMaterial.fv, 4.1, 2, 2, 2, 15000, 0.5, 75, 94, 105, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1255000, 32000, 31800, 31000, 0, 31000, 0, 31000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 31000, 0, 0, 31000, 0, 0, 31000, 0, 0, 330.2);
            AddRow("54/33", ERailMaterial.fv, 4.1, 2, 2, 2, 30000, 0.5, 100, 155, 165, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2238000, 51400, 38900, 55000, 0, 55000, 0, 55000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 55000, 0, 0, 55000, 0, 0, 55000, 0, 0, 429);
            AddRow("72/49", ERailMaterial.fv, 4.1, 2, 2, 2, 30000, 0.5, 150, 179, 190, 2, 0.85, 1, 1, 0.85, 0.85, 1, 7540000, 82000, 70200, 100000, 0, 100000, 0, 100000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 400, 80, 100000, 0, 0, 100000, 0, 0, 100000, 0, 0, 645);
            AddRow("40/25", ERailMaterial.A4, 3.4, 2, 2, 2, 13000, 0.5, 50, 79, 90, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1071000, 20500, 21200, 20000, 0, 20000, 0, 20000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 20000, 0, 0, 20000, 0, 0, 20000, 0, 0, 330.2);
            AddRow("49/30", ERailMaterial.HCR, 4.1, 2, 2, 2, 15000, 0.5, 75, 94, 105, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1281000, 32000, 31800, 31000, 0, 31000, 0, 31000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 31000, 0, 0, 31000, 0, 0, 31000, 0, 0, 330.2);
            AddRow("54/33", ERailMaterial.A4, 4.1, 2, 2, 2, 30000, 0.5, 100, 155, 165, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2238000, 51400, 38900, 55000, 0, 55000, 0, 55000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 55000, 0, 0, 55000, 0, 0, 55000, 0, 0, 429);
            AddRow("72/49", ERailMaterial.A4, 4.1, 2, 2, 2, 30000, 0.5, 150, 179, 190, 2, 0.85, 1, 1, 0.85, 0.85, 1, 7540000, 82000, 70200, 100000, 0, 100000, 0, 100000, 0, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 400, 80, 100000, 0, 0, 100000, 0, 0, 100000, 0, 0, 645);
            // This row and six later ones pass five extra values, which fill Vsa_x, VsaEq_x,
            // Vsc_x, VscEq_x and Vsl_x in that order. For this row they are 50500, 50500, 47200,
            // 47200 and 59000.
            AddRow("53/34", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 157, 190, 2, 0.85, 1, 1, 0.85, 0.85, 1, 4095000, 51400, 38900, 84200, 84200, 78700, 78700, 78700, 78700, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 429, 50500, 50500, 47200, 47200, 59000);
            AddRow("38/23", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 14000, 0.5, 75, 146, 190, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1663000, 20500, 17700, 54000, 54000, 39300, 39300, 39300, 39300, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 275, 32400, 32400, 23600, 23600, 19600);
            AddRow("29/20", ERailMaterial.fv, 6.1, 1.2, 1.2, 2, 14000, 0.5, 75, 82, 125, 2, 0.85, 1, 1, 0.85, 0.85, 1, 873000, 20500, 17700, 20100, 20100, 22900, 22900, 22900, 22900, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 200, 50, 20100, 20100, 20100, 20100, 20100, 20100, 20100, 20100, 20100, 151, 12000, 12000, 13700, 13700, 12600);
            // The " R" rows store 0 for Hef, so getHef(string) returns 0 mm for them, while Hmin
            // holds 405 here.
            AddRow("40/22 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 0, 405, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 71200, 20000, 29700, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 29700, 30000, 29700, 29700, 30000, 29700, 30000, 30000, 30000, 235.6);
            AddRow("40/22 R", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 0, 405, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 71200, 20000, 29700, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 29700, 30000, 30000, 29700, 30000, 30000, 30000, 30000, 30000, 235.6);
            AddRow("40/22 R", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 13000, 0.5, 50, 0, 405, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1377000, 20500, 21200, 71200, 20000, 29700, 20000, 30000, 35000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 29700, 30000, 30000, 29700, 30000, 30000, 30000, 30000, 30000, 235.6);
            AddRow("50/30 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 0, 410, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 71200, 54000, 36200, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 36200, 55000, 36200, 36200, 55000, 36200, 45000, 39000, 39000, 377.8);
            AddRow("50/30 R", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 0, 410, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 71200, 54000, 36200, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 36200, 55000, 39000, 36200, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("50/30 R", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 0, 410, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 71200, 54000, 36200, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 36200, 55000, 39000, 36200, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("52/34 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 75, 0, 675, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 110300, 55000, 76000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 70000, 79000, 70000, 70000, 79000, 70000, 70000, 65000, 65000, 429);
            AddRow("52/34 R", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 675, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 110300, 55000, 76000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("52/34 R", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 675, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 110300, 55000, 76000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("55/42 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 685, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 110300, 102200, 87600, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 100, 87600, 80000, 87600, 87600, 96000, 87600, 100000, 80000, 95000, 516);
            AddRow("55/42 R", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 685, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 110300, 102200, 87600, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 100, 87600, 80000, 80000, 87600, 96000, 80000, 100000, 80000, 95000, 516);
            AddRow("55/42 R", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 685, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 110300, 102200, 87600, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 100, 87600, 80000, 80000, 87600, 96000, 80000, 100000, 80000, 95000, 516);
            // This row's extra values give Vsa_x 42700 and VsaEq_x 32400. The plain 38/23 row has
            // 32400 for both.
            AddRow("38/23 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 14000, 0.5, 75, 0, 405, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1663000, 20500, 17700, 71200, 54000, 32900, 39300, 39300, 39300, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 32900, 39300, 32900, 32900, 39300, 32900, 39300, 39300, 39300, 275, 42700, 32400, 19800, 23600, 19600);
            AddRow("53/34 R", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 0, 675, 2, 0.85, 1, 1, 0.85, 0.85, 1, 4095000, 51400, 38900, 110300, 84200, 74600, 78700, 78700, 78700, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 74600, 78700, 74600, 74600, 78700, 74600, 78700, 78700, 78700, 429, 66200, 50500, 47200, 47200, 59000);
            AddRow("50/30 TA", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 79, 101.6, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 45000, 55000, 39000, 45000, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("50/30 TA", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 79, 101.6, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 45000, 55000, 39000, 45000, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("50/30 TA", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 15000, 0.5, 75, 79, 101.6, 2, 0.85, 1, 1, 0.85, 0.85, 1, 2241000, 32000, 31800, 54000, 54000, 39000, 39000, 39000, 39000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 50, 45000, 55000, 39000, 45000, 55000, 39000, 45000, 39000, 39000, 377.8);
            AddRow("52/34 TA", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 75, 90, 111, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("52/34 TA", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 90, 111, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("52/34 TA", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 90, 111, 2, 0.85, 1, 1, 0.85, 0.85, 1, 3678000, 51400, 38900, 84200, 55000, 65000, 55000, 65000, 65000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 70000, 79000, 65000, 70000, 79000, 65000, 70000, 65000, 65000, 429);
            AddRow("55/42 TA", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 114, 131.8, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 100000, 80000, 80000, 100000, 96000, 80000, 100000, 80000, 95000, 516);
            AddRow("55/42 TA", ERailMaterial.A4, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 114, 131.8, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 100000, 80000, 80000, 100000, 96000, 80000, 100000, 80000, 95000, 516);
            AddRow("55/42 TA", ERailMaterial.HCR, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 114, 131.8, 2, 0.85, 1, 1, 0.85, 0.85, 1, 6131000, 62800, 56100, 102200, 102200, 80000, 80000, 95000, 80000, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 300, 80, 100000, 80000, 80000, 100000, 96000, 80000, 100000, 80000, 95000, 516);
            AddRow("38/23 TA", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 14000, 0.5, 75, 79, 101.5, 2, 0.85, 1, 1, 0.85, 0.85, 1, 1663000, 20500, 17700, 54000, 54000, 39300, 39300, 39300, 39300, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 100, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 39300, 275, 32400, 32400, 23600, 23600, 19600);
            // This row differs from the plain 53/34 row in its Vsc_x value, 44700 instead of
            // 47200, and in its Hef and Hmin values.
            AddRow("53/34 TA", ERailMaterial.fv, 7.5, 1.2, 1.2, 2, 30000, 0.5, 100, 94, 111.1, 2, 0.85, 1, 1, 0.85, 0.85, 1, 4095000, 51400, 38900, 84200, 84200, 78700, 78700, 78700, 78700, 0.85, 0.7, 0.75, 0.75, 0.75, 0.7, 0.75, 0.75, 0.75, 1.25, 1.4, 1, 1, 1.2, 1.4, 1.4, 250, 80, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 78700, 429, 50500, 50500, 44700, 47200, 59000);
        }

        /// <summary>
        /// Writes each argument into the column of the same name and appends the row. The parameter
        /// order, not the column order, decides where each positional value lands. The _x
        /// parameters are optional, so most rows can leave them out and get 0. A duplicate profile
        /// and material pair is not rejected; getRailRow would return the row added first.
        /// </summary>
        private void AddRow(
            string RailProfile, 
            ERailMaterial Steel, 
            double AlphaChV, 
            double AlphaSa, 
            double AlphaSc, 
            double AlphaSl, 
            double Beta, 
            double Beta1, 
            double CaMin, 
            double Hef, 
            double Hmin, 
            double Kp, 
            double LambdaNb, 
            double LambdaVb, 
            double LambdaNp,
            double LambdaVsa,
            double LambdaVsc,
            double LambdaVsl,
            double Msflex,
            double NpB6,
            double NpI,
            double Nsa,
            double NsaEq,
            double Nsc,
            double NscEq,
            double Nsl,
            double NslEq,
            double PhiMsflex,
            double PhiNc,
            double PhiNsa,
            double PhiNsc,
            double PhiNsl,
            double PhiVc,
            double PhiVsa,
            double PhiVsc,
            double PhiVsl,
            double PsicN,
            double PsicP,
            double PsicpN,
            double PsiCvRe1,
            double PsiCvRe2,
            double PsiCvRe3,
            double PsiCvUcr,
            double Smax,
            double Smin,
            double Vsa,
            double VsaEq,
            double VsaRed,
            double Vsc,
            double VscEq,
            double VscRed,
            double Vsl,
            double VslEq,
            double VslRed,
            double Abrg,
            double Vsa_x = 0,
            double VsaEq_x = 0,
            double Vsc_x = 0,
            double VscEq_x = 0,
            double Vsl_x = 0
            )
        {
            // NewRow gives a row with this table's schema, but the row is not part of Rows until
            // the Add at the end.
            DataRow newRow = m_valueSource.NewRow();

            newRow["RailProfile"] = RailProfile;
            // The enum value itself is stored here, matching the column type set in initSource.
            newRow["Steel"] = Steel;
            newRow["AlphaChV"] = AlphaChV;
            newRow["AlphaSa"] = AlphaSa;
            newRow["AlphaSc"] = AlphaSc;
            newRow["AlphaSl"] = AlphaSl;
            newRow["Beta"] = Beta;
            newRow["Beta1"] = Beta1;
            newRow["CaMin"] = CaMin;
            newRow["Hef"] = Hef;
            newRow["Hmin"] = Hmin;
            newRow["Kp"] = Kp;
            newRow["LambdaNb"] = LambdaNb;
            newRow["LambdaNp"] = LambdaNp;
            newRow["LambdaVb"] = LambdaVb;
            newRow["LambdaVsa"] = LambdaVsa;
            newRow["LambdaVsc"] = LambdaVsc;
            newRow["LambdaVsl"] = LambdaVsl;
            newRow["Msflex"] = Msflex;
            newRow["NpB6"] = NpB6;
            newRow["NpI"] = NpI;
            newRow["Nsa"] = Nsa;
            newRow["NsaEq"] = NsaEq;
            newRow["Nsc"] = Nsc;
            newRow["NscEq"] = NscEq;
            newRow["Nsl"] = Nsl;
            newRow["NslEq"] = NslEq;
            newRow["PhiMsflex"] = PhiMsflex;
            newRow["PhiNc"] = PhiNc;
            newRow["PhiNsa"] = PhiNsa;
            newRow["PhiNsc"] = PhiNsc;
            newRow["PhiNsl"] = PhiNsl;
            newRow["PhiVc"] = PhiVc;
            newRow["PhiVsa"] = PhiVsa;
            newRow["PhiVsc"] = PhiVsc;
            newRow["PhiVsl"] = PhiVsl;
            newRow["PsicN"] = PsicN;
            newRow["PsicP"] = PsicP;
            newRow["PsicpN"] = PsicpN;
            newRow["PsiCvRe1"] = PsiCvRe1;
            newRow["PsiCvRe2"] = PsiCvRe2;
            newRow["PsiCvRe3"] = PsiCvRe3;
            newRow["PsiCvUcr"] = PsiCvUcr;
            newRow["Smax"] = Smax;
            newRow["Smin"] = Smin;
            newRow["Vsa"] = Vsa;
            newRow["VsaEq"] = VsaEq;
            newRow["VsaRed"] = VsaRed;
            newRow["Vsc"] = Vsc;
            newRow["VscEq"] = VscEq;
            newRow["VscRed"] = VscRed;
            newRow["Vsl"] = Vsl;
            newRow["VslEq"] = VslEq;
            newRow["VslRed"] = VslRed;
            newRow["Abrg"] = Abrg;
            newRow["Vsa_x"] = Vsa_x;
            newRow["VsaEq_x"] = VsaEq_x;
            newRow["Vsc_x"] = Vsc_x;
            newRow["VscEq_x"] = VscEq_x;
            newRow["Vsl_x"] = Vsl_x;

            // Until this Add the row is detached, so Select in getRailRow would not see it.
            m_valueSource.Rows.Add(newRow);
        }

        /// <summary>
        /// Filters m_valueSource with a DataTable expression on RailProfile and Steel, and returns
        /// the first matching row or null. Every rail getter turns that null into its starting
        /// value: 0, or an instance from Create().
        /// </summary>
        private DataRow getRailRow(string railProfileName, ERailMaterial railMaterial)
        {
            // Single quotes in the name are doubled so the name stays inside the string literal; a
            // name like O'x becomes 'O''x'. The material is written as its integer value, so the
            // filter reads, for example, RailProfile = '40/22 R' AND Steel = n, where n is
            // (int)fv.
            DataRow[] inspectionRows = m_valueSource.Select(string.Format("RailProfile = '{0}' AND Steel = {1}", railProfileName?.Replace("'", "''"), (int)railMaterial));
            if (inspectionRows != null && inspectionRows.Count() > 0)
            {
                // When several rows match, the first one in the Select result is used and the
                // others are ignored.
                return inspectionRows[0];
            }
            return null;
        }
    }
}
