/*
 * Provides a combo box of linear measurements for bolt diameters. Each entry shows "M" plus its
 * value in the item's unit, and moving the view's current entry sets SelectedItem to that entry's
 * measurement.
 */
using System;
using FentaVan.Extensions;
using FentaVan.WPF.Controls.Measurement;
using SellaVia.Measurement;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel
{
    internal class BoltDiameterItemViewModel : MeasurementComboBoxItemViewModel<Linear>
    {
        public BoltDiameterItemViewModel()
        {

        }

        public override string DisplayText
        {
            get 
            {
                // Falls back to RailResource.Auto when the content or unit is missing or the value
                // is undefined, so an empty entry reads as automatic.
                return Content != null && Unit != null && Content.get_Value(Unit).IsDefined() ? String.Format("M {0}", Content.get_Value(Unit)) : RailResource.Auto;
            }
        }
    }

    public class BoltDiameterViewModel : MeasurementComboBoxViewModel<Linear>
    {
        public BoltDiameterViewModel()
        {

        }

        protected override void OnViewCurrentChanged(object sender, EventArgs args)
        {
            BoltDiameterItemViewModel item = (BoltDiameterItemViewModel)View.CurrentItem;

            SelectedItem = item == null ? null : item.Content;
        }

        protected override MeasurementComboBoxItemViewModel<Linear> createComboBoxItem(Linear content)
        {
            return new BoltDiameterItemViewModel() { Content = content, Unit = Unit };
        }
    }
}
