/*
 * Represents one anchor at position x, given in millimetres, with an index, and picks its proof
 * object from the design code passed to the constructor.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
	/// <summary>
	/// Description of Anchors.
	/// </summary>
	public class Anchor : IAnchor
	{
		public Anchor(double x, int index, EDesignCode designCode)
		{
			this.x = Linear.Create(x, Linear.mm);
			Index = index;
			// Design codes not listed in this switch leave Proof null.
			switch (designCode)
			{
				case EDesignCode.ETAD:
				case EDesignCode.DiBt:
				case EDesignCode.ETACN:
				case EDesignCode.ETAAUS:
					Proof = new AnchorProofETAD();
					break;

				case EDesignCode.ICC:
					Proof = new AnchorProofICC();
					break;

				case EDesignCode.EOTA:
				case EDesignCode.EOTAAUS:
					Proof = new AnchorProofEOTA();
					break;
			}
		}

		public IAnchorProof Proof { get; set; }

		public Linear x { get;private set; }

		public IAnchorProperties Properties
		{
			get;
			internal set;
		}

		public int Index { get; private set; }
	}
}
