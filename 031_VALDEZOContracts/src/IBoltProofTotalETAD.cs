using SellaVia.Measurement;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Gesamtschraubennachweis, welche durch diverse Schraubennachweise charakterisiert wird
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofTotalETAD : IBoltProofTotal
    {

        /// <summary>
        /// Schraubenliste mit unterschiedlichen Durchmesserabmessungen
        /// </summary>
        IList<IBoltProofsPerLoadETAD> BoltProofsPerLoad { get; }

        /// <summary>
        /// maximale Bolzenausnutzung
        /// </summary>
        IBoltProofETAD SelectedBoltProof { get; }

        /// <summary>
        /// index of maximal bolt capacity
        /// </summary>
        int SelectedBoltProofIndex { get; }

        /// <summary>
        /// Diameter of SelectedBoltProof.
        /// </summary>
        Linear SelectedBoltProofDiameter { get; }

        /// <summary>
        /// Smallest passing diameter.
        /// </summary>
        Linear MinBoltDiameterforProofIsSuccessful { get; }
        /// <summary>
        /// Largest passing diameter.
        /// </summary>
        Linear MaxBoltDiameterforProofIsSuccessful { get; }

        /// <summary>
        /// Selects the given bolt in every per-load entry.
        /// </summary>
        void SetSelectedBoltProof(IBolt bolt);

        /// <summary>
        /// Index of the load with the highest tension utilization for this bolt.
        /// </summary>
        int GetMaxBeta_Nss_BoltIndex(IBolt bolt);
        /// <summary>
        /// Index of the load with the highest shear utilization for this bolt.
        /// </summary>
        int GetMaxBeta_Vss_BoltIndex(IBolt bolt); 

        /// <summary>
        /// Index of the load with the highest interaction utilization for this bolt.
        /// </summary>
        int GetMaxBeta_Nss_Vss_Interaction_BoltIndex(IBolt bolt);
    }
}
