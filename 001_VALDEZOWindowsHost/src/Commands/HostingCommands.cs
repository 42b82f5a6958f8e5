/*
 * Holds the application-wide commands of the host window, each created once in the static
 * constructor. Theme is a routed command that needs a CommandBinding to do anything. The three
 * visibility commands run delegates assigned to them directly.
 */
using System.Windows.Input;

namespace VALDEZO.Windows.Host.Commands
{
    public static class HostingCommands
    {
        static HostingCommands()
        {
            // MenuPage binds Theme to its OnThemeExecuted handler, so a theme menu item works only
            // when its command reaches that control.
            Theme = new RoutedUICommand();
            // Until ExecuteDelegate is assigned, Execute on these three commands does nothing and
            // CanExecute returns true.
            Graphic2DVisibility = new NoRoutedCommand();
            Graphic3DVisibility = new NoRoutedCommand();
            ResultsVisibility = new NoRoutedCommand();
        }

        public static RoutedUICommand Theme
        {
            get; private set;
        }

        public static NoRoutedCommand Graphic2DVisibility
        {
            get; private set;
        }

        public static NoRoutedCommand Graphic3DVisibility
        {
            get; private set;
        }

        public static NoRoutedCommand ResultsVisibility
        {
            get; private set;
        }

    }
}
