/*
 * Gives the per-user folder, VALDEZO under local application data, built once on first access,
 * plus a shared constant for the custom profile name.
 */
using System;
using System.IO;

namespace VALDEZO.Contracts
{
    public static class AppEnvironment
    {
        public const string CustomRailProfileName = "Custom";

        private readonly static Lazy<string> m_userDirectory = new Lazy<string>(() => getUserDirectory());

        public static string UserDirectory => m_userDirectory.Value;

        private static string getUserDirectory() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VALDEZO");
    }
}
