/*
 * Turns a sequence of measurements into combo box item view models and keeps the shown items,
 * their display unit and the selected measurement in step. Setting Items rebuilds the collection
 * view. It creates one item per measurement with the current unit and places the view's current
 * position on the selected measurement. Setting Unit pushes the unit into every existing item, and
 * setting SelectedItem moves the view's current position. When the view's current item changes,
 * OnViewCurrentChanged writes the selection back to SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using System.ComponentModel;
using System.Windows.Data;

namespace FentaVan.WPF.Controls.Measurement
{
    /// <summary>
    /// View model элемента MeasurementComboBox,который работает с единицами 
    /// измерения.
    /// </summary>
    public class MeasurementComboBoxViewModel<MeasurementType> : AbstractComboBoxViewModel, IMeasurementCollectionViewModel<MeasurementType>
        where MeasurementType : MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>, new ()
    {
        private static readonly PropertyChangedEventArgs m_itemsArgs = new PropertyChangedEventArgs("Items");
        private static readonly PropertyChangedEventArgs m_unitArgs = new PropertyChangedEventArgs("Unit");
        private static readonly PropertyChangedEventArgs m_selectedItemArgs = new PropertyChangedEventArgs("SelectedItem");
        private IEnumerable<MeasurementType> m_items;
        private MeasurementUnit<MeasurementType> m_unit;
        private MeasurementType m_selectedItem;

        #region IMeasurementControlViewModel Members

        /// <summary>
        /// Коллекция элементов.
        /// </summary>
        public IEnumerable<MeasurementType> Items
        {
            get { return m_items; }
            set
            {
                if (m_items != value)
                {
                    // The field is stored before createView runs, because createView reads m_items
                    // rather than the setter's value.
                    m_items = value;
                    createView();
                    firePropertyChangedEvent(m_itemsArgs);
                }
            }
        }

        /// <summary>
        ///  Единицы измерения.
        /// </summary>
        public MeasurementUnit<MeasurementType> Unit
        {
            get { return m_unit; }
            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
                    // The field is assigned before OnUnitChanged, which copies it into each
                    // existing item. Items created later get it through createComboBoxItem.
                    OnUnitChanged();
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }

        /// <summary>
        /// Выбранный элемент.
        /// </summary>
        public MeasurementType SelectedItem
        {
            get { return m_selectedItem; }
            set
            {
                if (m_selectedItem != value)
                {
                    m_selectedItem = value;
                    // This call also raises the SelectedItem notification, so an override that
                    // skips the base call drops that notification.
                    OnSelectedItenChanged();
                }
            }
        }

        #endregion

        #region AbstractComboBoxViewModel members

        /// <summary>
        /// Метод, реагирующий на изменение элемента отображения.
        /// </summary>
        protected override void OnViewCurrentChanged(object sender, EventArgs args)
        {
            // The view holds item view models, not measurements, so the current item is unwrapped
            // to its Content before it becomes SelectedItem.
            MeasurementComboBoxItemViewModel<MeasurementType> item = (MeasurementComboBoxItemViewModel<MeasurementType>)View.CurrentItem;
            SelectedItem = (MeasurementType)item.Content;
        }

        #endregion

        /// <summary>
        /// Создать представление (вилды).
        /// </summary>
        protected void createView()
        {
            // A null Items value gives an empty list instead of an exception. Each measurement
            // gets its own item view model from the overridable createComboBoxItem.
            List<MeasurementComboBoxItemViewModel<MeasurementType>> items = (m_items ?? Enumerable.Empty<MeasurementType>()).ToList().ConvertAll(this.createComboBoxItem);
            // The previous SelectedItem is passed in, so a rebuilt view keeps pointing at it if it
            // is still among the new items.
            View = CreateNewView(items, SelectedItem);
        }

        /// <summary>
        /// Создаем  выпадающий список.
        /// </summary>
        /// <param name="items">Элементы выпадающего списка.</param>
        /// <param name="current">Текущий выбранный объект.</param>
        /// <returns>Коллекция представления модели CollectionView.</returns>
        protected virtual ICollectionView CreateNewView(IEnumerable<MeasurementComboBoxItemViewModel<MeasurementType>> items, MeasurementType current)
        {
            ICollectionView view = CollectionViewSource.GetDefaultView(items);
            // Matching uses Object.Equals, so an equal measurement that is a different instance
            // still matches. Example: with items a, b and c and current equal to b, the view moves
            // to b's item. With no match, the view keeps its initial position.
            IEnumerable<MeasurementComboBoxItemViewModel<MeasurementType>> matchingItems = items.Where(item => Object.Equals(item.Content, current));

            if (matchingItems.Count() > 0)
            {
                view.MoveCurrentTo(matchingItems.First());
            }

            return view;
        }

        /// <summary>
        /// Изменился выбранный элемент.
        /// </summary>
        protected virtual void OnSelectedItenChanged()
        {
            if (View != null)
            {
                // View is untyped, so OfType recovers the item view models before their Content is
                // compared with the new selection. A selection with no match leaves the view where
                // it was, but it is still reported.
                IEnumerable<MeasurementComboBoxItemViewModel<MeasurementType>> matchingItems = View.OfType<MeasurementComboBoxItemViewModel<MeasurementType>>().Where(
                    item => Object.Equals(item.Content, SelectedItem));

                if (matchingItems.Count() > 0)
                {
                    View.MoveCurrentTo(matchingItems.First());
                }
            }

            firePropertyChangedEvent(m_selectedItemArgs);
        }

        /// <summary>
        /// Изменилась единица измерения.
        /// </summary>
        protected virtual void OnUnitChanged()
        {
            if (View != null)
            {
                // Each item's Unit setter raises a notification with an empty property name, which
                // WPF treats as all properties changed. So DisplayText is read again in the new
                // unit.
                View.OfType<MeasurementComboBoxItemViewModel<MeasurementType>>().ToList().ForEach(item => item.Unit = Unit);
            }
        }

        /// <summary>
        /// Создаем список для отображения.
        /// </summary>
        protected virtual MeasurementComboBoxItemViewModel<MeasurementType> createComboBoxItem(MeasurementType content)
        {
            // Each item takes m_unit as it is at build time. Later unit changes reach it through
            // OnUnitChanged.
            return new MeasurementComboBoxItemViewModel<MeasurementType>
            {
                Content = content,
                Unit = m_unit
            };
        }         
    }
}
