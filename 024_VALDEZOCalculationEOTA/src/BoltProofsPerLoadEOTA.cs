/*
 * Runs one BoltProofEOTA per candidate bolt for a single design load and keeps all of them,
 * preselecting the passing bolt with the smallest diameter. Callers can later look up a proof by
 * strength class, diameter, name and, when Rail is set, rail profile, and make it the selected
 * one. IsSuccessful then reflects whichever proof is selected.
 */
using SellaVia.Measurement;
using static SellaVia.Measurement.Linear;
using static SellaVia.Measurement.Pointload;
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// Die Klasse enthält die Schraubennachweise für eine Lastposition.
    /// </summary>
    class BoltProofsPerLoadEOTA : IBoltProofsPerLoadEOTA
    {
        #region Felder

        /// <summary>
        /// Holds a copy of the load's position; each proof is given this object and copies its
        /// value.
        /// </summary>
        Linear _x = Linear.Create();
        IList<IBoltProofEOTA> boltProofs = new List<IBoltProofEOTA>();
        IBoltProofEOTA selectedBoltProof = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor der Klasse.
        /// </summary>
        /// <param name="position">Lastposition</param>
        /// <param name="load">Last</param>
        /// <param name="boltList">Liste der Schraubenarten</param>
        /// <param name="model">Berechnungsmodell</param>
        public BoltProofsPerLoadEOTA(IApplicationService applicationService, IPosition position, IDesignLoad load, IList<IBolt> boltList, ICalculationModel model)
        {
            _x.set_Value(mm, load.x[mm]);

            for (int i = 0; i < boltList.Count; i++)
            {
                // Only magnitudes reach the bolt proof, because Math.Abs drops the signs of the
                // tension and both shear loads.
                var proof = new BoltProofEOTA(applicationService, position, boltList[i],
                    Pointload.Create(Math.Abs(load.Nd[kN]), kN), Pointload.Create(Math.Abs(load.Nxd[kN]), kN), Pointload.Create(Math.Abs(load.Vd[kN]), kN), _x, model);

                boltProofs.Add(proof);

                // A candidate replaces the selection only if it is strictly thinner and passes
                // both its own proof and the lips proof. The thinnest passing bolt therefore wins,
                // the first one in boltList stays among equal diameters, and the selection stays
                // null when none passes.
                if (selectedBoltProof == null || selectedBoltProof.Bolt.Geometry.Diameter.ValueSI > proof.Bolt.Geometry.Diameter.ValueSI)
                    if (proof.IsSuccessful && proof.IsLipsProofSuccessful)
                        selectedBoltProof = proof;
            }
        }

        /// <summary>
        /// Gibt an, ob der Nachweis erfolgreich ist.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                // False when no bolt passed in the constructor, or when SetSelectedBoltProof found
                // no match.
                return selectedBoltProof != null && selectedBoltProof.IsSuccessful;
            }
        }

        /// <summary>
        /// Die Nachweise für die einzelnen Schraubenmöglichkeiten.
        /// </summary>
        public IList<IBoltProofEOTA> BoltProofs
        {
            get
            {
                return this.boltProofs;
            }
        }

        public IBoltProofEOTA SelectedBoltProof
        {
            get
            {
                return this.selectedBoltProof;
            }
        }
        #endregion

        /// <summary>
        /// Der Abstand von Nullpunkt
        /// </summary>
        public Linear x
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// Profil für das gerade ein Nachweis erstellt wird.
        /// </summary>
        public IRail Rail { get; set; }



        /// <summary>
        /// Marked obsolete as an error, so any call fails to compile; the body only throws.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetBoltProof\" ersetzt!", true)]
        public IBoltProofEOTA GetBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Diese Funktion wird komplett durch \"SetSelectedBoltProof\" ersetzt!", true)]
        public void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
        {
            throw new NotImplementedException();
        }


        public IBoltProofEOTA GetBoltProof(IBolt bolt)
        {
            IBoltProofEOTA foundBoltProof = null;

            if (boltProofs != null && bolt != null)
            {
                // Diameters are compared in mm within 0.0001. Profile names are compared only when
                // Rail is set. The first match in constructor order is returned, or null when
                // nothing matches.
                foundBoltProof = boltProofs
                    .Where(n => n.Bolt.Values.StrengthClass == bolt.Values.StrengthClass)
                    .Where(m => Math.Abs(m.Bolt.Geometry.Diameter[mm] - bolt.Geometry.Diameter[mm]) < 0.0001)
                    .Where(k => k.Bolt.Name.Equals(bolt.Name) && (this.Rail == null || k.Bolt.Rail.Profile.Name == this.Rail.Profile.Name))
                    .FirstOrDefault();
            }

            return foundBoltProof;
        }

        public void SetSelectedBoltProof(IBolt bolt)
        {
            // Takes the lookup result as it is, so a failing proof or null can become the
            // selection.
            this.selectedBoltProof = GetBoltProof(bolt);
        }
    }
}
