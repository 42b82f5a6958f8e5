/*
 * Declares an empty public class with no members or behavior.
 */
namespace VALDEZO.PARTcommunity
{
    public class Class1
    {
    }
}
