/*
 * Presents one design load as text fields, converting each stored quantity to the measurement
 * service's current main unit: the linear unit for S and X, the point-load unit for the forces. A
 * load is either a plain design load, whose Nd, Nxd and Vd are shown, or an ICharacteristicLoad,
 * whose Nkg, Nkq, Nxkg, Nxkq, Vkg and Vkq are shown; the other set reads as empty. Notifications
 * come from three sources: edits through the setters, PropertyChanged on the load, and unit
 * changes from the measurement service. The focus commands report the focused field to the focus
 * service under the load's own property names.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace VALDEZO.ViewModel.Loads
{
    /// <summary>
    /// Implements IMeasurementServiceListener so the measurement service can call
    /// OnMeasurementUnitChanged, and IFocusableCommandProvider to expose the two focus commands to
    /// the view.
    /// </summary>
    public sealed class LoadViewModel : ViewModelBase
        , IMeasurementServiceListener
        , IFocusableCommandProvider
    {
        #region Fields (3)

        /// <summary>
        /// Only VisualIndex uses cached event args; the other properties notify by a name string,
        /// which must match the property name exactly for bindings to refresh.
        /// </summary>
        static readonly PropertyChangedEventArgs m_visualIndexArgs = new PropertyChangedEventArgs("VisualIndex");
        /// <summary>
        /// The load being shown; every value property reads and writes through it rather than
        /// keeping a copy.
        /// </summary>
        IDesignLoad m_load;
        int m_visualIndex;
        #endregion Fields

        #region Constructors (2)


        /// <summary>
        /// Builds the focus commands and resolves the focus service through the base class. This
        /// constructor alone sets no Load and attaches no listener, so Load must be assigned before
        /// the value getters, which dereference it, are read.
        /// </summary>
        public LoadViewModel()
        {
            GotFocusCommand = new ActionCommand(executeGotFocus);
            LostFocusCommand = new ActionCommand(executeLostFocus);
            FocusService = getService<IFocusService>();
        }

        /// <summary>
        /// Chaining to the parameterless constructor first means the commands and the focus service
        /// exist before the load is attached.
        /// </summary>
        public LoadViewModel(IDesignLoad load)
            : this()
        {
            if (load == null)
            {
                throw new ArgumentNullException("load");
            }
            // Assigning through the property subscribes to the load's PropertyChanged and sets
            // IsCharacteristicLoad.
            Load = load;
            // OnLoaded attaches this instance to the measurement service, so unit changes
            // re-render the fields.
            OnLoaded();
        }

        #endregion Constructors

        #region Properties (19)

        /// <summary>
        /// Gets and sets the index of the load associated to this viewmodel.
        /// </summary>
        public int VisualIndex
        {
            get { return m_visualIndex; }
            set
            {
                // Assigning the current index again raises nothing.
                if (!Equals(m_visualIndex, value))
                {
                    m_visualIndex = value;
                    firePropertyChangedEvent(m_visualIndexArgs);
                }
            }
        }
        /// <summary>
        /// Location of the load point
        /// </summary>
        public string S
        {
            get
            {
                // The load's quantity is read converted to the current main linear unit and
                // formatted with the pattern that getFormat chooses for that quantity.
                return Load.s[MeasurementService.MainLinearUnit].ToString(this.getFormat(Load.s));
            }
            set
            {
                double L;
                // double.TryParse uses the current culture; text that does not parse leaves the
                // load unchanged and raises no event. The number is taken to be in the current
                // main linear unit, so with that unit set to cm, typing 12.5 stores 12.5 cm.
                if (double.TryParse(value, out L))
                {
                    Load.s[MeasurementService.MainLinearUnit] = L;
                    firePropertyChangedEvent("S");
                }
            }
        }
        /// <summary>
        /// Eccentricity of load
        /// </summary>
        public string X
        {
            get
            {
                return Load.x[MeasurementService.MainLinearUnit].ToString(this.getFormat(Load.x));
            }
            set
            {
                double L;
                if (double.TryParse(value, out L))
                {
                    // Same parse-and-write path as S, applied to the load's x quantity.
                    Load.x[MeasurementService.MainLinearUnit] = L;
                    firePropertyChangedEvent("X");
                }
            }
        }
        public string Nd
        {
            get
            {
                // Design values are blank for a characteristic load, whose inputs are Nkg, Nkq and
                // the related fields instead.
                if(!IsCharacteristicLoad)
                    return Load.Nd[MeasurementService.MainPointloadUnit].ToString(this.getFormat(Load.Nd));
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L))
                {
                    // Force values are read and written in the current main point-load unit, not
                    // the linear unit used by S and X.
                    Load.Nd[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nd");
                }
            }
        }
        public string Nxd
        {
            get
            {
                if (!IsCharacteristicLoad)
                    return Load.Nxd[MeasurementService.MainPointloadUnit].ToString(this.getFormat(Load.Nxd));
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L))
                {
                    Load.Nxd[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nxd");
                }
            }
        }
        /// <summary>
        /// Design shear stress
        /// </summary>
        public string Vd
        {
            get
            {
                if (!IsCharacteristicLoad)
                    return Load.Vd[MeasurementService.MainPointloadUnit].ToString(this.getFormat(Load.Vd));

                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L))
                {
                    Load.Vd[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Vd");
                }
            }
        }
        /// <summary>
        /// Delta Normal Load
        /// </summary>
        public string DeltaN
        {
            get
            {
                // Delta_N may be null on the load; the field then shows an empty string.
                var p = Load.Delta_N;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                // Input is dropped while Delta_N is null, as there is no value to write into.
                if (double.TryParse(value, out L) && Load.Delta_N != null)
                {
                    // The change event fires only after the write, so bindings re-read the
                    // converted value through the getter.
                    Load.Delta_N[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("DeltaN");
                }
            }
        }
        /// <summary>
        /// Should only used for <see cref="ICharacteristicLoad"/> type
        /// </summary>
        public string Nkg
        {
            get
            {
                // The cast is reached only when IsCharacteristicLoad is true, so p is null for a
                // plain design load and the field reads as empty.
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Nkg : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                // The IsCharacteristicLoad check guards the cast below; for a plain design load
                // the input is dropped without notice.
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Nkg[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nkg");
                }
            }
        }
        /// <summary>
        /// Should only used for <see cref="ICharacteristicLoad"/> type
        /// </summary>
        public string Nkq
        {
            get
            {
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Nkq : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Nkq[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nkq");
                }
            }
        }
        public string Nxkg
        {
            get
            {
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Nxkg : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Nxkg[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nxkg");
                }
            }
        }
        public string Nxkq
        {
            get
            {
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Nxkq : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Nxkq[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Nxkq");
                }
            }
        }
        /// <summary>
        /// Should only used for <see cref="ICharacteristicLoad"/> type
        /// </summary>
        public string Vkg
        {
            get
            {
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Vkg : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Vkg[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Vkg");
                }
            }
        }
        /// <summary>
        /// Should only used for <see cref="ICharacteristicLoad"/> type
        /// </summary>
        public string Vkq
        {
            get
            {
                var p = IsCharacteristicLoad ? ((ICharacteristicLoad)Load).Vkq : null;
                if (p != null)
                {
                    return p[MeasurementService.MainPointloadUnit].ToString(this.getFormat(p));
                }
                return string.Empty;
            }
            set
            {
                double L;
                if (double.TryParse(value, out L) && IsCharacteristicLoad)
                {
                    ((ICharacteristicLoad)Load).Vkq[MeasurementService.MainPointloadUnit] = L;
                    firePropertyChangedEvent("Vkq");
                }
            }
        }
        /// <summary>
        /// Inputs are enabled exactly when the base class's IsMBControled is false; this property
        /// raises no change event of its own.
        /// </summary>
        public bool IsInputEnabled
        {
            get { return !IsMBControled; }
        }
        public ICommand GotFocusCommand { get; private set; }
        public ICommand LostFocusCommand { get; private set; }
        /// <summary>
        /// Replacing the load moves the PropertyChanged subscription from the old instance to the
        /// new one, so a discarded load can no longer raise events into this view model.
        /// </summary>
        public IDesignLoad Load
        {
            get { return m_load; }
            set
            {
                // Reference comparison: assigning the same load again does nothing.
                if (Load != value)
                {
                    if (Load != null)
                    {
                        Load.PropertyChanged -= OnPropertyChanged;
                    }
                    m_load = value;
                    if (Load != null)
                    {
                        Load.PropertyChanged += OnPropertyChanged;
                    }
                    // Recomputed on every swap; a null load gives false.
                    IsCharacteristicLoad = (Load is ICharacteristicLoad);
                }
            }
        }
        /// <summary>
        /// Selects which set of force fields the getters fill and which load events are relayed;
        /// the Load setter assigns it.
        /// </summary>
        public bool IsCharacteristicLoad { get; set; }
        /// <summary>
        /// Resolved once in the constructor and may be null, in which case the focus commands do
        /// nothing.
        /// </summary>
        private IFocusService FocusService { get; set; }

        #endregion Properties

        #region Methods (7)

        // Protected Methods (2)
        protected internal override void OnLoaded()
        {
            // OnLoaded and OnUnLoaded pair attach and detach with the measurement service; the
            // null check covers the case where the base class exposes no service.
            if (MeasurementService != null)
                MeasurementService.attach(this);
        }
        /// <summary>
        /// Detaching here stops unit-change callbacks until OnLoaded attaches again.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            if (MeasurementService != null)
                MeasurementService.detach(this);
        }

        // Public Methods (2)
        public override void Dispose()
        {
            // Assigning null runs the setter, which unsubscribes from the old load's
            // PropertyChanged before the measurement listener is detached.
            Load = null;
            if (MeasurementService != null)
            {
                MeasurementService.detach(this);
            }
        }
        /// <summary>
        /// A linear-unit change refreshes S and X. A point-load change refreshes DeltaN and the
        /// inputs that belong to the current load kind.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            // The unit argument is ignored, because the getters read the current main unit from
            // the service themselves.
            switch (propertyName)
            {
                case "MainLinearUnit":
                    // S and X both depend on the linear unit, so both are re-read; the force
                    // fields are not notified.
                    firePropertyChangedEvent("S");
                    firePropertyChangedEvent("X");
                    return;
                case "MainPointloadUnit":
                    // Only the visible set is notified; the hidden set reads as empty both before
                    // and after the change.
                    if (IsCharacteristicLoad)
                    {
                        firePropertyChangedEvent("Nkg");
                        firePropertyChangedEvent("Nkq");
                        firePropertyChangedEvent("Nxkg");
                        firePropertyChangedEvent("Nxkq");
                        firePropertyChangedEvent("Vkg");
                        firePropertyChangedEvent("Vkq");
                    }
                    else
                    {
                        firePropertyChangedEvent("Nd");
                        firePropertyChangedEvent("Nxd");
                        firePropertyChangedEvent("Vd");
                    }
                    // DeltaN is shown for both load kinds, so it is refreshed for both.
                    firePropertyChangedEvent("DeltaN");
                    return;
                default:
                    return;
            }
        }

        // Private Methods (3)
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Translates the load's property names into this view model's names, such as s to S
            // and Delta_N to DeltaN. Force events for the set that is not shown are dropped: a
            // plain design load raising Nkg produces no notification, since Nkg would read as
            // empty anyway.
            switch (e.PropertyName)
            {
                case "s":
                    firePropertyChangedEvent("S");
                    break;
                case "x":
                    firePropertyChangedEvent("X");
                    break;
                case "Nd":
                    if (!IsCharacteristicLoad)
                        firePropertyChangedEvent("Nd");
                    break;
                case "Nxd":
                    if (!IsCharacteristicLoad)
                        firePropertyChangedEvent("Nxd");
                    break;
                case "Nkg":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Nkg");
                    break;
                case "Nkq":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Nkq");
                    break;
                case "Nxkg":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Nxkg");
                    break;
                case "Nxkq":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Nxkq");
                    break;
                case "Vd":
                    if (!IsCharacteristicLoad)
                        firePropertyChangedEvent("Vd");
                    break;
                case "Vkg":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Vkg");
                    break;
                case "Vkq":
                    if (IsCharacteristicLoad)
                        firePropertyChangedEvent("Vkq");
                    break;
                // Delta_N is relayed for both load kinds, matching the DeltaN getter, which does
                // not depend on IsCharacteristicLoad.
                case "Delta_N":
                    firePropertyChangedEvent("DeltaN");
                    break;
                default:
                    break;
            }
        }
        private void executeGotFocus(object parameter)
        {
            // A null parameter or a null focus service makes the command do nothing.
            if (parameter != null && FocusService != null)
            {
                // S and DeltaN are translated back to the load's names s and Delta_N; every other
                // parameter is passed on unchanged as the property name.
                switch (parameter.ToString())
                {
                    case "S":
                        FocusService.Focus(Load, "s");
                        break;
                    case "DeltaN":
                        FocusService.Focus(Load, "Delta_N");
                        break;
                    default:
                        {
                            // Example: the parameter "Vkg" reaches the focus service as Vkg, while
                            // "S" reaches it as s.
                            FocusService.Focus(Load, parameter.ToString());
                            break;
                        }
                }
            }
        }
        private void executeLostFocus(object parameter)
        {
            if (parameter != null && FocusService != null)
            {
                // Mirrors executeGotFocus with the same name mapping, so each field is unfocused
                // under the same name it was focused with.
                switch (parameter.ToString())
                {
                    case "S":
                        FocusService.UnFocus(Load, "s");
                        break;
                    case "DeltaN":
                        FocusService.UnFocus(Load, "Delta_N");
                        break;
                    default:
                        {
                            FocusService.UnFocus(Load, parameter.ToString());
                            break;
                        }
                }
            }
        }
        #endregion Methods
    }
}
