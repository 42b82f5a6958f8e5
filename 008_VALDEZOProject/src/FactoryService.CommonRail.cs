/*
 * Implements the rail-factory members of FactoryService by forwarding each call unchanged to
 * RailFactory. OnApplicationServiceLoadFinished sets RailFactory to a CustomRailFactory built from
 * the application service, and before that call it is null, so nothing here may run earlier. The
 * overloads fall into two groups: those taking an explicit connection and design code, and those
 * taking an IPosition and reading what they need from it. None of these rewrite the rolled type,
 * so Hot | Cold and None reach RailFactory as given, unlike in the position-driven overloads
 * elsewhere in FactoryService.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;
using System.Diagnostics;

namespace VALDEZO.Project
{
    internal partial class FactoryService : IRailFactory
    {
        #region IRailFactory
        /// <summary>
        /// Looks up a single profile by name. FactoryService.createRailProfile(string) makes the
        /// same call with DataBaseService and the position's design code.
        /// </summary>
        [DebuggerStepThrough]
        public IRailProfile createRailProfile(
            IDataBaseConnection connection,
            EDesignCode designCode,
            string name)
        {
            return RailFactory.createRailProfile(connection, designCode, name);
        }

        /// <summary>
        /// Lists profiles matching a profile type and rolled type. The next overload adds a
        /// material filter, and it is the one createRailProfiles() calls.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRailProfile> createRailProfiles(
            IDataBaseConnection connection,
            EDesignCode designCode,
            ERailProfileType profileType,
            ERolledType rolledType)
        {
            return RailFactory.createRailProfiles(connection, designCode, profileType, rolledType);
        }

        [DebuggerStepThrough]
        public IEnumerable<IRailProfile> createRailProfiles(
            IDataBaseConnection connection,
            EDesignCode designCode,
            ERailProfileType profileType,
            ERolledType rolledType,
            ERailMaterial material)
        {
            return RailFactory.createRailProfiles(connection, designCode, profileType, rolledType, material);
        }

        /// <summary>
        /// isShearReinforcement is passed through as it is; this wrapper supplies no default for
        /// it.
        /// </summary>
        [DebuggerStepThrough]
        public IRailProperties createRailProperty(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRailProfile profile,
            bool isShearReinforcement
            )
        {
            return RailFactory.createRailProperty(connection, designCode, profile, isShearReinforcement);
        }

        /// <summary>
        /// Takes a profile object rather than a profile name, unlike the two overloads below.
        /// </summary>
        [DebuggerStepThrough]
        public IRail createRail(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IRailProfile profile)
        {
            return RailFactory.createRail(connection, designCode, profile);
        }

        /// <summary>
        /// This overload and the next differ only in how the material is given: a stainless-steel
        /// flag here, an ERailMaterial there. The length is a measurement property, not a bare
        /// Linear.
        /// </summary>
        [DebuggerStepThrough]
        public IRail createRail(
            IDataBaseConnection connection,
            string profileName,
            EDesignCode designCode,
            IMeasurementProperty<Linear> length,
            bool isStainlessSteel)
        {
            return RailFactory.createRail(connection, profileName, designCode, length, isStainlessSteel);
        }

        [DebuggerStepThrough]
        public IRail createRail(
            IDataBaseConnection connection,
            string profileName,
            EDesignCode designCode,
            IMeasurementProperty<Linear> length,
            ERailMaterial material)
        {
            return RailFactory.createRail(connection, profileName, designCode, length, material);
        }

        /// <summary>
        /// Lists lengths for a named profile, with the rolled type, profile type and stainless flag
        /// passed through unchanged.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<Linear> createRailLengths(
            IDataBaseConnection connection,
            string profileName,
            EDesignCode designCode,
            ERolledType rolledType,
            ERailProfileType profileType,
            bool isStainlessSteel)
        {
            return RailFactory.createRailLengths(connection, profileName, designCode, rolledType,
                                                 profileType, isStainlessSteel);
        }

        /// <summary>
        /// Position-based variant that FactoryService.createRailLengths() reaches with the current
        /// position.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<Linear> createRailLengths(IPosition position)
        {
            return RailFactory.createRailLengths(position);
        }

        #endregion IRailFactory

        #region ICustomRailFactory

        /// <summary>
        /// Position-driven rail creation, reached by FactoryService.createRails() and
        /// createRails(ICreateRailOptions) with the current position. This overload and the next
        /// have no DebuggerStepThrough, so the debugger can stop in them.
        /// </summary>
        public IEnumerable<IRail> createRails(IPosition position)
        {
            return RailFactory.createRails(position);
        }

        /// <summary>
        /// The options object is handed on unchanged; how it alters the result is decided in
        /// RailFactory.
        /// </summary>
        public IEnumerable<IRail> createRails(IPosition position, ICreateRailOptions options)
        {
            return RailFactory.createRails(position, options);
        }

        /// <summary>
        /// Passes the rolled type through unchanged; Hot | Cold here is not rewritten to None as in
        /// the position-based overloads.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRail> createRails(IDataBaseConnection connection,
                                              string profileName,
                                              EDesignCode designCode,
                                              ERolledType rolledType,
                                              ERailProfileType railProfileType,
                                              IMeasurementProperty<Linear> length,
                                              bool isStainlessSteel)
        {
            return RailFactory.createRails(connection, profileName, designCode, rolledType, railProfileType, length, isStainlessSteel);
        }

        /// <summary>
        /// Same as the previous overload plus an explicit material, so both the stainless flag and
        /// the material reach RailFactory.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRail> createRails(
            IDataBaseConnection connection,
            string profileName,
            EDesignCode designCode,
            ERolledType rolledType,
            ERailProfileType railProfileType,
            IMeasurementProperty<Linear> length,
            bool isStainlessSteel,
            ERailMaterial material)

        {
            return RailFactory.createRails(connection, profileName, designCode, rolledType, railProfileType, length, isStainlessSteel, material);
        }

        /// <summary>
        /// Non-standard counterpart of the createRails overload above, with the rolled type
        /// forwarded as given. The connection-free createNonStandardRails in FactoryService
        /// rewrites Hot | Cold and returns early on None.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRail> createNonStandardRails(
            IDataBaseConnection connection,
            string profileName,
            EDesignCode designCode,
            ERolledType rolledType,
            ERailProfileType railProfileType,
            IMeasurementProperty<Linear> length,
            bool isStainlessSteel,
            ERailMaterial material)
        {
            return RailFactory.createNonStandardRails(connection, profileName, designCode, rolledType, railProfileType, length, isStainlessSteel, material);
        }

        /// <summary>
        /// Takes its parameters from an IPositionRail template instead of individual arguments; the
        /// next overload adds creation options.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRail> createNonStandardRails(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IPositionRail railTemplate)
        {
            return RailFactory.createNonStandardRails(connection, designCode, railTemplate);
        }

        [DebuggerStepThrough]
        public IEnumerable<IRail> createNonStandardRails(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IPositionRail railTemplate,
            ICreateRailOptions options)
        {
            return RailFactory.createNonStandardRails(connection, designCode, railTemplate, options);
        }

        /// <summary>
        /// Builds rails for a supplied set of profiles rather than querying by profile name.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<IRail> createRails(
            IDataBaseConnection connection,
            EDesignCode designCode,
            IEnumerable<IRailProfile> profiles)
        {
            return RailFactory.createRails(connection, designCode, profiles);
        }

        #endregion ICustomRailFactory

        /// <summary>
        /// Rail overload of getLengths: it takes loaded rails, needs no connection and, unlike the
        /// bolt versions, is not marked Obsolete.
        /// </summary>
        [DebuggerStepThrough]
        public IEnumerable<Linear> getLengths(IEnumerable<IRail> rails)
        {
            return RailFactory.getLengths(rails);
        }
    }
}
