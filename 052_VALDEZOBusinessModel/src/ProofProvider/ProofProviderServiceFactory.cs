/*
 * Returns a new ProofProviderService on each call. Its proofs become available only after
 * OnApplicationServiceLoadFinished runs.
 */
using SellaVia.Common;

namespace VALDEZO.BusinessModel.ProofProvider
{
  public class ProofProviderServiceFactory : IServiceFactory
  {
    #region IServiceFactory Members

    public IService CreateService()
    {
      return new ProofProviderService();
    }

    #endregion IServiceFactory Members
  }
}
