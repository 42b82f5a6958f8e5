using System.Windows.Input;

namespace SellaVia.Data.WPF.Controls
{
    /// <summary>
    /// Commands of the project explorer's tool bar that the program may replace.
    /// </summary>
    public static class ToolBarCommands
    {
        /// <summary>
        /// The "new position" button. By default a routed command that the project explorer
        /// handles: it adds a copy of StructureComponent.SpecificationForNewPosition to the current
        /// component.
        /// </summary>
        public static ICommand NewPosition { get; set; } = new RoutedUICommand("New position", "NewPosition", typeof(ToolBarCommands));
    }
}
