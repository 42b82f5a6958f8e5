/*
 * Supplies the texts of the About view. Title, description and version come from the entry
 * assembly's metadata. The credits and the heading are localized strings. The last line shows the
 * runtime version and the process bitness.
 */
using System.Reflection;

namespace VALDEZO.ViewModel.Class
{
    /// <summary>
    /// View-Model des AboutView
    /// </summary>
    public class AboutViewModel
    {
        /// <summary>
        /// Indexing [0] takes the first attribute found and throws if the entry assembly does not
        /// declare AssemblyTitle or AssemblyDescription.
        /// </summary>
        public string Version
        {
            get
            {
                // The program's project (016) gives the entry assembly its title and description.
                var name = ((AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
                var description = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute),
                    false)[0]).Description;

                return name + " " + description;
            }
        }

        public string Release
        {
            get
            {
                // Only the version number is read from the entry assembly; the release date is
                // fixed text inside the format string.
                return string.Format("Release {0} - 23.06.2026", (Assembly.GetEntryAssembly().GetName().Version.ToString()));
            }
        }

        public string Creators
        {
            get
            {
                return Properties.Resources.CreatorsOfTheProgram;
            }
        }

        public string Cooperation
        {
            get
            {
                return Properties.Resources.InCooperationWith;
            }
        }

        public string Title
        {
            get
            {
                return Properties.Resources.AboutVALDEZO;
            }
        }

        public string FrameworkVersion
        {
            get
            {
                // Environment.Version reports the common language runtime version, not a framework
                // release number. The bitness reflects this process, not the operating system.
                return string.Format(".NET Framework {0}, {1}", System.Environment.Version.ToString(),
                    System.Environment.Is64BitProcess ? "x64" : "x86");
            }
        }
    }
}
