/*
 * Binds a simple-load input form to Position.Loads.SimpleLoad. Each *_Value property shows a
 * stored load as text in the current display unit and parses typed text back into it. Two
 * dependency properties hold the display units. They start from the measurement service and follow
 * it through OnMeasurementUnitChanged, and each unit change re-raises every value shown in that
 * unit. ModelPropertyChanged turns model property paths into change notifications for the matching
 * view properties. On load-type, input-type, proof or rail-pair changes it first zeroes loads that
 * have become hidden. OnLoaded attaches the object to the view controller and measurement service,
 * and Dispose detaches it.
 */
using System;
using System.ComponentModel;
using System.Windows;

using FentaVan.Windows.ViewModels;

using SellaVia.Common;
using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    public class SimpleLoadInputControlViewModel: ViewModelBase, IView, IMeasurementServiceListener
    {
        #region Fields...

        /// <summary>
        /// Display units are dependency properties with defaults Pointload.kN and Linear.m. These
        /// defaults stay in effect when no measurement service is present at construction. Changes
        /// are reported through the callback given as the last argument, and the override further
        /// down fans them out to the value properties.
        /// </summary>
        public static readonly DependencyProperty MainPointloadUnitProperty = Register<MeasurementUnit<Pointload>, SimpleLoadInputControlViewModel>(nameof(MainPointloadUnit), Pointload.kN, OnPropertyChanged);
        public static readonly DependencyProperty MainLinearUnitProperty = Register<MeasurementUnit<Linear>, SimpleLoadInputControlViewModel>(nameof(MainLinearUnit), Linear.m, OnPropertyChanged);

        #endregion

        #region Properties...

        /// <summary>
        /// Unit labels wrap the symbol in brackets; a unit whose Symbol is "kN" gives "[kN]". They
        /// are re-raised from OnPropertyChanged whenever the unit changes.
        /// </summary>
        public string MainPointloadUnit_Value => string.Format("[{0}]", MainPointloadUnit.Symbol);
        public string MainLinearUnit_Value => string.Format("[{0}]", MainLinearUnit.Symbol);

        public String SingleLoad_Description => Resources.LoadResource.SingleLoad;
        public String LoadPair_Description => Resources.LoadResource.LoadPair;

        public String Nd_Description => Resources.LoadResource.NormalForce;
        /// <summary>
        /// Looked up by model path on every read, so the label wrapper follows whatever
        /// VarNameService returns at that moment. The "Common.DesignCode" case re-raises these
        /// wrapper names so bindings fetch them again.
        /// </summary>
        public IVarNameWrapper Nd => VarNameService["Loads.Nd"];

        public String Nxd_Description => Resources.LoadResource.NormalForce;
        public IVarNameWrapper Nxd => VarNameService["Loads.Nxd"];

        public String Vd_Description => Resources.LoadResource.ShearForce;
        public IVarNameWrapper Vd => VarNameService["Loads.Vd"];

        public String Nkg_Description => Resources.LoadResource.NormalForce;
        public IVarNameWrapper Nkg => VarNameService["Loads.Nkg"];

        public String Nkq_Description => Resources.LoadResource.NormalForce;
        public IVarNameWrapper Nkq => VarNameService["Loads.Nkq"];

        public String Nxkg_Description => Resources.LoadResource.NormalForce;
        public IVarNameWrapper Nxkg => VarNameService["Loads.Nxkg"];

        public String Nxkq_Description => Resources.LoadResource.NormalForce;
        public IVarNameWrapper Nxkq => VarNameService["Loads.Nxkq"];

        public String Vkg_Description => Resources.LoadResource.ShearForce;
        public IVarNameWrapper Vkg => VarNameService["Loads.Vkg"];

        public String Vkq_Description => Resources.LoadResource.ShearForce;
        public IVarNameWrapper Vkq => VarNameService["Loads.Vkq"];

        public String DeltaN_Description => Resources.LoadResource.DynamicRange;

        public String LoadDistance_Description => Resources.LoadResource.LoadDistance;

        /// <summary>
        /// Only a true value changes the model; false is ignored. Deselecting one option therefore
        /// never clears the type, and switching happens by setting the other property to true. The
        /// UI learns of the change through the "Loads.SimpleLoad.Type" case, which re-raises both
        /// flags.
        /// </summary>
        public bool IsSingleLoad_Value
        {
            get { return Position.Loads.SimpleLoad.Type == ESimpleLoadType.SingleLoad; }
            set
            {
                if (value)
                    Position.Loads.SimpleLoad.Type = ESimpleLoadType.SingleLoad;
            }
        }
        public bool IsLoadPair_Value
        {
            get { return Position.Loads.SimpleLoad.Type == ESimpleLoadType.LoadPair; }
            set
            {
                if (value)
                    Position.Loads.SimpleLoad.Type = ESimpleLoadType.LoadPair;
            }
        }

        /// <summary>
        /// The getter reads the load through its indexer in the current point-load unit and formats
        /// it with the pattern from getFormat for that load. When the model holds no load, the text
        /// of NaN is shown instead.
        /// </summary>
        public string Nd_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nd;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                // Text that does not parse under double.TryParse is dropped and the model keeps
                // its old value. Parsed text such as "12.5" is written through the indexer under
                // MainPointloadUnit, so it is taken as 12.5 in whatever unit is currently
                // displayed.
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nd[MainPointloadUnit] = val;
            }
        }

        public string Nxd_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nxd;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nxd[MainPointloadUnit] = val;
            }
        }

        public string Vd_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Vd;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Vd[MainPointloadUnit] = val;
            }
        }

        public string Nkg_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nkg;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nkg[MainPointloadUnit] = val;
            }
        }

        public string Nkq_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nkq;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nkq[MainPointloadUnit] = val;
            }
        }

        public string Nxkg_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nxkg;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nxkg[MainPointloadUnit] = val;
            }
        }

        public string Nxkq_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Nxkq;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Nxkq[MainPointloadUnit] = val;
            }
        }

        public string Vkg_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Vkg;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Vkg[MainPointloadUnit] = val;
            }
        }

        public string Vkq_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Vkq;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                if (double.TryParse(value, out val))
                    Position.Loads.SimpleLoad.Vkq[MainPointloadUnit] = val;
            }
        }

        public string DeltaN_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.Delta_N;

                if (load != null)
                    return load[MainPointloadUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                // Input is dropped while Delta_N is null, as there is no value to write into.
                if (double.TryParse(value, out val) && Position.Loads.SimpleLoad.Delta_N != null)
                    Position.Loads.SimpleLoad.Delta_N[MainPointloadUnit] = val;
            }
        }

        /// <summary>
        /// Unlike the point loads, this value is shown and entered in the linear unit rather than
        /// the point-load unit.
        /// </summary>
        public string LoadDistance_Value
        {
            get
            {
                var load = Position.Loads.SimpleLoad.LoadDistance;

                if (load != null)
                    return load[MainLinearUnit].ToString(getFormat(load));

                return double.NaN.ToString();
            }
            set
            {
                double val = 0.0;

                // Parsing goes through MeasurementConverter with the service's linear unit, while
                // the result is stored under MainLinearUnit. The constructor and
                // OnMeasurementUnitChanged keep the two in step.
                if (MeasurementConverter.TryParse(value, MeasurementService.MainLinearUnit, ref val))
                    Position.Loads.SimpleLoad.LoadDistance[MainLinearUnit] = val;
            }
        }

        /// <summary>
        /// Setting either unit property triggers OnPropertyChanged, which re-raises the matching
        /// label and every value formatted in that unit.
        /// </summary>
        public MeasurementUnit<Pointload> MainPointloadUnit
        {
            get { return GetValue<MeasurementUnit<Pointload>>(MainPointloadUnitProperty); }
            set { SetValue(MainPointloadUnitProperty, value); }
        }

        public MeasurementUnit<Linear> MainLinearUnit
        {
            get { return GetValue<MeasurementUnit<Linear>>(MainLinearUnitProperty); }
            set { SetValue(MainLinearUnitProperty, value); }
        }

        /// <summary>
        /// Both flags compare the same LoadType against different enum values, so at most one of
        /// them is true at a time. When LoadType is neither value, both are false and
        /// UpdateInvisibleLoads changes nothing.
        /// </summary>
        public bool IsDesignLoad => Position.Loads.LoadType == ELoadType.design;
        public bool IsCharacteristicLoad => Position.Loads.LoadType == ELoadType.characteristic;

        /// <summary>
        /// The fatigue input is visible only while the additional proof is FatigueLoading. When it
        /// is hidden, UpdateInvisibleLoads zeroes Delta_N.
        /// </summary>
        public bool IsDelta_N_Visible => Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading;

        public bool IsVd_Visible => Position.Geometry.RailPairUsed == false && IsDesignLoad == true;
        public bool IsVkg_Visible => Position.Geometry.RailPairUsed == false && IsCharacteristicLoad == true;
        public bool IsVkq_Visible => Position.Geometry.RailPairUsed == false && IsCharacteristicLoad == true;

        public bool IsNxd_Visible =>Position.Geometry.RailPairUsed == false && IsDesignLoad == true;
        public bool IsNxkg_Visible => Position.Geometry.RailPairUsed == false && IsCharacteristicLoad == true;
        public bool IsNxkq_Visible => Position.Geometry.RailPairUsed == false && IsCharacteristicLoad == true;
        #endregion

        #region Constructor...

        /// <summary>
        /// Takes the service's current units when a service exists; otherwise the registered
        /// defaults remain. Assigning the units here already runs OnPropertyChanged.
        /// </summary>
        public SimpleLoadInputControlViewModel()
        {
            if (MeasurementService != null)
            {
                MainPointloadUnit = MeasurementService.MainPointloadUnit;
                MainLinearUnit = MeasurementService.MainLinearUnit;
            }
        }
        #endregion

        #region IView implementation...
        
        /// <summary>
        /// The model reports changes as dotted property paths. This switch maps each path to the
        /// view properties that depend on it. Paths with no case are ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    fireUpdateEvent();
                    break;

                // The names raised here are the label wrappers (Nd, Nxd, …), not the *_Value
                // properties, so only labels and fatigue visibility refresh on a design-code
                // change.
                case "Common.DesignCode":
                    firePropertyChangedEvent("IsDelta_N_Visible");

                    firePropertyChangedEvent("Nd");
                    firePropertyChangedEvent("Nxd");
                    firePropertyChangedEvent("Vd");

                    firePropertyChangedEvent("Nkg");
                    firePropertyChangedEvent("Nkq");

                    firePropertyChangedEvent("Nxkg");
                    firePropertyChangedEvent("Nxkq");

                    firePropertyChangedEvent("Vkg");
                    firePropertyChangedEvent("Vkq");
                    break;

                // Hidden loads are zeroed before the visibility flags are raised. When the
                // bindings re-read the flags, the model already holds zero for every field that
                // disappears.
                case "Loads.LoadType":
                    UpdateInvisibleLoads();

                    firePropertyChangedEvent("IsDesignLoad");
                    firePropertyChangedEvent("IsCharacteristicLoad");

                    firePropertyChangedEvent("IsVd_Visible");

                    firePropertyChangedEvent("IsVkg_Visible");
                    firePropertyChangedEvent("IsVkq_Visible");

                    firePropertyChangedEvent("IsNxd_Visible");

                    firePropertyChangedEvent("IsNxkg_Visible");
                    firePropertyChangedEvent("IsNxkq_Visible");
                    break;

                // Same zero-then-notify order as the load-type case, with fatigue visibility
                // refreshed as well.
                case "Loads.LoadInputType":
                    UpdateInvisibleLoads();

                    firePropertyChangedEvent("IsDesignLoad");
                    firePropertyChangedEvent("IsCharacteristicLoad");

                    firePropertyChangedEvent("IsDelta_N_Visible");
                    break;

                case "Loads.AdditionalLoadProof":
                    UpdateInvisibleLoads();
                    firePropertyChangedEvent("IsDelta_N_Visible");
                    break;

                // Each stored load maps one to one onto its *_Value property, which the binding
                // then reads back through the getter above.
                case "Loads.SimpleLoad.Nd":   firePropertyChangedEvent("Nd_Value"); break;
                case "Loads.SimpleLoad.Nkg":  firePropertyChangedEvent("Nkg_Value"); break;
                case "Loads.SimpleLoad.Nkq":  firePropertyChangedEvent("Nkq_Value"); break;

                case "Loads.SimpleLoad.Nxd":  firePropertyChangedEvent("Nxd_Value"); break;
                case "Loads.SimpleLoad.Nxkg": firePropertyChangedEvent("Nxkg_Value"); break;
                case "Loads.SimpleLoad.Nxkq": firePropertyChangedEvent("Nxkq_Value"); break;

                case "Loads.SimpleLoad.Type":
                    firePropertyChangedEvent("IsSingleLoad_Value");
                    firePropertyChangedEvent("IsLoadPair_Value");
                    break;

                case "Loads.SimpleLoad.Vd":   firePropertyChangedEvent("Vd_Value"); break;
                case "Loads.SimpleLoad.Vkg":  firePropertyChangedEvent("Vkg_Value"); break;
                case "Loads.SimpleLoad.Vkq":  firePropertyChangedEvent("Vkq_Value"); break;

                case "Loads.SimpleLoad.LoadDistance": firePropertyChangedEvent("LoadDistance_Value"); break;

                // A rail pair hides all six Vd/Nx* inputs. UpdateInvisibleLoads zeroes them before
                // the flags are raised.
                case "Geometry.RailPairUsed":
                    UpdateInvisibleLoads();

                    firePropertyChangedEvent("IsVd_Visible");

                    firePropertyChangedEvent("IsVkg_Visible");
                    firePropertyChangedEvent("IsVkq_Visible");

                    firePropertyChangedEvent("IsNxd_Visible");

                    firePropertyChangedEvent("IsNxkg_Visible");
                    firePropertyChangedEvent("IsNxkq_Visible");
                    break;
            }
        }
        #endregion

        #region IMeasurementServiceListener implementation...

        /// <summary>
        /// Called by the measurement service once this object is attached in OnLoaded. The property
        /// name selects which unit to take, and the cast assumes the unit matches that property's
        /// measurement kind. Names other than the two unit properties are ignored.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, String propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, nameof(MainPointloadUnit)))
                MainPointloadUnit = (MeasurementUnit<Pointload>)unit;

            if (string.Equals(propertyName, nameof(MainLinearUnit)))
                MainLinearUnit = (MeasurementUnit<Linear>)unit;
        }
        #endregion

        #region Methods...

        #region Event Handling...
        /// <summary>
        /// Registers with the view controller, which calls ModelPropertyChanged, and with the
        /// measurement service, which calls OnMeasurementUnitChanged. It then raises the load-type
        /// flags so the view reflects the current model.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (ViewController != null)
                ViewController.Attach(this);

            if (MeasurementService != null)
                MeasurementService.attach(this);

            firePropertyChangedEvent("IsDesignLoad");
            firePropertyChangedEvent("IsCharacteristicLoad");
        }

        /// <summary>
        /// Does nothing, so both subscriptions stay active until Dispose runs.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
        }

        /// <summary>
        /// Undoes both attachments made in OnLoaded. After this call no further model or unit
        /// notifications reach this object.
        /// </summary>
        public override void Dispose()
        {
            if (ViewController != null)
                ViewController.Detach(this);

            if (MeasurementService != null)
                MeasurementService.detach(this);
        }
        #endregion

        #region PropertyChanged Handling...

        /// <summary>
        /// A point-load unit change refreshes its label and all ten point-load values, DeltaN
        /// included. A linear unit change refreshes only its label and LoadDistance. The base
        /// handler runs last in both cases.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == MainPointloadUnitProperty)
            {
                firePropertyChangedEvent("MainPointloadUnit_Value");

                firePropertyChangedEvent("Nd_Value");
                firePropertyChangedEvent("Nxd_Value");
                firePropertyChangedEvent("Vd_Value");

                firePropertyChangedEvent("Nkg_Value");
                firePropertyChangedEvent("Nkq_Value");

                firePropertyChangedEvent("Nxkg_Value");
                firePropertyChangedEvent("Nxkq_Value");

                firePropertyChangedEvent("Vkg_Value");
                firePropertyChangedEvent("Vkq_Value");

                firePropertyChangedEvent("DeltaN_Value");
            }
            else if (args.Property == MainLinearUnitProperty)
            {
                firePropertyChangedEvent("MainLinearUnit_Value");

                firePropertyChangedEvent("LoadDistance_Value");
            }

            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// Sets every hidden load of the active load type to zero in Pointload.kN and then
        /// re-raises the affected values. Because only one load-type flag can be true, at most one
        /// block runs per call.
        /// </summary>
        void UpdateInvisibleLoads()
        {
            // In the design block, with RailPairUsed true, Nxd and Vd become 0.0. Delta_N is
            // zeroed too unless the proof is FatigueLoading.
            if (IsDesignLoad)
            {
                if (!IsNxd_Visible)
                    Position.Loads.SimpleLoad.Nxd[Pointload.kN] = 0.0;

                if (!IsVd_Visible)
                    Position.Loads.SimpleLoad.Vd[Pointload.kN] = 0.0;

                if (!IsDelta_N_Visible)
                    Position.Loads.SimpleLoad.Delta_N[Pointload.kN] = 0.0;

                firePropertyChangedEvent("Nxd_Value");
                firePropertyChangedEvent("Vd_Value");
                firePropertyChangedEvent("DeltaN_Value");
            }

            if (IsCharacteristicLoad)
            {
                if (!IsNxkg_Visible)
                    Position.Loads.SimpleLoad.Nxkg[Pointload.kN] = 0.0;

                if (!IsNxkq_Visible)
                    Position.Loads.SimpleLoad.Nxkq[Pointload.kN] = 0.0;

                if (!IsVkg_Visible)
                    Position.Loads.SimpleLoad.Vkg[Pointload.kN] = 0.0;

                if (!IsVkq_Visible)
                    Position.Loads.SimpleLoad.Vkq[Pointload.kN] = 0.0;

                if (!IsDelta_N_Visible)
                    Position.Loads.SimpleLoad.Delta_N[Pointload.kN] = 0.0;

                // Raised even when nothing was zeroed, so the displayed text always matches the
                // model after any visibility change.
                firePropertyChangedEvent("Nxkg_Value");
                firePropertyChangedEvent("Nxkq_Value");
                firePropertyChangedEvent("Vkg_Value");
                firePropertyChangedEvent("Vkq_Value");
                firePropertyChangedEvent("DeltaN_Value");
            }
        }
        #endregion

        #endregion
    }
}
