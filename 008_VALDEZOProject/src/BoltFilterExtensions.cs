using System.Collections.Generic;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    /// <summary>
    /// Filters the database's bolt list through its repository, which knows each bolt's design code
    /// and rail profile.
    /// </summary>
    internal static class BoltFilterExtensions
    {
        /// <summary>
        /// Bolts of the design code for the rail profile; an empty rail profile takes every profile.
        /// </summary>
        public static IEnumerable<IBolt> Filter(this IEnumerable<IBolt> bolts, EDesignCode designCode, string railProfile)
        {
#pragma warning disable CS0618
            return ((IBoltFilter)bolts).Filter(designCode, railProfile);
#pragma warning restore CS0618
        }

        /// <summary>
        /// As above, further narrowed to one strength class.
        /// </summary>
        public static IEnumerable<IBolt> Filter(this IEnumerable<IBolt> bolts, EDesignCode designCode, string railProfile, EBoltStrengthClass bsc)
        {
#pragma warning disable CS0618
            return ((IBoltFilter)bolts).Filter(designCode, railProfile, bsc);
#pragma warning restore CS0618
        }
    }
}
