/*
 * Declares three intended-use options; they are unnumbered, so ETA is zero and ZiE is two.
 */
namespace VALDEZO.Contracts.Enum
{
    public enum EIntendedUse
    {
        ETA,
        EvaluationReport,
        ZiE
    }
}
