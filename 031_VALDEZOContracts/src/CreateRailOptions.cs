/*
 * Plain settable implementation of ICreateRailOptions; ManualHnom is nullable, so it may stay
 * unset.
 */
namespace VALDEZO.Contracts
{
    public class CreateRailOptions : ICreateRailOptions
    {
        public CreateRailOptions()
        {
        }

        public bool? ManualHnom { get; set; }

        public bool IsProfilOverridden { get; set; }

        public string Profil { get; set; }
    }
}
