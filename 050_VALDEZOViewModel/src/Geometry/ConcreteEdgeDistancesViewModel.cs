/*
 * Holds the editable state of four concrete edges, each with an on/off flag, a formula operand and
 * a numeric distance, grouped under one container that the geometry view binds to. The container
 * creates its four ConcreteEdgeViewModel instances once and never replaces them, so bindings to
 * C11, C12, E1 and E2 stay valid for its lifetime. Measurement and FocusProvider stay null until
 * GeometryFactory assigns the instances it shares with ConcreteViewModel.
 */
using FentaVan.Formula;
using FentaVan.WPF.Controls;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;

namespace VALDEZO.ViewModel.Geometry
{
    public class ConcreteEdgeDistancesViewModel : AbstractViewModel
    {
        private readonly ConcreteEdgeViewModel m_c11;
        private readonly ConcreteEdgeViewModel m_c12;
        private readonly ConcreteEdgeViewModel m_e1;
        private readonly ConcreteEdgeViewModel m_e2;

        /// <summary>
        /// All four edges start with IsActive false, a null Operand and a Distance of 0.
        /// </summary>
        public ConcreteEdgeDistancesViewModel()
        {
            m_c11 = new ConcreteEdgeViewModel();
            m_c12 = new ConcreteEdgeViewModel();

            m_e1 = new ConcreteEdgeViewModel();
            m_e2 = new ConcreteEdgeViewModel();
        }

        public ConcreteEdgeViewModel C11 => m_c11;

        public ConcreteEdgeViewModel C12 => m_c12;

        public ConcreteEdgeViewModel E1 => m_e1;

        public ConcreteEdgeViewModel E2 => m_e2;

        public MeasurementModel Measurement { get; set; }

        public FocusProvider FocusProvider { get; set; }
    }
    public class ConcreteEdgeViewModel : AbstractControlViewModel
    {
        /// <summary>
        /// Event args are cached per property, so each notification reuses one instance instead of
        /// allocating a new one.
        /// </summary>
        static readonly PropertyChangedEventArgs m_isActiveArgs = new PropertyChangedEventArgs(nameof(IsActive));
        static readonly PropertyChangedEventArgs m_operandArgs = new PropertyChangedEventArgs(nameof(Operand));
        static readonly PropertyChangedEventArgs m_distanceArgs = new PropertyChangedEventArgs(nameof(Distance));

        private bool m_isActive;
        private IOperand m_operand;
        private double m_distance;

        public ConcreteEdgeViewModel()
        {
        }

        public bool IsActive
        {
            get { return m_isActive; }
            set
            {
                if (!Equals(m_isActive, value))
                {
                    m_isActive = value;
                    firePropertyChangedEvent(m_isActiveArgs);
                }
            }
        }
        public IOperand Operand
        {
            get { return m_operand; }
            set
            {
                if (!Equals(m_operand, value))
                {
                    m_operand = value;
                    firePropertyChangedEvent(m_operandArgs);
                }
            }
        }
        public double Distance
        {
            get { return m_distance; }
            set
            {
                // object.Equals on boxed doubles compares by value, so writing 0.0 over -0.0, or
                // NaN over NaN, raises no event; only a real change notifies bindings.
                if (!Equals(m_distance, value))
                {
                    m_distance = value;
                    firePropertyChangedEvent(m_distanceArgs);
                }
            }
        }
    }
}
