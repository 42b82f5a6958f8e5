// Stand-in for Telerik UI for WPF (commercial, not served): DataControl, RadGridView and its cell
// types and commands as 020's MultiSelectionBehavior and GridViewNavigationBehavior call them. The
// grid is a WPF DataGrid; its cells are reached through GridViewCell (one per DataGridCell), and the
// RadGridViewCommands move the current cell, select its row and start editing.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Data of a selection change: the items added to and removed from the selection.
    /// </summary>
    public class SelectionChangeEventArgs : EventArgs
    {
        /// <summary>Initializes the data of a selection change.</summary>
        public SelectionChangeEventArgs(IList removedItems, IList addedItems)
        {
            this.RemovedItems = removedItems;
            this.AddedItems = addedItems;
        }

        /// <summary>Gets the items added to the selection.</summary>
        public IList AddedItems { get; private set; }

        /// <summary>Gets the items removed from the selection.</summary>
        public IList RemovedItems { get; private set; }
    }

    /// <summary>
    /// A control that shows and selects data items.
    /// </summary>
    public class DataControl : DataGrid
    {
        /// <summary>Occurs when items were selected or unselected.</summary>
        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        /// <inheritdoc />
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var handler = this.SelectionChanged;
            if (handler != null)
            {
                handler(this, new SelectionChangeEventArgs(e.RemovedItems, e.AddedItems));
            }
        }
    }

    /// <summary>
    /// Identifies a cell of a grid.
    /// </summary>
    public class GridViewCellInfo
    {
        /// <summary>Initializes the info of <paramref name="cell"/>.</summary>
        public GridViewCellInfo(GridViewCell cell)
        {
            this.Cell = cell;
        }

        internal GridViewCell Cell { get; private set; }
    }

    /// <summary>
    /// The keyboard commands of a grid; they act on the grid that holds the focused element.
    /// </summary>
    public static class RadGridViewCommands
    {
        /// <summary>Moves the current cell one column left.</summary>
        public static readonly RoutedUICommand MoveLeft = new RoutedUICommand("Move left", "MoveLeft", typeof(RadGridViewCommands));

        /// <summary>Moves the current cell one column right.</summary>
        public static readonly RoutedUICommand MoveRight = new RoutedUICommand("Move right", "MoveRight", typeof(RadGridViewCommands));

        /// <summary>Moves the current cell one row up.</summary>
        public static readonly RoutedUICommand MoveUp = new RoutedUICommand("Move up", "MoveUp", typeof(RadGridViewCommands));

        /// <summary>Moves the current cell one row down.</summary>
        public static readonly RoutedUICommand MoveDown = new RoutedUICommand("Move down", "MoveDown", typeof(RadGridViewCommands));

        /// <summary>Selects the row of the current cell.</summary>
        public static readonly RoutedUICommand SelectCurrentUnit = new RoutedUICommand("Select", "SelectCurrentUnit", typeof(RadGridViewCommands));

        /// <summary>Puts the current cell in edit mode.</summary>
        public static readonly RoutedUICommand BeginEdit = new RoutedUICommand("Edit", "BeginEdit", typeof(RadGridViewCommands));
    }

    /// <summary>
    /// A data grid with a current cell.
    /// </summary>
    public class RadGridView : DataControl
    {
        private GridViewCell m_currentCell;

        static RadGridView()
        {
            Register(RadGridViewCommands.MoveLeft, g => g.Move(0, -1));
            Register(RadGridViewCommands.MoveRight, g => g.Move(0, 1));
            Register(RadGridViewCommands.MoveUp, g => g.Move(-1, 0));
            Register(RadGridViewCommands.MoveDown, g => g.Move(1, 0));
            Register(RadGridViewCommands.SelectCurrentUnit, g => g.SelectedItem = g.CurrentItem);
            Register(RadGridViewCommands.BeginEdit, g => g.BeginEdit());
        }

        /// <summary>Occurs when the current cell changed.</summary>
        public new event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;

        /// <summary>Gets the current cell, or null when none is shown.</summary>
        public new GridViewCell CurrentCell
        {
            get { return GridViewCell.Of(this, base.CurrentCell); }
        }

        /// <summary>Sets the current cell.</summary>
        public GridViewCellInfo CurrentCellInfo
        {
            get { return new GridViewCellInfo(this.CurrentCell); }
            set { base.CurrentCell = value.Cell == null ? new DataGridCellInfo() : new DataGridCellInfo(value.Cell.Cell); }
        }

        /// <inheritdoc />
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            var oldCell = this.m_currentCell;
            this.m_currentCell = this.CurrentCell;
            var handler = this.CurrentCellChanged;
            if (handler != null)
            {
                handler(this, new GridViewCurrentCellChangedEventArgs(oldCell, this.m_currentCell));
            }
        }

        private static void Register(RoutedUICommand command, Action<RadGridView> action)
        {
            CommandManager.RegisterClassCommandBinding(typeof(RadGridView), new CommandBinding(
                command,
                (s, e) => { action((RadGridView)s); e.Handled = true; },
                (s, e) => { e.CanExecute = true; e.Handled = true; }));
        }

        /// <summary>
        /// Moves the current cell by rows and columns, staying inside the grid, and focuses it.
        /// </summary>
        private void Move(int rows, int columns)
        {
            var info = base.CurrentCell;
            if (!info.IsValid || this.Items.Count == 0 || this.Columns.Count == 0)
            {
                return;
            }

            var row = Math.Max(0, Math.Min(this.Items.Count - 1, this.Items.IndexOf(info.Item) + rows));
            var column = Math.Max(0, Math.Min(this.Columns.Count - 1, info.Column.DisplayIndex + columns));
            var item = this.Items[row];
            var target = this.Columns.First(c => c.DisplayIndex == column);

            this.CommitEdit();
            this.ScrollIntoView(item, target);
            base.CurrentCell = new DataGridCellInfo(item, target);
            var cell = this.CurrentCell;
            if (cell != null)
            {
                cell.Focus();
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A cell of a <see cref="RadGridView"/>. The same cell always gives the same object.
    /// </summary>
    public class GridViewCell
    {
        private static readonly ConditionalWeakTable<DataGridCell, GridViewCell> m_cells = new ConditionalWeakTable<DataGridCell, GridViewCell>();

        private GridViewCell(DataGridCell cell)
        {
            this.Cell = cell;
        }

        /// <summary>Occurs when the cell gets the keyboard focus.</summary>
        public event RoutedEventHandler GotFocus
        {
            add { this.Cell.GotFocus += value; }
            remove { this.Cell.GotFocus -= value; }
        }

        /// <summary>Gets whether the cell can be used.</summary>
        public bool IsEnabled
        {
            get { return this.Cell.IsEnabled; }
        }

        /// <summary>Gets the column of the cell.</summary>
        public DataGridColumn Column
        {
            get { return this.Cell.Column; }
        }

        /// <summary>Gets whether the cell is being edited.</summary>
        public bool IsInEditMode
        {
            get { return this.Cell.IsEditing; }
        }

        internal DataGridCell Cell { get; private set; }

        /// <summary>Gets the element the cell edits with (null when not editing).</summary>
        public UIElement GetEditingElement()
        {
            return this.Cell.IsEditing ? this.Cell.Content as UIElement : null;
        }

        /// <summary>Gives the cell the keyboard focus.</summary>
        public bool Focus()
        {
            return this.Cell.Focus();
        }

        internal static GridViewCell Of(DataGrid grid, DataGridCellInfo info)
        {
            if (!info.IsValid)
            {
                return null;
            }

            var content = info.Column.GetCellContent(info.Item);
            var cell = content == null ? null : content.Parent as DataGridCell;
            return cell == null ? null : m_cells.GetValue(cell, c => new GridViewCell(c));
        }
    }

    /// <summary>
    /// Data of a change of the current cell.
    /// </summary>
    public class GridViewCurrentCellChangedEventArgs : EventArgs
    {
        /// <summary>Initializes the data of a change from <paramref name="oldCell"/> to <paramref name="newCell"/>.</summary>
        public GridViewCurrentCellChangedEventArgs(GridViewCell oldCell, GridViewCell newCell)
        {
            this.OldCell = oldCell;
            this.NewCell = newCell;
        }

        /// <summary>Gets the cell that was current (null if none).</summary>
        public GridViewCell OldCell { get; private set; }

        /// <summary>Gets the cell that is current now (null if none).</summary>
        public GridViewCell NewCell { get; private set; }
    }
}
