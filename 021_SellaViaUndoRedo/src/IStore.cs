using SellaVia.Common;
using System.Collections.Generic;

namespace SellaVia.UndoRedo
{
    /// <summary>
    /// Undo/Redo에 기능을 제공하는 스토어 인터페이스
    /// </summary>
    public interface IStore<T> : INotifyCanUndoRedoChanged
    {
        /// <summary>
        /// 되돌리기 대상이 되는 이력입니다.
        /// </summary>
        IEnumerable<IStoreObject<T>> MemoryUndo { get; }

        /// <summary>
        /// 재실행 대상이 되는 이력입니다.
        /// </summary>
        IEnumerable<IStoreObject<T>> MemoryRedo { get; }

        /// <summary>
        /// 개체를 저장합니다.
        /// </summary>
        /// <param name="obj">저장할 개체</param>
        /// <param name="description">저장 설명</param>
        void Save(T obj, string description);

        /// <summary>
        /// 개체를 되돌릴 수 있는지 확인합니다. True인 경우 되돌릴 수 있습니다.
        /// </summary>
        bool CanUndo();

        /// <summary>
        /// 개체를 재실행할 수 있는지 확인합니다. True인 경우 재실행 할 수 있습니다.
        /// </summary>
        bool CanRedo();
    }
}
