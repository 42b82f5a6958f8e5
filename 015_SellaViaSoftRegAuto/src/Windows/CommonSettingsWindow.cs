/*
 * Builds the licence-check settings dialog in code. Every text, value and command is bound by name
 * to a view model that the caller sets as DataContext, and the window keeps no state of its own.
 */
using System.Windows;
using System.Windows.Data;

namespace SellaVia.SoftReg.Auto.Windows
{
    /// <summary>
    /// Dialog for the settings of the licence check; OK runs the view model's OK command and
    /// closes with true.
    /// </summary>
    public class CommonSettingsWindow : Window
    {
        public CommonSettingsWindow()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // OK runs OkCommand through its binding, and its Click handler also sets DialogResult
            // to true, which closes a window shown with ShowDialog.
            var ok = Layout.Button("OkText", "OkCommand");
            ok.IsDefault = true;
            ok.Click += (s, e) => DialogResult = true;
            var cancel = Layout.Button("CancelText", "CancelCommand");
            // IsCancel lets Escape press this button, and in a modal dialog that closes the window
            // with false; CancelCommand stays bound as well.
            cancel.IsCancel = true;

            Content = Layout.Stack(
                Layout.Text("Header"),
                Layout.Text("UpdateAuthorisationCode"),
                Layout.Check("DefaultCheckText", "DefaultCheckIsChecked"),
                Layout.Row("ExpirationDaysText", Layout.Input("ExpirationDaysValue")),
                Layout.Check("PromptBeforeRequestText", "PromptBeforeRequestIsChecked"),
                Layout.Buttons(ok, cancel));
        }
    }
}
