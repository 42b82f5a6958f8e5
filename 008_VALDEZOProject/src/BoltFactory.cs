/*
 * Turns bolt rows read through a database connection, or the bolt collection of a database
 * service, into IBolt objects with geometry, design-code-specific values and metadata, and derives
 * bolt profiles, diameters and lengths from such lists. Most overloads either query the connection
 * for a DataTable and build one bolt per row through the private createBolt builders, or delegate
 * to DataContext.Bolts, which is fetched once in the constructor and ignores the connection
 * argument. A row is built by combining createBoltGeometry, createBoltValues and
 * createBoltMetaData. The rail-aware builder also rewrites the bolt name and drops bolts shorter
 * than a computed minimum length, and its callers then remove repeated names. The profile, name
 * and diameter helpers filter in memory the list that the design-code overload reads from the
 * connection.
 */
using SellaVia.Measurement;
using SellaVia.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VALDEZO.Contracts;
using SellaVia;
using FentaVan.Extensions;

namespace VALDEZO.Project
{
    /// <summary>
    /// Keeps no state between calls apart from DataContext and the shared comparer, so each call
    /// rebuilds its bolts from the connection or the service.
    /// </summary>
    internal class BoltFactory : IBoltFactory
    {
        /// <summary>
        /// Two bolts are equal when they are the same reference, or when both are non-null and
        /// their Names match under string ==, which compares ordinally. The GV/FV merge is the only
        /// user of this comparer.
        /// </summary>
        private sealed class BoltComparer : IEqualityComparer<IBolt>
        {
            #region IEqualityComparer<IBolt> Members

            public bool Equals(IBolt x, IBolt y)
            {
                if (x == y) return true;

                if (x == null || y == null) return false;

                return x.Name == y.Name;
            }

            /// <summary>
            /// Every bolt gets the same hash, so hash-based LINQ operators put all bolts in one
            /// bucket and decide by Equals, that is by Name alone. A hash not derived only from
            /// Name would let bolts with equal names land in different buckets, and both would
            /// survive.
            /// </summary>
            public int GetHashCode(IBolt obj)
            {
                return 0;
            }

            #endregion IEqualityComparer<IBolt> Members
        }

        /// <summary>
        /// Set in the constructor; its Bolts collection backs the overloads that do not read the
        /// connection.
        /// </summary>
        protected IDataBaseService DataContext
        {
            get;
            set;
        }

        private BoltComparer boltComparer = new BoltComparer();

        /// <summary>
        /// The service is resolved once here. If the container yields null, the overloads that read
        /// DataContext.Bolts fail when they are called, not at construction.
        /// </summary>
        public BoltFactory(VALDEZO.Contracts.IApplicationService serviceContainer)
        {
            DataContext = serviceContainer.GetService<IDataBaseService>();
        }

        #region IBoltFactory Members

        /// <summary>
        /// The typed null selects the IRailProfile overload over the IRail, string and params
        /// overloads. That overload queries the connection with an empty rail name and keeps the
        /// stored bolt names.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode)
        {
            return createBolts(connection, designCode, null as IRailProfile);
        }

