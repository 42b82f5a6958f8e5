using System;
using System.Data.OleDb;
using SellaVia.DataBase;
using VALDEZO.Contracts;
using System.Data;
using VALDEZO.Contracts.Enum;

namespace VALDEZO.Data
{
    /// <summary>
    /// Class supplying open database connections and Sqlqueries to loading / fetching raildata and loader informations
    /// </summary>
    internal class DataBaseConnection : DataBaseReader, IDataBaseConnection, IDataBaseCommandProvider
    {
        /// <summary>
        /// Defaults to never showing internal entries when no callback is supplied; the constructor
        /// replaces it with the given callback.
        /// </summary>
        Func<bool> showInternal=()=> { return false; };

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dataSource">Datasource/PathToFile to the Database to use</param>
        /// <param name="type">The type of database</param>
        /// <param name="securityInfo">security info</param>
        /// <param name="userinfo">Optional user info in case the db needs it</param>
        public DataBaseConnection(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo, Func<bool> showInternalCallBack) : base(dataSource, type, securityInfo, userinfo)
        {
            // The callback is stored, not evaluated, so each command built later reads the current
            // value through showInternal.Invoke().
            showInternal = showInternalCallBack;
        }
        
        /// <summary>
        /// Takes no parameters and returns every design code the stored query yields.
        /// </summary>
        public OleDbCommand getDesignCodeQuery()
        {
            // The command has no connection yet; the caller must attach one before executing it.
            return new OleDbCommand("qryDesignCodes") { CommandType = CommandType.StoredProcedure };
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all concrete codes available in the repository
        /// </summary>
        /// <returns></returns>
        public OleDbCommand getConcreteQuery(EDesignCode designCode)
        {
            OleDbCommand r = new OleDbCommand("qryConcretesByDesignCode")
            { CommandType = CommandType.StoredProcedure, };
            // The enum value is passed as the parameter value, leaving the provider to convert it
            // to the database type.
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all availle railprofiles in the data repository
        /// </summary>
        /// <returns>qryRailProfiles</returns>
        public OleDbCommand getRailProfileQuery()
        {
            OleDbCommand r = new OleDbCommand("qryRailProfiles")
            { CommandType = CommandType.StoredProcedure };
            // Evaluated each time the command is built, so a change in the callback's result only
            // affects commands created afterwards.
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }


        /// <summary>
        /// Returns a OleDbCommand which when executed returns all rail profile names which are located at the specified design code
        /// </summary>
        /// <param name="designCode">Design code to use</param>
        /// <returns>qryRailProfileByProfileNameAndDesignCode</returns>
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, string name)
        {
            OleDbCommand r = new OleDbCommand("qryRailProfileByProfileNameAndDesignCode")
            { CommandType = CommandType.StoredProcedure, };
            // OLE DB binds parameters by position, not by name, so this order must match the
            // parameter order of the stored query.
            r.Parameters.AddWithValue("@ProfileName", name);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all rail profile names which are located at the specified design code and are of the specified railprofile type
        /// </summary>
        /// <param name="designCode"></param>
        /// <param name="profileType">Profile type of the profiles to fetch (rail, light_rail, ...)</param>
        /// <returns>qryRailProfileByProfileTypeAndDesignCode</returns>
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType)
        {
            // The query name uses "RailProfiles" in the plural, unlike the name in the summary;
            // the string here is the one executed.
            OleDbCommand r = new OleDbCommand("qryRailProfilesByProfileTypeAndDesignCode")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@ProfileType", profileType);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }


        /// <summary>
        /// Returns a OleDbCommand which when executed returns all rail profile names which are located at the specified design code, are of the specified railprofile type,
        /// and are of the specified Rolledtype.
        /// </summary>
        /// <param name="designCode"></param>
        /// <param name="profileType">Profile type of the profiles to fetch (rail, light_rail, ...)</param>
        /// <param name="rolled">Rolled type of the profiles to fetch</param> 
        /// <returns>qryRailProfilesByProfileTypeAndDesignCodeAndRolledType</returns>
        public OleDbCommand getRailProfileQuery(EDesignCode designCode,  ERailProfileType profileType, ERolledType rolled)
        {
            OleDbCommand r = new OleDbCommand("qryRailProfilesByProfileTypeAndDesignCodeAndRolledType")
            { CommandType = CommandType.StoredProcedure };
            r.Parameters.AddWithValue("@DesignCodeID", designCode);            
            r.Parameters.AddWithValue("@ProfileType", profileType);
            r.Parameters.AddWithValue("@RolledType", rolled);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        /// <summary>
        /// Same as the three-criteria overload, with material added as a fourth filter before the
        /// internal flag.
        /// </summary>
        public OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType, ERolledType rolled, ERailMaterial material)
        {
            OleDbCommand r = new OleDbCommand("qryRailProfilesByDCandPTandRTandM")                         
            { CommandType = CommandType.StoredProcedure };
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@ProfileType", profileType);
            r.Parameters.AddWithValue("@RolledType", rolled);
            r.Parameters.AddWithValue("@Material", material);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns the profile data of the railprfile with the specified railname.
        /// </summary>
        /// <param name="designCode">DesignCode criteria of the rail to fetch</param>
        /// <param name="railProfile">Profilename criteria of the rail to fetch</param>
        /// <returns>qryRailByRailProfileAndDesignCode</returns>
        public OleDbCommand getRailQuery(EDesignCode designCode, string railProfile)
        {
            OleDbCommand r = new OleDbCommand("qryRailByRailProfileAndDesignCode")
            { CommandType = CommandType.StoredProcedure, };

            // Profile name is bound before the design code here, the reverse of the profile-type
            // queries, to match this stored query's order.
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns the rail with the given paemeters.
        /// </summary>
        /// <param name="designCode">Designcode religion of the rail to fetch</param>
        /// <param name="profileName">ProfileName criteria of the rail to fetch</param>
        /// <param name="rolledType">RolledType criteria of the rail to fetch</param>
        /// <param name="railProfileType">ProfileType criteria of the rail to fetch</param>
        /// <param name="length">Length critera of the rail to fetch</param>
        /// <param name="isStainlessSteel">isStainlessSteel criteria of the rail to fetch</param>
        /// <returns>qryFullRailsByNandDCandRTandPTandL</returns>
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel)
        {
            // Seven positional parameters; adding, removing or reordering any of them shifts every
            // later binding.
            OleDbCommand r = new OleDbCommand("qryFullRailsByNandDCandRTandPTandL")
            { CommandType = CommandType.StoredProcedure, };
             r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@RolledType", rolledType);
            r.Parameters.AddWithValue("@ProfileType", railProfileType);
            // The length is sent as a double, so it only matches a stored length equal to that
            // exact value.
            r.Parameters.AddWithValue("@Length", length);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }


        /// <summary>
        /// Returns a OleDbCommand which when executed returns the rail with the given paemeters.
        /// </summary>
        /// <param name="designCode">Designcode religion of the rail to fetch</param>
        /// <param name="profileName">ProfileName criteria of the rail to fetch</param>
        /// <param name="rolledType">RolledType criteria of the rail to fetch</param>
        /// <param name="railProfileType">ProfileType criteria of the rail to fetch</param>
        /// <param name="length">Length critera of the rail to fetch</param>
        /// <param name="isStainlessSteel">isStainlessSteel criteria of the rail to fetch</param>
        /// <param name="material">Material criteria of the rail to fetch</param>
        /// <returns>qryFullRailsByNandDCandRTandPTandLandM</returns>
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material)
        {
            OleDbCommand r = new OleDbCommand("qryFullRailsByNandDCandRTandPTandLandM")
            { CommandType = CommandType.StoredProcedure, };
             r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@RolledType", rolledType);
            r.Parameters.AddWithValue("@ProfileType", railProfileType);
            r.Parameters.AddWithValue("@Length", length);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@Material", material);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        /// <summary>
        /// Takes the same parameters in the same order as the material overload of getFullRailQuery
        /// but runs qryNonStandardLength instead.
        /// </summary>
        public OleDbCommand getNonStandardRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material)
        {
            OleDbCommand r = new OleDbCommand("qryNonStandardLength")                        
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@RolledType", rolledType);
            r.Parameters.AddWithValue("@ProfileType", railProfileType);
            r.Parameters.AddWithValue("@Length", length);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@Material", material);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }


        /// <summary>
        /// Returns a OleDbCommand which when executed returns the rail with the given paemeters.
        /// </summary>
        /// <param name="designCode">Designcode religion of the rail to fetch</param>
        /// <param name="profileName">ProfileName criteria of the rail to fetch</param>
        /// <param name="length">Length critera of the rail to fetch</param>
        /// <param name="isStainlessSteel">isStainlessSteel criteria of the rail to fetch</param>
        /// <returns>qryFullRailByNandDCandRTandPTandL</returns>
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, bool isStainlessSteel)
        {
            // Only profile name, design code, length and stainless flag are bound; rolled type and
            // profile type are not passed at all.
            OleDbCommand r = new OleDbCommand("qryFullRailByNandDCandRTandPTandL")
            { CommandType = CommandType.StoredProcedure, };
                r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);            
            r.Parameters.AddWithValue("@Length", length);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }


        /// <summary>
        /// Returns a OleDbCommand which when executed returns the rail with the given paemeters.
        /// </summary>
        /// <param name="designCode">Designcode religion of the rail to fetch</param>
        /// <param name="profileName">ProfileName criteria of the rail to fetch</param>
        /// <param name="length">Length critera of the rail to fetch</param>
        /// <param name="material">Material criteria of the rail to fetch</param>
        /// <returns>qryFullRailByNandDCandRTandPTandLandM</returns>
        public OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, ERailMaterial material)
        {
            // Material replaces the stainless flag used by the overload above; the rest of the
            // parameter order stays the same.
            OleDbCommand r = new OleDbCommand("qryFullRailByNandDCandRTandPTandLandM")
            { CommandType = CommandType.StoredProcedure, };
                r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@Length", length);            
            r.Parameters.AddWithValue("@Material", material);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }



