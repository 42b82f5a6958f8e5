/*
 * Holds a settable bolt selection and raises a SelectedItem change only when the new bolt is not
 * equal to the old one, so writing the same bolt twice notifies only once.
 */
using System.ComponentModel;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Selection
{
    internal class SelectionProviderModel : AbstractViewModel, ISelectionProvider
    {

        private static readonly PropertyChangedEventArgs m_selectedItemArgs =
            new PropertyChangedEventArgs("SelectedItem");

        private IBolt m_selectedItem;

        public SelectionProviderModel()
        {
        }

        public IBolt SelectedItem
        {
            get => m_selectedItem;
            set
            {
                if (!Equals(m_selectedItem, value))
                {
                    m_selectedItem = value;
                    firePropertyChangedEvent(m_selectedItemArgs);
                }
            }
        }
    }
}
