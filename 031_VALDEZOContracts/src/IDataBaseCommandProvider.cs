/*
 * Builds OleDb commands for lookups of design codes, concretes, rail profiles, rails, bolts, fire
 * exposure, fatigue loading, DWG blocks and seismic options. Each method only returns an
 * OleDbCommand. IDataBaseConnection.readDataTable(OleDbCommand, string) is the member in this
 * contract that reads such a command into a DataTable. Most methods take an EDesignCode as their
 * first argument. The exceptions are the design code query, the parameterless rail profile query,
 * the ICC bolt values query, the DWG block query and the seismic query.
 */
using System.Data.OleDb;

namespace VALDEZO.Contracts
{
    public interface IDataBaseCommandProvider
    {
        /// <summary>
        /// Takes no filter, unlike getConcreteQuery, which is keyed by one EDesignCode.
        /// </summary>
        OleDbCommand getDesignCodeQuery();
        OleDbCommand getConcreteQuery(EDesignCode designCode);

        OleDbCommand getRailProfileQuery();
        /// <summary>
        /// The name overload stands alone. The next three form a chain: ERailProfileType, then
        /// ERolledType added, then ERailMaterial added.
        /// </summary>
        OleDbCommand getRailProfileQuery(EDesignCode designCode, string name);
        OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType);
        OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType, ERolledType rolled);
        OleDbCommand getRailProfileQuery(EDesignCode designCode, ERailProfileType profileType, ERolledType rolled, ERailMaterial material);

        OleDbCommand getRailQuery(EDesignCode designCode, string railProfile);
        /// <summary>
        /// Four getFullRailQuery overloads follow. Two take rolled type and profile type, the
        /// second of them adding ERailMaterial. The other two take neither, and select either by a
        /// stainless flag or by ERailMaterial instead.
        /// </summary>
        OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel);
        OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material);
        /// <summary>
        /// Has the same parameter list as the seven-argument getFullRailQuery. Callers therefore
        /// pick non-standard rails by method name, not by argument.
        /// </summary>
        OleDbCommand getNonStandardRailQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType railProfileType, double length, bool isStainlessSteel, ERailMaterial material);
        OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, bool isStainlessSteel);
        OleDbCommand getFullRailQuery(EDesignCode designCode, string profileName, double length, ERailMaterial material);
        /// <summary>
        /// Unlike getFullRailQuery, it takes no length, only the filters.
        /// </summary>
        OleDbCommand getRailLengthQuery(EDesignCode designCode, string profileName, ERolledType rolledType, ERailProfileType profileType, bool isStainlessSteel);
        OleDbCommand getRailPropertyQuery(EDesignCode designCode, string railProfile, bool isStainlessSteel);
        OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile);
        /// <summary>
        /// Obsolete without the error flag, so calls still build but are flagged with a warning.
        /// The EBoltMaterial overload that follows has the same shape with material in place of
        /// strength class.
        /// </summary>
        [System.Obsolete]
        OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc);
        OleDbCommand getBoltQuery(EDesignCode designCode, string railProfile, EBoltMaterial material);

        /// <summary>
        /// The strength class comes before the profile name here, the reverse of the obsolete
        /// overload. Diameter and length are plain doubles with no unit type, unlike the Linear
        /// values in IFactoryService.
        /// </summary>
        OleDbCommand getBoltQuery(EDesignCode designCode, EBoltStrengthClass bsc, string railProfile, double diameter, double length);
        OleDbCommand getBoltValuesQuery(EDesignCode designCode, EBoltStrengthClass strengthClass, double diameter);

        /// <summary>
        /// The only bolt values query without an EDesignCode; it is keyed by a profile string
        /// instead.
        /// </summary>
        OleDbCommand getBoltValuesICCQuery(string profile, EBoltStrengthClass strengthClass, double diameter);

        OleDbCommand getFireExposureQuery(EDesignCode designCode, string railProfile, double diameter, string fireResistance);

        OleDbCommand getFatigueLoadingQuery(EDesignCode designCode, string railProfile, double diameter, bool isStainlessSteel); 
        OleDbCommand getRailDWGBlocksQuery(string fileName);                                                                

        OleDbCommand getSeismicEotaQuery(Enum.ESeismicOptionEota option);
    }
}
