/*
 * Builds the consent dialog in code, with the title, texts and check boxes all bound to a data
 * context that the caller sets before showing it.
 */
using System.Windows;
using System.Windows.Data;
using SellaVia.SoftReg.Auto.Windows;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    /// <summary>
    /// Privacy consent dialog; "read and accept" stores the choices in the view model's data and
    /// closes with true.
    /// </summary>
    public class DsgvoWindow : Window
    {
        public DsgvoWindow()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            // Width is fixed at 640 while the height grows with the stacked texts.
            Width = 640;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var accept = Layout.Button("ReadAndAcceptText", "ReadAndAcceptCommand");
            // IsDefault lets Enter trigger the button; the Click handler sets DialogResult, which
            // closes a window shown with ShowDialog.
            accept.IsDefault = true;
            accept.Click += (s, e) => DialogResult = true;

            // Stack order is display order: introduction, three consent check boxes each under
            // their texts, the revocation note, then the buttons.
            Content = Layout.Stack(
                Layout.Text("IntroducingText"),
                Layout.Text("DataNotTo3rdPartyText"),
                Layout.Text("ConsentRegistrationHeaderText"),
                Layout.Check("ConsentSafetyText", "ConsentSafetyIsChecked"),
                Layout.Text("ConsentMarketingHeaderText"),
                Layout.Text("InformationText"),
                Layout.Check("ConsentInformationText", "ConsentInformationIsChecked"),
                Layout.Text("MarketingText"),
                Layout.Check("ConsentMarketingText", "ConsentMarketingIsChecked"),
                Layout.Text("RevocationText"),
                Layout.Buttons(Layout.Button("DataPrivacyStatementText", "DataPrivacyStatementCommand"), accept));
        }
    }
}
