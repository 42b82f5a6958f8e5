/*
 * Adds an ISymbolResolver, from the business-model namespace, to the EOTA provider.
 */
using VALDEZO.BusinessModel.ProofProvider.Eota;

namespace VALDEZO.Contracts
{
    public interface IProofProviderEotaAus : IProofProviderEota
    {
        ISymbolResolver SymbolResolver { get; }
    }
}
