using SellaVia.Common;

namespace SellaVia.UndoRedo
{

    /// <summary>
    /// Undo/Redo 기능을 제공할 Provider의 인터페이스 정의
    /// </summary>
    public interface IUndoRedoProvider<T> : IStore<T>, INotifyCanUndoRedoChanged
    {
        /// <summary>
        /// Undo and Redo take the current state so it can be kept for the opposite direction.
        /// </summary>
        void Clear();
        T Undo(T obj);
        T Redo(T obj);
    }
}
