/*
 * Holds ICC lip-flexure bolt proofs per Linear diameter and int bolt indices for six checks.
 * Compared with the ETAD set it adds Vslx and Mu-Vsl interaction lookups, and it has no selected
 * bolt.
 */
using SellaVia.Measurement;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ILocalFlexureOfLipsProofTotalICC : IProof
    {
        IList<ILocalFlexureOfLipsBoltProofICC> GetProofOfDiameter(Linear diameter);

        int GetMaxProofBoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Vsl_BoltIndex(Linear diameter);
        int GetMaxBeta_Vslx_BoltIndex(Linear diameter);
        int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter);
        int GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(Linear diameter);
    }
}
