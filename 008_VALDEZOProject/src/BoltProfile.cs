/*
 * Bolt profile that adds nothing beyond the name passed to its base.
 */
namespace VALDEZO.Project
{
    using VALDEZO.Contracts;
    using VALDEZO.Services;

    internal class BoltProfile : AProfile, IBoltProfile
    {
        public BoltProfile(string name)
            : base(name)
        {
        }
    }
}
