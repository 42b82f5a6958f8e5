using System;

namespace SellaVia.Common
{
    /// <summary>
    /// Raised when CanUndo or CanRedo changes its value.
    /// </summary>
    public interface INotifyCanUndoRedoChanged
    {
        event EventHandler CanUndoChanged;
        event EventHandler CanRedoChanged;
    }
}
