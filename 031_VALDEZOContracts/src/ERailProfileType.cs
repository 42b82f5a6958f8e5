/*
 * Smooth or toothed rail profiles, numbered from one.
 */
namespace VALDEZO.Contracts
{
    public enum ERailProfileType
    {
        Smooth = 1,
        Toothed = 2
    }
}
