namespace VALDEZO.Contracts
{
    public enum EProgramMode
    {
        /// <summary>
        /// No explicit values, so member order fixes the numbers.
        /// </summary>
        Default,
        ValdeVikUIVisible,
        ValdeVikUIHide
    }
}
