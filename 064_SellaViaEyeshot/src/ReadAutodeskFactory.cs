/*
 * Builds a ReadFileAsync reader by reflection from the loaded native assembly, locating the
 * ReadAutodesk type by case-insensitive name and invoking its five-argument constructor.
 */
using devDept.Eyeshot.Translators;
using System;

using System.Linq;
using System.Reflection;

namespace SellaVia.Eyeshot
{
    public class ReadAutodeskFactory : AbstractNativeFactory, IReadAutodeskFactory
    {
        public ReadAutodeskFactory(INativeAssemblyLoader assemblyLoader)
           : base(assemblyLoader)
        { }

        public ReadFileAsync CreateWorkUnit(string fileName, string password = null, bool fixErrors = false, bool skipHatches = false, bool skipProxies = true)
        {
            var exportedTypes = NativeAssembly.GetExportedTypes();

            // Single throws unless exactly one exported type has this name.
            var readAutodeskType = exportedTypes.Single(t => t.Name.Equals("ReadAutodesk", StringComparison.OrdinalIgnoreCase));

            var constructor = readAutodeskType.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool) });

            // GetConstructor returns null when no public constructor takes (string, string, bool,
            // bool, bool) in that order, so this method then returns null instead of a reader.
            if (constructor != null)
            {
                return (ReadFileAsync)constructor.Invoke(new object[] { fileName, password, fixErrors, skipHatches, skipProxies });
            }

            return null;
        }
    }
}
