/*
 * Holds bolts loaded by the Bolts repository and narrows them for callers. The load sits behind a
 * Lazy and is materialized into a list, so the first enumeration, including enumeration of any
 * filter result, triggers the database read and later ones reuse it. The filters are deferred LINQ
 * chains over this object: one picks bolts for a rail by profile name and material, and the other
 * two select by design code with an optional rail profile, one of them also by strength class.
 */
using SellaVia.DataBase;
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Bolts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Data.Repositories.Bolts
{
    /// <summary>
    /// repository implementation; call to database is being made as soon as first enumeration occurs.
    /// </summary>
    internal class LazyBolts : IEnumerable<Bolt>, IBoltFilter
    {
        private readonly Lazy<IEnumerable<Bolt>> m_bolts;

        public LazyBolts(IDataSourceReader reader)
        {
            m_bolts = new Lazy<IEnumerable<Bolt>>(() => (new Bolts(reader)).ToList());
        }

        /// <summary>
        /// Example: for an HCR rail, only HCR bolts whose associated rail profile equals the rail's
        /// profile name are returned; for a rail that is neither A4 nor HCR, GV and FV bolts
        /// qualify.
        /// </summary>
        public IEnumerable<IBolt> Filter(IRail rail)
        {
            // Default material rule; A4 and HCR rails replace it with a single bolt
            // material each.
            Predicate<IBolt> materialConstraint = (IBolt bolt) => bolt.Values.Material == EBoltMaterial.GV || bolt.Values.Material == EBoltMaterial.FV;
            if (rail.Properties.Material == ERailMaterial.A4)
            {
                materialConstraint = (IBolt bolt) => bolt.Values.Material == EBoltMaterial.A4;
            }
            if (rail.Properties.Material == ERailMaterial.HCR)
            {
                materialConstraint = (IBolt bolt) => bolt.Values.Material == EBoltMaterial.HCR;
            }
            return this.Where((bolt) => string.Equals(bolt.AssoziatedRailProfile, rail.Profile.Name))
                            .Where((bolt) => materialConstraint(bolt));
        }
        public IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile, EBoltStrengthClass bsc)
        {
            return this.Where((bolt) => object.Equals(bolt.Profile.DesignCode, designCode))
                            .Where((bolt) => string.IsNullOrEmpty(railProfile) || string.Equals(bolt.AssoziatedRailProfile, railProfile))
                            .Where((bolt) => object.Equals(bolt.Values.StrengthClass, bsc));
        }
        public IEnumerable<IBolt> Filter(EDesignCode designCode, string railProfile)
        {
            return this.Where((bolt) => object.Equals(bolt.Profile.DesignCode, designCode))
                            .Where((bolt) => string.IsNullOrEmpty(railProfile) || string.Equals(bolt.AssoziatedRailProfile, railProfile));
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_bolts.Value.GetEnumerator();
        }
        public IEnumerator<Bolt> GetEnumerator()
        {
            return m_bolts.Value.GetEnumerator();
        }
    }
}
