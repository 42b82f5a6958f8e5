/*
 * Normal or light concrete; Normal is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum EConcreteWeight
    {
        Normal = 0,
        Light = 1
    }
}
