/*
 * Collects bolt proofs grouped by bolt diameter, keyed by the diameter in mm times 100 truncated
 * to an int. Callers add proofs to the list returned by GetProofOfDiameter, which creates an empty
 * list for an unknown diameter. The GetMax methods scan one diameter's list and return the index
 * of the bolt with the highest ratio of a given kind, or -1 for an empty list. SetIsSuccessful
 * must be called after the lists are filled, because IsSuccessful only returns the stored result.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.ICC
{
	/// <summary>
	/// Nachweis für ausgelagerte Schraubenbereiche.
	/// </summary>
	internal class LocalFlexureOfLipsProofTotal : ILocalFlexureOfLipsProofTotalICC
	{
		#region Fields

		// Int-Wert basiert auf Diameter (double in mm) * 100
		private Dictionary<int, IList<ILocalFlexureOfLipsBoltProofICC>> diameterLists =
			new Dictionary<int, IList<ILocalFlexureOfLipsBoltProofICC>>();

		private bool isSuccessful;

		#endregion Fields

		public bool IsSuccessful => isSuccessful;

		private int DiameterKey(Linear diameter)
		{
			// Truncation makes 12.345 mm and 12.349 mm both key 1234, so diameters differing by
			// less than 0.01 mm share one list.
			return (int)(diameter.Value(Linear.mm) * 100);
		}

		internal void SetIsSuccessful()
		{
			// No diameters counts as success; otherwise one diameter whose bolts all succeed is
			// enough, and an empty list counts as valid.
			isSuccessful = diameterLists.Values.Count == 0;

			foreach (var list in diameterLists.Values)
			{
				var isValid = true;

				foreach (var item in list)
				{
					isValid = item.IsSuccessful;

					if (!isValid)
						break;
				}

				if (isValid)
				{
					isSuccessful = true;
					break;
				}
			}
		}

		public int GetMaxProofBoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			// Creates an empty list for an unknown diameter so the indexer below cannot throw;
			// that empty list then yields -1.
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxListIndex = -1;
			double maxBeta = -1;

			foreach (var l in list)
			{
				// Strict comparison keeps the first bolt on ties, and the start value -1 lets any
				// non-negative ratio be chosen.
				if (l.Beta > maxBeta)
				{
					maxBeta = l.Beta;
					maxListIndex = list.IndexOf(l);
				}
			}

			return maxListIndex;
		}

		public int GetMaxBeta_Nsl_BoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxIndex = -1;
			double maxBeta = -1;

			foreach (var item in list)
			{
				if (item.BetaNsl > maxBeta)
				{
					maxBeta = item.BetaNsl;
					maxIndex = list.IndexOf(item);
				}
			}

			return maxIndex;
		}

		public int GetMaxBeta_Vsl_BoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxIndex = -1;
			double maxBeta = -1;

			foreach (var item in list)
			{
				if (item.BetaVsl > maxBeta)
				{
					maxBeta = item.BetaVsl;
					maxIndex = list.IndexOf(item);
				}
			}

			return maxIndex;
		}

		public int GetMaxBeta_Vslx_BoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxIndex = -1;
			double maxBeta = -1;

			foreach (var item in list)
			{
				if (item.BetaVsl_x > maxBeta)
				{
					maxBeta = item.BetaVsl_x;
					maxIndex = list.IndexOf(item);
				}
			}

			return maxIndex;
		}

		public int GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxIndex = -1;
			double maxBeta = -1;

			foreach (var item in list)
			{
				// For LocalFlexureOfLipsBoltProof items this value is only current after the
				// bolt's Beta or BetaInteraction has been read.
				if (item.BetaNslVslVsl_x > maxBeta)
				{
					maxBeta = item.BetaNslVslVsl_x;
					maxIndex = list.IndexOf(item);
				}
			}

			return maxIndex;
		}

		public IList<ILocalFlexureOfLipsBoltProofICC> GetProofOfDiameter(Linear diameter)
		{
			int key = DiameterKey(diameter);

			// Repeated calls with the same key return the same list instance, so additions by the
			// caller are kept.
			if (!diameterLists.ContainsKey(key))
				diameterLists.Add(key, new List<ILocalFlexureOfLipsBoltProofICC>());

			return diameterLists[key];
		}

		public int GetMaxBeta_Mu_Vsl_Interaction_BoltIndex(Linear diameter)
		{
			int key = DiameterKey(diameter);
			if (!diameterLists.ContainsKey(key))
				GetProofOfDiameter(diameter);

			var list = diameterLists[key];

			if (list == null)
				return -1;

			int maxIndex = -1;
			double maxBeta = -1;

			foreach (var item in list)
			{
				// Like BetaNslVslVsl_x, this value on LocalFlexureOfLipsBoltProof is only
				// refreshed when Beta or BetaInteraction is read.
				var b = item.BetaMsflexVslVsl_x;

				if (b > maxBeta)
				{
					maxBeta = b;
					maxIndex = list.IndexOf(item);
				}
			}

			return maxIndex;
		}
	}
}
