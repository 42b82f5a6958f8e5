using SellaVia.Measurement;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Gesamtschraubennachweis, welche durch diverse Schraubennachweise charakterisiert wird
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofTotalDIBt : IProof
    {

        /// <summary>
        /// Schraubenliste mit unterschiedlichen Durchmesserabmessungen
        /// </summary>
        IList<IBoltProofperLoadDIBt> ProofsPerLoad { get; }

        /// <summary>
        /// maximale Bolzenausnutzung
        /// </summary>
        IBoltProofDIBt SelectedProof { get; }

        /// <summary>
        /// index of maximal bolt capacity
        /// </summary>
        int SelectedProofIndex { get; }

        /// <summary>
        /// Diameter of SelectedProof.
        /// </summary>
        Linear SelectedProofDiameter { get; }

        /// <summary>
        /// Smallest diameter whose proof passes across all loads.
        /// </summary>
        Linear MinBoltDiameterforProofIsSuccessful { get; }
        /// <summary>
        /// Largest diameter whose proof passes across all loads.
        /// </summary>
        Linear MaxBoltDiameterforProofIsSuccessful { get; }

        /// <summary>
        /// Moves the selection to the given diameter for every load.
        /// </summary>
        void SetSelectedProofPerDiameter(Linear diameter);
        /// <summary>
        /// Index of the load whose proof has the highest utilization at this diameter.
        /// </summary>
        int GetMaxBetaBoltIndex(Linear diameter);
    }
}
