/*
 * A ListCollectionView that keeps one SelectedItems collection and mirrors it into every
 * registered Selector. When a registered selector's selection changes, its added and removed items
 * are merged into SelectedItems, and every other registered selector is reset to match. A flag
 * blocks the selection events that this reset raises itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace FentaVan.WPF.Controls.MultiSelect
{
    public class MultiSelectCollectionView<T> : ListCollectionView, IMultiSelectCollectionView
    {
        /// <summary>
        /// This is true while OnSelectionChanged is resetting selectors, so the SelectionChanged
        /// events caused by the reset are ignored.
        /// </summary>
        private bool m_ignoreSelectionChanged;

        public MultiSelectCollectionView(IList list)
            : base(list)
        {
            SelectedItems = new ObservableCollection<T>();
        }

        public ObservableCollection<T> SelectedItems
        { get; private set; }

        void IMultiSelectCollectionView.AddControl(Selector selector)
        {
            // The selector gets the shared selection first and is subscribed only afterwards.
            // Otherwise the clear-and-add in SetSelection would be read back as user changes that
            // strip items from SelectedItems.
            m_selectors.Add(selector);
            SetSelection(selector);
            selector.SelectionChanged += OnSelectionChanged;
        }

        void IMultiSelectCollectionView.RemoveControl(Selector selector)
        {
            // The handler is detached only if the selector was found in the list.
            if (m_selectors.Remove(selector))
            {
                selector.SelectionChanged -= OnSelectionChanged;
            }
        }

        private void SetSelection(Selector selector)
        {
            MultiSelector multiSelector = selector as MultiSelector;
            ListBox listBox = selector as ListBox;

            // Only MultiSelector and ListBox expose SelectedItems, so any other Selector is left
            // as it is. The list is cleared and refilled so it matches the shared collection
            // exactly.
            if (multiSelector != null)
            {
                multiSelector.SelectedItems.Clear();

                foreach (T item in SelectedItems)
                {
                    multiSelector.SelectedItems.Add(item);
                }
            }
            else if (listBox != null)
            {
                listBox.SelectedItems.Clear();

                foreach (T item in SelectedItems)
                {
                    listBox.SelectedItems.Add(item);
                }
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_ignoreSelectionChanged)
            {
                bool changed = false;

                m_ignoreSelectionChanged = true;

                try
                {
                    foreach (T item in e.AddedItems)
                    {
                        // Example: list A adds x. If x is new, it joins SelectedItems and changed
                        // becomes true, and list B is then cleared and refilled; B's own resulting
                        // events are skipped because the flag is set.
                        if (!SelectedItems.Contains(item))
                        {
                            SelectedItems.Add(item);
                            changed = true;
                        }
                    }

                    foreach (T item in e.RemovedItems)
                    {
                        if (SelectedItems.Remove(item))
                        {
                            changed = true;
                        }
                    }

                    if (changed)
                    {
                        foreach (Selector selector in m_selectors)
                        {
                            // The sender already shows the new selection, so only the other
                            // selectors are reset.
                            if (selector != sender)
                            {
                                SetSelection(selector);
                            }
                        }
                    }
                 }
                finally
                {
                    // The flag is reset in finally, so an exception does not leave every later
                    // selection change ignored.
                    m_ignoreSelectionChanged = false;
                }
            }
        }

        private List<Selector> m_selectors = new List<Selector>();
    }
}
