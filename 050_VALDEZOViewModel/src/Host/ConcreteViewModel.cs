/*
 * Builds the input panel for concrete and reinforcement settings: the constructor creates six
 * header-plus-content inputs through ViewModelFactory, and each is stored through its property
 * setter so the change notification fires. The reinforcement-option combo box takes its item
 * labels from Convert, which reads DesignCode, so the labels it produces depend on the design code
 * current when a label is requested. Every property setter raises PropertyChanged only when the
 * value differs, using PropertyChangedEventArgs instances cached once per type in static fields.
 */
using FentaVan.Windows.ViewModels;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using VALDEZO.Project.Rail;
using FentaVan.Bindings;
using FentaVan.Extensions;
using SellaVia.WPF.Controlls;
using System.Windows.Controls;
using SellaVia.Common;
using static VALDEZO.ViewModel.ViewModelFactory;
using VALDEZO.ViewModel.Resources;
using VALDEZO.ViewModel.Input;
using MessageBox = System.Windows.MessageBox;

namespace VALDEZO.ViewModel.Host
{
    [Obsolete("Incomplete")]
    public class ConcreteViewModel : AbstractControlViewModel
    {
        /// <summary>
        /// Used design code
        /// </summary>
        private EDesignCode m_designCode = default(EDesignCode);

        /// <summary>
        /// Concrete Name
        /// </summary>
        private InputViewModel<HeaderViewModel, EditableStringComboBox> m_concrete = null;

        /// <summary>
        /// Condition
        /// </summary>
        private InputViewModel<HeaderViewModel, ComboBoxViewModelV2<ECrackedConcreteType>> m_concreteCondition = null;

        /// <summary>
        /// Reinforcement options
        /// </summary>
        private InputViewModel<HeaderViewModel, ComboBoxViewModelV2<EConcreteEdgeFailureType>> m_reinforcementOption = null;

        /// <summary>
        /// Whether employ a dense reinforcement locally to the channel member
        /// </summary>
        private CheckBoxViewModel m_isDenseReinforcement = null;

        /// <summary>
        /// Reinforcement diameters
        /// </summary>
        private InputViewModel<HeaderViewModel, ComboBoxViewModelV2<double>> m_reinforcementDiameter = null;

        /// <summary>
        /// Reinforcement yield strength
        /// </summary>
        private InputViewModel<HeaderViewModel, double> m_reinforcementFyk = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public ConcreteViewModel()
        {
            // Each input is built from two factories, one for the header and one for the content;
            // assigning through the property rather than the field makes the null-to-instance
            // change raise a notification.
            Concrete = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader(MaterialResource.Concrete),
                () => new EditableStringComboBox());

            // The condition combo box labels each ECrackedConcreteType member with its enum name
            // through ToString.
            ConcreteCondition = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader("Condition"),
                () => ViewModelFactory.CreateComboBox<ECrackedConcreteType>(o => o.ToString(), null));

