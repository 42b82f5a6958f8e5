namespace SellaVia.UndoRedo
{
    /// <summary>
    /// UndoRedoObserver에 대한 클래스를 정의합니다.
    /// 이 클래스의 참조에 대한 형식(<see cref="ObjectType"/>)을 반환합니다.
    /// </summary>
    /// <typeparam name="ObjectType">반환 형식</typeparam>
    /// <typeparam name="BufferType">버퍼 형식</typeparam>
    public abstract class UndoRedoObserverBase<ObjectType, BufferType>
    {
        /// <summary>
        /// Snapshot taken when a watched change starts; it is saved as the pre-change state when
        /// that change completes.
        /// </summary>
        private BufferType m_buffer;

        /// <summary>
        /// 개체를 BufferType으로 변환합니다.
        /// Save 시에 버퍼된 개체로 값을 확인합니다.
        /// </summary>
        /// <param name="obj">변환할 개체</param>
        /// <returns>변환된 개체</returns>
        protected abstract BufferType ConvertTo(ObjectType obj);

        /// <summary>
        /// Buffer 개체를 ObjectType으로 변환합니다.
        /// Undo와 Redo 시에 개체에서 사용할 형식으로 변환합니다. 
        /// </summary>
        /// <param name="buffer">변환할 버퍼</param>
        /// <returns>변환된 개체</returns>
        protected abstract ObjectType ConvertFrom(BufferType buffer);

        ///<summary>감시중인 속성 명칭 확인</summary>
        protected string m_watchingPropertyName = string.Empty;
        /// <summary>
        /// While disabled, OnNext and OnCompleted save nothing.
        /// </summary>
        private bool m_isEnabled = true;

        /// <summary>
        /// Undo/Redo를 수행할 Provider 지정
        /// </summary>
        /// <param name="provider">Undo/Redo 기능을 제공할 개체</param>

        public UndoRedoObserverBase(IUndoRedoProvider<BufferType> provider)
        {
            Provider = provider;
        }

        /// <summary>
        /// 감시할 개체
        /// </summary>
        public ObjectType Object { get; set; }

        /// <summary>
        /// Undo/Redo 기능을 제공할 Provider
        /// </summary>
        public IUndoRedoProvider<BufferType> Provider { get; private set; }

        ///<summary>Undo/Redo 기능에 대한 활성화 여부</summary>
        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set
            {
                // Only a real change of the flag resets state, so setting the same value twice
                // keeps any change that is in progress.
                if (value != IsEnabled)
                {
                    m_isEnabled = value;

                    // Turning the observer on takes a fresh snapshot; turning it off forgets the
                    // property being watched.
                    if (value && Object != null)
                        m_buffer = ConvertTo(Object);
                    else
                        m_watchingPropertyName = string.Empty;
                }
            }
        }

        /// <summary>
        /// 감시하는 속성에 대해 변경이 진행될 경우 까지 Write 작업을 지연.
        /// </summary>
        /// <param name="propertyName">속성명</param>
        public void OnNext(string propertyName)
        {
            // Only the first property to start is tracked; starts of other properties are ignored
            // until it completes.
            if (IsEnabled && string.IsNullOrEmpty(m_watchingPropertyName))
            {
                m_watchingPropertyName = propertyName;
                // The state before the change is captured now, since Object will be modified
                // before completion.
                m_buffer = ConvertTo(Object);
            }
        }

        /// <summary>
        /// 속성 변경이 완료될 경우 Write 하고 Next Stack을 초기화
        /// </summary>
        /// <param name="propertyName">속성명</param>
        public void OnCompleted(string propertyName)
        {
            // Completion of a property other than the watched one is ignored.
            if (IsEnabled && string.Equals(m_watchingPropertyName, propertyName))
            {
                // Saves the pre-change snapshot, which clears the redo history, and names the
                // entry after the property.
                Provider.Save(m_buffer, propertyName);
                m_watchingPropertyName = string.Empty;
            }
        }

        /// <summary>
        /// 저장한 이전 개체 반환
        /// </summary>
        /// <param name="obj">현재개체</param>
        /// <returns>저장된 이전 개체</returns>
        public ObjectType Undo(ObjectType obj)
        {
            // The current object is converted and handed over so a later redo can restore it.
            BufferType buffer = Provider.Undo(ConvertTo(obj));
            return buffer == null ? default(ObjectType) : ConvertFrom(buffer);
        }

        /// <summary>
        /// 저장한 다음 개체 반환
        /// </summary>
        /// <param name="obj">현재개체</param>
        /// <returns>저장된 다음 개체</returns>
        public ObjectType Redo(ObjectType obj)
        {
            BufferType buffer = Provider.Redo(ConvertTo(obj));
            return buffer == null ? default(ObjectType) : ConvertFrom(buffer);
        }

        /// <summary>
        /// 변환되기 전 개체가 매칭되는지 여부
        /// </summary>
        /// <param name="obj">비교 대상 개체</param>
        /// <param name="buffer">비교 대상 버퍼</param>
        /// <returns>같은지 여부</returns>
        public bool IsMatch(ObjectType obj, BufferType buffer)
        {
            // Compares through a round trip, so the result depends on how ObjectType defines
            // Equals.
            return Equals(obj, ConvertFrom(buffer));
        }

        /// <summary>
        /// Saves the current state right away under an empty description and drops any change in
        /// progress.
        /// </summary>
        public virtual void Store()
        {
            // Unlike OnCompleted, this saves the object as it is now, not the snapshot taken
            // before a change.
            Provider.Save(ConvertTo(Object), string.Empty);
            m_buffer = default;
            m_watchingPropertyName = string.Empty;
        }
    }
}