        /// <summary>
        /// When both diameter and length are given, they are sent in mm to pick a specific bolt of
        /// this profile. When either is null, all bolts of the design code and profile are queried.
        /// Only the first row is built, with the plain builder and no name rewriting, and null is
        /// returned when there is no row.
        /// </summary>
        public IBolt createBolt(IDataBaseConnection connection, EDesignCode designCode, EBoltStrengthClass bsc, Linear diameter, Linear length, IRailProfile profile)
        {
            DataTable boltTable = null;

            if (diameter != null && length != null)
            {
                // abfragen mit diameter und length
                boltTable = connection.readDataTable(connection.getBoltQuery(designCode, bsc, profile.Name, diameter[Linear.mm], length[Linear.mm]), "bolt");
            }
            else
            {
                // abfragen ohne diameter und length
                boltTable = connection.readDataTable(connection.getBoltQuery(designCode, profile.Name), "bolts");
            }

            if (boltTable != null && boltTable.Rows.Count > 0)
            {
                return createBolt(connection, designCode, boltTable.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Looks up values by design code, strength class and diameter in mm, builds them from the
        /// first row through the design-code switch in the private createBoltValues, and returns
        /// null for an empty result.
        /// </summary>
        public IBoltValues createBoltValues(IDataBaseConnection connection, EDesignCode designCode, EBoltStrengthClass strengthClass, Linear diameter)
        {
            DataTable table = connection.readDataTable(connection.getBoltValuesQuery(designCode, strengthClass, diameter[Linear.mm]), "bolt");

            if (table != null && table.Rows.Count > 0)
            {
                return createBoltValues(connection, designCode, table.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Filters the service's bolt collection by design code and rail profile name, using an
        /// empty name when no rail is given.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail)
        {
            string railName = string.Empty;
            
            if(rail != null)
            {
                railName = rail.Profile.Name;
            }

            return DataContext.Bolts.Filter(designCode, railName);
        }

        /// <summary>
        /// Queries rows by design code, rail profile name and strength class, builds each with the
        /// rail-aware builder and skips rows it rejects as too short. Because that builder drops
        /// the length from the name, rows 'M10 x 40' and 'M10 x 50' that both pass end up with the
        /// same name, and only the first is kept.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail, EBoltStrengthClass bsc, Linear clampingLength)
        {
            List<IBolt> bolts = new List<IBolt>();
            IRailProfile profile = rail != null ? rail.Profile : null;
            string railName = string.Empty;
            if(profile != null)
            {
                railName = profile.Name;
            }

            DataTable boltTable = connection.readDataTable(connection.getBoltQuery(designCode, railName, bsc), "bolts");

            if (boltTable != null)
            {
                foreach (DataRow row in boltTable.Rows)
                {
                    IBolt bolt = createBolt(connection, designCode, row, rail, clampingLength);

                    if(bolt != null)
                    {
                        bool isValid = true;

                        // Linear scan for an ordinally equal Name; the first occurrence wins, so
                        // the query's row order decides which length survives.
                        foreach (IBolt existingBolt in bolts)
                        {
                            if (existingBolt.Name.Equals(bolt.Name))
                            {
                                isValid = false;
                                break;
                            }
                        }

                        if (isValid)
                        {
                            bolts.Add(bolt);
                        }
                    }
                }
            }

            // Read-only wrapper; it is empty when the connection returns no table.
            return bolts.AsReadOnly();
        }

        /// <summary>
        /// For GV or FV, the bolts of both materials are merged into one list. Any other material,
        /// A4 and HCR included, is read for that material alone.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail, EBoltMaterial material, Linear clampingLength)
        {
            switch(material)
            {
                case EBoltMaterial.GV:
                case EBoltMaterial.FV:
                    {
                        // Keeps only fully built bolts: geometry, values, a non-empty name and a
                        // profile are all needed, because the ordering below reads Geometry and
                        // Values and would throw on a null.
                        var zinc = createBoltsPerBoltMaterial(connection, designCode, rail, EBoltMaterial.GV, clampingLength)
                                   .Where(n => n.Geometry != null && n.Values != null && !string.IsNullOrEmpty(n.Name) && n.Profile != null);

                        var hdg = createBoltsPerBoltMaterial(connection, designCode, rail, EBoltMaterial.FV, clampingLength);
                        hdg = hdg.Where(n => n.Geometry != null && n.Values != null && !string.IsNullOrEmpty(n.Name) && n.Profile != null);

                        // Union drops repeated references. Distinct with the name comparer then
                        // keeps the first bolt per name, so the GV bolt beats an FV bolt of the
                        // same name, such as 'M10 x (>= 39) FV/GV-S 8.8', because the GV list
                        // comes first. The result is ordered by diameter in mm, then by strength
                        // class.
                        var final = zinc.Union(hdg).Distinct(boltComparer).OrderBy(n => n.Geometry.Diameter[Linear.mm]).ThenBy(n => n.Values.StrengthClass);

                        // Materialised so the filtering, merging and sorting run once here rather
                        // than on every enumeration by the caller.
                        return final.ToList();
                    }

                case EBoltMaterial.A4:
                case EBoltMaterial.HCR:
                default:
                    return createBoltsPerBoltMaterial(connection, designCode, rail, material, clampingLength);
            }
        }

        /// <summary>
        /// Same row loop and name-based de-duplication as the strength-class overload, but the
        /// query is keyed by material instead.
        /// </summary>
        private IEnumerable<IBolt> createBoltsPerBoltMaterial(IDataBaseConnection connection, EDesignCode designCode, IRail rail, EBoltMaterial material, Linear clampingLength)
        {
            List<IBolt> bolts = new List<IBolt>();
            IRailProfile profile = rail != null ? rail.Profile : null;
            string railName = string.Empty;
            if (profile != null)
            {
                railName = profile.Name;
            }

            DataTable boltTable = connection.readDataTable(connection.getBoltQuery(designCode, railName, material), "bolts");

            if (boltTable != null)
            {
                foreach (DataRow row in boltTable.Rows)
                {
                    IBolt bolt = createBolt(connection, designCode, row, rail, clampingLength);

                    if (bolt != null)
                    {
                        bool isValid = true;

                        foreach (IBolt existingBolt in bolts)
                        {
                            if (existingBolt.Name.Equals(bolt.Name))
                            {
                                isValid = false;
                                break;
                            }
                        }

                        if (isValid)
                        {
                            bolts.Add(bolt);
                        }
                    }
                }
            }

            return bolts.AsReadOnly();
        }

        /// <summary>
        /// Builds every row of the design-code and rail-profile query with the plain builder.
        /// Stored names are kept and duplicates are not removed. An empty rail name is sent when no
        /// profile is given.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile)
        {
            List<IBolt> bolts = new List<IBolt>();
            string railName = string.Empty;

            if(railProfile != null)
            {
                railName = railProfile.Name;
            }

            DataTable boltTable = connection.readDataTable(connection.getBoltQuery(designCode, railName), "bolts");

            if (boltTable != null)
            {
                foreach (DataRow row in boltTable.Rows)
                {
                    bolts.Add(createBolt(connection, designCode, row));
                }
            }

            return bolts.AsReadOnly();
        }

        /// <summary>
        /// Delegates to the service's bolt filter with design code, profile name (empty when null)
        /// and strength class; the connection is not read.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile, EBoltStrengthClass bsc)
        {
            string railName = string.Empty;
            if(railProfile != null)
            {
                railName = railProfile.Name;
            }
            return DataContext.Bolts.Filter(designCode, railName, bsc);
        }

        /// <summary>
        /// The profiles of all bolts in the database, each name once.
        /// </summary>
        public IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection)
        {
            // Reads the service collection, so the connection argument is not used.
            return getProfiles(createBolts(connection));
        }

        public IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection, EDesignCode designCode)
        {
            // The bolts come from the connection query with an empty rail name, through the
            // IRailProfile overload.
            return getProfiles(createBolts(connection, designCode));
        }

        /// <summary>
        /// The profiles of the bolts that fit any of the rail profiles; no rail profile gives an
        /// empty list.
        /// </summary>
        public IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection, EDesignCode designCode, params IRailProfile[] railProfiles)
        {
            // Each rail profile triggers its own query; profiles repeated across rails are merged
            // by name in getProfiles.
            return getProfiles(railProfiles.SelectMany(n => createBolts(connection, designCode, n)));
        }

        /// <summary>
        /// The first profile of the bolts fitting the rail profile, or null.
        /// </summary>
        public IBoltProfile createBoltProfile(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile)
        {
            // The single profile becomes a one-element params array, so exactly one query runs.
            return createBoltProfiles(connection, designCode, railProfile).FirstOrDefault();
        }

        /// <summary>
        /// All bolts of the database, of every design code and rail profile.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection)
        {
            // Returns the service's collection object as it is, without filtering or wrapping.
            return DataContext.Bolts;
        }

        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, string name)
        {
            // Exact, case-sensitive name match against the stored row names, since the design-code
            // overload does not rewrite names.
            return createBolts(connection, designCode).Where(n => n.Name == name).ToList().AsReadOnly();
        }

        /// <summary>
        /// The bolts whose profile name is one of the given profiles' names.
        /// </summary>
        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, params IBoltProfile[] profile)
        {
            // Bolts without a profile are excluded, and an empty profile array gives an empty list
            // because Any is false for every bolt.
            return createBolts(connection, designCode).Where(n => n.Profile != null && profile.Any(p => p.Name == n.Profile.Name)).ToList().AsReadOnly();
        }

        public IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, Linear diameter, params IBoltProfile[] profile)
        {
            // Narrows the profile filter to bolts whose diameter equals the argument under
            // Linear's == operator; bolts without geometry are excluded.
            return createBolts(connection, designCode, profile).Where(n => n.Geometry != null && n.Geometry.Diameter == diameter).ToList().AsReadOnly();
        }
        #endregion IBoltFactory Members

