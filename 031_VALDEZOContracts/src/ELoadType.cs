/*
 * Loads given as characteristic or design values; characteristic is zero.
 */
namespace VALDEZO.Contracts
{
    public enum ELoadType
    {
        characteristic = 0,
        design = 1
    }
}
