/*
 * Max-effect options: None is zero, followed by Abs and three proof names.
 */
namespace VALDEZO.Contracts
{
    public enum EMaxEffect
    {
        None = 0,
        Abs = 1,
        N_cp = 2,
        N_sc = 3,
        N_c = 4
    }
}
