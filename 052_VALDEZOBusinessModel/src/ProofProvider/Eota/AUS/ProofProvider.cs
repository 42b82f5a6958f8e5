/*
 * Builds a proof resolver and a symbol resolver from the service container, then a utilization
 * proof factory fed with both, and exposes the symbol resolver to callers.
 */
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eota.AUS
{
	internal sealed class ProofProvider : global::VALDEZO.BusinessModel.ProofProvider.Eota.ProofProvider, IProofProviderEotaAus, IProofProviderEota, IProofProvider
	{
		public ProofProvider(IApplicationService serviceContainer)
			: base(serviceContainer)
		{
			m_proofResolver = new ProofResolver(serviceContainer);
			m_symbolResolver = new SymbolResolver();
			m_utilizationFactory = new UtilizationProofFactory(m_proofResolver, m_symbolResolver);
		}

		public ISymbolResolver SymbolResolver => m_symbolResolver;
	}
}
