/*
 * Supplies the fixed texts for a data-privacy message box: title, header, policy statement and OK
 * caption, each read from resources on access.
 */
namespace SellaVia.SoftReg.Auto.ViewModels
{
    public class DataPrivacyViewModel
    {
        public DataPrivacyViewModel() { }
        public string Title => SellaVia.SoftReg.Auto.Properties.Resources.Title;
        public string Header => SellaVia.SoftReg.Auto.Properties.DsgvoResource.ProtectionOfDataPrivacy;
        public string Statement => SellaVia.SoftReg.Auto.Properties.DsgvoResource.PrivacyPolicy;
        public string Ok => SellaVia.Design.Text.OK;
    }
}
