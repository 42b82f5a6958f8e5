/*
 * Creates rail profiles, rails, rail properties and candidate lengths. Most overloads work from a
 * database connection plus a design code and profile filters; others work from an IPosition.
 * Overloads differ by extra inputs such as an ERailMaterial, an ICreateRailOptions or a
 * stainless-steel flag. Every creation member is marked Obsolete without the error flag, so calls
 * still compile but raise a compiler warning. Only the two Filter overloads carry no such mark.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IRailFactory
    {
        /// <summary>
        /// The two createRailProfiles overloads differ only in the trailing ERailMaterial; the
        /// shorter one leaves the material unspecified.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection, EDesignCode designCode, ERailProfileType profileType, ERolledType rolledType);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRailProfile> createRailProfiles(IDataBaseConnection connection, EDesignCode designCode, ERailProfileType profileType, ERolledType rolledType, ERailMaterial material);

        /// <summary>
        /// Looks up one profile by name instead of by type filters. The contract does not say what
        /// comes back when no profile matches.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRailProfile createRailProfile(IDataBaseConnection connection, EDesignCode designCode, string name);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(IDataBaseConnection connection, EDesignCode designCode, IEnumerable<IRailProfile> profiles);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRail createRail(IDataBaseConnection connection, EDesignCode designCode, IRailProfile profile);

        /// <summary>
        /// Returns the properties for one profile. The effect of isShearReinforcement is up to the
        /// implementation and is not fixed by this contract.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRailProperties createRailProperty(IDataBaseConnection connection, EDesignCode designCode, IRailProfile profile, bool isShearReinforcement);

        /// <summary>
        /// The name-based overloads take the length as an IMeasurementProperty&lt;Linear&gt;,
        /// together with rolled type, profile type and a stainless-steel flag. The next overload
        /// adds an explicit ERailMaterial beside that flag.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<Linear> length, bool isStainlessSteel);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<Linear> length, bool isStainlessSteel, ERailMaterial material);

        /// <summary>
        /// Non-standard rails come either from an explicit name and dimensions, or from an
        /// IPositionRail template with optional ICreateRailOptions.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType railProfileType, IMeasurementProperty<Linear> length, bool isStainlessSteel, ERailMaterial material);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate, ICreateRailOptions options);

        /// <summary>
        /// The two single-rail overloads take either the stainless-steel flag or an ERailMaterial,
        /// never both.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRail createRail(IDataBaseConnection connection, string profileName, EDesignCode designCode, IMeasurementProperty<Linear> length, bool isStainlessSteel);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IRail createRail(IDataBaseConnection connection, string profileName, EDesignCode designCode, IMeasurementProperty<Linear> length, ERailMaterial material);

        /// <summary>
        /// Returns candidate lengths as Linear values, not as rails. The IPosition overload takes
        /// no connection, so everything it needs must come from the position or the implementation.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<Linear> createRailLengths(IDataBaseConnection connection, string profileName, EDesignCode designCode, ERolledType rolledType, ERailProfileType profileType, bool isStainlessSteel);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<Linear> createRailLengths(IPosition position);

        /// <summary>
        /// Works only on rails that already exist and takes no connection.
        /// </summary>
        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<Linear> getLengths(IEnumerable<IRail> rails);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(IPosition position);

        [Obsolete("Bis zur Säuberung als Obsolete gekennzeichnet")]
        IEnumerable<IRail> createRails(IPosition position, ICreateRailOptions options);

        /// <summary>
        /// The Filter overloads narrow given rails or profiles against an IPosition. The contract
        /// does not say whether order or duplicates are kept.
        /// </summary>
        IEnumerable<IRail> Filter(IEnumerable<IRail> rails, IPosition position);

        IEnumerable<IRailProfile> Filter(IEnumerable<IRailProfile> profiles, IPosition position);
    }
}
