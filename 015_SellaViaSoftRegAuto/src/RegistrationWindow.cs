/*
 * Modal window hosting a RegistrationControl built from the same arguments, turning its start and
 * cancel events into the dialog result.
 */
using System.Windows;
using SellaVia.SoftReg.Auto;

namespace SellaVia.SoftReg.Internet
{
    /// <summary>
    /// Dialog around the registration panel; start closes it with true, cancel with false.
    /// </summary>
    public class RegistrationWindow : Window
    {
        public RegistrationWindow(IHDSoftReg softReg, bool callingFromSplash, bool useTestServer = false,
            bool systemHasEmailClient = true, bool noGracePeriod = false, string programName3rdParty = "")
        {
            var control = new RegistrationControl(softReg, callingFromSplash, useTestServer, systemHasEmailClient, noGracePeriod, programName3rdParty);
            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value.
            control.OkStart += (s, e) => DialogResult = true;
            control.Canceling += (s, e) => DialogResult = false;
            Title = control.Title;
            Content = control;
            // The window fits the panel and cannot be resized.
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
