/*
 * View model for a table of bracket loads with force columns Fx, Fy, Fz and moment columns Mx, My,
 * Mz. Assigning LoadsSource rebuilds Loads through a one-way binding. The sequence is copied into
 * a list and wrapped in an ObservableViewModelCollection whose rows come from Create. Unit, format
 * and digit settings flow one way from this model to each row. The units also flow to the six
 * column headers. DisableFx turns the Fx header and every row's Fx cell on or off together.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using FentaVan.Bindings;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel.Loads {
    public class BracketLoadListViewModel : AbstractBindableViewModel {

        private IEnumerable<IBracketLoad> m_loadsSource;
        private ObservableViewModelCollection<BracketLoadViewModel, IBracketLoad> m_loads;
        private bool m_disableFx;
        /// <summary>
        /// This handle is kept so that a change of LoadsSource can force the binding to rebuild
        /// Loads.
        /// </summary>
        private IBindingNode m_loadsSourceBinding;
        private readonly FocusServiceCommandProvider m_focusCommandProvider;

        private readonly HeaderViewModel m_fxHeader;
        private readonly HeaderViewModel m_fyHeader;
        private readonly HeaderViewModel m_fzHeader;
        private readonly HeaderViewModel m_mxHeader;
        private readonly HeaderViewModel m_myHeader;
        private readonly HeaderViewModel m_mzHeader;

        private static readonly PropertyChangedEventArgs m_loadsSourceArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.LoadsSource);
        private static readonly PropertyChangedEventArgs m_loadsArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.Loads);
        private static readonly PropertyChangedEventArgs m_disableFxArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.DisableFx);

        private static readonly PropertyChangedEventArgs m_pointLoadUnitArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointLoadUnit);
        private static readonly PropertyChangedEventArgs m_pointMomentUnitArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointMomentUnit);

        private static readonly PropertyChangedEventArgs m_pointLoadFormatArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointLoadFormat);
        private static readonly PropertyChangedEventArgs m_pointMomentFormatArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointMomentFormat);

        private static readonly PropertyChangedEventArgs m_pointLoadDigitsArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointLoadDigits);
        private static readonly PropertyChangedEventArgs m_pointMomentDigitsArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<BracketLoadListViewModel>(o => o.PointMomentDigits);
        
        /// <summary>
        /// The defaults are kN and kNm. The headers built in the constructor start with these
        /// units.
        /// </summary>
        private MeasurementUnit<Pointload> m_pointLoadUnit = Pointload.kN;

        private MeasurementUnit<PointMoment> m_pointMomentUnit = PointMoment.kNm;

        private string m_pointLoadFormat = "0.00";

        private string m_pointMomentFormat = "0.00";

        /// <summary>
        /// Two digits matches the "0.00" default format. Format and digits are separate properties,
        /// and setting one does not change the other.
        /// </summary>
        private int m_pointLoadDigits = 2;

        private int m_pointMomentDigits = 2;


        public BracketLoadListViewModel() {
            m_focusCommandProvider = new FocusServiceCommandProvider();
            // OnTargetUpdated applies only to the LoadsSource-to-Loads binding. The mode is
            // switched to OneTime for every binding added after it, including the header unit
            // bindings below.
            m_bindings.NewBindingMode = BindingMode.OnTargetUpdated;
            m_loadsSourceBinding = m_bindings.AddOneWay(() => LoadsSource, () => Loads, ConvertLoadsSourceToLoads);
            m_bindings.NewBindingMode = BindingMode.OneTime;
            // Whenever LoadsSource raises its change, the Loads binding is forced to update, and
            // ConvertLoadsSourceToLoads builds the new collection.
            PropertyChanged += (s, e) => {
                if (string.Equals(e.PropertyName, m_loadsSourceArgs.PropertyName)) {
                    m_loadsSourceBinding.ForceTargetUpdate();
                }
            };
            // This handler updates the header and all existing rows. Create reads DisableFx for
            // rows built later, so new rows match too.
            PropertyChanged += (s, e) => {
                if (string.Equals(e.PropertyName, m_disableFxArgs.PropertyName)) {
                    m_fxHeader.IsEnabled = !DisableFx;
                    if (Loads != null) {
                        foreach (var load in Loads) {
                            load.Fx.IsEnabled = !DisableFx;
                        }
                    }
                }
            };

            // The headers take the unit current at construction. The one-way bindings below carry
            // later unit changes into them.
            m_fxHeader = ViewModelFactory.CreateHeader(string.Empty, PointLoadUnit, "F", "x");
            m_fyHeader = ViewModelFactory.CreateHeader(string.Empty, PointLoadUnit, "F", "y");
            m_fzHeader = ViewModelFactory.CreateHeader(string.Empty, PointLoadUnit, "F", "z");
            m_mxHeader = ViewModelFactory.CreateHeader(string.Empty, PointMomentUnit, "M", "x");
            m_myHeader = ViewModelFactory.CreateHeader(string.Empty, PointMomentUnit, "M", "y");
            m_mzHeader = ViewModelFactory.CreateHeader(string.Empty, PointMomentUnit, "M", "z");

            m_bindings.AddOneWay(() => PointLoadUnit, () => FxHeader.Unit);
            m_bindings.AddOneWay(() => PointLoadUnit, () => FyHeader.Unit);
            m_bindings.AddOneWay(() => PointLoadUnit, () => FzHeader.Unit);

            m_bindings.AddOneWay(() => PointMomentUnit, () => MxHeader.Unit);
            m_bindings.AddOneWay(() => PointMomentUnit, () => MyHeader.Unit);
            m_bindings.AddOneWay(() => PointMomentUnit, () => MzHeader.Unit);
        }

        public HeaderViewModel FxHeader {
            get { return m_fxHeader; }
        }

        public HeaderViewModel FyHeader {
            get { return m_fyHeader; }
        }

        public HeaderViewModel FzHeader {
            get { return m_fzHeader; }
        }

        public HeaderViewModel MxHeader {
            get { return m_mxHeader; }
        }

        public HeaderViewModel MyHeader {
            get { return m_myHeader; }
        }

        public HeaderViewModel MzHeader {
            get { return m_mzHeader; }
        }

        public FocusServiceCommandProvider FocusCommandProvider {
            get { return m_focusCommandProvider; }
        }

        public IEnumerable<IBracketLoad> LoadsSource {
            get {
                return m_loadsSource;
            }
            set {
                // The comparison is by reference. Assigning a different collection object with the
                // same contents still rebuilds Loads, but re-assigning the same object does
                // nothing.
                if (!ReferenceEquals(m_loadsSource, value)) {
                    m_loadsSource = value;
                    firePropertyChangedEvent(m_loadsSourceArgs);
                }
            }
        }

        public ObservableViewModelCollection<BracketLoadViewModel, IBracketLoad> Loads {
            get {
                return m_loads;
            }
            set {
                if (!ReferenceEquals(m_loads, value)) {
                    // The outgoing collection is detached from its source before the new one,
                    // possibly null, takes its place.
                    if (m_loads != null) {
                        m_loads.DetachSource();
                    }
                    m_loads = value;
                    firePropertyChangedEvent(m_loadsArgs);
                }
            }
        }

        public bool DisableFx {
            get {
                return m_disableFx;
            }
            set {
                // The header and the rows follow this value through the DisableFx handler
                // registered in the constructor.
                if (!Equals(m_disableFx, value)) {
                    m_disableFx = value;
                    firePropertyChangedEvent(m_disableFxArgs);
                }
            }
        }


        public MeasurementUnit<Pointload> PointLoadUnit {
            get {
                return m_pointLoadUnit;
            }
            set {
                // Units are compared by reference, so only a different unit object raises the
                // change that the header and row bindings react to.
                if (!ReferenceEquals(m_pointLoadUnit, value)) {
                    m_pointLoadUnit = value;
                    firePropertyChangedEvent(m_pointLoadUnitArgs);
                }
            }
        }

        public MeasurementUnit<PointMoment> PointMomentUnit {
            get {
                return m_pointMomentUnit;
            }
            set {
                if (!ReferenceEquals(m_pointMomentUnit, value)) {
                    m_pointMomentUnit = value;
                    firePropertyChangedEvent(m_pointMomentUnitArgs);
                }
            }
        }

        public string PointLoadFormat {
            get {
                return m_pointLoadFormat;
            }
            set {
                // The comparison is ordinal and case-sensitive. Setting a format equal to the
                // current one raises no event.
                if (!string.Equals(m_pointLoadFormat, value)) {
                    m_pointLoadFormat = value;
                    firePropertyChangedEvent(m_pointLoadFormatArgs);
                }
            }
        }

        public string PointMomentFormat {
            get {
                return m_pointMomentFormat;
            }
            set {
                if (!string.Equals(m_pointMomentFormat, value)) {
                    m_pointMomentFormat = value;
                    firePropertyChangedEvent(m_pointMomentFormatArgs);
                }
            }
        }

        public int PointLoadDigits {
            get {
                return m_pointLoadDigits;
            }
            set {
                if (!Equals(m_pointLoadDigits, value)) {
                    m_pointLoadDigits = value;
                    firePropertyChangedEvent(m_pointLoadDigitsArgs);
                }
            }
        }

        public int PointMomentDigits {
            get {
                return m_pointMomentDigits;
            }
            set {
                if (!Equals(m_pointMomentDigits, value)) {
                    m_pointMomentDigits = value;
                    firePropertyChangedEvent(m_pointMomentDigitsArgs);
                }
            }
        }


        private ObservableViewModelCollection<BracketLoadViewModel, IBracketLoad> ConvertLoadsSourceToLoads(IEnumerable<IBracketLoad> loadSource) {
            // A null source gives a null Loads, so the DisableFx handler skips the row loop.
            if (loadSource == null) {
                return null;
            }
            // The collection wraps this copy, not the source enumerable itself, and the source is
            // enumerated once here.
            var innerList = new List<IBracketLoad>(loadSource);
            // The factory builds each row with Create and passes the inherited Equals method as
            // its second argument.
            var factory = new ObservableViewModelCollectionFactory<BracketLoadViewModel, IBracketLoad>(Create, Equals);
            return new ObservableViewModelCollection<BracketLoadViewModel, IBracketLoad>(innerList, factory);
        }

        /// <summary>
        /// Each row gets its model, the current Fx enabled state and six one-way bindings.
        /// ForceTargetUpdate pushes the current unit, format and digit values into the row at once,
        /// so a new row never shows defaults that differ from the table's.
        /// </summary>
        private BracketLoadViewModel Create(IBracketLoad load) {
            var viewModel = new BracketLoadViewModel() {
                Model = load
            };
            // Rows built after DisableFx changes get the current state here, because the DisableFx
            // handler only reaches rows that already exist.
            viewModel.Fx.IsEnabled = !DisableFx;
            viewModel.AddOneWayBinding(() => PointLoadUnit, () => viewModel.PointLoadUnit).ForceTargetUpdate();
            viewModel.AddOneWayBinding(() => PointMomentUnit, () => viewModel.PointMomentUnit).ForceTargetUpdate();
            viewModel.AddOneWayBinding(() => PointLoadFormat, () => viewModel.PointLoadFormat).ForceTargetUpdate();
            viewModel.AddOneWayBinding(() => PointMomentFormat, () => viewModel.PointMomentFormat).ForceTargetUpdate();
            viewModel.AddOneWayBinding(() => PointLoadDigits, () => viewModel.PointLoadDigits).ForceTargetUpdate();
            viewModel.AddOneWayBinding(() => PointMomentDigits, () => viewModel.PointMomentDigits).ForceTargetUpdate();
            return viewModel;
        }
    }
}
