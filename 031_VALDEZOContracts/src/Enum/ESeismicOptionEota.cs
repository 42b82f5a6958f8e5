/*
 * Lists the seismic options with explicit values from one to five, so the default value zero
 * matches no member.
 */
namespace VALDEZO.Contracts.Enum
{
    public enum ESeismicOptionEota
    {
        Static_Eta = 1,
        Static_Konrad = 2,
        C1 = 3,
        C2_Eta = 4,
        C2_Konrad = 5,
    }
}
