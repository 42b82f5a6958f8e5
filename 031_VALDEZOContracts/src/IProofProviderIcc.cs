/*
 * Extends IProofProvider with pairs of members for most checks: an IOperand property that exposes
 * the value and a GetUtilizationOfProof_ method that returns the matching IUtilizationProof.
 * Suffixed variants such as Vcp_x or Vcb_x1 are separate members with their own pair, not views of
 * the base check. A few operands have no utilization getter, so they can only be read as values.
 */
using FentaVan.Formula;

namespace VALDEZO.Contracts
{
    public interface IProofProviderIcc : IProofProvider
    {
        IOperand Np { get; }
        IUtilizationProof GetUtilizationOfProof_Np();

        /// <summary>
        /// Nsb and Ncb_x have no getter of their own; in this group only Ncb has a utilization
        /// method.
        /// </summary>
        IOperand Ncb { get; }
        IOperand Nsb { get; }
        IOperand Ncb_x { get; }
        IUtilizationProof GetUtilizationOfProof_Ncb();

        IOperand Nsa { get; }
        IOperand Nsc { get; }
        IUtilizationProof GetUtilizationOfProof_Nsa();
        IUtilizationProof GetUtilizationOfProof_Nsc();

        IOperand Vcp { get; }
        IOperand Vcp_x { get; }
        IUtilizationProof GetUtilizationOfProof_Vcp();
        IUtilizationProof GetUtilizationOfProof_Vcp_x();

        IOperand Vsa { get; }
        IOperand Vsa_x { get; }
        IUtilizationProof GetUtilizationOfProof_Vsa();
        IUtilizationProof GetUtilizationOfProof_Vsa_x();

        /// <summary>
        /// Here the getter is declared between the Vsc operand and its _x variant, so member order
        /// does not always follow the pairing.
        /// </summary>
        IOperand Vsc { get; }
        IUtilizationProof GetUtilizationOfProof_Vsc();
        IOperand Vsc_x { get; }
        IUtilizationProof GetUtilizationOfProof_Vsc_x();

        IOperand Vcb { get; }
        IOperand Vcb_x { get; }
        IOperand Vcb_x1 { get; }
        IUtilizationProof GetUtilizationOfProof_Vcb();
        IUtilizationProof GetUtilizationOfProof_Vcb_x();
        IUtilizationProof GetUtilizationOfProof_Vcb_x1();

        IOperand Vcb90 { get; }
        IUtilizationProof GetUtilizationOfProof_Vcb90();

        /// <summary>
        /// This interaction operand has no GetUtilizationOfProof_ counterpart, unlike every other
        /// interaction member in this interface.
        /// </summary>
        IOperand NcbVcpInteraction { get; }

        /// <summary>
        /// The name lists the checks joined in one interaction: Nsa with Nsc, Vsa with Vsc, and
        /// Vsa_x with Vsc_x.
        /// </summary>
        IOperand NsaNsc_VsaVsc_VsaxVscxInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_NsaNsc_VsaVsc_VsaxVscxInteraction();

        IOperand NncVncyVncxInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_NncVncyVncxInteraction();

        IOperand BendingResistance { get; }
        IUtilizationProof GetUtilizationOfProof_BendingResistance();

        IOperand NslMslVslInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_NslMslVslInteraction();

        IOperand Nsl { get; }
        IUtilizationProof GetUtilizationOfProof_Nsl();

        IOperand Vsl { get; }
        IOperand Vsl_x { get; }
        IUtilizationProof GetUtilizationOfProof_Vsl();
        IUtilizationProof GetUtilizationOfProof_Vsl_x();

        IOperand NslVslInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_NslVslInteraction();

        IOperand Nss { get; }
        IUtilizationProof GetUtilizationOfProof_Nss();

        IOperand Vss { get; }
        IUtilizationProof GetUtilizationOfProof_Vss();

        IOperand NssVssInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_NssVssInteraction();

        IOperand MuMsflexVslInteraction { get; }
        IUtilizationProof GetUtilizationOfProof_MuMsflexVslInteraction();

        IOperand VssM { get; }
        IUtilizationProof GetUtilizationOfProof_VssM();
    }
}
