using System;
using System.Collections.ObjectModel;

namespace SellaVia.UndoRedo
{
    /// <summary>
    /// Non-generic form that keeps object states; the generic Store and UndoRedoProviderBase cover
    /// the same behaviour with a type parameter.
    /// </summary>
    [Obsolete]
    class UndoRedoBase : IUndoRedoProvider
    {
        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        /// <summary>
        /// The capacity is applied to the undo and redo histories separately.
        /// </summary>
        public UndoRedoBase(int capacity)
        {
            m_capacity = capacity;
            MemoryUndo = new ObservableCollection<StoreObject>();
            MemoryRedo = new ObservableCollection<StoreObject>();
        }

        private int m_capacity;

        /// <summary>
        /// 실행 취소 메모리
        /// 개체를 저장할 때 개체의 조상은 저장소 개체입니다.
        /// </summary>
        public ObservableCollection<StoreObject> MemoryUndo { get; set; }

        /// <summary>
        /// 재실행 메모리
        /// 개체를 저장할 때 개체의 조상은 저장소 개체입니다.
        /// </summary>
        public ObservableCollection<StoreObject> MemoryRedo { get; set; }

        /// <summary>
        /// 저장 요청 후 첫 번째 인덱스에 이 개체 삽입
        /// 저장 후 다시 실행 기록 지우기
        /// </summary>
        /// <param name="Object">저장할 개체</param>
        /// <param name="description">이 개체를 저장한 사유</param>
        public virtual void Store(object Object, string description = "")
        {
            // Drops the oldest undo entry first so inserting at index 0 keeps the count at
            // capacity.
            if (MemoryUndo.Count == m_capacity)
                MemoryUndo.RemoveAt(MemoryUndo.Count - 1);
            var items = new StoreObject(Object, description);

            var oldCanUndoValue = CanUndo();
            var oldCanRedoValue = CanRedo();

            MemoryUndo.Insert(0, items);
            MemoryRedo.Clear();

            tryFireCanChangedEvent(oldCanUndoValue, CanUndo, CanUndoChanged);

            tryFireCanChangedEvent(oldCanRedoValue, CanRedo, CanRedoChanged);
        }

        /// <summary>
        /// 개체를 저장한 후 이 메서드는 실행 취소 컬렉션 개체 반환
        /// 그런 다음 실행 취소된 개체 삽입 / 재실행
        /// 그런 다음 재실행 메서드는 실행 취소 개체의 조상을 기록하도록 구현됩니다.
        /// </summary>
        /// <param name="Object">되돌릴 기존 개체</param>
        /// <returns>개체</returns>
        public virtual object Undo(object Object)
        {
            // Stays null when nothing can be undone, so callers get null instead of an exception.
            object returnValue = null;
            var oldCanUndoValue = CanUndo();
            if (oldCanUndoValue)
            {
                // Redo is trimmed here because the current state is about to be pushed onto it.
                if (MemoryRedo.Count == m_capacity)
                    MemoryRedo.RemoveAt(MemoryRedo.Count - 1);
                returnValue = MemoryUndo[0].Store;
                // The current state is pushed onto redo under the description of the entry being
                // undone, so undo then redo moves the same labelled step back and forth.
                var items = new StoreObject(Object, MemoryUndo[0].Description);
                var oldCanRedoValue = CanRedo();
                MemoryRedo.Insert(0, items);
                tryFireCanChangedEvent(oldCanRedoValue, CanRedo, CanRedoChanged);
                // The undo entry is removed only after its value and description have been read.
                MemoryUndo.RemoveAt(0);
            }
            // Runs even when nothing was undone; the unchanged flag then raises no event.
            tryFireCanChangedEvent(oldCanUndoValue, CanUndo, CanUndoChanged);
            return returnValue;
        }

        /// <summary>
        /// 개체를 저장한 후 이 메서드는 저장 후 개체를 되돌리는 컬렉션 개체 반환
        /// 그런 다음 실행 취소된 개체 삽입 / 재실행
        /// 그런 다음 undo 메서드는 다시 실행되는 개체의 조상을 기록하도록 구현됩니다.
        /// </summary>
        /// <param name="Object">비실행된 다음 기존 개체</param>
        /// <returns>개체Undo 메서드 반환 결과</returns>
        public virtual object Redo(object Object)
        {
            // Mirror of Undo: the current state goes onto undo and the newest redo entry is
            // returned.
            object returnValue = null;
            var oldCanRedoValue = CanRedo();
            if (oldCanRedoValue)
            {
                if (MemoryUndo.Count == m_capacity)
                    MemoryUndo.RemoveAt(MemoryUndo.Count - 1);
                returnValue = MemoryRedo[0].Store;
                // Reuses the redo entry's description so the step keeps its label when it moves
                // back to undo.
                var items = new StoreObject(Object, MemoryRedo[0].Description);
                var oldCanUndoValue = CanUndo();
                MemoryUndo.Insert(0, items);
                tryFireCanChangedEvent(oldCanUndoValue, CanUndo, CanUndoChanged);
                MemoryRedo.RemoveAt(0);
            }
            tryFireCanChangedEvent(oldCanRedoValue, CanRedo, CanRedoChanged);
            return returnValue;
        }

        /// <summary>
        /// 되돌릴 컬렉션을 삭제합니다.
        /// </summary>
        public virtual void Clear()
        {
            // Clears both histories without raising CanUndoChanged or CanRedoChanged.
            MemoryRedo.Clear();
            MemoryUndo.Clear();
        }

        /// <summary>
        /// 저장 요청 시 단계를 되돌릴 수 있는지 여부
        /// </summary>
        /// <returns>단계를 되돌릴 수 있는지 여부</returns>
        public bool CanUndo() => MemoryUndo.Count > 0;

        /// <summary>
        /// 저장 요청 시 단계를 재실행할 수 있는지 여부
        /// </summary>
        /// <returns>단계를 재실행할 수 있는지 여부</returns>
        public bool CanRedo() => MemoryRedo.Count > 0;

        protected void tryFireCanChangedEvent(bool oldValue, Func<bool> getNewValue, EventHandler handler)
        {
            if (oldValue != getNewValue() && handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
