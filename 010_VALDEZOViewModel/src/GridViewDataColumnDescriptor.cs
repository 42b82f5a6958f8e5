/*
 * Describes one grid column: whether it can be filtered or sorted, and the header view model it
 * shows. Each setter raises property-changed only on a real change.
 */
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class GridViewDataColumnDescriptor : AbstractControlViewModel
    {
        private static readonly PropertyChangedEventArgs m_isFilterableArgs
            = EventExtensions.CreatePropertyChangedArgs<GridViewDataColumnDescriptor>(o => o.IsFilterable);

        private static readonly PropertyChangedEventArgs m_isSortableArgs
            = EventExtensions.CreatePropertyChangedArgs<GridViewDataColumnDescriptor>(o => o.IsSortable);

        private static readonly PropertyChangedEventArgs m_headerArgs
            = EventExtensions.CreatePropertyChangedArgs<GridViewDataColumnDescriptor>(o => o.Header);

        /// <summary>
        /// Both flags default to false, so a new column is neither filterable nor sortable until
        /// set.
        /// </summary>
        private bool m_isFilterable;

        private bool m_isSortable;

        private HeaderViewModel m_header;

        public GridViewDataColumnDescriptor()
        {
            // Creates a header up front so bindings to Header.Description or Header.Symbol have an
            // object to read; setting Header to null later is still accepted.
            Header = new HeaderViewModel();
        }

        public bool IsFilterable
        {
            get => m_isFilterable;
            set
            {
                if (!Equals(m_isFilterable, value))
                {
                    m_isFilterable = value;
                    firePropertyChangedEvent(m_isFilterableArgs);
                }
            }
        }

        public bool IsSortable
        {
            get => m_isSortable;
            set
            {
                if (!Equals(m_isSortable, value))
                {
                    m_isSortable = value;
                    firePropertyChangedEvent(m_isSortableArgs);
                }
            }
        }

        public HeaderViewModel Header
        {
            get => m_header;
            set
            {
                // Compares references: assigning a different header with the same contents still
                // raises the event, while reassigning the same instance does not.
                if (m_header != value)
                {
                    m_header = value;
                    firePropertyChangedEvent(m_headerArgs);
                }
            }
        }
    }
}
