using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SellaVia.UndoRedo
{
    /// <summary>
    /// Keeps two newest-first histories: index 0 of MemoryUndo is the state to restore on the next
    /// undo. Saving always empties the redo history.
    /// </summary>
    public class Store<T> : IStore<T>
    {
        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        /// <summary>
        /// Capacity caps each history; with capacity 3, a fourth save drops the oldest entry, the
        /// last one.
        /// </summary>
        public Store(int capacity)
        {
            Capacity = capacity;
            MemoryUndo = new ObservableCollection<IStoreObject<T>>();
            MemoryRedo = new ObservableCollection<IStoreObject<T>>();
        }

        IEnumerable<IStoreObject<T>> IStore<T>.MemoryUndo => MemoryUndo;

        IEnumerable<IStoreObject<T>> IStore<T>.MemoryRedo => MemoryRedo;

        protected ObservableCollection<IStoreObject<T>> MemoryUndo { get; private set; }

        protected ObservableCollection<IStoreObject<T>> MemoryRedo { get; private set; }

        protected int Capacity { get; private set; }

        /// <summary>
        ///	description 저장 후 첫 번째 inseertion에 이 개체를 추가합니다.
        /// 저장 후 다시 실행 취소 기록을 지우기 위해 실행됩니다.
        /// </summary>
        /// <param name="obj">저장할 개체</param>
        /// <param name="description">이 개체를 저장한 사유</param>
        public void Save(T obj, string description)
        {
            // Trimming happens before the insert, so the count never passes Capacity as long as it
            // starts at or below it.
            if (MemoryUndo.Count == Capacity)
                MemoryUndo.RemoveAt(MemoryUndo.Count - 1);

            var items = new StoreObject<T>(obj, description);

            // Both flags are read before any change so the events fire only when availability
            // actually flips.
            var oldCanUndoValue = CanUndo();
            var oldCanRedoValue = CanRedo();

            MemoryUndo.Insert(0, items);
            MemoryRedo.Clear();

            tryFireCanChangedEvent(oldCanUndoValue, CanUndo, CanUndoChanged);

            tryFireCanChangedEvent(oldCanRedoValue, CanRedo, CanRedoChanged);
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

        /// <summary>
        /// The new value is taken through a delegate so it is read after the collections have
        /// changed.
        /// </summary>
        private void tryFireCanChangedEvent(bool oldValue, Func<bool> getNewValue, EventHandler handler)
        {
            if (oldValue != getNewValue() && handler != null)
                handler(this, EventArgs.Empty);
        }

        protected void tryFireCanUndoChangedEvent(bool oldValue) => tryFireCanChangedEvent(oldValue, CanUndo, CanUndoChanged);
        protected void tryFireCanRedoChangedEvent(bool oldValue) => tryFireCanChangedEvent(oldValue, CanRedo, CanRedoChanged);
    }
}
