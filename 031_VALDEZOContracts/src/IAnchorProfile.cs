/*
 * An anchor profile is both a design-code profile and a profile, and also reports its anchor type.
 */
namespace VALDEZO.Contracts
{
    public interface IAnchorProfile : IDesignCodeProfile, IProfile
    {
        EAnchorType AnchorType { get; }
    }
}
