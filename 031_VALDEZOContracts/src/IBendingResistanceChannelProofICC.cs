/*
 * Extends the channel bending proof with ICC-specific moment values, a Beta ratio and a list of
 * IRailMaxMperLoad entries per load.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IBendingResistanceChannelProofICC: IBendingResistanceChannelProof
    {
        #region Properties

         PointMoment Msflex { get; }

         double Phi_Msflex { get; }

         PointMoment Phi_x_Msflex { get; }

         double Beta { get; }

        List<IRailMaxMperLoad> MaxMperLoads { get; }
        #endregion Properties
    }
}
