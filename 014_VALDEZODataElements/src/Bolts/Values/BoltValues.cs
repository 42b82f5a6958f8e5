/*
 * Base bolt values that hold a strength class and a material. The Eta and Icc subclasses add
 * resistance figures.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts.Values
{
    public class BoltValues : IBoltValues
    {
        public BoltValues()
        {

        }



        public EBoltStrengthClass StrengthClass { get; set; }

        public EBoltMaterial Material { get; set; }
    }
}