        /// <summary>
        /// Returns a OleDbCommand which when executed returns all availible Length of a specific railprofile with the given spec.
        /// </summary>
        /// <param name="designCode">DsignCode criteria of the railprofile to fetch</param>
        /// <param name="profileName">Profilename criteria of the railprofile to fetch</param>
        /// <param name="rolledType">Rolledtype criteria of the railprofile to fetch</param>
        /// <param name="profileType">Profiletype criteria of the railprofie to fetch</param>
        /// <param name="isStainlessSteel">Material criteria of the railprofile to fetch</param>
        /// <returns>qryRailLengthByProfileNameAndDCAndRT</returns>
        public OleDbCommand getRailLengthQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType profileType, bool isStainlessSteel)
        {
            // Length is the value being looked up, so it is not among the filters here.
            OleDbCommand r = new OleDbCommand("qryRailLengthByProfileNameAndDCAndRT")
            { CommandType = CommandType.StoredProcedure, };
                r.Parameters.AddWithValue("@ProfileName", profileName);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@RolledType", rolledType);
            r.Parameters.AddWithValue("@ProfileType", profileType);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());

            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns the rail property with the given name.
        /// </summary>
        /// <param name="designCode">Design code to filter the rail profiles on</param>
        /// <param name="railProfile">The rail profile name to fetch a property for</param>
        /// <param name="isStainlessSteel">Whether to fetch for a stainless steel rail or not</param>
        /// <returns>qryRailPropertyByRailProfileAndDesignCodeAndIsStainlessSteel</returns>
        public OleDbCommand getRailPropertyQuery(EDesignCode designCode, string railProfile, bool isStainlessSteel)
        {
            OleDbCommand r = new OleDbCommand("qryRailPropertyByRailProfileAndDesignCodeAndIsStainlessSteel")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());

            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all bolt definitions available for the specified rail profile.
        /// </summary>
        /// <param name="designCode"></param>
        /// <param name="railProfile"></param>
        /// <returns>qryBoltsByRailProfileAndDesignCode</returns>
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile)
        {
            // Bolt queries bind no @ShowInternal parameter, so internal entries are not filtered
            // here.
            OleDbCommand r = new OleDbCommand("qryBoltsByRailProfileAndDesignCode")                      
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            return r;
        }

        /// <summary>
        /// Marked obsolete; the material overload below is the remaining way to narrow bolts beyond
        /// profile and design code.
        /// </summary>
        [Obsolete]
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc)
        {
            OleDbCommand r = new OleDbCommand("qryBoltsByRailProfileAndDesignCodeAndStrengthClass")           
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@StrengthClass", bsc);
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all bolt definitions available for the specified rail profile.
        /// </summary>
        /// <param name="designCode">The current norm</param>
        /// <param name="railProfile">Rail profile name</param>
        /// <param name="material">Bolt's material</param>
        /// <returns>qryBoltsByRailProfileAndDesignCodeAndMaterial</returns>
        public OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltMaterial material)
        {
            OleDbCommand r = new OleDbCommand("qryBoltsByRailProfileAndDesignCodeAndMaterial")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@Material", material);
            return r;
        }

        /// <summary>
        /// The strength class comes before the rail profile in this signature, but the profile is
        /// still bound first.
        /// </summary>
        public OleDbCommand getBoltQuery(EDesignCode designCode, EBoltStrengthClass bsc, string railProfile, double diameter, double length)
        {
            OleDbCommand r = new OleDbCommand("qryBoltsByRailProfileAndDCAndSCAndDAndL")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@RailProfile", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@StrengthClass", bsc);
            // Diameter and length are bound under the short names @D and @L; only position matters
            // to the provider.
            r.Parameters.AddWithValue("@D", diameter);
            r.Parameters.AddWithValue("@L", length);
            return r;         
        }

        /// <summary>
        /// Keyed by design code, strength class and diameter; no rail profile is involved.
        /// </summary>
        public OleDbCommand getBoltValuesQuery(EDesignCode designCode, EBoltStrengthClass strengthClass, double diameter)
        {
            OleDbCommand r = new OleDbCommand("qryBoltValuesByNormAndBSCAndDiameter")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@BSC", strengthClass);
            r.Parameters.AddWithValue("@Diameter", diameter);
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all bolt values for the Icc
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="strengthClass"></param>
        /// <param name="diameter"></param>
        /// <returns></returns>
        public OleDbCommand getBoltValuesICCQuery(string profile, EBoltStrengthClass strengthClass, double diameter)
        {
            // Unlike the other bolt queries, this one is keyed by profile name and takes no design
            // code.
            OleDbCommand r = new OleDbCommand("qryBoltValuesIcc")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@Profile", profile);
            r.Parameters.AddWithValue("@BSC", strengthClass);
            r.Parameters.AddWithValue("@Diameter", diameter);
            return r;
        }



        /// <summary>
        /// Returns a OleDbCommand which when executed returns all availle bolt data for the given search param.
        /// </summary>
        /// <param name="designCode"></param>
        /// <param name="railProfile"></param>
        /// <param name="diameter"></param>
        /// <param name="fireResistance"></param>
        /// <returns></returns>
        public OleDbCommand getFireExposureQuery(EDesignCode designCode, string railProfile, double diameter, string fireResistance)
        {
            OleDbCommand r = new OleDbCommand("qryFireExposure")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@ProfileName", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@BoltDiameter", diameter);            
            // Fire resistance is passed as a string rather than a number, so it must match the
            // stored text exactly.
            r.Parameters.AddWithValue("@FireResistance", fireResistance);            
            return r;
        }

        /// <summary>
        /// Returns a OleDbCommand which when executed returns all availle bolt data for the given search param.        
        /// </summary>
        /// <param name="designCode"></param>
        /// <param name="railProfile"></param>
        /// <param name="diameter"></param>
        /// <param name="isStainlessSteel"></param>
        /// <returns></returns>
        public OleDbCommand getFatigueLoadingQuery(EDesignCode designCode, string railProfile, double diameter, bool isStainlessSteel)
        {
            OleDbCommand r = new OleDbCommand("qryFatigueLoading")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@ProfileName", railProfile);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@BoltDiameter", diameter);            
            r.Parameters.AddWithValue("@IsStainlessSteel", isStainlessSteel);            
            return r;
        }


        /// <summary>
        /// Runs the same stored query with the same parameters as the getRailProfileQuery overload
        /// taking a design code and a name.
        /// </summary>
        public OleDbCommand getRailProfileDWGQuery(EDesignCode designCode, string name)
        {
            OleDbCommand r = new OleDbCommand("qryRailProfileByProfileNameAndDesignCode")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@ProfileName", name);
            r.Parameters.AddWithValue("@DesignCodeID", designCode);
            r.Parameters.AddWithValue("@ShowInternal", showInternal.Invoke());
            return r;
        }

        public OleDbCommand getRailDWGBlocksQuery(string fileName)
        {
            OleDbCommand r = new OleDbCommand("qryDWGBlocksByFileName")
            { CommandType = CommandType.StoredProcedure, };
            r.Parameters.AddWithValue("@FileName", fileName);
            return r;
        }

        public OleDbCommand getSeismicEotaQuery(ESeismicOptionEota option)
        {
            OleDbCommand r = new OleDbCommand("qryRailSeismicEota")
            { CommandType = CommandType.StoredProcedure, };
            // The option is cast to int explicitly before binding, unlike the enums elsewhere,
            // which are passed uncast.
            r.Parameters.AddWithValue("@Options", (int)option);
            return r;
        }
    }
}
