/*
 * Adds undo, redo and clear on top of the newest-first histories kept by Store<T>. Undo moves the
 * top undo entry to the redo list, swapping in the caller's current object under the same
 * description, and returns the stored snapshot. Redo does the reverse.
 */
namespace SellaVia.UndoRedo
{
    /// <summary>
    /// UndoRedo 기능의 을 구현할 수 있는 프로바이더를 정의합니다.
    /// </summary>
    public class UndoRedoProviderBase<T> : Store<T>, IUndoRedoProvider<T>
    {
        public UndoRedoProviderBase(int capacity) : base(capacity) { }


        /// <summary>
        /// 저장된 개체를 되돌리고 그 이전의 개체를 반환합니다.
        /// </summary>
        /// <param name="Object">현재 개체</param>
        /// <returns>이전 개체</returns>
        public virtual T Undo(T Object)
        {
            // With nothing to undo, the default of T is returned and neither list changes.
            T returnValue = default;
            bool oldUndoValue = CanUndo();
            if (oldUndoValue)
            {
                // Trimming before the insert keeps the list within Capacity; with Capacity 3 and
                // three redo entries, the oldest at index 2 is dropped first.
                if (MemoryRedo.Count == Capacity)
                    MemoryRedo.RemoveAt(MemoryRedo.Count - 1);

                // The current object keeps the undone entry's description, so Redo restores it
                // under the same label.
                var item = new StoreObject<T>(Object, MemoryUndo[0].Description);
                returnValue = MemoryUndo[0].Store;

                bool oldRedoValue = CanRedo();
                MemoryRedo.Insert(0, item);
                tryFireCanRedoChangedEvent(oldRedoValue);
                // The redo event has already fired here, so its handlers still see this entry at
                // the top of the undo list.
                MemoryUndo.RemoveAt(0);
            }
            // This runs even when nothing was undone, but it raises only if CanUndo flipped, as
            // when the last entry is removed.
            tryFireCanUndoChangedEvent(oldUndoValue);
            return returnValue;
        }


        /// <summary>
        /// 저장된 개체를 다시 실행하고 그 다음의 개체를 반환합니다.
        /// </summary>
        /// <param name="Object">현재 개체</param>
        /// <returns>이후 개체</returns>
        public virtual T Redo(T Object)
        {
            // Mirrors Undo with the two lists swapped.
            T returnValue = default;

            var oldRedoValue = CanRedo();
            if (oldRedoValue)
            {
                if (MemoryUndo.Count == Capacity)
                    MemoryUndo.RemoveAt(MemoryUndo.Count - 1);

                var item = new StoreObject<T>(Object, MemoryRedo[0].Description);
                returnValue = MemoryRedo[0].Store;

                bool oldUndoValue = CanUndo();
                MemoryUndo.Insert(0, item);
                tryFireCanUndoChangedEvent(oldUndoValue);
                MemoryRedo.RemoveAt(0);
            }
            tryFireCanRedoChangedEvent(oldRedoValue);
            return returnValue;
        }

        /// <summary>
        /// 저장된 정보를 지웁니다.
        /// </summary>
        public virtual void Clear()
        {
            // Each list's state is read just before it is cleared, so each event fires only if
            // that list was non-empty.
            bool oldRedoValue = CanRedo();
            MemoryRedo.Clear();
            tryFireCanRedoChangedEvent(oldRedoValue);

            var oldUndoValue = CanUndo();
            MemoryUndo.Clear();
            tryFireCanUndoChangedEvent(oldUndoValue);
        }
    }
}
