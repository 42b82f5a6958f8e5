/*
 * Supplies the fixed caption and contact text shown on the About tab. Every property is a constant
 * expression, so none raises change notifications and nothing has to be set before the view binds.
 */
using System.Windows.Controls;
using SellaVia.SoftReg.Auto.Class;
using SellaVia.SoftReg.Auto.Properties;

namespace SellaVia.SoftReg.Auto.ViewModels
{
    internal class AboutTabViewModel : BaseViewModel
    {
        public AboutTabViewModel() { }

        #region +++ Data binding properties +++
        public string Telephone_Description => "Tel.:";
        public string Telephone => "+00-(0) 0000/ 000 - 0";
        public string Internet_Description => "Internet:";
        public string Internet => "www.vendor.example";
        public string EMail_Description => "E-Mail:";
        public string EMail => "software-registration@vendor.example";
        #endregion
    }
}
