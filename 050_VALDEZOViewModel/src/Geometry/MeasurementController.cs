/*
 * Keeps the shared MeasurementModel in line with the measurement service's main linear unit. Start
 * attaches this object as a listener and pushes the current unit at once; after that, only a
 * MainLinearUnit change triggers another push, and Stop detaches. Each push copies the unit, its
 * rounding value, a digit count chosen from the unit symbol and a bracketed display label.
 */
using System;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel.Geometry
{
    internal class MeasurementController : IBackgroundController, IMeasurementServiceListener
    {
        private readonly IServiceProvider m_provider;
        private bool m_isRunning;

        public MeasurementController(IServiceProvider provider)
        {
            m_provider = provider.ThrowIfNull(nameof(provider));
        }

        // Public Methods (3) 

        public void Start()
        {
            // The flag makes repeated Start calls attach only once, and makes Stop do nothing when
            // not running.
            if (!m_isRunning)
            {
                m_provider.GetService<IMeasurementService>().attach(this);
                m_isRunning = true;
                UpdateMeasurement();
            }
        }

        public void Stop()
        {
            if (m_isRunning)
            {
                m_provider.GetService<IMeasurementService>().detach(this);
                m_isRunning = false;
            }
        }

        // Private Methods (3) 

        private void UpdateMeasurement()
        {
            IMeasurementService measurement = m_provider.GetService<IMeasurementService>();
            // If the service or the model cannot be resolved, the update is skipped without error.
            if (measurement != null)
            {
                var unit = measurement.MainLinearUnit;
                MeasurementModel model = m_provider.GetService<MeasurementModel>();

                if (model != null)
                {
                    model.RoundingValue = measurement.MainLinearUnitRoundingValue;
                    UpdateModel(model, unit);
                }
            }
        }

        private void UpdateModel(MeasurementModel model, MeasurementUnit<Linear> unit)
        {
            model.ThrowIfNull("Model");
            unit.ThrowIfNull("Unit");
            model.Unit = unit;
            model.Digits = GetDigits(unit);
            // For a unit whose Symbol is "cm", Digits becomes 1 and DisplayUnit becomes "[cm]".
            model.DisplayUnit = $"[{unit.Symbol}]";
        }

        private int GetDigits(MeasurementUnit<Linear> unit)
        {
            unit.ThrowIfNull(nameof(unit));
            // Symbols not listed fall back to 2 digits; for example "m" gives 2.
            switch (unit.Symbol)
            {
                case "mm":
                    return 0;
                case "cm":
                    return 1;
                case "in.":
                    return 3;
                default:
                    return 2;
            }
        }

        public void OnMeasurementUnitChanged(object sender, string propertyName, SellaVia.Measurement.MeasurementUnit unit)
        {
            // The unit argument is not used; UpdateMeasurement re-reads the current values from
            // the service.
            switch (propertyName)
            {
                case ("MainLinearUnit"):
                    UpdateMeasurement();
                    return;
                default:
                    return;
            }
        }
    }
}
