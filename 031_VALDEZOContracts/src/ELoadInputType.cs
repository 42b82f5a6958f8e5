/*
 * Simple or complex load input; Simple is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum ELoadInputType
    {
        Simple = 0,
        Complex =1
    }
}
