/*
 * Connection-free rail overloads that use the DataBaseService set in
 * OnApplicationServiceLoadFinished instead of a passed connection. The two list-returning methods
 * apply one rolled-type rule before calling RailFactory. The createRail overloads forward
 * directly, and one of them first reads design code, length and material from a position. None of
 * these call checkInvalidOperation, so they neither read nor initialise the stored Position.
 */
using System.Collections.Generic;
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal partial class FactoryService
    {
        /// <summary>
        /// Same rolled-type rule as createRailProfiles: Hot | Cold queries as None, and None
        /// returns an empty list without touching the database.
        /// </summary>
        public IEnumerable<IRail> createRails(
            EDesignCode designCode,
            string profileName,
            ERolledType rolledType,
            ERailProfileType railProfileType,
            IMeasurementProperty<Linear> length,
            bool isStainlessSteel,
            ERailMaterial material)
        {
            // Exact equality: only the combined Hot | Cold value matches. Hot alone, or Hot | Cold
            // with any further flag set, falls to the last branch unchanged.
            if (rolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                return RailFactory.createRails(DataBaseService,
                                               profileName,
                                               designCode,
                                               ERolledType.None,
                                               railProfileType,
                                               length,
                                               isStainlessSteel,
                                               material);
            }
            else if (rolledType == ERolledType.None)
            {
                // A new read-only wrapper is made on each call, so callers cannot add to it and
                // never share it.
                return new List<IRail>().AsReadOnly();
            }
            else
            {
                // Example: rolledType Hot is passed through as Hot, so only that rolled type is
                // queried.
                return RailFactory.createRails(DataBaseService,
                                               profileName,
                                               designCode,
                                               rolledType,
                                               railProfileType,
                                               length,
                                               isStainlessSteel,
                                               material);
            }
        }

        /// <summary>
        /// Non-standard version of createRails with the same rolled-type rule: Hot | Cold widens the
        /// query, None yields an empty read-only list.
        /// </summary>
        public IEnumerable<IRail> createNonStandardRails(
            EDesignCode designCode,
            string profileName,
            ERolledType rolledType,
            ERailProfileType railProfileType,
            IMeasurementProperty<Linear> length,
            bool isStainlessSteel,
            ERailMaterial material)
        {
            // Same check as createRails above; keep the two in step if the rule changes.
            if (rolledType == (ERolledType.Hot | ERolledType.Cold))
            {
                return RailFactory.createNonStandardRails(DataBaseService,
                                                          profileName,
                                                          designCode,
                                                          ERolledType.None,
                                                          railProfileType,
                                                          length,
                                                          isStainlessSteel,
                                                          material);
            }
            else if (rolledType == ERolledType.None)
            {
                // Returned without calling RailFactory, so None never reaches the
                // non-standard query.
                return new List<IRail>().AsReadOnly();
            }
            else
            {
                // Hot or Cold alone reaches the non-standard query unchanged.
                return RailFactory.createNonStandardRails(DataBaseService,
                                                          profileName,
                                                          designCode,
                                                          rolledType,
                                                          railProfileType,
                                                          length,
                                                          isStainlessSteel,
                                                          material);
            }
        }

        /// <summary>
        /// Reads design code, length and material from the given position, not from the stored
        /// Position, and uses the ERailMaterial overload below. position, its Common and its Rail
        /// must not be null.
        /// </summary>
        public IRail createRail(string profileName, IPosition position)
        {
            return createRail(profileName, position.Common.DesignCode, position.Rail.Length, position.Rail.Material);
        }

        /// <summary>
        /// Stainless-flag form, with DataBaseService passed as the connection.
        /// </summary>
        public IRail createRail(string                    profileName,
                                EDesignCode               designCode,
                                IMeasurementProperty<Linear> length,
                                bool                      isStainlessSteel)
        {
            return RailFactory.createRail(DataBaseService, profileName, designCode, length, isStainlessSteel);
        }

        /// <summary>
        /// Material form, reached through createRail(string, IPosition) and therefore also from
        /// createRail(string) with the stored Position.
        /// </summary>
        public IRail createRail(string                    profileName,
                                EDesignCode               designCode,
                                IMeasurementProperty<Linear> length,
                                ERailMaterial             material)
        {
            return RailFactory.createRail(DataBaseService, profileName, designCode, length, material);
        }
    }
}
