using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel.Rail
{
    /// <summary>
    /// Combo box of channel material names.
    /// </summary>
    public class MaterialViewModel : ComboBoxViewModel<ERailMaterial>
    {
        public MaterialViewModel()
        {
        }
        /// <summary>
        /// Gets a string to the specified item.
        /// </summary>
        /// <param name="item">Item to return a name.</param>
        /// <returns>Returns a string to the specified item.</returns>
        protected override string getString(ERailMaterial item)
        {
            switch (item)
            {
                case ERailMaterial.fv:
                    return RailResource.SteelHdg;
                case ERailMaterial.A4:
                    // StainlessSteelA4 is shown with the A2 text and StainlessSteelA4_SB with the
                    // A4 text.
                    return RailResource.StainlessSteelA2;
                case ERailMaterial.A2:
                    return RailResource.StainlessSteelA4;
                case ERailMaterial.HCR:
                    return RailResource.StainlessSteelHCR;

                default:
                    return base.getString(item);
            }
        }
    }
}
