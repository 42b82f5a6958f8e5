/*
 * Defines a service that lists theme names and lets callers get or set the current Theme and a
 * separate TelerikTheme string.
 */
using System.Collections.Generic;
using SellaVia.Common;
using SellaVia.WPF;
using System.Windows.Threading;
using System.Windows;

namespace VALDEZO.Contracts
{
    public interface IThemeService : IService
    {
        IEnumerable<string> Themes { get; }
        string Theme { get; set; }
        string TelerikTheme { get; set; }
    }
}
