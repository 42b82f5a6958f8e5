/*
 * Builds the contact-data dialog in code. The caller sets a UserDataWindowViewModel as
 * DataContext, and each input writes straight into its UserData object.
 */
using System.Windows;
using System.Windows.Data;

namespace SellaVia.SoftReg.Auto.Windows
{
    /// <summary>
    /// Dialog for the user's contact data; OK closes it with true once an e-mail address is valid.
    /// </summary>
    public class UserDataWindow : Window
    {
        public UserDataWindow()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Neither button has a command path; they act only through Click and IsDefault or
            // IsCancel.
            var ok = Layout.Button("Ok", null);
            ok.IsDefault = true;
            ok.Click += (s, e) =>
            {
                // With any other DataContext, or an e-mail that fails TestEmail, the dialog stays
                // open and shows no message. Because inputs update on each keystroke, the test
                // sees the text as typed.
                var viewModel = DataContext as UserDataWindowViewModel;
                if (viewModel != null && Class.ValidatingRegEx.TestEmail(viewModel.UserData.Email))
                    DialogResult = true;
            };
            var cancel = Layout.Button("Cancel", null);
            cancel.IsCancel = true;

            Content = Layout.Stack(
                Layout.Row("Company_Description", Layout.Input("UserData.Company")),
                Layout.Row("Firstname_Description", Layout.Input("UserData.Firstname")),
                Layout.Row("Lastname_Description", Layout.Input("UserData.Lastname")),
                Layout.Row("Street_Description", Layout.Input("UserData.Street")),
                Layout.Row("Postcode_Description", Layout.Input("UserData.Postcode")),
                Layout.Row("Town_Description", Layout.Input("UserData.Town")),
                Layout.Row("Country_Description", Layout.Input("UserData.Country")),
                Layout.Row("EMail_Description", Layout.Input("UserData.Email")),
                Layout.Buttons(ok, cancel));
        }
    }
}