        /// <summary>
        /// Skips bolts with no profile, groups profiles by Name and keeps the first of each group.
        /// GroupBy keeps the order in which names first appear, so the result follows the bolt
        /// order.
        /// </summary>
        private IEnumerable<IBoltProfile> getProfiles(IEnumerable<IBolt> bolts)
        {
            return bolts.Where(n => n.Profile != null).Select(n => n.Profile).GroupBy(n => n.Name).Select(n => n.First()).ToList().AsReadOnly();
        }

        /// <summary>
        /// Collects each distinct diameter in first-seen order, using Linear's Equals through
        /// List.Contains. Every bolt must have a Geometry.
        /// </summary>
        public IEnumerable<Linear> getDiameters(IEnumerable<IBolt> bolts)
        {
            List<Linear> diameters = new List<Linear>();

            foreach (IBolt bolt in bolts)
            {
                if (!diameters.Contains(bolt.Geometry.Diameter))
                {
                    diameters.Add(bolt.Geometry.Diameter);
                }
            }

            return diameters.AsReadOnly();
        }

        /// <summary>
        /// Same first-seen de-duplication as getDiameters, applied to lengths.
        /// </summary>
        public IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts)
        {
            List<Linear> lengths = new List<Linear>();

            foreach (IBolt bolt in bolts)
            {
                if (!lengths.Contains(bolt.Geometry.Length))
                {
                    lengths.Add(bolt.Geometry.Length);
                }
            }

            return lengths.AsReadOnly();
        }

