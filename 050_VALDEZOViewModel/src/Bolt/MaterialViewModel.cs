using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Bolt
{
    /// <summary>
    /// View-Model des MaterialComboBox
    /// </summary>
    public class MaterialViewModel : ComboBoxViewModel<EBoltMaterial>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public MaterialViewModel() : base()
        {
        }

        /// <summary>
        /// GalvanisedHotDip shows the hot-dip galvanised text; unlisted values use the base text.
        /// </summary>
        protected override string getString(EBoltMaterial item)
        {
            switch (item)
            {
                case EBoltMaterial.GV:
                    return MaterialResource.ZincCoated;

                case EBoltMaterial.FV:
                    // Uses the hot-dip galvanised text so it is distinct from the ZincCoated entry
                    // in the list.
                    return RailResource.SteelHdg;

                case EBoltMaterial.A4:
                    return MaterialResource.A4;

                case EBoltMaterial.HCR:
                    return MaterialResource.HCR;

                case EBoltMaterial.A2:
                    return MaterialResource.A2;

                default:
                    return base.getString(item);
            }
        }
    }
}
