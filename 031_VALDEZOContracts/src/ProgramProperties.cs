/*
 * Holds process-wide start settings, all computed once in the static constructor before first use.
 * These are the program mode, the data folder, UI languages, edition, default design code and the
 * start switches read from the command line. The US edition is detected from the entry assembly's
 * title; it narrows the languages to en-US and sets ICC instead of EOTA. Held keys and
 * remote-session detection can then change the switch results, so the order of steps in the
 * constructor matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace VALDEZO.Contracts
{
    public static class ProgramProperties
    {
        /// <summary>
        /// Number format keeping up to six decimals; for example, 1.23456789 becomes "1.234568" and
        /// 2.5 stays "2.5".
        /// </summary>
        public const string XMLFormatString = "0.######";

        static ProgramProperties()
        {
            ProgramMode = EProgramMode.Default;
            DatabaseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            MaxStressUtilization = 1.005;

            UI_Languages = new List<string>() { "de-DE", "en-GB", "en-US", "fr-FR", "zh-CN", "ko" };
            // GetEntryAssembly is null when called from unmanaged code, and in that case the full
            // language list stays.
            if (Assembly.GetEntryAssembly() != null)
            {
                // The program's project (016) gives the entry assembly its title.
                if (((AssemblyTitleAttribute)Assembly.GetEntryAssembly()
                                                     .GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title.Contains("VALDEZO-US"))
                {
                    IsVALDEZO_US = true;
                    UI_Languages = new List<string>() { "en-US" };
                }
            }

            // Each switch matches after trimming, with an optional leading slash or space and an
            // optional dash, case sensitive; for example "/t", "-t" and "t" all match. The options
            // u, c and l turn a start step off, while v and ?/Help turn a behavior on. t is read,
            // but the start checks the registration whatever the switches say.
            StartWithSoftReg = !Environment.GetCommandLineArgs()
                                           .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?t\z"))
                                           .Any();

            StartWithUpdateCheck = !Environment.GetCommandLineArgs()
                                               .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?u\z"))
                                               .Any();

            StartWithSettings = !Environment.GetCommandLineArgs()
                                            .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?c\z"))
                                            .Any();

            StartWithLayout = !Environment.GetCommandLineArgs()
                                          .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?l\z"))
                                          .Any();

            StartWithoutRemoteProtocol = Environment.GetCommandLineArgs()
                                                    .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?v\z"))
                                                    .Any();

            // Matches "?" or "Help" exactly, for example "/?" and "-Help"; "help" in lower case
            // does not match.
            StartWithHelp = Environment.GetCommandLineArgs()
                                       .Where((n) => Regex.IsMatch(n.Trim(), @"\A(\/| )?-?(\?|Help)\z"))
                                       .Any();


            // Equality means Control alone, so holding Ctrl+Shift at start leaves these steps on.
            // With Control only, the update check, settings and layout are skipped whatever the
            // command line says.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                StartWithUpdateCheck = false;
                StartWithSettings = false;
                StartWithLayout = false;
            }

            // Replaces the folder set at the start of the constructor with the directory of this
            // class's assembly, taken from its CodeBase URI turned into a local path.
            DatabaseDirectory = new FileInfo(new Uri(typeof(ProgramProperties).Assembly.CodeBase).LocalPath).DirectoryName;

            // Must follow the edition check above, which sets IsVALDEZO_US.
            DefaultDesignCode = (IsVALDEZO_US ? EDesignCode.ICC : EDesignCode.EOTA);

            // In a remote session without the v switch, the flag becomes true unless the config
            // file exists beside the executing assembly; outside remote sessions it keeps the
            // switch value.
            if (!StartWithoutRemoteProtocol && SystemParameters.IsRemoteSession)
            {
                string path = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;
                StartWithoutRemoteProtocol = !File.Exists(System.IO.Path.Combine(path, "Dalnono_config.cfg"));
            }
        }

        public static EProgramMode ProgramMode { get; set; }

        public static string DatabaseDirectory { get; set; }

        /// <summary>
        /// Short program name: names the user's settings file ("VALDEZO.cfg") and the exception report.
        /// </summary>
        public static string ApplicationNameShort
        {
            get { return "VALDEZO"; }
        }

        public static double MaxStressUtilization { get; set; }

        public static List<string> UI_Languages { get; private set; }

        public static bool StartWithSoftReg { get; private set; }

        public static bool StartWithUpdateCheck { get; private set; }

        public static bool StartWithSettings { get; private set; }

        public static bool StartWithLayout { get; private set; }

        public static bool StartWithoutRemoteProtocol { get; private set; }

        public static bool StartWithHelp { get; private set; }

        public static EDesignCode DefaultDesignCode { get; private set; }

        public static bool IsVALDEZO_US { get; private set; }
    }
}
