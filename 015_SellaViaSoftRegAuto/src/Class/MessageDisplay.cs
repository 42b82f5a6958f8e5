/*
 * Passes the registration dialog's message boxes straight to WPF's MessageBox; no default result
 * is chosen unless the caller gives one.
 */
using System.Windows;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// Message boxes of the registration dialog.
    /// </summary>
    public static class MessageDisplay
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return MessageBox.Show(text, caption, button, image, defaultResult);
        }
    }
}
