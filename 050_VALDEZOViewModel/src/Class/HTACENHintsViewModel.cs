/*
 * Supplies the localized captions of the CEN hints dialog and the "show at next start" checkbox.
 * The checkbox state is kept in the UserSettings section under ShowCENHints.
 */
using SellaVia;
using SellaVia.SoftReg;
using FentaVan;
using FentaVan.ResourceKeys;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Class
{
    public class HTACENHintsViewModel : ViewModelBase
    {
        public string SubHeader
        {
            get
            {
                return HTACENHintsResource.ChoosenCalculationCore;
            }
        }

        public string CurrentCalculationCore
        {
            get
            {
                return HTACENHintsResource.CurrentCalculationCore;
            }
        }

        public string CheckShowHint_Description
        {
            get
            {
                return HTACENHintsResource.ShowHintsAtNextStart;
            }
        }

        public string Close_Description
        {
            get
            {
                return HTACENHintsResource.Close;
            }
        }

        public bool ShowCENHints_CheckedState
        {
            get
            {
                // Returns true when no value is stored, so the hints show until the user unchecks
                // the box. The setter stores bool.ToString text, "True" or "False", which the
                // getter reads back as a bool.
                return SellaVia.Setting.GetValue<bool>("UserSettings", "ShowCENHints", true);
            }
            set
            {
                SellaVia.Setting.SetValue("UserSettings", "ShowCENHints", value.ToString());
            }
        }
    }
}
