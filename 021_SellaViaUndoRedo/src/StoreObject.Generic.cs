namespace SellaVia.UndoRedo
{
    /// <summary>
    /// 저장할 개체 및 메모를 정의합니다.
    /// </summary>
    internal class StoreObject<T> : IStoreObject<T>
    {
        /// <summary>
        /// Pairs a typed saved state with the reason it was saved.
        /// </summary>
        public StoreObject(T obj, string description)
        {
            Store = obj;
            Description = description;
        }

        /// <summary>
        /// 개체를 Store 해야 하는 사유를 나타냅니다.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// 버퍼된 개체 정의
        /// </summary>
        public T Store { get; private set; }

        /// <summary>
        /// 문자형으로 Return
        /// Logging 시 가독성을 좋게하기 위해 Description만 return 한다.
        /// </summary>
        public override string ToString()
        {
            // Returns only the description so log output stays readable whatever T is.
            return Description;
        }
    }
}
