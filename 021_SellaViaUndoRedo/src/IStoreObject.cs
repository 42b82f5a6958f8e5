namespace SellaVia.UndoRedo
{
    /// <summary>
    /// 되돌리기/재실행에 지원하는 개체의 인터페이스 정의
    /// </summary>
    public interface IStoreObject<T>
    {
        /// <summary>
        ///  개체의 이력을 설명합니다.
        /// </summary>
        string Description { get; }
        /// <summary>
        ///  관리하고 있는 개체
        /// </summary>
        T Store { get; }
    }
}
