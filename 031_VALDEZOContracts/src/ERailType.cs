/*
 * Rail type values are 1, 2 and 4, so 3 is not used.
 */
namespace VALDEZO.Contracts
{
    public enum ERailType
    {
        VALDEZO = 1,
        HZA = 2,
        HZADyn = 4
    }
}
