/*
 * Presents a rail's anchor-count settings for binding: whether a custom anchor count is used, the
 * count itself, and the spread of anchor spacing over a set of rails in the rail length unit.
 * Visibility is recomputed by setVisible whenever the model, design code or standard-length flag
 * changes (routed through OnPropertyChanged) or when the plus service reports IsActive. Hiding the
 * control also switches the custom anchor count off on the rail. The PlusService setter keeps
 * exactly one change subscription on the current service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

using FentaVan.Bindings;
using FentaVan.DataModel;
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;

using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Globalization;
using SellaVia.Measurement;

using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.ViewModel
{
	public class CustomAnchorCountInputControlViewModel : ViewControllerAttachedViewModel
	{
		private bool m_isVisible;

		private IEnumerable<IRail> m_rails;
		private IPlusService m_plusService;

		public CustomAnchorCountInputControlViewModel()
		{
			// In design mode no service is looked up, so PlusService stays null and setVisible
			// always yields false.
			if (!ViewModelBase.IsDesignMode)
			{
				PlusService = ApplicationServices.getService<IPlusService>();
			}
		}

		public MeasurementUnit<Linear> RailLinearUnit
		{
			get
			{
				if (!(MeasurementService == null))
				{
					return MeasurementService.RailLinearUnit;
				}
				// Falls back to millimetres when no measurement service is available.
				return Linear.mm;
			}
		}

		public string RailLinearUnit_Value => RailLinearUnit.Symbol;

		public bool IsStandardLength_Value => Position.Rail.IsStandardLength;

        public bool IsVisible
        {
            get
            {
                return this.m_isVisible;
            }
            set
            {
                if (value != this.m_isVisible)
                {
                    this.m_isVisible = value;
                    this.firePropertyChangedEvent("IsVisible");
                }
            }
        }

		public string IsCustomAnchorCount_Description => Resources.RailResource.SpecifyAnchorCount;

        public bool IsCustomAnchorCount_Value
        {
            get
            {
                return Position.Rail.IsCustomAnchorCount;
            }
            set
            {
                Position.Rail.IsCustomAnchorCount = value;
            }
        }

		public string CustomAnchorCount_Description => Resources.RailResource.AnchorCount;

        public int CustomAnchorCount_Value
        {
			get
            {
                return Position.Rail.CustomAnchorCount;
            }
            set
            {
                // The write is queued on the UI dispatcher, so it runs after the current binding
                // update returns; the value is clamped to at least 2 (entering 0 stores 2), and
                // the change event is raised again so the view shows the clamped value rather than
                // what was typed.
                Application.Current.Dispatcher
                    .BeginInvoke(new Action(() => 
                    {
                        Position.Rail.CustomAnchorCount = Math.Max(value, 2);
                        firePropertyChangedEvent(nameof(CustomAnchorCount_Value));
                    }));
            }
        }

        public string AnchorDistance_Description => Resources.RailResource.AnchorDistance;

        public string AnchorDistance_Value
        {
            get
            {
                // Spacing per rail is the x difference between its first two anchors; rails with
                // fewer than two anchors are skipped.
                var distances = m_rails.Where(rail => rail.Anchors.Count > 1)
                    .Select(rail => rail.Anchors[1].x - rail.Anchors[0].x);

				// The query is deferred, so Count, Min and Max each re-run the projection over
				// m_rails.
				if (distances.Count() > 0)
				{
                    Linear minDistance = distances.Min();
                    Linear maxDistance = distances.Max();
                    // Equal extremes give one value; spacings of 300 and 450 give "300 - 450" in
                    // the rail unit.
                    if (minDistance == maxDistance)
                    {
                        return minDistance.ToString(RailLinearUnit, false);
                    }
                    else
                    {
                        return $"{minDistance.ToString(RailLinearUnit, false)} - {maxDistance.ToString(RailLinearUnit, false)}";
                    }
                }
				else
				{
                    // Shown when there are no rails or none has two anchors.
                    return "0";
				}
            }
        }

		protected IPlusService PlusService
		{
			get
			{
				return this.m_plusService;
			}
			set
			{
				// The old service's handler is removed before the swap, so a replaced service no
				// longer triggers setVisible; both services must implement INotifyPropertyChanged
				// or the cast throws.
				if (PlusService != value)
				{
					if (PlusService != null)
					{
						((INotifyPropertyChanged)PlusService).PropertyChanged -= new PropertyChangedEventHandler(OnPlusServiceChanged);
					}
					this.m_plusService = value;
					if (PlusService != null)
					{
						((INotifyPropertyChanged)this.m_plusService).PropertyChanged += new PropertyChangedEventHandler(OnPlusServiceChanged);
					}
				}
			}
		}

        public IEnumerable<IRail> Rails
        {
            get
            {
                return this.m_rails;
            }
            set
            {
                if (value != this.m_rails)
                {
                    this.m_rails = value;
                    this.firePropertyChangedEvent("Rails");
                    // AnchorDistance_Value is computed from m_rails, so its binding must be
                    // refreshed too.
                    this.firePropertyChangedEvent("AnchorDistance_Value");
                }
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A new model refreshes both rail values and re-evaluates visibility.
                case "IModel":
                    {
                        firePropertyChangedEvent("IsCustomAnchorCount_Value");
                        firePropertyChangedEvent("CustomAnchorCount_Value");

                        setVisible();
                        break;
                    }
                case "Common.DesignCode":
                    {
                        setVisible();
                        break;
                    }
                case "Rail.IsStandardLength":
                    {
                        setVisible();
                        break;
                    }
                case "Rail.IsCustomAnchorCount":
                    {
                        firePropertyChangedEvent(nameof(IsCustomAnchorCount_Value));
                        break;
                    }
                case "Rail.CustomAnchorCount":
                    {
                        firePropertyChangedEvent(nameof(CustomAnchorCount_Value));
                        break;
                    }
                default:
                    break;
            }
        }

        private void OnPlusServiceChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsActive":
                    {
                        setVisible();
                    }
                    break;
                default:
                    break;
            }
        }

        protected void setVisible()
        {
            // Visible only when the design code is not DiBt, the rail is not standard length, and
            // a plus service exists and is enabled.
            IsVisible = Position.Common.DesignCode != EDesignCode.DiBt && IsStandardLength_Value == false && PlusService != null && PlusService.Enabled;

            // When hidden, the custom anchor count is written back to false on the rail, so a
            // setting the user cannot see does not stay active.
            if (m_isVisible == false)
            {
                IsCustomAnchorCount_Value = false;
            }
        }
	}
}
