/*
 * Status bar entry for one point load unit. IsChecked reads whether this unit is
 * MeasurementService.MainPointloadUnit, and checking it makes this the main point load unit.
 */
using SellaVia.Measurement;
using System;

namespace VALDEZO.ViewModel
{
    public class StatusBarMainPointloadUnitViewModel : AStatusBarUnitViewModel<Pointload>
    {
        public StatusBarMainPointloadUnitViewModel(MeasurementUnit<Pointload> unit) : base(unit) { }

        public override bool IsChecked
        {
            get
            {
                return Unit == MeasurementService.MainPointloadUnit;
            }
            set
            {
                if (value)
                {
                    MeasurementService.MainPointloadUnit = this.Unit;
                }
                firePropertyChangedEvent(nameof(IsChecked));
            }
        }

        public override void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, "MainPointloadUnit"))
            {
                // Because the getter reads the service, this assignment mainly re-raises
                // PropertyChanged for IsChecked after each MainPointloadUnit change. A false value
                // leaves the service unchanged.
                this.IsChecked = (this.Unit == unit);
            }
        }
    }
}
