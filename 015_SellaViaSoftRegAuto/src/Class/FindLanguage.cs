using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Cultures the registration dialog is translated into: the culture folders beside this
    /// assembly that hold its satellite assembly.
    /// </summary>
    public class FindLanguage
    {
        public FindLanguage()
        {
            var assembly = Assembly.GetExecutingAssembly();
            string folder = Path.GetDirectoryName(assembly.Location);
            string satellite = assembly.GetName().Name + ".resources.dll";

            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;

            foreach (var directory in Directory.GetDirectories(folder))
            {
                string name = Path.GetFileName(directory);
                try
                {
                    CultureInfo.GetCultureInfo(name);
                }
                catch (CultureNotFoundException)
                {
                    continue;
                }
                if (File.Exists(Path.Combine(directory, satellite)))
                {
                    Result.Add(name);
                }
            }
        }

        /// <summary>Culture names such as "de" or "fr-FR".</summary>
        public List<string> Result { get; } = new List<string>();
    }
}
