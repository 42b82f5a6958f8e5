/*
 * Picks the proof with the highest utilization from a list that a subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FentaVan.Formula;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider
{
  internal abstract  class AbstractProofProvider : IProofProvider
  {
    protected abstract List<IUtilizationProof> GetProofList();



    public IUtilizationProof GetDecisiveProof()
    {
      // Sorting in ascending order and then reversing puts the largest utilization first. Nulls
      // are dropped, so an empty or all-null list gives null, and on a tie the later list entry
      // wins.
      return
        GetProofList()
          .Where( proof => proof != null )
          .OrderBy( p => p.Utilization )
          .Reverse()
          .FirstOrDefault();
    }
  }
}
