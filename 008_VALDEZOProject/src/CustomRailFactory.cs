/*
 * Builds rails for positions whose rail is marked custom and hands every other position unchanged
 * to RailFactory. Custom rails are looked up through their custom properties' base profile.
 * Standard-length custom rails come from the profile-based createRails overload and are renamed
 * with a "Custom - " prefix and given the custom hef value. Non-standard custom rails are read
 * from database rows and collected once per name, and A4 rails add HCR rows. Rail lengths for
 * custom rails are also looked up by base profile.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Project
{
    internal class CustomRailFactory : RailFactory
    {
        /// <summary>
        /// Passes the service container straight to RailFactory and adds no state of its own.
        /// </summary>
        public CustomRailFactory(IApplicationService serviceContainer) : base(serviceContainer)
        {
        }

        /// <summary>
        /// Builds the factory from a database connection instead of a service container.
        /// </summary>
        [Obsolete]
        public CustomRailFactory(IDataBaseConnection dataContext) : base(dataContext)
        {
        }

        public override IEnumerable<IRail> createRails(IPosition position)
        {
            if (!position.Rail.IsCustomRail)
            {
                return base.createRails(position);
            }

            // Every material except fv counts as coated, so A4 or HCR gives true.
            var IsCoated = position.Rail.Material != ERailMaterial.fv;

            // Only standard-length custom rails are looked up by base profile here; other custom
            // rails take the same base path as non-custom ones but are still renamed below.
            var rails = position.Rail.IsStandardLength
                ? createRails(position.Common.DesignCode, position.Rail.CustomRailProperties.BaseProfile, position.Rail.RolledType, position.Rail.RailProfileType, position.Rail.Length, IsCoated, position.Rail.Material)
                : base.createRails(position);

            // Cast<Rail> throws InvalidCastException if any returned rail is not of the concrete
            // Rail type, so both creation paths must yield Rail instances.
            foreach (Rail rail in rails.Cast<Rail>())
            {
                // A rail named "X" becomes "Custom - X".
                rail.NameProvider.BaseName = string.Format("Custom - {0}", rail.NameProvider.BaseName);
                // The custom hef value is copied only onto rails that already carry an hef
                // property; rails without one keep none.
                if (rail.Properties.hef != null)
                {
                    rail.Properties.hef.ValueSI = position.Rail.CustomRailProperties.hef.ValueSI;
                }
            }

            return rails;
        }

        public override IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate)
        {
            // Runs the full overload with default options, so the base profile is used unless
            // options override it.
            return createNonStandardRails(connection, designCode, railTemplate, new CreateRailOptions());
        }

        public override IEnumerable<IRail> createNonStandardRails(IDataBaseConnection connection, EDesignCode designCode, IPositionRail railTemplate, ICreateRailOptions options)
        {
            if (!railTemplate.IsCustomRail)
            {
                return base.createNonStandardRails(connection, designCode, railTemplate, options);
            }

            var profil = railTemplate.CustomRailProperties.BaseProfile;
            // Options are checked with ThrowIfNull only on the custom path; non-custom templates
            // pass options to the base unchecked.
            if (options.ThrowIfNull(nameof(options)).IsProfilOverridden)
                profil = options.Profil;

            var IsCoated = railTemplate.Material != ERailMaterial.fv;
            // A null length is sent to the query as 0 mm.
            var length = railTemplate.Length;
            // Hot | Cold templates are queried as None, so such a custom rail finds the rows of
            // its profile of either rolled type.
            var rolledType = railTemplate.RolledType == (ERolledType.Hot | ERolledType.Cold)
                ? ERolledType.None
                : railTemplate.RolledType;

            var table = connection.readDataTable(
                connection.getNonStandardRailQuery(
                    designCode,
                    profil,
                    rolledType,
                    railTemplate.RailProfileType,
                    length == null ? 0 : length[Linear.mm],
                    IsCoated,
                    railTemplate.Material)
                , "FullRails");

            // Keying by name drops later rows that repeat a name, so the first row read for each
            // name decides the rail.
            var railDict = new Dictionary<string, IRail>();
            // A null table adds nothing, and the A4 pass below can still fill the result.
            if (table != null)
            {
                foreach (System.Data.DataRow row in table.Rows)
                {
                    if (railDict.ContainsKey(row["ProfileName"].ToString()) == false)
                    {
                        railDict.Add(row["ProfileName"].ToString(),
                                     createRail(row, railTemplate));
                    }
                }
            }

            // A4 rails also take the HCR rows, which only add names not already found in
            // the first query.
            if (railTemplate.Material == ERailMaterial.A4)
            {
                // The only difference from the first query is that the material is fixed to HCR,
                // and the coating flag still comes from the template.
                table = connection.readDataTable(
                    connection.getNonStandardRailQuery(
                        designCode,
                        profil,
                        rolledType,
                        railTemplate.RailProfileType,
                        length == null ? 0 : length[Linear.mm],
                        IsCoated,
                        ERailMaterial.HCR)
                    , "FullRails");

                if (table != null)
                {
                    foreach (System.Data.DataRow row in table.Rows)
                    {
                        // This pass keys on the Name column, unlike the first pass, which keys on
                        // ProfileName; both build from the template.
                        if (railDict.ContainsKey(row["Name"].ToString()) == false)
                        {
                            railDict.Add(row["Name"].ToString(),
                                         createRail(row, railTemplate));
                        }
                    }
                }
            }
            // Returns an empty collection when both queries give no rows or null tables.
            return railDict.Values;
        }

        public override IEnumerable<Linear> createRailLengths(IPosition position)
        {
            if (position.Rail.IsCustomRail)
            {
                // Custom rails ask for lengths of their base profile, because the custom rail
                // itself has no rows of its own.
                return createRailLengths(position, position.Rail.CustomRailProperties.BaseProfile);
            }
            return base.createRailLengths(position);
        }
    }
}
