/*
 * Defines a value kernel that returns doubles looked up by profile name, with boolean flags for
 * rail pairs, reinforced concrete and load pairs.
 */
namespace VALDEZO.Contracts.ValueKernels
{
    public interface IValueKernelDIBt : IValueKernel
    {
        double getCmin_s(string profileName, bool railPairUsed, bool isReinforcedConcrete);
        double getEmin(string profileName, bool railPairUsed, bool isReinforcedConcrete);
        double getAmin(string profileName, bool isReinforcedConcrete);
        /// <summary>
        /// getHmin takes a double argument in place of the boolean flags the other lookups use.
        /// </summary>
        double getHmin(string profileName, double c);
        /// <summary>
        /// The lowercase get prefix differs from the usual .NET method naming used elsewhere in
        /// these contracts.
        /// </summary>
        double getminLoadDistance(string profileName, bool isLoadPair);
    }
}
