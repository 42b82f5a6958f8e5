/*
 * Turns arrow keys and unmodified Enter on a RadGridView into cell moves that skip disabled cells
 * and read-only columns, then selects the new cell and puts it into edit mode. PreviewKeyDown
 * passes each key to four checks, and each check calls HandleMove with one grid move command.
 * After an Up or Down move, FocusEditTextBox focuses the cell's editor if it is loaded. Otherwise
 * it hooks a one-shot GotFocus handler, which selects the editor's text and focuses it once the
 * cell itself gets focus. OnCurrentCellChanged keeps that handler on the current cell only.
 */
using Microsoft.Xaml.Behaviors;
using Telerik.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System;

namespace VALDEZO.Windows.Controls.Behaviors
{
    public class GridViewNavigationBehavior : Behavior<RadGridView>
    {
    
        private RadGridView GridView { get { return AssociatedObject; } }
    
        protected override void OnAttached()
        {
            base.OnAttached();

            // The preview (tunnelling) event is used so these keys are seen before the grid's own
            // key handling can act on them.
            GridView.PreviewKeyDown += new KeyEventHandler(OnGridPreviewKeyDown);
            GridView.CurrentCellChanged += new EventHandler<GridViewCurrentCellChangedEventArgs>(OnCurrentCellChanged);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            GridView.PreviewKeyDown -= new KeyEventHandler(OnGridPreviewKeyDown);
            GridView.CurrentCellChanged -= new EventHandler<GridViewCurrentCellChangedEventArgs>(OnCurrentCellChanged);
        }

        /// <summary>
        /// The four checks test different keys, so a single key press triggers at most one move.
        /// </summary>
        private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            HandleKeyDown(e);
            HandleKeyUp(e);
            HandleKeyLeft(e);
            HandleKeyRight(e);
        }

        private void OnCurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            if (e.OldCell != null)
                e.OldCell.GotFocus -= new RoutedEventHandler(OnCurrentCellGotFocus);

            if (e.NewCell != null)
            {
                // Removing before adding keeps the handler from being attached twice when the same
                // cell becomes current again.
                e.NewCell.GotFocus -= new RoutedEventHandler(OnCurrentCellGotFocus);
                e.NewCell.GotFocus += new RoutedEventHandler(OnCurrentCellGotFocus);
            }
        }

        /// <summary>
        /// The command is repeated while the current cell is disabled or in a read-only column. The
        /// loop stops early when a repeat leaves the current cell unchanged. For example, moving
        /// right from editable A onto read-only B, then C, with C unchanged on the next move, ends
        /// on C. Because C is invalid, the saved cell A is restored.
        /// </summary>
        private void HandleMove(ICommand moveCommand)
        {
            //Save current cell and restore focus on invalid target cell
            var saveCell = GridView.CurrentCell;

            moveCommand.Execute(null);

            var currentCell = GridView.CurrentCell;

            //Move to the next/previous available cell if the current cell is disabled or readonly.
            while((GridView.CurrentCell != null) && ((GridView.CurrentCell.IsEnabled == false) || (GridView.CurrentCell.Column.IsReadOnly == true)))
            {
                moveCommand.Execute(null);
                if (currentCell == GridView.CurrentCell)
                    break;
                else
                    currentCell = GridView.CurrentCell;
            }

            // This check also catches a move that leaves no current cell at all.
            if ((saveCell != null) && ((GridView.CurrentCell == null) || (GridView.CurrentCell.IsEnabled == false) || (GridView.CurrentCell.Column.IsReadOnly == true)))
            {
                // Restores the cell that was current before the move, when there was one.
                GridView.CurrentCellInfo = new GridViewCellInfo(saveCell);
                saveCell.Focus();
            }

            // Both actions are queued to run after this key event. The select action uses Normal
            // priority, which outranks Input, so it runs before BeginEdit.
            Dispatcher.BeginInvoke(new Action(() => ((System.Windows.Input.ICommand)RadGridViewCommands.SelectCurrentUnit).Execute(null)));
            Dispatcher.BeginInvoke(new Action(() => ((System.Windows.Input.ICommand)RadGridViewCommands.BeginEdit).Execute(null)), System.Windows.Threading.DispatcherPriority.Input, null);
        }

        private void HandleKeyRight(KeyEventArgs e)
        {
            // Enter with any modifier, such as Shift+Enter, is left to the grid.
            if (e.Key == Key.Right || ((e.Key == Key.Return) && (e.KeyboardDevice.Modifiers == ModifierKeys.None)))
            {
                HandleMove(RadGridViewCommands.MoveRight);
                e.Handled = true;
            }
        }

        private void HandleKeyLeft(KeyEventArgs e)
        {
            if (e.Key == Key.Left)
            {
                HandleMove(RadGridViewCommands.MoveLeft);
                e.Handled = true;
            }
        }

        private void HandleKeyUp(KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                HandleMove(RadGridViewCommands.MoveUp);
                
                FocusEditTextBox();

                e.Handled = true;
            }
        }

        private void HandleKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                HandleMove(RadGridViewCommands.MoveDown);

                FocusEditTextBox();

                e.Handled = true;
            }
        }

        /// <summary>
        /// The queued check runs at Normal priority, ahead of the Input-priority BeginEdit that
        /// HandleMove queued. If no loaded editor exists yet, the GotFocus handler is hooked
        /// instead, so focus is given once the cell is focused.
        /// </summary>
        private void FocusEditTextBox()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if(GridView.CurrentCell == null)
                    return;

                var textBox = GridView.CurrentCell.GetEditingElement() as FrameworkElement;
                if ((textBox != null) && textBox.IsLoaded)
                {
                    textBox.Focus();
                }
                else
                {
                    GridView.CurrentCell.GotFocus -= new RoutedEventHandler(OnCurrentCellGotFocus);
                    GridView.CurrentCell.GotFocus += new RoutedEventHandler(OnCurrentCellGotFocus);
                }
            }));
        }

        /// <summary>
        /// The handler is one-shot: it queues the editor focus and then detaches itself from the
        /// current cell. The queued step tests edit mode only when it runs.
        /// </summary>
        private void OnCurrentCellGotFocus(object sender, RoutedEventArgs e)
        {
            if (GridView.CurrentCell == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (GridView.CurrentCell.IsInEditMode)
                    {
                        var textBox = GridView.CurrentCell.GetEditingElement() as FrameworkElement;
                        if (textBox != null)
                        {
                            // Only a TextBox editor has its text selected; any other editor just
                            // receives focus.
                            TextBox tb = textBox as TextBox;
                            if (tb != null)
                            {
                                tb.SelectAll();
                            }

                            textBox.Focus();
                        }
                    }
                }), System.Windows.Threading.DispatcherPriority.Input, null);

            GridView.CurrentCell.GotFocus -= new RoutedEventHandler(OnCurrentCellGotFocus);
        }
    }
}
