/*
 * Narrows the generic per-load collection to EOTA proofs and moves lookup and selection to methods
 * that take a whole IBolt.
 */
using SellaVia.Measurement;
using System;

namespace VALDEZO.Contracts
{
    public interface IBoltProofsPerLoadEOTA : IBoltProofsPerLoad<IBoltProofEOTA>
    {
        IBoltProofEOTA GetBoltProof(IBolt bolt);
        void SetSelectedBoltProof(IBolt bolt);


        /// <summary>
        /// These redeclarations hide the base members, and error: true turns any call made through
        /// this interface into a compile error.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetBoltProof\" ersetzt!", error: true)]
        IBoltProofEOTA GetBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass);
        [Obsolete("Diese Funktion wird komplett durch \"SetSelectedBoltProof\" ersetzt!", error: true)]
        void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass);
    }
}
