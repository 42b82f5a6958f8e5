/*
 * Input view model that re-exposes the inherited CustomRailInput typed as
 * CustomRailInputViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using SellaVia.Data;

using VALDEZO.Contracts;

using FentaVan.Extensions;

namespace VALDEZO.ViewModel
{
    public class OverviewInputControlViewModel : AbstractInputViewModel
    {
        public OverviewInputControlViewModel()
            :base()
        {
        }

        public new CustomRailInputViewModel CustomRailInput
        {
            // The cast throws InvalidCastException if the base holds any other kind of input view
            // model.
            get { return (CustomRailInputViewModel)base.CustomRailInput; }
            set { base.CustomRailInput = value; }
        }
    }
}
