using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SellaVia.UndoRedo
{
    /// <summary>
    /// 개체를 감시하고 Undo/Redo 할 대상을 플로리에 저장
    /// </summary>
    /// <typeparam name="T">Undo/Redo 대상 Object</typeparam>
    public class UndoRedoSerializationObserver<T> : UndoRedoObserverBase<T, byte[]>
    {
        /// <summary>
        /// T and everything it references must be marked serializable, or Serialize throws.
        /// </summary>
        private BinaryFormatter m_formatter = new BinaryFormatter();

        /// <summary>
        /// 저장 대상을 지정하고 Undo/Redo 대상을 지정
        /// </summary>
        /// <param name="provider">Undo/Redo 기능을 제공할 프로바이더</param>
        public UndoRedoSerializationObserver(IUndoRedoProvider<byte[]> provider) : base(provider){ }

        /// <summary>
        /// 개체 형식을 바이트 배열로 변환
        /// </summary>
        /// <param name="obj">변환대상</param>
        /// <returns>변환된 배열</returns>
        protected override byte[] ConvertTo(T obj)
        {
            byte[] returnValue = null;
            using (var ms = new MemoryStream())
            {
                // Each snapshot is a full serialized copy, so later edits to the live object do
                // not alter saved states.
                m_formatter.Serialize(ms, obj);
                // GetBuffer returns the stream's whole internal array, which may be longer than
                // the written data.
                returnValue = ms.GetBuffer();
            }
            return returnValue;
        }

        /// <summary>
        /// 버퍼 형식 Object로 역직렬화
        /// </summary>
        /// <param name="buffer">변환대상</param>
        /// <returns>변환된 Object</returns>
        protected override T ConvertFrom(byte[] buffer)
        {
            T returnValue = default;
            using (var ms = new MemoryStream(buffer))
            {
                // The new stream already starts at position 0, so this seek changes nothing.
                ms.Seek(0, SeekOrigin.Begin);
                returnValue = (T)m_formatter.Deserialize(ms);
            }
            return returnValue;
        }
    }
}
