/*
 * Builds a rounded UtilizationProof from a proof that is computed lazily, or returns null when
 * there is no proof or the utilization is -1.0.
 */
using System;

using FentaVan.Extensions;
using FentaVan.Formula;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider
{
  internal abstract class AbstractUtilizationProofFactory
  {
    protected UtilizationProof createUtilizationProof<T>(
      Func<T> proofProvider,
      IOperand symbol,
      Func<T, double> utilizationProvider )
      where T : IProof
    {
      // The delegate is invoked at once, so the proof is computed before the utilization delegate
      // is null-checked.
      var proof = proofProvider.ThrowIfNull( "proofProvider" )();
      utilizationProvider.ThrowIfNull( "utilizationProvider" );

      if ( proof == null )
      {
        return null;
      }

      var instance = new UtilizationProof
      {
        Utilization = utilizationProvider( proof ),
        Symbol = symbol,
        IsSuccessful = proof.IsSuccessful
      };

      if ( instance.Utilization == -1.0 )
      {
        return null;
      }

      // Rounding comes first, so the success test sees the rounded value. For example, 0.999996
      // becomes 1.0.
      instance.RoundUtilization( 5 );
      // This overwrites the IsSuccessful value copied from the proof.
      instance.SetSuccessfullByUtilization();

      return instance;
    }
  }
}
