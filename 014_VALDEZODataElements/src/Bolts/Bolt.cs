/*
 * Bolt record that combines a name, a profile, geometry, values, metadata and a rail. ToString
 * returns Name, and ValuesAs gives typed access to Values.
 */
using VALDEZO.Contracts;
using VALDEZO.Data.Elements.Bolts.Geometrie;
using VALDEZO.Data.Elements.Bolts.Values;

namespace VALDEZO.Data.Elements.Bolts
{
    public class Bolt : IBolt
    {
        public Bolt()
        {

        }



        /// <summary>
        /// Lets the public Profile setter stay typed to the concrete Profile while still satisfying
        /// IBolt.
        /// </summary>
        IBoltProfile IBolt.Profile => this.Profile;

        public IBoltGeometry Geometry { get; set; }

        public IBoltValues Values { get; set; }

        public IBoltMetaData MetaData { get; set; }

        public string Name { get; set; }

        public Profile Profile { get; set; }

        public string AssoziatedRailProfile { get; set; }

        public IRail Rail { get; set; }





        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Uses an as-cast, so it returns null when Values is null or holds another type, for
        /// example BoltValuesIcc when BoltValuesEta was asked for.
        /// </summary>
        public T ValuesAs<T>() where T : class, IBoltValues
        {
            return Values as T;
        }
    }
}
