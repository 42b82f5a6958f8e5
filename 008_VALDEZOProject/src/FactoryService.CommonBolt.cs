/*
 * Implements the bolt-factory members of FactoryService by forwarding every call, unchanged, to
 * the BoltFactory property. OnApplicationServiceLoadFinished assigns that property, so until it
 * has run the property is null and any of these calls fails. Each overload here takes the database
 * connection as an argument. The convenience overloads elsewhere in FactoryService instead supply
 * DataBaseService and values from the current position. DebuggerStepThrough makes the debugger
 * step over these one-line wrappers and go straight into BoltFactory.
 */
using System.Collections.Generic;
using System.Diagnostics;
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
    internal partial class FactoryService : IBoltFactory
    {
        #region IBaseBoltFactory

        /// <summary>
        /// Single-profile lookup that returns one IBoltProfile for the rail profile, unlike the
        /// enumerating createBoltProfiles overloads below.
        /// </summary>
        [DebuggerStepThrough]
        public IBoltProfile createBoltProfile(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRailProfile railProfile)
        {
            return BoltFactory.createBoltProfile(connection, designCode, railProfile);
        }

        /// <summary>
        /// Narrows the bolts of one rail profile to a strength class. The connection-free overload
        /// in FactoryService calls BoltFactory the same way, with DataBaseService as the
        /// connection.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRailProfile railProfile,
            EBoltStrengthClass bsc)
        {
            return BoltFactory.createBolts(connection, designCode, railProfile, bsc);
        }

        /// <summary>
        /// The params array lets callers pass zero, one or several rail profiles, and the array is
        /// handed on as it is.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IBoltProfile> createBoltProfiles(
            IDataBaseConnection connection,
            EDesignCode designCode,
            params IRailProfile[] railProfiles)
        {
            return BoltFactory.createBoltProfiles(connection, designCode, railProfiles);
        }

        /// <summary>
        /// Fewer arguments mean fewer filters: this overload drops the rail profile, and the one
        /// below also drops the design code.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IBoltProfile> createBoltProfiles(
            IDataBaseConnection connection,
            EDesignCode designCode)
        {
            return BoltFactory.createBoltProfiles(connection, designCode);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBoltProfile> createBoltProfiles(
            IDataBaseConnection connection)
        {
            return BoltFactory.createBoltProfiles(connection);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            string name)
        {
            return BoltFactory.createBolts(connection, designCode, name);
        }

        /// <summary>
        /// Diameter and profiles are both passed on. profile is a params array, so it may hold any
        /// number of bolt profiles.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            Linear diameter,
            params IBoltProfile[] profile)
        {
            return BoltFactory.createBolts(connection, designCode, diameter, profile);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            params IBoltProfile[] profile)
        {
            return BoltFactory.createBolts(connection, designCode, profile);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode)
        {
            return BoltFactory.createBolts(connection, designCode);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRail rail)
        {
            return BoltFactory.createBolts(connection, designCode, rail);
        }

        /// <summary>
        /// This overload and the next differ only in the fourth argument: a strength class here, a
        /// bolt material there. FactoryService.createBolts() uses the material form.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRail rail,
            EBoltStrengthClass bsc,
            Linear clampingLength)
        {
            return BoltFactory.createBolts(connection, designCode, rail, bsc, clampingLength);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRail rail,
            EBoltMaterial material,
            Linear clampingLength)
        {
            return BoltFactory.createBolts(connection, designCode, rail, material, clampingLength);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRailProfile railProfile)
        {
            return BoltFactory.createBolts(connection, designCode, railProfile);
        }

        [DebuggerStepThrough]
        public IEnumerable<IBolt> createBolts(
            IDataBaseConnection connection)
        {
            return BoltFactory.createBolts(connection);
        }

        /// <summary>
        /// Returns values for one strength class and diameter.
        /// FactoryService.createBoltValues(Linear) makes the same call using the position's design
        /// code and strength class.
        /// </summary>
        [DebuggerStepThrough]
        public IBoltValues createBoltValues(
            IDataBaseConnection connection,
            EDesignCode designCode,
            EBoltStrengthClass strengthClass,
            Linear diameter)
        {
            return BoltFactory.createBoltValues(connection, designCode, strengthClass, diameter);
        }

        /// <summary>
        /// Builds one bolt from an explicit strength class, diameter, length and rail profile,
        /// instead of listing candidates.
        /// </summary>
        [DebuggerStepThrough]
        public IBolt createBolt(
            IDataBaseConnection connection,
            EDesignCode designCode,
            EBoltStrengthClass bsc,
            Linear diameter,
            Linear length,
            IRailProfile profile)
        {
            return BoltFactory.createBolt(connection, designCode, bsc, diameter, length, profile);
        }

        /// <summary>
        /// The three Obsolete helpers work on an already loaded bolt list and need no connection.
        /// Calling any of them gives a compiler warning.
        /// </summary>
        [System.Obsolete]
        [DebuggerStepThrough]
        public IEnumerable<Linear> getDiameters(IEnumerable<IBolt> bolts)
        {
            return BoltFactory.getDiameters(bolts);
        }

        [System.Obsolete]
        [DebuggerStepThrough]
        public IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts)
        {
            return BoltFactory.getLengths(bolts);
        }

        [System.Obsolete]
        [DebuggerStepThrough]
        public IEnumerable<Linear> getLengths(IEnumerable<IBolt> bolts, Linear diameter)
        {
            return BoltFactory.getLengths(bolts, diameter);
        }

        #endregion IBaseBoltFactory
    }
}
