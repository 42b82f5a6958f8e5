/*
 * Loads the Eyeshot control DLL for the current process bitness, the chosen technology and the
 * version, from an architecture subfolder beside the running assembly. It loads on the first
 * request and reuses the result after that.
 */
using System;
using System.IO;
using System.Reflection;

namespace SellaVia.Eyeshot {
    public class NativeAssemblyLoader : INativeAssemblyLoader
    {
        private readonly int m_version;
        private readonly Technology m_technology;
        private readonly Lazy<Assembly> m_assembly;

        public NativeAssemblyLoader(Technology technology, int version)
        {
            m_technology = technology;
            m_version = version;
            // Nothing is loaded until NativeAssembly is first read.
            m_assembly = new Lazy<Assembly>(LoadAssembly);
        }

        public Assembly NativeAssembly
        {
            get { return m_assembly.Value; }
        }

        private Assembly LoadAssembly()
        {
            var executingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var architecture = Environment.Is64BitProcess ? "x64" : "x86";
            // For example, a 64-bit process with version 20 looks for
            // x64/devDept.Eyeshot.Control.x64.<technology>.v20.dll.
            var fileName = $"devDept.Eyeshot.Control.{architecture}.{m_technology}.v{m_version}.dll";
    
            var pathtoEyeshot = Path.Combine(executingDirectory, architecture, fileName);
            if (!File.Exists(pathtoEyeshot))
            {
                // Lazy caches this exception, so every later read rethrows it.
                throw new FileNotFoundException("Eyeshot dll nicht gefunden", pathtoEyeshot);
            }
            return Assembly.LoadFrom(pathtoEyeshot);
        }
    }

}
