/*
 * Print subjects start at one, so zero names nothing that can be printed.
 */
namespace VALDEZO.Contracts
{
    public enum EPrintSubject
    {
        Result = 1,
        PartList = 2,
    }
}
