/*
 * Declares the formula operands from FentaVan.Formula, named after the proofs that IProofResolver
 * and IUtilizationProofFactory return. LatexOperand is one IOperand that carries a LaTeX string.
 * Every member is a get-only property, so an implementation decides whether operands are created
 * on each read or shared.
 */
using FentaVan.Formula;

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    public interface ISymbolResolver
    {
        IOperand AnchorSymbol_DeltaNRda { get; }

        IOperand AnchorSymbol_Nc { get; }

        IOperand AnchorSymbol_Ncp { get; }

        IOperand AnchorSymbol_Nsp { get; }

        IOperand AnchorSymbol_Ncb { get; }

        /// <summary>
        /// The interaction operands are split finer than the proofs: there are separate operands
        /// for Vc90, Vc and Vcp, and for Vcp with and without reinforcement, where IProofResolver
        /// has one combined interaction proof.
        /// </summary>
        IOperand AnchorSymbol_NcVc90Interaction { get; }

        IOperand AnchorSymbol_NcVcInteraction { get; }

        IOperand AnchorSymbol_NcVcpInteraction { get; }

        IOperand AnchorSymbol_NcVcpInteraction_WithReinforcement { get; }

        IOperand AnchorSymbol_NcVcpInteraction_WithoutReinforcement { get; }

        IOperand AnchorSymbol_Nfia { get; }

        IOperand AnchorSymbol_NfiaVfiaInteraction { get; }

        IOperand AnchorSymbol_Nsc { get; }

        IOperand AnchorSymbol_NsacVsacInteraction { get; }

        IOperand AnchorSymbol_Vc { get; }

        IOperand AnchorSymbol_Vc_x { get; }

        IOperand AnchorSymbol_Vc90 { get; }

        IOperand AnchorSymbol_Vc90_x { get; }

        IOperand AnchorSymbol_Vcp { get; }

        IOperand AnchorSymbol_Vcp_x { get; }

        IOperand AnchorSymbol_Vfia { get; }

        IOperand AnchorSymbol_Vsc { get; }

        IOperand AnchorSymbol_Vsc_x { get; }

        IOperand BoltSymbol_Nss { get; }

        IOperand BoltSymbol_NssVssInteraction { get; }

        IOperand BoltSymbol_Vss { get; }

        IOperand LipsSymbol_Nsl { get; }

        IOperand LipsSymbol_NslVslInteraction { get; }

        IOperand LipsSymbol_Vsl { get; }

        /// <summary>
        /// Named Vslx without an underscore, like the factory's GetLipsProof_Vslx, while
        /// IProofResolver uses Vsl_x.
        /// </summary>
        IOperand LipsSymbol_Vslx { get; }

        IOperand RailSymbol_DeltaNRdl { get; }

        IOperand RailSymbol_Mflex { get; }

        IOperand RailSymbol_Nfil { get; }

        IOperand RailSymbol_NfilVfilInteraction { get; }

        IOperand RailSymbol_Vfil { get; }

        IOperand ReinforcementSymbol_NRdcVRdreInteraction { get; }

        IOperand ReinforcementSymbol_NrdRe { get; }

        IOperand ReinforcementSymbol_VrdRe { get; }

        IOperand ReinforcementSymbol_NrdA { get; }
    }
}
