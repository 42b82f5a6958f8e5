using SellaVia;
using SellaVia.Common;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Windows;

namespace VALDEZO.Templates
{
    internal class ThemeService : IThemeService
    {
        /// <summary>
        /// Maps each display name to its loaded dictionary; the names shown through Themes differ
        /// from the XAML file names for "Default", "Luna Metallic" and "Luna homestead".
        /// </summary>
        private IDictionary<string, ResourceDictionary> m_themes;
        private string m_theme = string.Empty;

        public ThemeService()
        {
            // The stored name must match one of the keys added below, because setTheme looks it up
            // with the indexer.
            m_theme = Setting.GetValue<string>("Themes", "THEME", "Dalnono");
            m_themes = new Dictionary<string, ResourceDictionary>();
            m_themes.Add("Dalnono", load("Dalnono"));
            m_themes.Add("Classic", load("Classic"));
            m_themes.Add("Default", load("Generic"));
            m_themes.Add("Black", load("Black"));
            m_themes.Add("Luna", load("Luna"));
            m_themes.Add("Luna Metallic", load("LunaMetallic"));
            m_themes.Add("Luna homestead", load("LunaHomestead"));
            m_themes.Add("Aero", load("Aero"));
            m_themes.Add("Royale", load("Royale"));
            // Must run after the map is filled, since setTheme indexes it with m_theme.
            setTheme();
        }

        public string Name => GetType().FullName;

        public string Theme
        {
            get => m_theme;
            set
            {
                // Assigning the current name again neither reapplies nor persists; the comparison
                // is case-sensitive.
                if (!string.Equals(value, Theme))
                {
                    m_theme = value;
                    setTheme();
                    Setting.SetValue("Themes", "THEME", m_theme);
                }
            }
        }

        public IEnumerable<string> Themes => m_themes.Keys;

        public string TelerikTheme { get; set; }

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // Reapplies and persists only when the stored setting differs from the current theme.
            Theme = Setting.GetValue<string>("Themes", "THEME", "Dalnono");
        }

        private void setTheme()
        {
            if (Application.Current != null)
            {
                // Replaces the whole application resource dictionary instead of merging into it.
                Application.Current.Resources = m_themes[m_theme];
            }
        }
        /// <summary>
        /// For example, "LunaMetallic" becomes
        /// "VALDEZO.Templates;component/Themes/LunaMetallic.xaml".
        /// </summary>
        private ResourceDictionary load(string xamlFile)
            => (ResourceDictionary)Application.LoadComponent(new Uri(string.Format("VALDEZO.Templates;component/Themes/{0}.xaml", xamlFile), UriKind.Relative));
    }
}
