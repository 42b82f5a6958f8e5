/*
 * Holds the proofs of one point load, one per candidate bolt diameter in the order given, and
 * tracks which of them is selected; the total calculation reads these proofs and reselects them by
 * diameter.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation
{
    class FireExposureRailProofsPerLoad : IFireExposureRailProofsPerLoad
    {
        private IFireExposureRailProof selectedProof;
        private Linear _x;
        private IList<IFireExposureRailProof> proofs;

        public FireExposureRailProofsPerLoad(IValueService valueService, IPosition position, IDesignLoad load, IRail rail, IEnumerable<Linear> boltsDiameter)
        {
            // The same _x instance is passed to every proof of this load, while the forces are
            // copied into new kN values for each proof.
            _x = Linear.Create();
            proofs = new List<IFireExposureRailProof>();
            selectedProof = null;
            _x[Linear.mm] = load.x[Linear.mm];
            
            foreach (Linear boltDiameter in boltsDiameter)
            {
                FireExposureRailProof proof = new FireExposureRailProof(valueService, position, rail, boltDiameter, Pointload.Create(load.Nd[Pointload.kN], Pointload.kN), Pointload.Create(load.Nxd[Pointload.kN], Pointload.kN), Pointload.Create(load.Vd[Pointload.kN], Pointload.kN), _x);
                proofs.Add(proof);
                // The first selection is the first successful proof in candidate order; when none
                // succeeds it stays null and IsSuccessful is false.
                if(selectedProof == null && proof.IsSuccessful)
                {
                    selectedProof = proof;
                }
            }
        }

        public IList<IFireExposureRailProof> Proofs
        {
            get
            {
                return proofs;
            }
        }
        public IFireExposureRailProof SelectedProof
        {
            get
            {
                return selectedProof;
            }
        }
        public Linear x
        {
            get
            {
                return _x;
            }
        }
        public bool IsSuccessful
        {
            get
            {
                return selectedProof != null && selectedProof.IsSuccessful;
            }
        }
        /// <summary>
        /// Matches diameters within 0.0001 mm and returns the first match. It returns null when the
        /// diameter is null or is not among the candidates.
        /// </summary>
        public IFireExposureRailProof GetProofPerDiameter(Linear diameter)
        {
            IFireExposureRailProof result = null;
            if(proofs != null && diameter != null)
            {
                for (int i = 0; i < proofs.Count; i++)
                {
                    if(System.Math.Abs(proofs[i].BoltDiameter[Linear.mm] - diameter[Linear.mm]) < 0.0001)
                    {
                        result = proofs[i];
                        break;
                    }
                }
            }
            return result;
        }
        public void SetSelectedProofPerDiameter(Linear diameter)
        {
            // A diameter with no proof sets the selection to null, which makes IsSuccessful false.
            selectedProof = GetProofPerDiameter(diameter);
        }
    }
}
