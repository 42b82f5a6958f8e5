/*
 * Defines a proof that reports a double Utilization together with an IOperand Symbol from the
 * formula library.
 */
using FentaVan.Formula;
using SellaVia.Data;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IUtilizationProof : IProof
    {
        double Utilization { get; }
        IOperand Symbol { get; }
    }

}
