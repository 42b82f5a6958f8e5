/*
 * The DIBt rail proof holds a validation proof, a list of proof points and a bolt proof total, and
 * setters can replace all three.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IRailProofDIBt : IRailProof
    {
        IRailValidationProof ValidationProof { get; set; }
        IList<IRailProofPoint> ProofPoints { get; set; }
        IBoltProofTotalDIBt BoltProofTotal { get; set; }
    }
}
