/*
 * Base bolt geometry that holds a diameter and a length. The numbered geometry subclasses add
 * their own dimensions.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Geometrie
{
    public abstract class AbstractBoltGeometry : IBoltGeometry
    {
        public AbstractBoltGeometry()
        {

        }



        public Linear Diameter { get; set; }

        public Linear Length { get; set; }
    }
}
