/*
 * Values are powers of two, so fatigue and fire-exposure proofs can be combined.
 */
namespace VALDEZO.Contracts
{
    public enum EAdditionalLoadProof
    {
        None = 0,
        FatigueLoading = 1 << 0,
        FireExposureR60 = 1 << 1,
        FireExposureR90 = 1 << 2
    }
}
