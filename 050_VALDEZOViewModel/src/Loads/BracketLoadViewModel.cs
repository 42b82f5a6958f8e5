/*
 * Presents one bracket load as six components, three forces and three moments, each shown through
 * its own MeasurementViewModel. The constructor creates the six children and registers bindings
 * with m_bindings. Each child's Model is fed from the matching component of Model. The three force
 * children share PointLoadUnit, PointLoadFormat and PointLoadDigits, and the three moment children
 * share the PointMoment counterparts. Every settable property raises its notification only when
 * the stored value differs, using static PropertyChangedEventArgs created once per type.
 */
using FentaVan.Bindings;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VALDEZO.ViewModel.Loads
{
    public class BracketLoadViewModel : AbstractBindableViewModel
    {
        /// <summary>
        /// Source of the six component values; null until first assigned.
        /// </summary>
        private VALDEZO.Contracts.IBracketLoad m_model;
        /// <summary>
        /// Static readonly, so it is built once for the type and shared by every instance; the
        /// other cached args below follow the same pattern.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_modelArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.Model);



        /// <summary>
        /// Unit shared by Fx, Fy and Fz. Its setter compares by reference, so a different instance
        /// representing the same unit still raises a notification.
        /// </summary>
        private SellaVia.Measurement.MeasurementUnit m_pointLoadUnit;
        private static readonly PropertyChangedEventArgs m_pointLoadUnitArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointLoadUnit);

        /// <summary>
        /// Moment counterpart of m_pointLoadUnit, shared by Mx, My and Mz.
        /// </summary>
        private SellaVia.Measurement.MeasurementUnit m_pointMomentUnit;
        private static readonly PropertyChangedEventArgs m_pointMomentUnitArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointMomentUnit);

        /// <summary>
        /// Number format passed to the three force children; null until set.
        /// </summary>
        private string m_pointLoadFormat;
        private static readonly PropertyChangedEventArgs m_pointLoadFormatArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointLoadFormat);

        private string m_pointMomentFormat;
        private static readonly PropertyChangedEventArgs m_pointMomentFormatArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointMomentFormat);

        /// <summary>
        /// Digit count for the force children; it starts at the int default 0 until assigned.
        /// </summary>
        private int m_pointLoadDigits;
        private static readonly PropertyChangedEventArgs m_pointLoadDigitsArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointLoadDigits);

        private int m_pointMomentDigits;
        private static readonly PropertyChangedEventArgs m_pointMomentDigitsArgs =
            EventExtensions.CreatePropertyChangedArgs<BracketLoadViewModel>(o => o.PointMomentDigits);

        /// <summary>
        /// The children are created first because every target expression below reaches through one
        /// of them.
        /// </summary>
        public BracketLoadViewModel()
        {
            Fx = new MeasurementViewModel();
            Fy = new MeasurementViewModel();
            Fz = new MeasurementViewModel();
            Mx = new MeasurementViewModel();
            My = new MeasurementViewModel();
            Mz = new MeasurementViewModel();

            // One-way bindings feed each child's Model from the same-named component of this
            // Model.
            AddOneWayBinding(() => Model.Fx,  () => Fx.Model);
            AddOneWayBinding(() => Model.Fy,  () => Fy.Model);
            AddOneWayBinding(() => Model.Fz,  () => Fz.Model);
            AddOneWayBinding(() => Model.Mx,  () => Mx.Model);
            AddOneWayBinding(() => Model.My,  () => My.Model);
            AddOneWayBinding(() => Model.Mz,  () => Mz.Model);

            // Forces and moments get separate units, so changing PointMomentUnit reaches only Mx,
            // My and Mz.
            AddOneWayBinding(() => PointLoadUnit,   () => Fx.Unit);
            AddOneWayBinding(() => PointLoadUnit,   () => Fy.Unit);
            AddOneWayBinding(() => PointLoadUnit,   () => Fz.Unit);
            AddOneWayBinding(() => PointMomentUnit, () => Mx.Unit);
            AddOneWayBinding(() => PointMomentUnit, () => My.Unit);
            AddOneWayBinding(() => PointMomentUnit, () => Mz.Unit);

            // Formats follow the same split: the force format goes to Fx, Fy and Fz, the moment
            // format to Mx, My and Mz.
            AddOneWayBinding(() => PointLoadFormat,       () => Fx.NumberFormat);
            AddOneWayBinding(() => PointLoadFormat,       () => Fy.NumberFormat);
            AddOneWayBinding(() => PointLoadFormat,       () => Fz.NumberFormat);
            AddOneWayBinding(() => PointMomentFormat,     () => Mx.NumberFormat);
            AddOneWayBinding(() => PointMomentFormat,     () => My.NumberFormat);
            AddOneWayBinding(() => PointMomentFormat,     () => Mz.NumberFormat);

            // Digits follow the same force/moment split as units and formats.
            AddOneWayBinding(() => PointLoadDigits,       () => Fx.Digits);
            AddOneWayBinding(() => PointLoadDigits,       () => Fy.Digits);
            AddOneWayBinding(() => PointLoadDigits,       () => Fz.Digits);
            AddOneWayBinding(() => PointMomentDigits,     () => Mx.Digits);
            AddOneWayBinding(() => PointMomentDigits,     () => My.Digits);
            AddOneWayBinding(() => PointMomentDigits,     () => Mz.Digits);
        }

        /// <summary>
        /// Notifies only when a different instance is assigned; reassigning the same object is
        /// silent even if its components changed inside it.
        /// </summary>
        public IBracketLoad Model
        {
            get { return m_model; }
            set
            {
                if (!object.ReferenceEquals(m_model, value))
                {
                    m_model = value;
                    firePropertyChangedEvent(m_modelArgs);
                }
            }
        }

        /// <summary>
        /// Get-only: the six child instances never change after construction, only what is bound
        /// into them.
        /// </summary>
        public MeasurementViewModel Fx { get; }

        public MeasurementViewModel Fy { get; }

        public MeasurementViewModel Fz { get; }

        public MeasurementViewModel Mx { get; }

        public MeasurementViewModel My { get; }

        public MeasurementViewModel Mz { get; }

        public MeasurementUnit PointLoadUnit
        {
            get { return m_pointLoadUnit; }
            set
            {
                if (!object.ReferenceEquals(m_pointLoadUnit, value))
                {
                    m_pointLoadUnit = value;
                    firePropertyChangedEvent(m_pointLoadUnitArgs);
                }
            }
        }

        public MeasurementUnit PointMomentUnit
        {
            get { return m_pointMomentUnit; }
            set
            {
                if (!object.ReferenceEquals(m_pointMomentUnit, value))
                {
                    m_pointMomentUnit = value;
                    firePropertyChangedEvent(m_pointMomentUnitArgs);
                }
            }
        }

        public string PointLoadFormat
        {
            get { return m_pointLoadFormat; }
            set
            {
                // String.Equals on two strings compares ordinally and accepts null. A change from
                // null to empty, or a change of case only, therefore counts as a change.
                if (!String.Equals(m_pointLoadFormat, value))
                {
                    m_pointLoadFormat = value;
                    firePropertyChangedEvent(m_pointLoadFormatArgs);
                }
            }
        }

        public string PointMomentFormat
        {
            get { return m_pointMomentFormat; }
            set
            {
                if (!String.Equals(m_pointMomentFormat, value))
                {
                    m_pointMomentFormat = value;
                    firePropertyChangedEvent(m_pointMomentFormatArgs);
                }
            }
        }

        public int PointLoadDigits
        {
            get { return m_pointLoadDigits; }
            set
            {
                // Object.Equals boxes both ints and compares their values, so only a real numeric
                // change raises the notification.
                if (!Object.Equals(m_pointLoadDigits, value))
                {
                    m_pointLoadDigits = value;
                    firePropertyChangedEvent(m_pointLoadDigitsArgs);
                }
            }
        }

        public int PointMomentDigits
        {
            get { return m_pointMomentDigits; }
            set
            {
                if (!Object.Equals(m_pointMomentDigits, value))
                {
                    m_pointMomentDigits = value;
                    firePropertyChangedEvent(m_pointMomentDigitsArgs);
                }
            }
        }

        /// <summary>
        /// Thin wrapper that adds a source-to-target binding to m_bindings and returns its node.
        /// Both expressions must yield the same type T, and defaultValue is passed through
        /// unchanged.
        /// </summary>
        internal IBindingNode AddOneWayBinding<T>
        (
            Expression<Func<T>> source,
            Expression<Func<T>> target,
            T defaultValue = default
        )
        => m_bindings.AddOneWay(source, target, defaultValue);
    }
}
