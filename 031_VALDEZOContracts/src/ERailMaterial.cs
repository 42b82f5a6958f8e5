/*
 * Rail materials numbered one to five; these numbers differ from EBoltMaterial, for example A4.
 */
namespace VALDEZO.Contracts
{
    public enum ERailMaterial
    {
        fv = 1,
        A4 = 2,
        HCR = 3,
        A2 = 4,
        D4 = 5,
    }
}
