/*
 * Filters data bolts against a rail filter model. A bolt passes only if its design code and rail
 * profile match exactly, and if its material, strength class, diameter and length either match or
 * are left unset on the filter. The checks short-circuit in that order, so later checks read bolt
 * values only for bolts that passed the earlier ones.
 */
using System.Collections.Generic;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Bolts;
using VALDEZO.Project.Bolt.Filter.Controller;
using VALDEZO.Project.Bolt.Filter.Model;

namespace VALDEZO.Project.Bolt.Repositories
{
    internal class RailFilterRepository : AbstractFilterRepository<Data.Elements.Bolts.Bolt, RailFilterModel>
    {
        private readonly PositionRailFilterModelController m_filterController;

        public RailFilterRepository(IEnumerable<Data.Elements.Bolts.Bolt> source, RailFilterModel filter, PositionRailFilterModelController filterController) : base(source, filter)
        {
            m_filterController = filterController.ThrowIfNull(nameof(filterController));
        }

        protected override bool Predicade(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // Null entries in the source are skipped instead of being passed to the checks.
            if (bolt == null)
            {
                return false;
            }
           
            return IsDesignCodeOk(bolt, filter) && 
                   IsRailProfileOk(bolt, filter) && 
                   IsMaterialOk(bolt, filter) && 
                   IsStrengthClassOk(bolt, filter) &&
                   IsDiameterOk(bolt, filter) &&
                   IsLengthOk(bolt, filter);
        }

        private bool IsDesignCodeOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // No wildcard here: the filter's design code must match, unlike the optional criteria
            // below.
            return Equals(bolt.Profile.DesignCode, filter.DesignCode);
        }

        private bool IsRailProfileOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            return Equals(bolt.AssoziatedRailProfile, filter.RailProfile);
        }

        private bool IsStrengthClassOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // None on the filter means any strength class is accepted.
            return Equals(EBoltStrengthClass.None, filter.StrengthClass) ||
                   Equals(bolt.Values.StrengthClass, filter.StrengthClass);
        }

        private bool IsMaterialOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // Example: a filter of FV accepts bolts of FV or GV, a filter of None accepts any
            // material, and any other filter value needs an exact match.
            if (Equals(EBoltMaterial.None, filter.Material))
            {
                return true;
            }
            // GV and FV accept each other in both directions.
            if (Equals(bolt.Values.Material, EBoltMaterial.GV) && Equals(filter.Material, EBoltMaterial.FV))
            {
                return true;
            }
            if (Equals(bolt.Values.Material, EBoltMaterial.FV) && Equals(filter.Material, EBoltMaterial.GV))
            {
                return true;
            }
            return Equals(bolt.Values.Material, filter.Material);
        }

        private bool IsDiameterOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // A NaN diameter on the filter means no diameter restriction.
            if (double.IsNaN(filter.Diameter.ValueSI))
            {
                return true;
            }

            return Equals(bolt.Geometry.Diameter, filter.Diameter);
        }

        private bool IsLengthOk(Data.Elements.Bolts.Bolt bolt, RailFilterModel filter)
        {
            // Unlike the diameter, a zero length also counts as unset; for example, a filter
            // length of 0 accepts bolts of any length.
            if (double.IsNaN(filter.Length.ValueSI) || filter.Length.ValueSI == 0)
            {
                return true;
            }

            return Equals(bolt.Geometry.Length, filter.Length);
        }
    }
}
