/*
 * ETAD counterpart of the EOTA total, with bolt proofs per Linear diameter and int bolt indices
 * per check, but it has no Vsl_x lookup and no selected bolt.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface ILocalFlexureOfLipsProofTotalETAD : IProof
    {
        IList<ILocalFlexureOfLipsBoltProofETAD> GetProofOfDiameter(Linear diameter);

        int GetMaxProofBoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Vsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter);
    }
}
