/*
 * Wraps the root ProofProvider as an application service and passes GetService through to it. The
 * provider is created only in OnApplicationServiceLoadFinished.
 */
using System;

using FentaVan.Extensions;

using SellaVia.Common;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider
{
  internal sealed class ProofProviderService : IProofProviderService
  {
    #region private members

    private IServiceProvider m_proofProvider;

    #endregion private members

    #region ctr

    public ProofProviderService() { }

    ~ProofProviderService()
    {
      Dispose();
    }
    #endregion ctr



    #region IService Members

    /// <summary>
    /// The full type name serves as the service name.
    /// </summary>
    public string Name => GetType().FullName;

    #endregion IService Members

    #region Implementation of IServiceProvider

    public object GetService( Type serviceType )
    {
      // This must not be called before OnApplicationServiceLoadFinished, because m_proofProvider
      // is still null until then.
      return m_proofProvider.GetService( serviceType );
    }

    #endregion

    #region Implementation of IDisposable

    public void Dispose()
    {
      if ( m_proofProvider == null )
      {
        m_proofProvider = null;
      }

      GC.SuppressFinalize( this );
    }

    #endregion

    #region Implementation of IProofProviderService

    public void OnApplicationServiceLoadFinished( IApplicationService sender )
    {
      // Each call replaces the provider with a new one, which builds all four proof providers
      // again.
      m_proofProvider = new ProofProvider( sender.ThrowIfNull( "sender" ) );
    }

    #endregion
  }
}
