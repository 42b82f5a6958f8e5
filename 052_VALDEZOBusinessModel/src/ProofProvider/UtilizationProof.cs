/*
 * A mutable utilization result that can round its value and derive its success flag from a global
 * stress limit.
 */
using System;
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider
{
  internal class UtilizationProof : IUtilizationProof
  {
    #region IUtilizationProof Members

    public double Utilization { get; set; }

    public FentaVan.Formula.IOperand Symbol { get; set; }

    public bool IsSuccessful { set; get; }

    public void RoundUtilization( int digits )
    {
      this.Utilization = Math.Round( this.Utilization, digits );
    }

    public void SetSuccessfullByUtilization()
    {
      // The comparison is strict less-than, so a utilization exactly equal to the limit counts as
      // failed.
      this.IsSuccessful = this.Utilization < ProgramProperties.MaxStressUtilization;
    }

    #endregion
  }
}
