/*
 * Bolt geometry variant that adds B1, B2, B3 and K lengths to the inherited diameter and length.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Geometrie
{
    public class Geometry3 : AbstractBoltGeometry, IBoltGeometry3
    {
        public Geometry3()
        {

        }



        public Linear B1 { get; set; }

        public Linear B2 { get; set; }

        public Linear B3 { get; set; }

        public Linear K { get; set; }
    }
}
