/*
 * Rail length selector whose entries are RailLengthItemViewModel instances sharing one service
 * provider and the current unit. Each time the view is rebuilt, the current length comes from the
 * active position's rail when there is one, otherwise from SelectedItem. A length not found in the
 * list makes the entry just left of the middle current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using FentaVan.WPF.Controls.Measurement;
using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel
{
	public class RailLengthViewModel : MeasurementComboBoxViewModel<Linear>, IFocusableCommandProvider
	{
		public RailLengthViewModel()
		{
			ItemServiceProvider = new NullableServiceProvider();
		}

		public ICommand GotFocusCommand
		{
			get;
			set;
		}

		public ICommand LostFocusCommand
		{
			get;
			set;
		}

		public NullableServiceProvider ItemServiceProvider
		{
			get;
			set;
		}

		protected override void OnViewCurrentChanged(object sender, EventArgs args)
		{
			// The cast expects every entry to come from createComboBoxItem; with no current item
			// SelectedItem becomes null.
			var item = ((RailLengthItemViewModel)View.CurrentItem);
			SelectedItem = item is null ? null : item.Content;
		}

		protected override MeasurementComboBoxItemViewModel<Linear> createComboBoxItem(Linear content)
		{
			return new RailLengthItemViewModel(ItemServiceProvider)
			{
				Content = content,
				Unit = Unit
			};
		}

		protected override ICollectionView CreateNewView(IEnumerable<MeasurementComboBoxItemViewModel<Linear>> items, Linear current)
		{
			// The length stored on the active position takes the place of the passed selection, so
			// the view follows the rail data.
			var viewController = ApplicationServices.getService<IViewController>().Model as IPosition;
			if (viewController != null)
			{
				current = Linear.Create(viewController.Rail.Length[Linear.mm], Linear.mm);
			}

			var view = base.CreateNewView(items, current);

			var currentMeasurement = (MeasurementComboBoxItemViewModel<Linear>)view.CurrentItem;
			if (currentMeasurement is null
				|| !object.Equals(currentMeasurement.Content, current))
			{
				if (items.Count() > 0)
				{
					// Example: 7 items give position max(7/2 - 1, 0) = 2; a single item gives
					// max(-1, 0) = 0.
					view.MoveCurrentToPosition(Math.Max((items.Count() / 2) - 1, 0));
				}
			}

			return view;
		}
	}
}
