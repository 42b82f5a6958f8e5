/*
 * Figure numbers one to four; zero is not a named member.
 */
namespace VALDEZO.Contracts
{
    public enum EFigure
    {
        F1 = 1,
        F2 = 2,
        F3 = 3,
        F4 = 4
    }
}
