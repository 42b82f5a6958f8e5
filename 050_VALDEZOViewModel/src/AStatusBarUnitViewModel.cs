/*
 * Base for status bar entries that each wrap one non-null measurement unit of a given kind. When
 * MeasurementService is available at construction, the instance attaches itself as a listener so
 * unit changes reach OnMeasurementUnitChanged, and Dispose(true) detaches it. Subclasses decide
 * what IsChecked means.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.ViewModel
{
    public abstract class AStatusBarUnitViewModel<MeasurementUnitType> 
        : ViewModelBase, IMeasurementServiceListener
        where MeasurementUnitType : MeasurementBase
    {
        public AStatusBarUnitViewModel(MeasurementUnit<MeasurementUnitType> unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException(nameof(unit));
            }
            this.Unit = unit;
            if (MeasurementService != null)
            {
                MeasurementService.attach(this);
            }
        }
        protected MeasurementUnit<MeasurementUnitType> Unit { get; private set; }
        public string Symbol
        {
            get { return Unit.Symbol; }
        }
        public abstract bool IsChecked { get; set; }
        public abstract void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit);

        private bool m_isDisposed = false;
        /// <summary>
        /// m_isDisposed lets the detach happen at most once across repeated Dispose calls, while
        /// base.Dispose still runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    if (MeasurementService != null)
                    {
                        MeasurementService.detach(this);
                    }
                }
                m_isDisposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
