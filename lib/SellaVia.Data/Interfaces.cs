using System;

namespace SellaVia.Data
{
    /// <summary>
    /// Reacts to the selection of the project tree (StructureData.SelectedElementChanging/Changed).
    /// </summary>
    public interface IDataSelectedElementHandling
    {
        /// <summary>
        /// e is a HandledEventArgs; Handled = true keeps the old selection.
        /// </summary>
        void DataSelectedElementChanging(object sender, EventArgs e);

        void DataSelectedElementChanged(object sender, EventArgs e);
    }

    /// <summary>
    /// Marks the printing service of a position.
    /// </summary>
    public interface IDSIPrintingService
    {
    }

    /// <summary>
    /// Runtime levels of the application services: the program runs at 0, a runtime created from it
    /// at 1; Nothing is no runtime.
    /// </summary>
    public static class ERUNTIME
    {
        public const int Nothing = -1;
    }
}
