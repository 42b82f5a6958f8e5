using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Profile of a bolt; it adds nothing to the name of the profile.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProfile : IProfile
    {
    }
}
