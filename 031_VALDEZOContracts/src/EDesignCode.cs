/*
 * Design codes numbered from one; zero does not name any code.
 */
namespace VALDEZO.Contracts
{
    public enum EDesignCode
    {
        ETAD = 1,
        DiBt = 2,
        ICC = 3,
        ETACN = 4,
        EOTA = 5,
        ETAAUS = 6,
        EOTAAUS = 7
    }
}
