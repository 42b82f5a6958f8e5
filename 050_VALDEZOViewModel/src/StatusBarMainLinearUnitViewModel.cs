/*
 * Status bar entry for one linear unit. IsChecked reads whether this unit is
 * MeasurementService.MainLinearUnit, and checking it makes this the main linear unit.
 */
using SellaVia.Measurement;
using System;

namespace VALDEZO.ViewModel
{
    public class StatusBarMainLinearUnitViewModel : AStatusBarUnitViewModel<Linear>
    {
        public StatusBarMainLinearUnitViewModel(MeasurementUnit<Linear> unit) : base(unit) { }

        public override bool IsChecked
        {
            get
            {
                return Unit == MeasurementService.MainLinearUnit;
            }
            set
            {
                if(value)
                {
                    MeasurementService.MainLinearUnit = this.Unit;
                }
                firePropertyChangedEvent(nameof(IsChecked));
            }
        }

        public override void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, "MainLinearUnit"))
            {
                // The getter reads the service, so this assignment mainly raises PropertyChanged
                // for IsChecked whenever MainLinearUnit changes. Assigning false changes nothing
                // in the service.
                this.IsChecked = (this.Unit == unit);
            }
        }
    }
}
