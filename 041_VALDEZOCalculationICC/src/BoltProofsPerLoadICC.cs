/*
 * Builds one bolt proof for each candidate bolt under a single design load and keeps one of them
 * as the selected proof. Load magnitudes are passed as absolute values, so the sign of Nd, Nxd or
 * Vd does not affect the checks. During construction the first successful proof with the smallest
 * diameter is selected, and none is selected if no bolt passes. Callers can later replace the
 * selection by looking up a proof through a bolt's strength class, diameter and name.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.ICC
{
    internal class BoltProofsPerLoadICC : IBoltProofsPerLoadICC, IBoltProofsPerLoad<IBoltProofICC>, IProof
    {
        private Linear _x;
        private IList<IBoltProofICC> boltProofs;
        private IBoltProofICC selectedBoltProof;

        public BoltProofsPerLoadICC(IApplicationService applicationService, IPosition position, IDesignLoad load, IList<IBolt> boltList, ICalculationModel model)
        {
            _x = Linear.Create();
            boltProofs = new List<IBoltProofICC>();
            selectedBoltProof = null;

            _x.set_Value(Linear.mm, load.x[Linear.mm]);
            for (int i = 0; i < boltList.Count; i++)
            {
                var boltProof = new BoltProofICC(applicationService, position, boltList[i],
                    Pointload.Create(Math.Abs(load.Nd[Pointload.kN]), Pointload.kN),
                    Pointload.Create(Math.Abs(load.Nxd[Pointload.kN]), Pointload.kN),
                    Pointload.Create(Math.Abs(load.Vd[Pointload.kN]), Pointload.kN),
                    _x, model);
                boltProofs.Add(boltProof);

                // Replaces the selection only when the current one is null or strictly larger in
                // diameter, and only with a successful proof. Equal diameters therefore keep the
                // earlier bolt.
                if (selectedBoltProof is null || selectedBoltProof.Bolt.Geometry.Diameter.ValueSI > boltProof.Bolt.Geometry.Diameter.ValueSI)
                    if (boltProof.IsSuccessful)
                        selectedBoltProof = boltProof;
            }
        }

        public bool IsSuccessful
        {
            // With no selected proof the load case counts as failed.
            get { return !(selectedBoltProof is null) && selectedBoltProof.IsSuccessful; }
        }

        public IList<IBoltProofICC> BoltProofs
        {
            get { return boltProofs; }
        }

        public IBoltProofICC SelectedBoltProof
        {
            get { return selectedBoltProof; }
        }

        public Linear x
        {
            get { return _x; }
        }

        /// <summary>
        /// The true flag makes any call a compile-time error, and the body throws if it is reached
        /// anyway.
        /// </summary>
        [Obsolete("Diese Funktion wird komplett durch \"GetBoltProof\" ersetzt!", true)]
        public IBoltProofICC GetBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Diese Funktion wird komplett durch \"SetSelectedBoltProof\" ersetzt!", true)]
        public void SetSelectedBoltProofPerDiameter(Linear diameter, EBoltStrengthClass strengthClass)
        {
            throw new NotImplementedException();
        }

        public IBoltProofICC GetBoltProof(IBolt bolt)
        {
            IBoltProofICC boltProof = null;
            // A match needs the same strength class, a diameter within 0.0001 mm, and an equal
            // name. With duplicates the first in list order wins, and a null list or bolt, or no
            // match, yields null.
            if (!(boltProofs is null) && !(bolt is null))
                boltProof = boltProofs.Where(n => n.Bolt.Values.StrengthClass == bolt.Values.StrengthClass)
                    .Where(m => Math.Abs(m.Bolt.Geometry.Diameter.get_Value(Linear.mm) - bolt.Geometry.Diameter.get_Value(Linear.mm)) < 0.0001)
                    .Where(k => k.Bolt.Name.Equals(bolt.Name))
                    .FirstOrDefault();
            return boltProof;
        }

        public void SetSelectedBoltProof(IBolt bolt)
        {
            // An unmatched bolt clears the selection, which makes IsSuccessful false.
            selectedBoltProof = GetBoltProof(bolt);
        }
    }
}
