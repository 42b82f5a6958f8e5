/*
 * A named profile that property grids can expand into its members.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IProfile
    {
        string Name { get; }
    }
}