        /// <summary>
        /// With a diameter, only lengths of bolts with that diameter are kept, each once in
        /// first-seen order. A null diameter falls back to all lengths.
        /// </summary>
        public IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts, Linear diameter)
        {
            if (diameter != null)
            {
                List<Linear> lengths = new List<Linear>();

                foreach (IBolt bolt in bolts)
                {
                    if (!lengths.Contains(bolt.Geometry.Length) && bolt.Geometry.Diameter == diameter)
                    {
                        lengths.Add(bolt.Geometry.Length);
                    }
                }

                return lengths.AsReadOnly();
            }
            else
            {
                return getLengths(bolts);
            }
        }

        /// <summary>
        /// Plain builder: keeps the stored BoltName and profile name. For ICC the values can be
        /// null when no matching values row exists.
        /// </summary>
        private IBolt createBolt(IDataBaseConnection connection, EDesignCode designCode, DataRow row)
        {
            IBoltGeometry geometry = createBoltGeometry(row);
            IBoltValues values = createBoltValues(connection, designCode, row);
            IBoltMetaData metaData = createBoltMetaData(row);
            return new Bolt(row["BoltName"].ToString(), new BoltProfile(row["BoltProfileName"].ToString()), geometry, values, metaData);
        }

        /// <summary>
        /// Rail-aware builder: cuts the name down to its diameter part and returns null when the
        /// bolt is shorter than the minimum length for the rail. Otherwise it appends a
        /// minimum-length tag, a material tag and a strength-class tag.
        /// </summary>
        private IBolt createBolt(IDataBaseConnection connection, EDesignCode designCode, DataRow row, IRail rail, Linear clampingLength)
        {
            IBoltGeometry geometry = createBoltGeometry(row);
            IBoltValues values = createBoltValues(connection, designCode, row);
            IBoltMetaData metaData = createBoltMetaData(row);
            // The name must contain an 'x'. The cut below ends one character before it, so 'M10 x
            // 40' becomes 'M10', dropping the space too. A name without 'x' gives IndexOf -1, and
            // Substring then throws.
            string name = row["BoltName"].ToString();

            // remove length from original name
            name = name.Substring(0, name.IndexOf('x') - 1);

            // A missing clamping length, or one of 0.0001 mm or less, skips both the length check
            // and the tag. The diameter is truncated to int for the table lookup, so 10.0 mm maps
            // to 10.
            if(rail != null && clampingLength != null && clampingLength[Linear.mm] > 0.0001)
            {
                double minLength = getMinLength(rail, (int)geometry.Diameter[Linear.mm], clampingLength);

                if (geometry.Length[Linear.mm] < minLength)
                {
                    return null;
                }
                else
                {
                    // With a minimum of 39 the name becomes 'M10 x (>= 39)'. The 0 format rounds
                    // to a whole number, so 38.6 also shows as 39.
                    name += string.Format(" x (>= {0:0})", minLength);
                }
            }

            if(values != null)
            {
                // GV and FV get the same tag, chosen by design code: ICC adds ' HDG/EP', every
                // other code adds ' FV/GV-S'. Other materials add nothing.
                switch(values.Material)
                {
                    case EBoltMaterial.GV:
                        {
                            if (designCode == EDesignCode.ICC)
                            {
                                name += " HDG/EP";
                            }
                            else
                            {
                                name += " FV/GV-S";
                            }
                        }
                        break;

                    case EBoltMaterial.FV:
                        {
                            if (designCode == EDesignCode.ICC)
                            {
                                name += " HDG/EP";
                            }
                            else
                            {
                                name += " FV/GV-S";
                            }
                        }
                        break;

                    default:
                        break;
                }

                // Appends the strength class, giving for example 'M10 x (>= 39) FV/GV-S 8.8';
                // unlisted classes add nothing.
                switch (values.StrengthClass)
                {
                    case EBoltStrengthClass.BSC4_6:
                        {
                            name += " 4.6";
                        }
                        break;

                    case EBoltStrengthClass.BSC8_8:
                        {
                            name += " 8.8";
                        }
                        break;

                    case EBoltStrengthClass.BSCA4_50:
                        {
                            name += " A4-50";
                        }
                        break;

                    case EBoltStrengthClass.BSCA4_70:
                        {
                            name += " A4-70";
                        }
                        break;

                    case EBoltStrengthClass.BSCHCR_50:
                        {
                            name += " HCR-50";
                        }
                        break;

                    default:
                        break;
                }
            }

            // A new BoltProfile is created from the row for each bolt, so bolts share profile
            // names but not profile objects.
            return new Bolt(name, new BoltProfile(row["BoltProfileName"].ToString()), geometry, values, metaData);
        }

        /// <summary>
        /// BoltGeometryTypeID picks the geometry type. Ids 1 and 2 read B1, B2 and K, id 3 also
        /// reads B3, and any other id reads only diameter and length. The casts unbox, so the
        /// columns must hold exactly Int32 and Double values, and a DBNull throws
        /// InvalidCastException.
        /// </summary>
        private IBoltGeometry createBoltGeometry(DataRow row)
        {
            switch((int)row["BoltGeometryTypeID"])
            {
                case 1:
                    {
                        return new BoltGeometry1((double)row["BoltGeometryDiameter"], (double)row["BoltGeometryLength"],
                            (double)row["BoltGeometryB1"], (double)row["BoltGeometryB2"], (double)row["BoltGeometryK"]);
                    }
                case 2:
                    {
                        return new BoltGeometry2((double)row["BoltGeometryDiameter"], (double)row["BoltGeometryLength"],
                            (double)row["BoltGeometryB1"], (double)row["BoltGeometryB2"], (double)row["BoltGeometryK"]);
                    }
                case 3:
                    {
                        return new BoltGeometry3((double)row["BoltGeometryDiameter"], (double)row["BoltGeometryLength"],
                            (double)row["BoltGeometryB1"], (double)row["BoltGeometryB2"], (double)row["BoltGeometryB3"], (double)row["BoltGeometryK"]);
                    }

                default:
                    return new BoltGeometry((double)row["BoltGeometryDiameter"], (double)row["BoltGeometryLength"]);
            }
        }

        /// <summary>
        /// Copies seven boolean columns; each must hold a bool, since a DBNull fails the cast.
        /// </summary>
        private IBoltMetaData createBoltMetaData(DataRow row)
        {
            return new BoltMetaMaterial()
            {
                FV46 = (bool)row["MetamaterialFV46"],
                GV46 = (bool)row["MetamaterialGV46"],
                FV88 = (bool)row["MetamaterialFV88"],
                GV88 = (bool)row["MetamaterialGV88"],
                A450 = (bool)row["MetamaterialA4-50"],
                A470 = (bool)row["MetamaterialA4-70"],
                HCR = (bool)row["MetamaterialHCR"]
            };
        }

        /// <summary>
        /// Chooses the values type by design code. The three ETA codes and the two EOTA codes read
        /// resistances and factors from the row, ICC reads a separate table, and any other code
        /// keeps only strength class and material.
        /// </summary>
        private IBoltValues createBoltValues(IDataBaseConnection connection, EDesignCode designCode, DataRow row)
        {
            switch(designCode)
            {
                case EDesignCode.ETAD:
                case EDesignCode.ETACN:
                case EDesignCode.ETAAUS:
                    return new BoltValuesETA((EBoltStrengthClass)row["StrengthClassID"], (EBoltMaterial)row["Material"], (double)row["BoltValuesNRkss"], (double)row["BoltValuesVRkss"],
                    (double)row["BoltValuesM0Rks"], (double)row["BoltValuesGammaNMss"], (double)row["BoltValuesGammaMss"]);

                case EDesignCode.ICC:
                    {
                        // ICC values come from a second query for each row, keyed by profile name,
                        // strength class and raw diameter. That result has no material, so the
                        // material is copied from the bolt row afterwards. A missing result leaves
                        // the bolt without values.
                        var values = createBoltValuesICC(connection, (string)row["BoltProfileName"], (EBoltStrengthClass)row["StrengthClassID"], (double)row["BoltGeometryDiameter"]);

                        if (values != null)
                        {
                            values.Material = (EBoltMaterial)row["Material"];
                        }
                        return values;
                    }

                case EDesignCode.EOTA:
                case EDesignCode.EOTAAUS:
                    return new BoltValuesEOTA((EBoltStrengthClass)row["StrengthClassID"], (EBoltMaterial)row["Material"], (double)row["BoltValuesNRkss"], (double)row["BoltValuesVRkss"],
                        (double)row["BoltValuesM0Rks"], (double)row["BoltValuesGammaNMss"], (double)row["BoltValuesGammaMss"]);

                default:
                    return new BoltValues((EBoltStrengthClass)row["StrengthClassID"], (EBoltMaterial)row["Material"]);
            }
        }

        /// <summary>
        /// Builds the values from the first row of the ICC query, ignoring any further rows.
        /// Returns null when the table is null or empty.
        /// </summary>
        private BoltValuesICC createBoltValuesICC(IDataBaseConnection connection, string profile, EBoltStrengthClass bsc, double diameter)
        {
            BoltValuesICC values = null;
            var table = connection.readDataTable(connection.getBoltValuesICCQuery(profile, bsc, diameter), "BoltValuesICC");

            if (table != null && table.Rows.Count > 0)
            {
                values = new BoltValuesICC(bsc, (double)table.Rows[0]["Nss"], (double)table.Rows[0]["Vss"], (double)table.Rows[0]["M0ss"],
                                           (double)table.Rows[0]["PhiNss"], (double)table.Rows[0]["PhiVss"], (double)table.Rows[0]["PhiM0ss"]);
            }

            return values;
        }

        /// <summary>
        /// Reads the first values row for design code ETAD with the given class and diameter, or
        /// returns null when none is found.
        /// </summary>
        private IBoltValuesETA createBoltValuesETA(IDataBaseConnection connection, EBoltStrengthClass bsc, double diameter)
        {
            IBoltValuesETA values = null;
            var table = connection.readDataTable(connection.getBoltValuesQuery(EDesignCode.ETAD, bsc, diameter), "BoltValuesICC");

            if (table != null && table.Rows.Count > 0)
            {
                values = new BoltValuesETA(bsc, (EBoltMaterial)table.Rows[0]["Material"], (double)table.Rows[0]["BoltValuesNRkss"], (double)table.Rows[0]["BoltValuesVRkss"],
                                           (double)table.Rows[0]["BoltValuesM0Rks"], (double)table.Rows[0]["BoltValuesGammaMss"], (double)table.Rows[0]["BoltValuesGammaNMss"]);
            }

            return values;
        }

        /// <summary>
        /// Reads the first values row for design code EOTA with the given class and diameter, or
        /// returns null when none is found.
        /// </summary>
        private IBoltValuesEOTA createBoltValuesEOTA(IDataBaseConnection connection, EBoltStrengthClass bsc, double diameter)
        {
            IBoltValuesEOTA values = null;
            var table = connection.readDataTable(connection.getBoltValuesQuery(EDesignCode.EOTA, bsc, diameter), "BoltValuesICC");

            if (table != null && table.Rows.Count > 0)
            {
                values = new BoltValuesEOTA(bsc, (EBoltMaterial)table.Rows[0]["Material"], (double)table.Rows[0]["BoltValuesNRkss"], (double)table.Rows[0]["BoltValuesVRkss"],
                                           (double)table.Rows[0]["BoltValuesM0Rks"], (double)table.Rows[0]["BoltValuesGammaMss"], (double)table.Rows[0]["BoltValuesGammaNMss"]);
            }

            return values;
        }

        /// <summary>
        /// Minimum bolt length in mm: rail thickness (Properties.F) plus clamping length plus two
        /// per-diameter table values plus a fixed 2. Only the listed whole diameters are accepted.
        /// Any other, such as 14, or 9.99 truncated to 9, throws NotSupportedException, which
        /// escapes through the rail-aware builder to the createBolts caller.
        /// </summary>
        private double getMinLength(IRail rail, int diameter, Linear clampingLength)
        {
            double railThickness = rail.ThrowIfNull("rail").Properties.F[Linear.mm];
            double length = clampingLength.ThrowIfNull("clampingLength")[Linear.mm];
            double lengthL;
            double lengthU;

            switch (diameter)
            {
                case 6:
                    lengthL = 6.0;
                    lengthU = 2;
                    break;

                case 8:
                    lengthL = 7.5;
                    lengthU = 2;
                    break;

                case 10:
                    lengthL = 9.5;
                    lengthU = 2.5;
                    break;

                case 12:
                    lengthL = 12;
                    lengthU = 4;
                    break;

                case 16:
                    lengthL = 15.5;
                    lengthU = 3;
                    break;

                case 20:
                    lengthL = 19;
                    lengthU = 6;
                    break;

                case 24:
                    lengthL = 22;
                    lengthU = 6;
                    break;

                case 27:
                    lengthL = 27;
                    lengthU = 6;
                    break;

                case 30:
                    lengthL = 30;
                    lengthU = 6;
                    break;

                default:
                    throw new NotSupportedException();
            }

            double unterkopf = 2;

            // Example: F = 5 mm, clamping 20 mm and diameter 10 give 5 + 20 + 2.5 + 9.5 + 2 = 39,
            // so a 35 mm bolt is rejected and a 40 mm bolt is kept.
            return railThickness + length + lengthU + lengthL + unterkopf;
        }

        /// <summary>
        /// Returns a new Bolt with the given name and the passed bolt's profile, geometry, values
        /// and metadata, rather than altering the passed bolt.
        /// </summary>
        private IBolt RenameBolt(IBolt bolt, string newBoltName)
        {
            bolt.ThrowIfNull("bolt");

            return new Bolt(newBoltName, bolt.Profile, bolt.Geometry, bolt.Values, bolt.MetaData);
        }
    }
}
