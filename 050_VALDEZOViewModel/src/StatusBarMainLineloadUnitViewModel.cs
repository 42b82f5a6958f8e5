/*
 * Status bar entry for one line load unit. IsChecked reads whether this unit is
 * MeasurementService.MainLineloadUnit, and checking it makes this the main line load unit.
 */
using SellaVia.Measurement;
using System;

namespace VALDEZO.ViewModel
{
    public class StatusBarMainLineloadUnitViewModel : AStatusBarUnitViewModel<Lineload>
    {
        public StatusBarMainLineloadUnitViewModel(MeasurementUnit<Lineload> unit) : base(unit) { }

        public override bool IsChecked
        {
            get
            {
                return Unit == MeasurementService.MainLineloadUnit;
            }
            set
            {
                if (value)
                {
                    MeasurementService.MainLineloadUnit = this.Unit;
                }
                firePropertyChangedEvent(nameof(IsChecked));
            }
        }

        public override void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, "MainLineloadUnit"))
            {
                // The getter consults the service, so this assignment mainly re-raises
                // PropertyChanged for IsChecked after each MainLineloadUnit change. False leaves
                // the service untouched.
                this.IsChecked = (this.Unit == unit);
            }
        }
    }
}
