using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Project
{
	/// <summary>
	/// Description of Anchors.
	/// </summary>
	public class Anchor : IAnchor
	{
		/// <summary>
		/// The position x is taken in millimetres. The proof type depends on the design code. Codes
		/// not listed leave Proof null.
		/// </summary>
		public Anchor(double x, int index, EDesignCode designCode)
		{
			this.x = Linear.Create(x, Linear.mm);
			Index = index;
			switch (designCode)
			{
				case EDesignCode.ETAG001_REV_2_2020:
				case EDesignCode.ETAG001_ANNEX_A_REV_4_2020:
				case EDesignCode.ETAG001_ANNEX_C_REV_1_2006:
				case EDesignCode.ETAG001_ANNEX_B_REV_1_2006:
					Proof = new AnchorProofETAD();
					break;

				case EDesignCode.CAN_CSA_A23_3_01:
					Proof = new AnchorProofICC();
					break;

				case EDesignCode.EOTA_TR029_2019:
				case EDesignCode.ETAG_029_REV_1_2019:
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
