/*
 * Builds the root provider that maps each proof-provider interface and concrete type to one shared
 * instance. One instance is created for each of the Eta, Eota, Eota AUS and Icc families, each
 * from the same application service. Lookups go through the HashTableProvider base, so asking for
 * any type not registered here throws.
 */
using FentaVan.Extensions;

using VALDEZO.BusinessModel.ProofProvider.Eota.AUS;
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider
{
  internal class ProofProvider: HashTableProvider
  {
    public ProofProvider(IApplicationService serviceContainer)
    {
      // The first ThrowIfNull already rejects null, so the later checks and the Icc call never
      // receive null.
      this.registerEta( serviceContainer.ThrowIfNull( "serviceContainer" ) );
      this.registerEota( serviceContainer.ThrowIfNull( "serviceContainer" ) );
      this.registerEotaAus( serviceContainer.ThrowIfNull( "serviceContainer" ) );
      this.registerIcc( serviceContainer );
    }



    protected void registerEta( IApplicationService serviceContainer )
    {
      // The same instance is registered under both its interface and its concrete type, so either
      // lookup returns that one object.
      var p = new Eta.ProofProvider( serviceContainer );
      this.RegisterService<IProofProviderEta>( p );
      this.RegisterService<Eta.ProofProvider>( p );
    }

    protected void registerEota( IApplicationService serviceContainer )
    {
      var p = new Eota.ProofProvider( serviceContainer );
      this.RegisterService<IProofProviderEota>( p );
      this.RegisterService<Eota.ProofProvider>( p );
    }

    protected void registerEotaAus( IApplicationService serviceContainer )
    {
      var p = new Eota.AUS.ProofProvider( serviceContainer );
      this.RegisterService<IProofProviderEotaAus>( p );
      this.RegisterService<Eota.AUS.ProofProvider>( p );
    }

    protected void registerIcc( IApplicationService serviceContainer )
    {
      var p = new Icc.ProofProvider( serviceContainer );
      this.RegisterService<IProofProviderIcc>( p );
      this.RegisterService<Icc.ProofProvider>( p );
    }
  }
}
