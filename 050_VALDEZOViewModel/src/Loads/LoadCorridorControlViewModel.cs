/*
 * Backs the load-corridor panel by exposing the corridor type, maximum shift and shift interval of
 * Position.Loads.LoadCorridor as display strings. Values are read and written in the measurement
 * service's main linear unit. Apart from the list of selectable corridor types nothing is cached,
 * so every getter recomputes from the model. ModelPropertyChanged and OnMeasurementUnitChanged
 * translate model paths and unit changes into notifications for the dependent display properties.
 * OnLoaded attaches to the view controller and measurement service, and Dispose detaches from
 * both, so the two calls belong together.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using VALDEZO.Contracts;
using SellaVia.SoftReg;
using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.ViewModel.Loads
{
    public class LoadCorridorControlViewModel : ViewModelBase,IView,IMeasurementServiceListener
    {
        /// <summary>
        /// Choices offered for the corridor type; refreshLists replaces the whole collection rather
        /// than editing it.
        /// </summary>
        ObservableCollection<ELoadCorridorType> loadCorridorType_List = new ObservableCollection<ELoadCorridorType>();

        public LoadCorridorControlViewModel()
        {
            this.refreshLists();
        }

        /// <summary>
        /// Unit label built from the main linear unit's symbol, e.g. a symbol of mm gives "[mm]".
        /// Without a measurement service it falls back to "[cm]".
        /// </summary>
        public string MainLinearUnit_Value
        {
            get
            {
                if (this.MeasurementService != null)
                    return "[" + ((MeasurementUnit)this.MeasurementService.MainLinearUnit).Symbol + "]";
                return "[cm]";
            }
        }

        public string Header { get { return Resources.LoadResource.LoadCorridorHeader; } }

        public string LoadCorridorType_Description
        {
            get
            {
                return Resources.LoadResource.LoadCorridorType;
            }
        }

        /// <summary>
        /// The setter compares by reference, so only assigning a different collection object raises
        /// a notification.
        /// </summary>
        public ObservableCollection<ELoadCorridorType> LoadCorridorType_List
        {
            get
            { 
                return this.loadCorridorType_List;
            }
            set
            {
                if (value != this.loadCorridorType_List)
                {
                    this.loadCorridorType_List = value;
                    this.firePropertyChangedEvent("LoadCorridorType_List");
                }
            }
        }

        /// <summary>
        /// Reads and writes straight through to the model and raises no notification itself. The
        /// refresh comes back through ModelPropertyChanged when the model reports the corridor-type
        /// path.
        /// </summary>
        public ELoadCorridorType LoadCorridorType_Selected
        {
            get { return this.Position.Loads.LoadCorridor.LoadCorridorType; }
            set { this.Position.Loads.LoadCorridor.LoadCorridorType = value; }
        }

        public bool MaxShift_Visibility { get { return true; } }

        /// <summary>
        /// Editing the shift is enabled only for DefinedAdjustment; every other type shows a fixed
        /// or derived value.
        /// </summary>
        public bool MaxShift_IsEnabled { get { return this.Position.Loads.LoadCorridor.LoadCorridorType == ELoadCorridorType.DefinedAdjustment; } }

        public string MaxShift_Description { get { return Resources.LoadResource.MaxShift; } }

        public string MaxShift_Value
        {
            set
            {
                // Text that fails Double.TryParse is dropped silently: the model keeps its old
                // value and no notification is raised. A parsed value is stored in the current
                // main linear unit, e.g. "5" with cm as the main unit stores 5 cm.
                double val = 0;
                if (Double.TryParse(value, out val))
                {
                    this.Position.Loads.LoadCorridor.maxLoadMovement[this.MeasurementService.MainLinearUnit] = val;
                    this.firePropertyChangedEvent("MaxShift_Value");
                }
            }
            get
            {
                // PrecisePositioning shows "0" and FullVariability shows a resource text instead
                // of a number. DefinedAdjustment, and any type not listed here, formats the stored
                // movement in the main linear unit.
                switch (this.Position.Loads.LoadCorridor.LoadCorridorType)
                {
                    case ELoadCorridorType.PrecisePositioning:
                        return "0";
                    case ELoadCorridorType.DefinedAdjustment:
                        return this.Position.Loads.LoadCorridor.maxLoadMovement[this.MeasurementService.MainLinearUnit].ToString(this.getFormat(this.Position.Loads.LoadCorridor.maxLoadMovement));
                    case ELoadCorridorType.FullVariability:
                        return Resources.LoadResource.EntireRaillength;
                }

                return this.Position.Loads.LoadCorridor.maxLoadMovement[this.MeasurementService.MainLinearUnit].ToString(this.getFormat(this.Position.Loads.LoadCorridor.maxLoadMovement));
            }
        }

        public string ShiftInterval_Description { get { return Resources.LoadResource.ShiftInterval; } }

        public string ShiftInterval_Value
        {
            set
            {
                // Same parse rule as MaxShift_Value. A value set while FullVariability is active
                // is stored but not shown, because that getter returns a fixed step.
                double val = 0;
                if (Double.TryParse(value, out val))
                {
                    this.Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[this.MeasurementService.MainLinearUnit] = val;
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                }
            }
            get
            {
                // FullVariability ignores the stored step width and shows a fixed step that
                // depends on the design code: 12.7 mm for ICC and 10 mm for all others. The step
                // is converted to the main unit, e.g. 10 mm reads as 1 when the main unit is cm.
                switch (this.Position.Loads.LoadCorridor.LoadCorridorType)
                {
                    case ELoadCorridorType.PrecisePositioning:
                        return "0";

                    case ELoadCorridorType.FullVariability:
                        switch (this.Position.Common.DesignCode)
                        {
                            case EDesignCode.ICC:
                                return Linear.Convert(12.7, Linear.mm, this.MeasurementService.MainLinearUnit).ToString(this.getFormat(this.Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth));
                            case EDesignCode.ETAD:
                            case EDesignCode.DiBt:
                            case EDesignCode.ETACN:
                            case EDesignCode.EOTA:
                            default:
                                return Linear.Convert(10, Linear.mm, this.MeasurementService.MainLinearUnit).ToString(this.getFormat(this.Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth));
                        }

                    default:
                        return this.Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth[this.MeasurementService.MainLinearUnit].ToString(this.getFormat(this.Position.Loads.LoadCorridor.loadMovementIntermediateStepWidth));
                }
            }
        }

        public bool ShiftInterval_Visibility { get { return true; } }

        public bool ShiftInterval_IsEnabled { get { return this.Position.Loads.LoadCorridor.LoadCorridorType == ELoadCorridorType.DefinedAdjustment; } }

        /// <summary>
        /// A corridor-type change or "IModel" refreshes every dependent property, because the type
        /// decides enablement and which branch each getter takes. The two value paths refresh only
        /// their own text, and unlisted paths are ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Loads.LoadCorridor.LoadCorridorType":
                case "IModel":
                    this.firePropertyChangedEvent("LoadCorridorType_Selected");
                    this.firePropertyChangedEvent("MaxShift_Visibility");
                    this.firePropertyChangedEvent("MaxShift_IsEnabled");
                    this.firePropertyChangedEvent("MaxShift_Value");
                    this.firePropertyChangedEvent("ShiftInterval_Visibility");
                    this.firePropertyChangedEvent("ShiftInterval_IsEnabled");
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;
                case "Loads.LoadCorridor.maxLoadMovement":
                    this.firePropertyChangedEvent("MaxShift_Value");
                    break;
                case "Loads.LoadCorridor.loadMovementIntermediateStepWidth":
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;
            }
        }

        /// <summary>
        /// Only the main linear unit matters here. Its change re-renders the unit label and both
        /// values, which are converted into that unit on every read.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            switch (propertyName)
            {
                case "MainLinearUnit":
                    this.firePropertyChangedEvent("MainLinearUnit_Value");
                    this.firePropertyChangedEvent("MaxShift_Value");
                    this.firePropertyChangedEvent("ShiftInterval_Value");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Subscribes this instance to view-controller and measurement-service notifications;
        /// either one may be absent and is then skipped.
        /// </summary>
        protected internal override void OnLoaded()
        {
            //Attach to Controllers
            if (this.ViewController != null)
                this.ViewController.Attach(this);

            if (this.MeasurementService != null)
                this.MeasurementService.attach(this);
        }

        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// Undoes the attachments made in OnLoaded. OnUnLoaded does nothing, so the subscriptions
        /// stay in place until Dispose.
        /// </summary>
        public override void Dispose()
        {
            //Detach from Controllers
            if (this.ViewController != null)
                this.ViewController.Detach(this);

            if (this.MeasurementService != null)
                this.MeasurementService.detach(this);
        }

        void refreshLists()
        {
            this.LoadCorridorType_List = this.createNewloadCorridorTypeList();
        }

        /// <summary>
        /// PrecisePositioning is not offered here, although the value getters still handle it.
        /// </summary>
        ObservableCollection<ELoadCorridorType> createNewloadCorridorTypeList()
        {
            return new ObservableCollection<ELoadCorridorType>() { ELoadCorridorType.DefinedAdjustment,ELoadCorridorType.FullVariability };
        }
    }
}
