namespace VALDEZO.Project.Factories
{
	using VALDEZO.Contracts;

	/// <summary>
	/// This class is the proof factory.
	/// </summary>
	internal class ProofFactory
	{
		/// <summary>
		/// This get's the rail proof.
		/// </summary>
		/// <returns>The rail proof.</returns>
		public IRailProof getRailProof()
		{
			// Always returns null.
			return null;
		}
	}
}
