/*
 * Feeds a status bar display with the load corridor's maximum shift and shift interval, formatted
 * in the main linear unit, plus a two-line tooltip combining both. Model changes arrive through
 * OnPropertyChanged and are mapped to the affected display values. The model's handler on its own
 * PropertyChanged then re-raises the tooltip whenever one of them changes, so the tooltip needs no
 * separate wiring.
 */
using System;
using System.ComponentModel;

using SellaVia.Common;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    public class StatusBarLoadCorridorDisplayControlViewModel :
        ViewControllerAttachedViewModel, IView
    {
        public StatusBarLoadCorridorDisplayControlViewModel()
        {
            // Listening to its own PropertyChanged lets every value refresh carry through to
            // ToolTip_Value.
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnOwnPropertyChanged);
        }
        public String ToolTip_Value
        {
            get
            {
                // Line one shows the shift interval and line two the maximum shift, each inserted
                // into its resource format string.
                String hStr = String.Format(
                    LoadResource.ToolTipShiftIntervalFormat, this.ShiftInterval_Value);
                String vStr = String.Format(
                    LoadResource.TooltipMaximumShiftFormat, this.MaxShift_Value);
                return hStr + Environment.NewLine + vStr;
            }
        }
        public String MaxShift_Value
        {
            get
            {
                // Precise positioning shows "0" and full variability shows "..." in place of a
                // number; any other corridor type shows maxLoadMovement in the main linear unit,
                // using that quantity's format.
                ELoadCorridorType type = Position.Loads.LoadCorridor.LoadCorridorType;
                if (type == ELoadCorridorType.PrecisePositioning)
                {
                    return "0";
                }
                else if (type == ELoadCorridorType.FullVariability)
                {
                    return "...";
                }
                return Position.Loads.LoadCorridor.maxLoadMovement[MeasurementService.MainLinearUnit]
                    .ToString(this.getFormat(Position.Loads.LoadCorridor.maxLoadMovement));
            }
        }

        public String ShiftInterval_Value
        {
            get
            {
                ELoadCorridorType type = Position.Loads.LoadCorridor.LoadCorridorType;
                if (type == ELoadCorridorType.PrecisePositioning)
                {
                    return "0";
                }
                else if (type == ELoadCorridorType.FullVariability)
                {
                    // Full variability uses a fixed 10 mm step, expressed in the main linear unit
                    // and formatted like the stored step width.
                    return SellaVia.Measurement.Linear.Convert(10, SellaVia.Measurement.Linear.mm, MeasurementService.MainLinearUnit)
                        .ToString(this.getFormat(Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth));
                }
                return Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[MeasurementService.MainLinearUnit]
                    .ToString(this.getFormat(Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth));
            }
        }

        /// <summary>
        /// Maps model property paths to display values. A model swap or a corridor type change
        /// affects both values, and each quantity change affects only its own value; other names
        /// are ignored.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    this.firePropertyChangedEvent("MaxShift_Value");
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;

                case "Loads.LoadCorridor.maxLoadMovement":
                    this.firePropertyChangedEvent("MaxShift_Value");
                    break;

                case "Loads.LoadCorridor.loadMovementIntermediateStepWidth":
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;

                case "Loads.LoadCorridor.LoadCorridorType":
                    this.firePropertyChangedEvent("MaxShift_Value");
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;
            }
        }

        protected internal override void OnLoaded()
        {
        }

        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// ToolTip_Value is not among these names, so re-raising it here does not recurse.
        /// MainLinearUnit_Value is not raised by this class itself, yet it also refreshes the
        /// tooltip.
        /// </summary>
        private void OnOwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MainLinearUnit_Value":
                case "MaxShift_Value":
                case "ShiftInterval_Value":
                    this.firePropertyChangedEvent("ToolTip_Value");
                    break;
            }
        }
    }
}
