/*
 * Generic per-load collection of bolt proofs of type T, with a selected proof and with lookup and
 * selection by diameter and strength class.
 */
using SellaVia.Measurement;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofsPerLoad<T> : IProof where T : IBoltProof
    {
        T SelectedBoltProof { get; }

        Linear x { get; }

        IList<T> BoltProofs { get; }

        T GetBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass);


        void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass);
    }
}
