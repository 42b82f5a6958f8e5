/*
 * Drives an editable grid of loads. It wraps a source list of IDesignLoad objects in a
 * LoadViewModelCollection, offers Add, Remove and Clear commands that change the source list, and
 * describes each grid column through a header operand, a unit and a visibility flag. Data moves in
 * one direction: a command changes the source, the source reports a ".Count" change, and
 * OnSourceChanged rebuilds Load_List. The class listens to its own PropertyChanged, so a change to
 * LoadType, XValuesVisible, DeltaNVisible, Load_List or IsRailPair recomputes column visibility
 * and table height. As a measurement listener it rewrites column units and unit labels when the
 * main linear or point-load unit changes, and Dispose releases the listener, the source
 * subscription and the row wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FentaVan.Extensions;
using FentaVan.Formula;
using FentaVan.Windows.ViewModels;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel.Loads
{
    public class LoadListControlViewModel : ViewModelBase, IMeasurementServiceListener, IServiceListener
    {
        #region Fields

        /// <summary>
        /// Created once for the class, so TableHeight's setter does not build new event args on
        /// each change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_tableHeightArgs = EventExtensions.CreatePropertyChangedArgs<LoadListControlViewModel>(o => o.TableHeight);
        ObservableCollection<LoadViewModel> m_loads;
        /// <summary>
        /// Only Toothed changes behaviour here: it turns on the x-direction columns through
        /// XValuesVisible.
        /// </summary>
        ERailProfileType m_railProfileType;
        INotifyPropertyChangedList<IDesignLoad> m_listSource;
        ELoadType m_loadType;
        bool m_deltaNVisible;
        bool m_isRailPair;
        /// <summary>
        /// Grid height: 290 by default and 160 for a rail pair, as set in OnPropertyChanged.
        /// </summary>
        double m_tableHeight;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Builds the commands and all eleven column descriptors before the self-subscription at
        /// the end, because the handler subscribed there writes to every descriptor. Without a
        /// source list, canAddLoad and canClearLoads return false, so Add and Clear stay disabled.
        /// </summary>
        public LoadListControlViewModel()
        {
            AddCommand = new ActionCommand(addLoad, canAddLoad);
            RemoveCommand = new ActionCommand(removeLoad, canRemoveLoad);
            ClearCommand = new ActionCommand(clearLoads, canClearLoads);
            ColumnS = new GridViewDataColumnDescriptor();
            ColumnNd = new GridViewDataColumnDescriptor();
            ColumnNkg = new GridViewDataColumnDescriptor();
            ColumnNkq = new GridViewDataColumnDescriptor();
            ColumnNxd = new GridViewDataColumnDescriptor();
            ColumnNxkg = new GridViewDataColumnDescriptor();
            ColumnNxkq = new GridViewDataColumnDescriptor();
            ColumnVd = new GridViewDataColumnDescriptor();
            ColumnVkg = new GridViewDataColumnDescriptor();
            ColumnVkq = new GridViewDataColumnDescriptor();
            ColumnDeltaN = new GridViewDataColumnDescriptor();
            // This assignment comes before the self-subscription below, so it does not run
            // UpdateColumnVisibilities.
            TableHeight = 290d;
            if (MeasurementService != null)
                MeasurementService.attach(this);
            // Listening to its own notifications ties column visibility and table height to the
            // properties listed in OnPropertyChanged.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Setting the source builds Load_List. RemoveCommand is then replaced by a
        /// LoadRemoveCommand bound to the same source, so removeLoad and canRemoveLoad serve only
        /// the parameterless constructor. Column units come from the current MeasurementService
        /// units, and UpdateColumnDescription fills in the header operands.
        /// </summary>
        public LoadListControlViewModel(INotifyPropertyChangedList<IDesignLoad> source) : this()
        {
            ListSource = source;
            RemoveCommand = new LoadRemoveCommand(source);
            ColumnS.Header.Unit = MeasurementService.MainLinearUnit as MeasurementUnit;
            ColumnNd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnNkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnNkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnNxd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnNxkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnNxkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnVd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnVkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnVkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            ColumnDeltaN.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
            UpdateColumnDescription();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Bracketed symbol of the main linear unit, so a symbol "mm" gives "[mm]". Without a
        /// MeasurementService it falls back to "[cm]". OnMeasurementUnitChanged announces its
        /// change.
        /// </summary>
        public string MainLinearUnit_Value
        {
            get
            {
                if (MeasurementService != null)
                    return $"[{((MeasurementUnit)MeasurementService.MainLinearUnit).Symbol}]";
                else
                    return "[cm]";
            }
        }

        /// <summary>
        /// Same pattern for the point-load unit, with "[kN]" as the fallback.
        /// </summary>
        public string MainPointloadUnit_Value
        {
            get
            {
                if (MeasurementService != null)
                    return $"[{((MeasurementUnit)MeasurementService.MainPointloadUnit).Symbol}]";
                else
                    return "[kN]";
            }
        }

        /// <summary>
        /// A new array is built on every read, so reading again after OnCultureChanged picks up the
        /// LoadResource strings of the new culture. The last entry is the shared wizard image.
        /// </summary>
        public object[] ButtonContent
        {
            get
            {
                return new object[] { LoadResource.Add, LoadResource.Remove, LoadResource.Clear, WIZARD_IMAGE_SOURCE };
            }
        }

        public bool XValuesVisible
        {
            get
            {
                // Only toothed profiles take the x-direction load columns; smooth profiles hide
                // Nxd, Nxkg and Nxkq.
                return m_railProfileType == ERailProfileType.Toothed;
            }
        }

        /// <summary>
        /// The only input for the ΔN column's visibility; none of the other column rules use it.
        /// </summary>
        public bool DeltaNVisible
        {
            get
            {
                return m_deltaNVisible;
            }
            set
            {
                if (value != this.DeltaNVisible)
                {
                    m_deltaNVisible = value;
                    firePropertyChangedEvent("DeltaNVisible");
                }
            }
        }

        /// <summary>
        /// The S column is shown in every case.
        /// </summary>
        public bool IsDelta_S_Visible => true;

        /// <summary>
        /// The column flags read the load type from Position.Loads, not from this class's LoadType
        /// property. Nd, Nxd and Vd need a design load type, and the Gk and Qk flags need a
        /// characteristic one. The Nx flags also need XValuesVisible and no rail pair, and the V
        /// flags need no rail pair. Example: a characteristic, toothed profile that is not a rail
        /// pair shows S, Nkg, Nkq, Nxkg, Nxkq, Vkg and Vkq; as a rail pair only S, Nkg and Nkq
        /// remain.
        /// </summary>
        public bool IsNd_Visible => Position.Loads.LoadType.Equals(ELoadType.design);

        public bool IsNxd_Visible => Position.Loads.LoadType.Equals(ELoadType.design) && XValuesVisible && !m_isRailPair;

        public bool IsNGk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic);

        public bool IsNQk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic);

        public bool IsNxGk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic) && XValuesVisible && !m_isRailPair;

        public bool IsNxQk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic) && XValuesVisible && !m_isRailPair;

        public bool IsVd_Visible => Position.Loads.LoadType.Equals(ELoadType.design) && !m_isRailPair;

        public bool IsVGk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic) && !m_isRailPair;

        public bool IsVQk_Visible => Position.Loads.LoadType.Equals(ELoadType.characteristic) && !m_isRailPair;

        /// <summary>
        /// A change runs OnPropertyChanged, which hides the Nx and V columns and sets the table
        /// height to 160.
        /// </summary>
        public bool IsRailPair
        {
            get
            {
                return m_isRailPair;
            }
            set
            {
                if (value != m_isRailPair)
                {
                    m_isRailPair = value;
                    firePropertyChangedEvent("IsRailPair");
                }
            }
        }

        /// <summary>
        /// Bound list of row view models. The private setter disposes the previous
        /// LoadViewModelCollection before replacing it, so each rebuild releases the old wrapper.
        /// Its notification also reruns UpdateColumnVisibilities.
        /// </summary>
        public ObservableCollection<LoadViewModel> Load_List
        {
            get
            {
                return m_loads;
            }
            private set
            {
                if (value != this.Load_List)
                {
                    if (this.Load_List != null && this.Load_List is LoadViewModelCollection)
                        ((LoadViewModelCollection)this.Load_List).Dispose();
                    m_loads = value;
                    firePropertyChangedEvent("Load_List");
                }
            }
        }

        /// <summary>
        /// Grid column descriptors. Their Header unit, Header operand and IsVisible are kept
        /// current by the constructors, OnMeasurementUnitChanged, UpdateColumnDescription and
        /// UpdateColumnVisibilities.
        /// </summary>
        public GridViewDataColumnDescriptor ColumnS { get; set; }

        public GridViewDataColumnDescriptor ColumnNd { get; set; }

        public GridViewDataColumnDescriptor ColumnNxd { get; set; }

        public GridViewDataColumnDescriptor ColumnNkg { get; set; }

        public GridViewDataColumnDescriptor ColumnNkq { get; set; }

        public GridViewDataColumnDescriptor ColumnNxkg { get; set; }

        public GridViewDataColumnDescriptor ColumnNxkq { get; set; }

        public GridViewDataColumnDescriptor ColumnVd { get; set; }

        public GridViewDataColumnDescriptor ColumnVkg { get; set; }

        public GridViewDataColumnDescriptor ColumnVkq { get; set; }

        public GridViewDataColumnDescriptor ColumnDeltaN { get; set; }

        /// <summary>
        /// Variable-name lookups keyed by "Loads." and "Geometry." strings. Each read queries
        /// VarNameService again.
        /// </summary>
        public IVarNameWrapper Nd => VarNameService["Loads.Nd"];

        public IVarNameWrapper Nxd => VarNameService["Loads.Nxd"];

        public IVarNameWrapper Vd => VarNameService["Loads.Vd"];

        public IVarNameWrapper Nkg => VarNameService["Loads.Nkg"];

        public IVarNameWrapper Nkq => VarNameService["Loads.Nkq"];

        public IVarNameWrapper Nxkg => VarNameService["Loads.Nxkg"];

        public IVarNameWrapper Nxkq => VarNameService["Loads.Nxkq"];

        public IVarNameWrapper Vkg => VarNameService["Loads.Vkg"];

        public IVarNameWrapper Vkq => VarNameService["Loads.Vkq"];

        public IVarNameWrapper Xs => VarNameService["Geometry.Xs"];

        public IVarNameWrapper Ss => VarNameService["Geometry.Ss"];

        /// <summary>
        /// Header operand for the S column: Xs, with "1" appended to its index, divided by Ss. A
        /// new object is built on each read.
        /// </summary>
        public IOperand Xs_Operand => new Operation() { Operand1 = new VarnameOperand() { Name = Xs.Name, Index = Xs.Index + "1" }, Operator = " / ", Operand2 = new VarnameOperand() { Name = Ss.Name, Index = Ss.Index } };

        /// <summary>
        /// Compared with object.Equals, so the cached m_tableHeightArgs fire only when the value
        /// really changes.
        /// </summary>
        public double TableHeight
        {
            get
            {
                return m_tableHeight;
            }
            set
            {
                if (!object.Equals(m_tableHeight, value))
                {
                    m_tableHeight = value;
                    firePropertyChangedEvent(m_tableHeightArgs);
                }
            }
        }

        #endregion Public Properties

        #region Commands

        /// <summary>
        /// AddCommand and ClearCommand stay as the parameterless constructor made them;
        /// RemoveCommand is replaced when a source is passed to the constructor.
        /// </summary>
        public System.Windows.Input.ICommand AddCommand { get; private set; }
        public System.Windows.Input.ICommand RemoveCommand { get; private set; }
        public System.Windows.Input.ICommand ClearCommand { get; private set; }

        #endregion

        #region Public Internal Methods

        /// <summary>
        /// Decides whether addLoad asks the factory for a characteristic load or a design load. Any
        /// change also reruns column visibility through OnPropertyChanged.
        /// </summary>
        public ELoadType LoadType
        {
            get
            {
                return m_loadType;
            }
            internal set
            {
                if (value != this.LoadType)
                {
                    m_loadType = value;
                    firePropertyChangedEvent("LoadType");
                }
            }
        }

        /// <summary>
        /// The getter is private. A change raises "XValuesVisible" rather than its own name,
        /// because XValuesVisible is the property derived from it and the one OnPropertyChanged
        /// reacts to.
        /// </summary>
        public ERailProfileType RailProfileType
        {
            private get
            {
                return m_railProfileType;
            }
            set
            {
                if (value != this.RailProfileType)
                {
                    m_railProfileType = value;
                    firePropertyChangedEvent("XValuesVisible");
                }
            }
        }

        /// <summary>
        /// Setting a different list moves the PropertyChanged subscription from the old source to
        /// the new one and rebuilds Load_List from it. Assigning the same list again does nothing.
        /// </summary>
        public INotifyPropertyChangedList<IDesignLoad> ListSource
        {
            internal get
            {
                return m_listSource;
            }
            set
            {
                if (value != this.ListSource)
                {
                    if (this.ListSource != null)
                        ((INotifyPropertyChanged)this.ListSource).PropertyChanged -= OnSourceChanged;
                    m_listSource = value;
                    if (this.ListSource != null)
                        (this.ListSource as INotifyPropertyChanged).PropertyChanged += OnSourceChanged;
                    Load_List = new LoadViewModelCollection(m_listSource);
                }
            }
        }

        /// <summary>
        /// Rebuilds Load_List so the rows match the source at load time, forwards OnLoaded to each
        /// row, and attaches to MeasurementService again.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (this.ListSource != null)
                Load_List = new LoadViewModelCollection(this.ListSource);

            if (this.Load_List != null)
            {
                foreach (var load in this.Load_List)
                    load.OnLoaded();
            }

            if (this.MeasurementService != null)
                this.MeasurementService.attach(this);
        }

        /// <summary>
        /// Forwards unload to each row. The source subscription and the measurement attachment are
        /// kept until Dispose.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            if (this.Load_List != null)
            {
                foreach (var load in this.Load_List)
                    load.OnUnLoaded();
            }
        }

        /// <summary>
        /// Releases the measurement listener, then the source subscription, then the current row
        /// wrapper.
        /// </summary>
        public override void Dispose()
        {
            if (this.MeasurementService != null)
                this.MeasurementService.detach(this);

            if (this.ListSource != null)
                ((INotifyPropertyChanged)this.ListSource).PropertyChanged -= OnSourceChanged;

            if (this.Load_List != null && this.Load_List is LoadViewModelCollection)
                ((LoadViewModelCollection)this.Load_List).Dispose();
        }

        /// <summary>
        /// Only the button texts depend on culture here.
        /// </summary>
        protected internal override void OnCultureChanged()
        {
            firePropertyChangedEvent("ButtonContent");
        }

        #endregion

        #region private
        #region Command (Add / Remove / Clear)

        /// <summary>
        /// Add, Remove and Clear all require a source list and IsMBControled to be false.
        /// </summary>
        private bool canAddLoad(object parameter)
        {
            return !this.IsMBControled && m_listSource != null;
        }

        /// <summary>
        /// The factory may return null, and then nothing is added. An added load reaches Load_List
        /// through OnSourceChanged.
        /// </summary>
        private void addLoad(object parameter)
        {
            IDesignLoad load = null;

            if (this.LoadType == ELoadType.characteristic)
                load = FactoryService.createCharacteristicLoad();
            else
                load = FactoryService.createDesignLoad();

            if (load != null)
                m_listSource.Add(load);
        }

        /// <summary>
        /// Enabled only for an enumerable parameter that holds at least one IDesignLoad, such as a
        /// set of selected rows. Elements of other types are ignored.
        /// </summary>
        private bool canRemoveLoad(object parameter)
        {
            var parameters = parameter as System.Collections.IEnumerable;

            if (parameters == null)
                return false;

            var loads = parameters.OfType<IDesignLoad>();
            if (loads == null || loads.Count() == 0)
                return false;

            return !this.IsMBControled && m_listSource != null;
        }

        /// <summary>
        /// Same checks as canRemoveLoad, but it throws instead of returning false:
        /// ArgumentException for a parameter that is not enumerable or holds no IDesignLoad, and
        /// InvalidOperationException when there is no source.
        /// </summary>
        private void removeLoad(object parameter)
        {
            var parameters = parameter as System.Collections.IEnumerable;
            if (!(parameter is IEnumerable))
                throw new ArgumentException();

            var loads = parameters.OfType<IDesignLoad>();
            if (loads == null || loads.Count() == 0)
                throw new ArgumentException();

            if (m_listSource == null)
                throw new InvalidOperationException();

            this.m_listSource.RemoveRange(loads);
        }

        private bool canClearLoads(object parameter)
        {
            return !this.IsMBControled && m_listSource != null;
        }

        /// <summary>
        /// Relies on canClearLoads having confirmed a source. The rows are rebuilt through
        /// OnSourceChanged.
        /// </summary>
        private void clearLoads(object parameter)
        {
            m_listSource.Clear();
        }
        #endregion
        #region Event handler

        /// <summary>
        /// Only a ".Count" change rebuilds the rows, so adds, removes and clears are picked up,
        /// while other source notifications leave Load_List as it is.
        /// </summary>
        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ".Count")
                this.Load_List = new LoadViewModelCollection(this.ListSource);
        }

        /// <summary>
        /// A linear-unit change updates the S column unit and its label. A point-load change
        /// updates every force column and its label. Other property names are ignored.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            switch (propertyName)
            {
                case "MainLinearUnit":
                    firePropertyChangedEvent("MainLinearUnit_Value");
                    ColumnS.Header.Unit = MeasurementService.MainLinearUnit as MeasurementUnit;
                    break;

                case "MainPointloadUnit":
                    firePropertyChangedEvent("MainPointloadUnit_Value");
                    ColumnNd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnNkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnNkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnNxd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnNxkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnNxkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnVd.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnVkg.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnVkq.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    ColumnDeltaN.Header.Unit = MeasurementService.MainPointloadUnit as MeasurementUnit;
                    break;

                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Each listed change reruns UpdateColumnVisibilities and sets TableHeight to 160 for a
        /// rail pair or 290 otherwise. TableHeight is not in the list, so setting it here does not
        /// recurse.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "LoadType":
                case "XValuesVisible":
                case "DeltaNVisible":
                case "Load_List":
                case "IsRailPair":
                    UpdateColumnVisibilities();
                    TableHeight = IsRailPair ? 160 : 290;
                    break;
            }
        }

        /// <summary>
        /// Copies the computed flags onto the descriptors. It must run whenever an input of those
        /// flags changes, and OnPropertyChanged makes sure it does.
        /// </summary>
        public void UpdateColumnVisibilities()
        {
            ColumnS.IsVisible = IsDelta_S_Visible;
            ColumnNd.IsVisible = IsNd_Visible;
            ColumnNkg.IsVisible = IsNGk_Visible;
            ColumnNkq.IsVisible = IsNQk_Visible;
            ColumnNxd.IsVisible = IsNxd_Visible;
            ColumnNxkg.IsVisible = IsNxGk_Visible;
            ColumnNxkq.IsVisible = IsNxQk_Visible;
            ColumnVd.IsVisible = IsVd_Visible;
            ColumnVkg.IsVisible = IsVGk_Visible;
            ColumnVkq.IsVisible = IsVQk_Visible;
            ColumnDeltaN.IsVisible = DeltaNVisible;
        }

        /// <summary>
        /// Sets the header operands from the variable-name service, with a fixed ΔN header. It is
        /// called from the constructor that takes a source.
        /// </summary>
        public void UpdateColumnDescription()
        {
            ColumnS.Header.Operand = Xs_Operand;
            ColumnNd.Header.Operand = Nd.AsOperand();
            ColumnNkg.Header.Operand = Nkg.AsOperand();
            ColumnNkq.Header.Operand = Nkq.AsOperand();
            ColumnNxd.Header.Operand = Nxd.AsOperand();
            ColumnNxkg.Header.Operand = Nxkg.AsOperand();
            ColumnNxkq.Header.Operand = Nxkq.AsOperand();
            ColumnVd.Header.Operand = Vd.AsOperand();
            ColumnVkg.Header.Operand = Vkg.AsOperand();
            ColumnVkq.Header.Operand = Vkq.AsOperand();
            ColumnDeltaN.Header.Operand = new VarnameOperand() { Name = "Δ", Index = "N" };
        }

        /// <summary>
        /// Loaded once for the class and shared by every instance through ButtonContent.
        /// </summary>
        private static readonly ImageSource WIZARD_IMAGE_SOURCE = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Wizard.png"));
        #endregion
    }
}
