using System;
using System.Configuration;

namespace SellaVia.Kernel
{
    /// <summary>
    /// Starts the program that a number selects. The App.config names each one in appSettings as
    /// "Program.N" = "Namespace.Type, Assembly", so the kernel needs no reference to the programs.
    /// </summary>
    public static class ObjectFactory
    {
        public const string ProgramKeyPrefix = "Program.";

        /// <summary>
        /// Starts program 0, the Windows program.
        /// </summary>
        public static void RunApp(string[] args)
        {
            RunApp(args, 0);
        }

        /// <summary>
        /// Starts the program that <paramref name="program"/> selects (0: Windows, 1: batch) and
        /// calls its IMain.Main with the arguments.
        /// </summary>
        public static void RunApp(string[] args, int program)
        {
            CreateProgram(program).Main(args);
        }

        /// <summary>
        /// Creates the program that the App.config names for the number.
        /// </summary>
        public static IMain CreateProgram(int program)
        {
            var typeName = ConfigurationManager.AppSettings[ProgramKeyPrefix + program];
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ConfigurationErrorsException($"No program {program} is named in the configuration ({ProgramKeyPrefix}{program}).");
            }

            var type = Type.GetType(typeName, true);
            return (IMain)Activator.CreateInstance(type);
        }
    }
}
