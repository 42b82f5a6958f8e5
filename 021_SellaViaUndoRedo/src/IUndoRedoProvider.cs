/*
 * Declares an obsolete, non-generic undo/redo provider contract: undo and redo histories of
 * StoreObject, saving a snapshot with a description, clearing, and events for changes in undo or
 * redo availability.
 */
using System;
using System.Collections.ObjectModel;

namespace SellaVia.UndoRedo
{
    [Obsolete]
    /// <summary>
    /// Undo/Redo 기능을 제공할 Provider의 인터페이스 정의
    /// </summary>
    public interface IUndoRedoProvider
    {
        ObservableCollection<StoreObject> MemoryUndo { get; }
        ObservableCollection<StoreObject> MemoryRedo { get; }
        event EventHandler CanUndoChanged;
        event EventHandler CanRedoChanged;

        void Store(object obj, string description);
        void Clear();
        object Undo(object obj);
        object Redo(object obj);
        bool CanUndo();
        bool CanRedo();
    }
}
