/*
 * Bolt geometry variant that adds B1, B2 and K lengths to the inherited diameter and length.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Geometrie
{
    public class Geometry1 : AbstractBoltGeometry, IBoltGeometry1
    {
        public Geometry1()
        {

        }



        public Linear B1 { get; set; }

        public Linear B2 { get; set; }

        public Linear K { get; set; }
    }
}
