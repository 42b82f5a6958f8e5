/*
 * Declares how bolt profiles, bolts and bolt values are built from an IDataBaseConnection, with
 * overloads that narrow the result by design code, rail or rail profile, strength class or
 * material, clamping length, name, diameter or given bolt profiles. Most overloads return a
 * sequence, while createBoltProfile, createBolt and createBoltValues each return a single item.
 * The methods in the last region only work on bolt lists that were already created, and they are
 * marked obsolete in favour of BoltExtensions.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein <see cref="IBolt"/>-Erzeuger
    /// </summary>
    public interface IBoltFactory
    {

        /// <summary>
        /// Erstellt eine <see cref="IBoltProfile"/>-Liste
        /// </summary>
        IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection);
        /// <summary>
        /// Same query as the connection-only overload, but limited to one design code.
        /// </summary>
        IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection, EDesignCode designCode);
        /// <summary>
        /// Because of params, callers can pass any number of rail profiles, including none.
        /// </summary>
        IEnumerable<IBoltProfile> createBoltProfiles(IDataBaseConnection connection, EDesignCode designCode, params IRailProfile[] railProfiles);
        IBoltProfile createBoltProfile(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile);

        /// <summary>
        /// Erstellt eine <see cref="IBolt"/>-Liste
        /// </summary>
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail);
        /// <summary>
        /// Obsolete: selecting by strength class is discouraged, and the overload below takes the
        /// same arguments with an EBoltMaterial instead.
        /// </summary>
        [System.Obsolete("Sollte nicht verwendet werden, lieber mit Material abfragen")]
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail, EBoltStrengthClass bsc, Linear clampingLength);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRail rail, EBoltMaterial material, Linear clampingLength);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, IRailProfile railProfile, EBoltStrengthClass bsc);
        /// <summary>
        /// Selects bolts by a name string instead of by rail or profile data.
        /// </summary>
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, string name);
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, params IBoltProfile[] profile);
        /// <summary>
        /// Same as the overload above, with a diameter added to the profile-based query.
        /// </summary>
        IEnumerable<IBolt> createBolts(IDataBaseConnection connection, EDesignCode designCode, Linear diameter, params IBoltProfile[] profile);
        /// <summary>
        /// Builds one bolt from a strength class, a diameter, a length and a rail profile, rather
        /// than a list.
        /// </summary>
        IBolt createBolt(IDataBaseConnection connection, EDesignCode designCode, EBoltStrengthClass bsc, Linear diameter, Linear length, IRailProfile profile);
        /// <summary>
        /// Returns only the material values for one strength class and diameter, not a whole bolt.
        /// </summary>
        IBoltValues createBoltValues(IDataBaseConnection connection, EDesignCode designCode, EBoltStrengthClass strengthClass, Linear diameter);
        
        #region Must be removed
        /// <summary>
        /// Ermittelt die Einbindetiefen aus der gewünschten <see cref="IBolt"/>-Liste
        /// </summary>
        [System.Obsolete("Siehe VALDEZO.Contracts.BoltExtensions")]
        IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts);

        /// <summary>
        /// Ermittelt die Einbindetiefen aus der gewünschten <see cref="IBolt"/>-Liste mit bestimmten Durchmesser
        /// </summary>
        [System.Obsolete("Siehe VALDEZO.Contracts.BoltExtensions")]
        IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts, Linear diameter);

        /// <summary>
        /// Ermittelt die Schraubendurchmesser aus der gewünschten <see cref="IBolt"/>-Liste
        /// </summary>
        [System.Obsolete("Siehe VALDEZO.Contracts.BoltExtensions")]
        IEnumerable<Linear> getDiameters(IEnumerable<IBolt> bolts);
        #endregion
    }
}
