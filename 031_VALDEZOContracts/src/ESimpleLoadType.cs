/*
 * A single load or a load pair for simple input; SingleLoad is zero.
 */
namespace VALDEZO.Contracts
{
    public enum ESimpleLoadType
    {
        SingleLoad = 0,
        LoadPair = 1
    }
}