            // Convert is passed as a method group, so option labels are computed by this instance
            // and follow its DesignCode; an option value that Convert does not list makes it
            // throw.
            ReinforcementOption = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader(ReinforcementResource.Options),
                () => ViewModelFactory.CreateComboBox<EConcreteEdgeFailureType>(Convert));

            // Only the checkbox label is set here; its checked state keeps the CheckBoxViewModel
            // default.
            IsDenseReinforcement = new CheckBoxViewModel()
            {
                Content = ReinforcementResource.DenseReinforcementLocalToTheChannel,
            };

            // Diameter entries are doubles, shown through their default ToString formatting.
            ReinforcementDiameter = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader(ReinforcementResource.Diameter),
                () => ViewModelFactory.CreateComboBox<double>(o => o.ToString(), null));

            // The yield strength input's content starts at default(double), which is 0.0.
            ReinforcementFyk = ViewModelFactory.CreateInput(
                () => ViewModelFactory.CreateHeader(ReinforcementResource.Fyk),
                () => default(double));
        }


        /// <summary>
        /// Design code
        /// </summary>
        public EDesignCode DesignCode
        {
            set
            {
                // Equals compares the enum values, so setting the code it already holds raises no
                // notification.
                if (!Equals(m_designCode, value))
                {
                    m_designCode = value;
                    // Raised only after the field is updated, so handlers that read DesignCode see
                    // the new value.
                    firePropertyChangedEvent(m_designCodeArgs);
                }
            }
            get
            {
                return m_designCode;
            }
        }

        /// <summary>
        /// Concrete Name
        /// </summary>
        public InputViewModel<HeaderViewModel, EditableStringComboBox> Concrete
        {
            get
            {
                return m_concrete;
            }
            set
            {
                // Reference comparison: assigning the same instance again raises nothing, while a
                // different instance with equal contents still raises a notification.
                if (m_concrete != value)
                {
                    m_concrete = value;
                    firePropertyChangedEvent(m_concreteArgs);
                }
            }
        }
    
        /// <summary>
        /// Condition
        /// </summary>
        public InputViewModel<HeaderViewModel, ComboBoxViewModelV2<ECrackedConcreteType>> ConcreteCondition
        {
            get
            {
                return m_concreteCondition;
            }
            set
            {
                if (m_concreteCondition != value)
                {
                    m_concreteCondition = value;
                    firePropertyChangedEvent(m_concreteConditionArgs);
                }
            }
        }

        /// <summary>
        /// Reinforcement options
        /// </summary>
        public InputViewModel<HeaderViewModel, ComboBoxViewModelV2<EConcreteEdgeFailureType>> ReinforcementOption
        {
            set
            {
                if (m_reinforcementOption != value)
                {
                    m_reinforcementOption = value;
                    firePropertyChangedEvent(m_reinforcementOptionArgs);
                }
            }
            get
            {
                return m_reinforcementOption;
            }
        }

        /// <summary>
        /// Whether employ a dense reinforcement locally to the channel member
        /// </summary>
        public CheckBoxViewModel IsDenseReinforcement
        {
            set
            {
                if (m_isDenseReinforcement != value)
                {
                    m_isDenseReinforcement = value;
                    firePropertyChangedEvent(m_isDenseReinforcementArgs);
                }
            }
            get
            {
                return m_isDenseReinforcement;
            }
        }

        /// <summary>
        /// Reinforcement diameters
        /// </summary>
        public InputViewModel<HeaderViewModel, ComboBoxViewModelV2<double>> ReinforcementDiameter
        {
            set
            {
                if (m_reinforcementDiameter != value)
                {
                    m_reinforcementDiameter = value;
                    firePropertyChangedEvent(m_reinforcementDiameterArgs);
                }
            }
            get
            {
                return m_reinforcementDiameter;
            }
        }

        /// <summary>
        /// Reinforcement yield strength
        /// </summary>
        public InputViewModel<HeaderViewModel, double> ReinforcementFyk
        {
            set
            {
                if (m_reinforcementFyk != value)
                {
                    m_reinforcementFyk = value;
                    firePropertyChangedEvent(m_reinforcementFykArgs);
                }
            }
            get
            {
                return m_reinforcementFyk;
            }
        }

        /// <summary>
        /// Maps each edge-failure option to its display text for the reinforcement-option combo
        /// box; three of the four cases pick between a general text and an ICC text using
        /// DesignCode. For example, with DesignCode set to ICC, CrackedConcreteWithoutReinforcement
        /// yields WithoutReinforcementICC, while any other code yields WithoutReinforcement.
        /// </summary>
        private string Convert(EConcreteEdgeFailureType item)
        {

            switch (item)
            {
                // CalculatedReinforcement has a single label whatever the design code.
                case EConcreteEdgeFailureType.CalculatedReinforcement:
                    return ReinforcementResource.CalculationReinforcement;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    // Any design code other than ICC takes the general text.
                    return DesignCode != EDesignCode.ICC ? ReinforcementResource.StraightEdge : ReinforcementResource.StraightEdgeICC;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    return DesignCode != EDesignCode.ICC ? ReinforcementResource.WithoutReinforcement : ReinforcementResource.WithoutReinforcementICC;
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return DesignCode != EDesignCode.ICC ? ReinforcementResource.Stirrups : ReinforcementResource.StirrupsICC;
                default:
                    // Raised for an enum value not listed above, including a value cast from an
                    // undefined integer.
                    throw new ArgumentException();
            }


        }


        #region PropertyChanged
        /// <summary>
        /// Built once per type from a lambda that selects the property, so the event name comes
        /// from the property itself rather than a hand-typed string; every instance then shares
        /// this one args object.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_designCodeArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.DesignCode);

        private static readonly PropertyChangedEventArgs m_concreteArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.Concrete);

        private static readonly PropertyChangedEventArgs m_concreteConditionArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.ConcreteCondition);

        private static readonly PropertyChangedEventArgs m_reinforcementOptionArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.ReinforcementOption);

        private static readonly PropertyChangedEventArgs m_isDenseReinforcementArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.IsDenseReinforcement);

        private static readonly PropertyChangedEventArgs m_reinforcementDiameterArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.ReinforcementDiameter);

        private static readonly PropertyChangedEventArgs m_reinforcementFykArgs = EventExtensions.CreatePropertyChangedArgs<ConcreteViewModel>(o => o.ReinforcementFyk);
        #endregion
    }
}
