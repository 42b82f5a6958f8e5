/*
 * Collects the DIBt bolt proofs for one load and exposes one of them as the selected proof.
 */
using SellaVia.Measurement;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofperLoadDIBt : IProof
    {
        IBoltProofDIBt SelectedProof { get; }

        Linear x { get; }

        IList<IBoltProofDIBt> Proofs { get; }

        IBoltProofDIBt GetProofPerDiameter(Linear diameter);
        /// <summary>
        /// Takes only a diameter, unlike IBoltProofsPerLoad, which also needs a strength class.
        /// </summary>
        void SetSelectedProofPerDiameter(Linear diameter);
    }
}
