/*
 * Combo-box view model for bolt strength classes that turns each enum value into its localized
 * text from BoltResource.
 */
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Bolt
{
    /// <summary>
    /// View model to combobox of bolt strength class
    /// </summary>
    public class StrengthClassViewModel : ComboBoxViewModel<EBoltStrengthClass>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public StrengthClassViewModel() : base()
        {

        }

        /// <summary>
        /// Overrides the base text lookup for one item. The five listed classes each map to their
        /// own resource string. Any other enum value falls back to the base class text, so a new
        /// strength class shows base text until a case is added here.
        /// </summary>
        protected override string getString(EBoltStrengthClass item)
        {
            switch (item)
            {
                case EBoltStrengthClass.BSC4_6:
                    return BoltResource.Steel46;

                case EBoltStrengthClass.BSC8_8:
                    return BoltResource.Steel88;

                case EBoltStrengthClass.BSCA4_50:
                    return BoltResource.StainlessSteel50;

                case EBoltStrengthClass.BSCA4_70:
                    return BoltResource.StainlessSteel70;

                case EBoltStrengthClass.BSCHCR_50:
                    return BoltResource.StainlessSteelHCR50;

                default:
                    return base.getString(item);
            }
        }
    }
}
