/*
 * Declares a factory contract that returns one string array of proof entries for each of six proof
 * categories.
 */
namespace VALDEZO.Printing.Overview
{
    public interface IProofOverviewBlockFactory
    {
        string[] GetScrewProofs();
        string[] GetChannelProofs();
        string[] GetConcreteProofs();
        string[] GetReinforcementProofs();
        string[] GetFireExposureProofs();
        string[] GetFatiqueLoadingProofs();
    }
}
