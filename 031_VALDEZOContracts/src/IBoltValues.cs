/*
 * Read-only base bolt data: a strength class and a material.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltValues
    {

        EBoltStrengthClass StrengthClass { get; }

        EBoltMaterial Material { get; }
    }
}
