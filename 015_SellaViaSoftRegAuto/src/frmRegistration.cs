/*
 * Hosts the WPF RegistrationControl in a fixed-border, auto-sized Windows Forms dialog through an
 * ElementHost, passing every constructor argument straight on. The control's OkStart and Canceling
 * events set the DialogResult that the ShowDialog caller reads, then close the form. The title is
 * copied from the control once, at construction.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SellaVia.SoftReg;
using SellaVia.SoftReg.Auto;

namespace SellaVia.SoftRegAuto
{
    /// <summary>
    /// Windows Forms dialog around the registration panel; start closes it with OK, cancel with
    /// Cancel.
    /// </summary>
    public class frmRegistration : Form
    {
        public frmRegistration(IHDSoftReg softReg, bool callingFromSplash, bool useTestServer = false,
            bool systemHasEmailClient = true, bool noGracePeriod = false, string programName3rdParty = "")
        {
            var control = new RegistrationControl(softReg, callingFromSplash, useTestServer, systemHasEmailClient, noGracePeriod, programName3rdParty);
            control.OkStart += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            control.Canceling += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            Text = control.Title;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // Auto-sized and docked so that the form grows to fit the WPF content.
            Controls.Add(new ElementHost { Child = control, AutoSize = true, Dock = DockStyle.Fill });
        }
    }
}
