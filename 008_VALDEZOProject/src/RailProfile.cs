/*
 * Rail profile that passes its name to the base and stores the rolled type, figure and profile
 * type given at construction; only code in the same assembly can change them afterwards.
 */
namespace VALDEZO.Project
{
    using VALDEZO.Contracts;
    using VALDEZO.Services;

    internal class RailProfile : AProfile, IRailProfile
    {
        public RailProfile(string name, ERolledType rolledType, EFigure figure, ERailProfileType profileType)
            : base(name)
        {
            this.RolledType = rolledType;
            this.Figure = figure;
            this.ProfileType = profileType;
        }

        public ERailProfileType ProfileType { get; internal set; }

        public ERolledType RolledType { get; internal set; }

        public EFigure Figure { get; internal set; }
    }
}
