/*
 * Holds EOTA lip-flexure bolt proofs listed per Linear diameter. Each GetMax method takes the same
 * diameter and returns an int bolt index for one check. SelectedBolt is the only writable member.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface ILocalFlexureOfLipsProofTotalEOTA : IProof
    {
        IList<ILocalFlexureOfLipsBoltProofEOTA> GetProofOfDiameter(Linear diameter);

        int GetMaxProofBoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Vsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Vsl_x_BoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter);
        IBolt SelectedBolt { get; set; }
    }
}
