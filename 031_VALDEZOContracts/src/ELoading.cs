/*
 * Static, seismic or accidental loading; Static is zero and so is the default.
 */
namespace VALDEZO.Contracts
{
    public enum ELoading
    {
        Static = 0,
        Seismic = 1,
        Accidential = 2
    }
}
