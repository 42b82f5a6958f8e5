/*
 * A rail IProfile that adds figure, profile type and rolled type; the last two are also inputs of
 * IRailFactory.createRailProfiles.
 */
namespace VALDEZO.Contracts
{
    public interface IRailProfile : IProfile
    {
        EFigure Figure { get; }
        ERailProfileType ProfileType { get; }
        ERolledType RolledType { get; }
    }
}
