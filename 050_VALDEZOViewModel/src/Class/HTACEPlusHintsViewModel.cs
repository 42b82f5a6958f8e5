/*
 * Supplies the localized header, subheader, three bullet texts and button captions of the CE Plus
 * hints dialog. It also exposes the "show at next start" flag, persisted in the UserSettings
 * section under ShowCEPlusHints.
 */
using SellaVia;
using SellaVia.SoftReg;
using FentaVan;
using FentaVan.ResourceKeys;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Class
{
    public class HTACEPlusHintsViewModel : ViewModelBase
    {
        public string Header
        {
            get
            {
                return HTACEPlusHintsResource.HTACEPlus;
            }
        }

        public string SubHeader
        {
            get
            {
                return HTACEPlusHintsResource.TheNewRailGeneration;
            }
        }

        /// <summary>
        /// TextItem1 to TextItem3 are each bound to a separate resource entry. Adding a bullet
        /// needs both a new property and a new resource string.
        /// </summary>
        public string TextItem1
        {
            get
            {
                return HTACEPlusHintsResource.MorePerformance;
            }
        }

        public string TextItem2
        {
            get
            {
                return HTACEPlusHintsResource.PLUSProfile;
            }
        }

        public string TextItem3
        {
            get
            {
                return HTACEPlusHintsResource.MeasurmentRules;
            }
        }

        public string CheckShowHint_Description
        {
            get
            {
                return HTACEPlusHintsResource.ShowHintsAtNextStart;
            }
        }

        public string Close_Description
        {
            get
            {
                return HTACEPlusHintsResource.Close;
            }
        }

        public bool ShowCEPlusHints_CheckedState
        {
            get
            {
                // Defaults to true when the setting is absent, so the dialog appears until it is
                // unchecked. Writes store the bool as text, "True" or "False".
                return SellaVia.Setting.GetValue<bool>("UserSettings", "ShowCEPlusHints", true);
            }
            set
            {
                SellaVia.Setting.SetValue("UserSettings", "ShowCEPlusHints", value.ToString());
            }
        }
    }
}
