/*
 * Chooses a program mode from the command-line arguments, stores it in ProgramProperties and then
 * starts the application through ObjectFactory.RunApp.
 */
using System;
using SellaVia.Kernel;

namespace VALDEZO
{
    /// <summary>
    /// User-Program mainclass.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length != 0)
            {
                // Matching is case-insensitive and by substring, on the first argument or on the
                // second when the first contains VALDEVIK; because BERECHNEN is tested before
                // BEARBEITEN, an argument containing both selects CalculationMode3.
                if ((args[0].ToUpper().Contains("VALDEVIK") && args.Length > 1 && args[1].ToUpper().Contains("BERECHNEN")) || args[0].ToUpper().Contains("BERECHNEN"))
                {
                    VALDEZO.Contracts.ProgramProperties.ProgramMode = Contracts.EProgramMode.CalculationMode3;
                    ObjectFactory.RunApp(args, 1);
                }

                else if ((args[0].ToUpper().Contains("VALDEVIK") && args.Length > 1 && args[1].ToUpper().Contains("BEARBEITEN")) || args[0].ToUpper().Contains("BEARBEITEN"))
                {
                    VALDEZO.Contracts.ProgramProperties.ProgramMode = Contracts.EProgramMode.CalculationMode0;
                    ObjectFactory.RunApp(args);
                }

                else if ((args[0].ToUpper().Contains("BATCH")))
                {
                    ObjectFactory.RunApp(args, 1);
                }

                else
                {
                    ObjectFactory.RunApp(args);
                }
            }
            else
            {
                ObjectFactory.RunApp(args);
            }

            // With a debugger attached, the process ends explicitly with exit code 0 once RunApp
            // returns.
            if (System.Diagnostics.Debugger.IsAttached) Environment.Exit(0);
        }
    }
}
