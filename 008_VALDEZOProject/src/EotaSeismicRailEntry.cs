/*
 * Immutable entry pairing an EOTA seismic option with a rail profile name and a stainless-steel
 * flag, all fixed by the constructor.
 */
using VALDEZO.Contracts.Enum;

namespace VALDEZO.Project
{
    public sealed class EotaSeismicRailEntry
    {
        public EotaSeismicRailEntry(ESeismicOptionEota option, string railProfile, bool isStainlessSteel)
        {
            this.Option = option;
            this.RailProfile = railProfile;
            this.IsStainlessSteel = isStainlessSteel;
        }

        public ESeismicOptionEota Option { get; }

        public string RailProfile { get; }

        public bool IsStainlessSteel { get; }
    }
}
