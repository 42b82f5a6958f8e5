using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System.Text.RegularExpressions;

namespace VALDEZO.Project.ValueKernels
{
    /// <summary>
    /// Shared base for the design-code value kernels; holds the service container and the
    /// profile-name shortening used before table lookups.
    /// </summary>
    internal class AValueKernelBase : IValueKernel
    {
        public AValueKernelBase(IApplicationService serviceContainer)
        {
            ServiceContainer = serviceContainer;
        }

        protected IApplicationService ServiceContainer { get; private set; }

        /// <summary>
        /// Reduces a full profile name to its first "dd/dd" part, e.g. "VALDEZO 38/17 P" gives
        /// "38/17"; returns an empty string when no such part exists, which then fails every
        /// lookup.
        /// </summary>
        protected string GetShortRailName(string profileName)
        {
            return Regex.Match(profileName, @"[0-9]{2}\/[0-9]{2}").Value;
        }
    }
}
