/*
 * Bolt profile with no added members; unlike the anchor profile, it keeps reference equality.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Data.Elements.Bolts
{
    public class Profile : DesignCodeProfile, IBoltProfile
    {
        public Profile()
        {

        }
    }
}
