/*
 * Editable list of loads shown as a GridView whose columns are rebuilt from visibility flags on a
 * LoadListControlViewModel. The list follows the DataContext: the control subscribes to the
 * current model's property changes, and those changes drive column layout and last-row selection.
 * Selection changes pass the chosen loads to the remove button and move focus into the row's text
 * box. Key handlers map Insert and Delete to the add and remove buttons, move the selection with
 * arrows, and turn Return into Tab. Automation peers click buttons and focus a given cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Loads;
using VALDEZO.Windows.Controls.Extensions;

namespace VALDEZO.Windows.Controls
{
    public partial class LoadListControl
    {
        #region - ctors and disposable -

        public LoadListControl()
        {
            InitializeComponent();

            // Hooks the ItemsSource dependency property so OnLoadsChanged runs whenever the list
            // view gets a new collection, not when items inside it change.
            TypeDescriptor.GetProperties(m_listView)["ItemsSource"].AddValueChanged(m_listView, OnLoadsChanged);

            DataContextChanged += OnDataContextChanged;
        }

        #endregion - ctors and disposable -

        #region - private variables -

        /// <summary>
        /// Row and column of a cell still waiting for focus; selectNextCell clears it only after
        /// selectCell succeeds.
        /// </summary>
        private CellSelectionArgs NextSelection { get; set; }

        /// <summary>
        /// Typed copy of the DataContext, set only when the new context is a
        /// LoadListControlViewModel; the column methods read their flags from it.
        /// </summary>
        private LoadListControlViewModel ViewModel { get; set; }

        #endregion - private variables -

        #region - event handlers -

        /// <summary>
        /// Moves the PropertyChanged subscription from the old model to the new one, so only the
        /// current model drives the columns, then rebuilds them right away.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                if (e.OldValue is LoadListControlViewModel)
                {
                    ((LoadListControlViewModel)e.OldValue).PropertyChanged -= OnPropertyChanged;
                }
            }

            if (e.NewValue != null)
            {
                if (e.NewValue is LoadListControlViewModel)
                {
                    ViewModel = (LoadListControlViewModel) e.NewValue;
                    ((LoadListControlViewModel)e.NewValue).PropertyChanged += OnPropertyChanged;
                    updateColumnVisibility();
                }
            }
        }

        /// <summary>
        /// Column widths depend on ActualWidth, which is 0 before the first layout. With width 0,
        /// Math.Max(0, 0 - 30) gives 0 and every data column would collapse, so the layout is
        /// redone once the control is loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                updateColumnVisibility();
            }
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any of these flags can change which columns exist, so each one triggers a full
                // rebuild.
                case "LoadType":
                case "XValuesVisible":
                case "DeltaNVisible":
                case "Load_List":
                case "IsRailPair":
                     updateColumnVisibility();
                    break;
                case "SelectedIndexAtLastItem":
                    // Forces the containers for new items to be generated before the last item is
                    // selected.
                    m_listView.UpdateLayout();
                    if (m_listView.Items.Count > 0)
                    {
                        m_listView.Focus();
                        // Clearing first makes selecting the same last item raise SelectionChanged
                        // again, so OnSelectionChanged still runs its focus logic.
                        m_listView.SelectedItem = null;
                        m_listView.SelectedItem = m_listView.Items[m_listView.Items.Count - 1];
                    }
                    break;
              }

        }


        protected void OnLoadsChanged(object sender, EventArgs args)
        {
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Ignored while hidden, so the remove button's parameter and focus keep their last
            // values.
            if (IsVisible)
            {
                if (m_listView.SelectedItems.Count == 0)
                {
                    btnRemove.CommandParameter = null;
                }
                else
                {
                    // The remove button receives the underlying design loads, not their view
                    // models, as a list in selection order.
                    var selectedLoads = new List<IDesignLoad>();
                    foreach (LoadViewModel load in m_listView.SelectedItems)
                    {
                        selectedLoads.Add(load.Load);
                    }
                    btnRemove.CommandParameter = selectedLoads;

                    var item = m_listView.SelectedItem;
                    // The container can be null for a virtualized or not yet generated row, and
                    // no box is focused then.
                    var container = m_listView.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
                    var tb = container != null ? container.FindByName("sTextBox") as TextBox : null;

                    if (tb != null)
                    {
                        // Deferred through the dispatcher so focus moves after the current
                        // selection change has finished.
                        tb.Dispatcher.BeginInvoke(new Func<bool>(tb.Focus));
                    }
                }

                // Reassigning the command makes the button re-query CanExecute with the new
                // parameter, which enables or disables remove.
                if (btnRemove.Command != null)
                {
                    ICommand command = btnRemove.Command;
                    btnRemove.Command = null;
                    btnRemove.Command = command;
                }
            }
        }

        /// <summary>
        /// Rebuilds the columns in a fixed order, with the number column always first, then sizes
        /// them. The data columns share 90% of the width left after the 30-unit number column. For
        /// example, ActualWidth 630 with three data columns visible gives (630 - 30) / 3 * 0.9 =
        /// 180 each. Hidden columns get the same width, so they are already sized when they
        /// reappear.
        /// </summary>
        private void updateColumnVisibility()
        {
            var gridView = m_listView.View as GridView;

            gridView.Columns.Clear();

            gridView.Columns.Add(m_listViewColumnNumber);

            if (ViewModel.IsDelta_S_Visible) gridView.Columns.Add(m_listViewColumnS);

            if (ViewModel.IsNd_Visible) gridView.Columns.Add(m_listViewColumnNd);
            if (ViewModel.IsNxd_Visible) gridView.Columns.Add(m_listViewColumnNxd);

            if (ViewModel.IsVd_Visible) gridView.Columns.Add(m_listViewColumnVd);

            if (ViewModel.IsNGk_Visible) gridView.Columns.Add(m_listViewColumnNkg);
            if (ViewModel.IsNQk_Visible) gridView.Columns.Add(m_listViewColumnNkq);
            if (ViewModel.IsNxGk_Visible) gridView.Columns.Add(m_listViewColumnNxkg);
            if (ViewModel.IsNxQk_Visible) gridView.Columns.Add(m_listViewColumnNxkq);

            if (ViewModel.IsVGk_Visible) gridView.Columns.Add(m_listViewColumnVkg);
            if (ViewModel.IsVQk_Visible) gridView.Columns.Add(m_listViewColumnVkq);

            if (ViewModel.DeltaNVisible) gridView.Columns.Add(m_listViewColumnDeltaN);

            m_listViewColumnNumber.Width = 30;
            m_listViewColumnS.Width = Math.Max(0, m_listView.ActualWidth - m_listViewColumnNumber.Width) / (gridView.Columns.Count - 1) * 0.9;
            m_listViewColumnNd.Width = m_listViewColumnS.Width;
            m_listViewColumnNxd.Width = m_listViewColumnS.Width;
            m_listViewColumnVd.Width = m_listViewColumnS.Width;

            m_listViewColumnNkg.Width = m_listViewColumnS.Width;
            m_listViewColumnNkq.Width = m_listViewColumnS.Width;
            m_listViewColumnNxkg.Width = m_listViewColumnS.Width;
            m_listViewColumnNxkq.Width = m_listViewColumnS.Width;

            m_listViewColumnVkg.Width = m_listViewColumnS.Width;
            m_listViewColumnVkq.Width = m_listViewColumnS.Width;
            m_listViewColumnDeltaN.Width = m_listViewColumnS.Width;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Insert and Delete act only when the key comes from the list itself or a row, so they
            // keep their normal meaning inside a cell's text box.
            if (sender == e.OriginalSource || e.OriginalSource is ListViewItem)
            {
                switch (e.Key)
                {
                    case Key.Insert: doClick(btnAdd); break;
                    case Key.Delete: doClick(btnRemove); break;
                    default: break;
                }
            }
            else if (sender is ListView)
            {
                switch (e.Key)
                {
                    // Arrow keys that start inside a row's child, such as a text box, move the
                    // selection, clamped to the first and last rows.
                    case Key.Up: if (m_listView.SelectedIndex > 0) m_listView.SelectedIndex--; break;
                    case Key.Down: if (m_listView.SelectedIndex < m_listView.Items.Count - 1) m_listView.SelectedIndex++; break;
                    default: break;
                }
            }
        }

        private void OnLoadPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                switch (e.Key)
                {
                    case Key.Return:
                        // Return in a text box is replaced by a synthesized Tab key-down sent
                        // through the input manager, so focus moves to the next field. Handled
                        // stops the original Return from going further.
                        var keyEventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab)
                        {
                            RoutedEvent = Keyboard.KeyDownEvent
                        };
                        InputManager.Current.ProcessInput(keyEventArgs);
                        e.Handled = true;
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion - event handlers -

        #region - public and private methods

        /// <summary>
        /// Clicking through the automation peer's Invoke pattern raises Click and runs the command
        /// as a user click would, but only if the button is enabled.
        /// </summary>
        private void doClick(Button button)
        {
            if (button.IsEnabled)
            {
                ((IInvokeProvider)new ButtonAutomationPeer(button).GetPattern(PatternInterface.Invoke)).Invoke();
            }
        }

        private void selectNextCell()
        {
            if (NextSelection != null)
            {
                if (selectCell(NextSelection.Row, NextSelection.Column))
                {
                    NextSelection = null;
                }
            }
        }

        /// <summary>
        /// Returns true only when the target text box was found and focused. A missing row, a
        /// missing cell or a peer of another type leaves the result false, so a pending
        /// NextSelection stays for a later try.
        /// </summary>
        private bool selectCell(int row, int column)
        {
            var selected = false;

            var listViewAutomationPeer = new ListViewAutomationPeer(m_listView);

            var rows = listViewAutomationPeer.GetChildren();
            if (rows != null && rows.Count > row)
            {
                var itemAutomationPeer = rows[row] as ListBoxItemAutomationPeer;
                if (itemAutomationPeer != null)
                {
                    GiveItemFocus(m_listView, row, typeof(TextBox));

                    var cells = itemAutomationPeer.GetChildren();
                    // The code reads the text box for column c from child index 2 * c + 1. For
                    // example, column 0 uses child 1 and column 2 uses child 5.
                    if (cells != null && cells.Count > 2 * column + 1)
                    {
                        var cellAutomationPeer = cells[2 * column + 1] as TextBoxAutomationPeer;
                        if (cellAutomationPeer != null)
                        {
                            var box = (TextBox)(cellAutomationPeer.Owner);
                            // Sets both logical focus within this control and keyboard focus. If
                            // Focus fails, for example because the box is not ready for input, it
                            // is retried at Input priority.
                            FocusManager.SetFocusedElement(this, box);
                            Keyboard.Focus(box);

                            if (!box.Focus())
                            {
                                box.Dispatcher.BeginInvoke(DispatcherPriority.Input, new ThreadStart(
                                    delegate { box.Focus(); }
                                    ));
                            }

                            box.SelectAll();

                            selected = true;
                        }
                    }
                }
            }

            return selected;
        }

        /// <summary>
        /// Throws ArgumentException for an index outside the items. The selection is always
        /// cleared, but it is set to the row only if its container has been generated.
        /// </summary>
        private void GiveItemFocus(ListView lv, int index, Type descentdantType)
        {
            if (lv.Items.Count <= index || index < 0)
            {
                throw new ArgumentException();
            }

            var listViewItem = (ListViewItem)lv.ItemContainerGenerator.ContainerFromIndex(index);

            lv.UnselectAll();
            if (listViewItem != null)
            {
                listViewItem.IsSelected = true;
            }

            // Focuses the first visual descendant of m_listView whose type is exactly
            // descentdantType, if there is one.
            var element = (UIElement)UIHelpers.FindVisualDescendant(m_listView, o => o.GetType() == descentdantType);

            if (element != null)
            {
                element.Focus();
            }
        }

        #endregion - public and private methods

        #region - Helper classes -

        /// <summary>
        /// Fixed row and column pair for a cell to be focused later, used through NextSelection.
        /// </summary>
        private class CellSelectionArgs
        {
            public CellSelectionArgs(int row, int column)
            {
                Row = row;
                Column = column;
            }

            public int Row { get; private set; }

            public int Column { get; private set; }
        }

        #endregion - Helper classes -    

    }

}
