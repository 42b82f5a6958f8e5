/*
 * Bolt geometry variant with the same B1, B2 and K members as Geometry1. It implements
 * IBoltGeometry2, so callers tell the two apart by type.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Geometrie
{
    public class Geometry2 : AbstractBoltGeometry, IBoltGeometry2
    {
        public Geometry2()
        {

        }



        public Linear B1 { get; set; }

        public Linear B2 { get; set; }

        public Linear K { get; set; }
    }
}
