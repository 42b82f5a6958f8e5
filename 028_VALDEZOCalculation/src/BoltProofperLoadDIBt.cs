/*
 * Builds one BoltProofDIBt per bolt of the rail for a single load and selects the first one that
 * succeeds, in rail order. Callers can later replace that selection by diameter, and overall
 * success reflects only the selected proof.
 */
using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
namespace VALDEZO.Calculation {
	
	class BoltProofperLoadDIBt : IBoltProofperLoadDIBt {

		IBoltProofDIBt selectedProof;
		IList<IBoltProofDIBt> proofs;
		Linear _x;
		public BoltProofperLoadDIBt (IApplicationService applicationService, IPosition position, IDesignLoad load, IRail rail) {
			proofs = new List<IBoltProofDIBt> ();
			_x = Linear.Create ();
			selectedProof = null;

			_x [Linear.mm] = load.x [Linear.mm];

			foreach (var bolt in rail.Bolts){
				// Every proof receives this same _x instance.
				var p = new BoltProofDIBt (applicationService, position, bolt, _x, load);
				proofs.Add (p);
				// Later successful bolts are still added to the list but do not replace the first
				// selection.
				if (selectedProof == null && p.IsSuccessful) {
					selectedProof = p;
				}
			}
		}

		public bool IsSuccessful {
			get {
				return selectedProof != null && selectedProof.IsSuccessful;
			}
		}
		public IList<IBoltProofDIBt> Proofs {
			get {
				return this.proofs;
			}
		}

		public IBoltProofDIBt SelectedProof {
			get {
				return this.selectedProof;
			}
		}

		public Linear x {
			get {
				return this._x;
			}
		}


		/// <summary>
		/// Diameters match within 0.0001 mm and the first match wins; a null diameter or no match
		/// returns null.
		/// </summary>
		public IBoltProofDIBt GetProofPerDiameter (Linear diameter) {
			IBoltProofDIBt p = null;
			if (proofs != null && diameter != null) {
				for (int j = 0; j < proofs.Count; j++) {
					if (Math.Abs (proofs [j].Bolt.Geometry.Diameter [Linear.mm] - diameter [Linear.mm]) < 0.0001) {
						p = proofs [j];
						break;
					}
				}
			}
			return p;
		}

		/// <summary>
		/// A diameter with no matching proof clears the selection, and IsSuccessful then becomes
		/// false.
		/// </summary>
		public void SetSelectedProofPerDiameter (Linear diameter) {
			selectedProof = GetProofPerDiameter (diameter);
		}
	}
}
