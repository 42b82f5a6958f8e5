/*
 * Holds the state behind the concrete input: the list of concrete names, whether free entry is
 * allowed, a unit caption, and a concrete unit caption with its visibility flag. Each setter
 * stores the value and raises a change notification only when the new value differs, using cached
 * event arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class ConcreteSelectionViewModel : DescribableContentViewModel<string>
    {
        #region Private Members

        private bool m_isEditable;
        private IEnumerable<string> m_source;
        /// <summary>
        /// Starts empty until a caller assigns a unit caption.
        /// </summary>
        private string m_unit = String.Empty;
        /// <summary>
        /// Holds this caption from construction, while IsConcreteUnitVisible starts false.
        /// </summary>
        private string m_concreteUnit = "f'c (psi)";
        private bool m_isConcreteUnitVisible;

        /// <summary>
        /// One static instance per property name is shared by all view models, so raising a
        /// notification allocates nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isEditableArgs = new PropertyChangedEventArgs("IsEditable");
        private static readonly PropertyChangedEventArgs m_sourceArgs = new PropertyChangedEventArgs("Source");
        private static readonly PropertyChangedEventArgs m_unitArgs = new PropertyChangedEventArgs("Unit");
        private static readonly PropertyChangedEventArgs m_isConcreteUnitVisibleArgs = new PropertyChangedEventArgs("IsConcreteUnitVisible");
        private static readonly PropertyChangedEventArgs m_concreteUnitArgs = new PropertyChangedEventArgs("ConcreteUnit");

        #endregion

        #region Constructor

        public ConcreteSelectionViewModel()
        { }

        #endregion

        #region Public Properties

        public bool IsEditable
        {
            get { return m_isEditable; }
            set
            {
                // Equals compares the two bool values, so setting the same value again raises
                // nothing.
                if (!Equals(m_isEditable, value))
                {
                    m_isEditable = value;
                    firePropertyChangedEvent(m_isEditableArgs);
                }
            }
        }

        public IEnumerable<string> Source
        {
            get { return m_source; }
            set
            {
                // For collections that do not override Equals, such as ObservableCollection, this
                // compares references: a new list with identical names still notifies.
                if (!Equals(m_source, value))
                {
                    m_source = value;
                    firePropertyChangedEvent(m_sourceArgs);
                }
            }
        }

        public string Unit
        {
            get { return m_unit; }
            set
            {
                // Strings compare by value, so assigning an equal caption raises no notification.
                if (!Equals(m_unit, value))
                {
                    m_unit = value;
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }

        public bool IsConcreteUnitVisible
        {
            get { return m_isConcreteUnitVisible; }
            set
            {
                if (!Equals(m_isConcreteUnitVisible, value))
                {
                    m_isConcreteUnitVisible = value;
                    firePropertyChangedEvent(m_isConcreteUnitVisibleArgs);
                }
            }
        }

        public string ConcreteUnit
        {
            get { return m_concreteUnit; }
            set
            {
                if (!Equals(m_concreteUnit, value))
                {
                    m_concreteUnit = value;
                    firePropertyChangedEvent(m_concreteUnitArgs);
                }
            }
        }


        #endregion
    }
}
