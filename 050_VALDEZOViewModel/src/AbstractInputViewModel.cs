/*
 * Holds the child view models of an input screen (rail, load, custom rail input, geometry,
 * reinforcement and bracket) as bindable properties. This class creates none of them, so each
 * stays null until a derived class or caller assigns it, and bindings must tolerate null. Each
 * setter compares references and raises PropertyChanged only when a different instance arrives, so
 * assigning the same object again triggers no rebinding. Bracket reports its change with a cached
 * event-args object, while the other properties pass their names as strings.
 */
using FentaVan.Bindings;
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Input;
using VALDEZO.ViewModel.Loads;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public abstract class AbstractInputViewModel : ViewModelBase, IInputViewModel
    {
        /// <summary>
        /// Built once from the lambda, so the property name follows a rename of Bracket and every
        /// change reuses the same args object.
        /// </summary>
        static readonly PropertyChangedEventArgs m_bracketArgs = EventExtensions.CreatePropertyChangedArgs<AbstractInputViewModel>(o => o.Bracket);

        IViewModel m_railViewModel;
        LoadInputControlViewModel m_loadViewModel;
        IViewModel m_customRailInput;
        IViewModel m_geometryInput;
        IViewModel m_reinforcementInput;
        BracketViewModel m_bracket;

        public IViewModel RailViewModel
        {
            get { return m_railViewModel; }
            set 
            {
                if (m_railViewModel != value)
                {
                    m_railViewModel = value;
                    // The literal must match the property name exactly, or bound views never see
                    // the change; the same holds for the other string-named setters.
                    firePropertyChangedEvent("RailViewModel"); 
                }
            }
        }

        public LoadInputControlViewModel LoadViewModel
        {
            get { return m_loadViewModel; }
            set 
            {
                if (m_loadViewModel != value)
                {
                    m_loadViewModel = value;
                    firePropertyChangedEvent("LoadViewModel"); 
                }
            }
        }

        public IViewModel CustomRailInput
        {
            get { return m_customRailInput; }
            set
            {
                if (value != m_customRailInput)
                {
                    m_customRailInput = value;
                    firePropertyChangedEvent("CustomRailInput");
                }
            }
        }

        public IViewModel GeometryInput
        {
            get { return m_geometryInput; }
            set
            {
                if (value != m_geometryInput)
                {
                    m_geometryInput = value;
                    firePropertyChangedEvent("GeometryInput");
                }
            }
        }

        public IViewModel ReinforcementInput
        {
            get { return m_reinforcementInput; }
            set
            {
                if (value != m_reinforcementInput)
                {
                    m_reinforcementInput = value;
                    firePropertyChangedEvent("ReinforcementInput");
                }
            }
        }

        public BracketViewModel Bracket
        {
            get { return m_bracket; }
            set
            {
                if (m_bracket != value)
                {
                    m_bracket = value;
                    firePropertyChangedEvent(m_bracketArgs);
                }
            }
        }
    }
}
