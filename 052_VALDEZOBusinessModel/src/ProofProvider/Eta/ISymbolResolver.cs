using FentaVan.Formula;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// Provides symbols for UtilizationProof resolving.
    /// </summary>
    internal interface ISymbolResolver
    {
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Vsc symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Vsc.</value>
        IOperand AnchorSymbol_Vsc { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Nsc symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Nsc.</value>
        IOperand AnchorSymbol_Nsc { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_NscVscInteraction symbol.
        /// </summary>
        /// <value>The AnchorSymbol_NscVscInteraction.</value>
        IOperand AnchorSymbol_NscVscInteraction { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Nfia symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Nfia.</value>
        IOperand AnchorSymbol_Nfia { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Vfia symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Vfia.</value>
        IOperand AnchorSymbol_Vfia { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_NfiaVfiaInteraction symbol.
        /// </summary>
        /// <value>The AnchorSymbol_NfiaVfiaInteraction.</value>
        IOperand AnchorSymbol_NfiaVfiaInteraction { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Ncp symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Ncp.</value>
        IOperand AnchorSymbol_Ncp { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_NcVcInteraction symbol.
        /// </summary>
        /// <value>The AnchorSymbol_NcVcInteraction.</value>
        IOperand AnchorSymbol_NcVcInteraction { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Vcp symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Vcp.</value>
        IOperand AnchorSymbol_Vcp { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_NcVcpInteraction symbol.
        /// </summary>
        /// <value>The AnchorSymbol_NcVcpInteraction.</value>
        IOperand AnchorSymbol_NcVcpInteraction { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Vc symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Vc.</value>
        IOperand AnchorSymbol_Vc { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Nc symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Nc.</value>
        IOperand AnchorSymbol_Nc { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_Vc90 symbol.
        /// </summary>
        /// <value>The AnchorSymbol_Vc90.</value>
        IOperand AnchorSymbol_Vc90 { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_NcVc90Interaction symbol.
        /// </summary>
        /// <value>The AnchorSymbol_NcVc90Interaction.</value>
        IOperand AnchorSymbol_NcVc90Interaction { get; }
        /// <summary>
        /// Gets the Anchor AnchorSymbol_DeltaNRda symbol.
        /// </summary>
        /// <value>The AnchorSymbol_DeltaNRda.</value>
        IOperand AnchorSymbol_DeltaNRda { get; }
        /// <summary>
        /// Gets the Bolt BoltSymbol_Nss symbol.
        /// </summary>
        /// <value>The BoltSymbol_Nss.</value>
        IOperand BoltSymbol_Nss { get; }
        /// <summary>
        /// Gets the Bolt BoltSymbol_Vss symbol.
        /// </summary>
        /// <value>The BoltSymbol_Vss.</value>
        IOperand BoltSymbol_Vss { get; }
        /// <summary>
        /// Gets the Bolt BoltSymbol_NssVssInteraction symbol.
        /// </summary>
        /// <value>The BoltSymbol_NssVssInteraction.</value>
        IOperand BoltSymbol_NssVssInteraction { get; }
        /// <summary>
        /// Gets the Lips LipsSymbol_Nsl symbol.
        /// </summary>
        /// <value>The LipsSymbol_Nsl.</value>
        IOperand LipsSymbol_Nsl { get; }
        /// <summary>
        /// Gets the Lips LipsSymbol_Vsl symbol.
        /// </summary>
        /// <value>The LipsSymbol_Vsl.</value>
        IOperand LipsSymbol_Vsl { get; }
        /// <summary>
        /// Gets the Lips LipsSymbol_NslVslInteraction symbol.
        /// </summary>
        /// <value>The LipsSymbol_NslVslInteraction.</value>
        IOperand LipsSymbol_NslVslInteraction { get; }
        /// <summary>
        /// Gets the Rail RailSymbol_DeltaNRdl symbol.
        /// </summary>
        /// <value>The RailSymbol_DeltaNRdl</value>
        IOperand RailSymbol_DeltaNRdl { get; }
        /// <summary>
        /// Gets the Rail RailSymbol_Mflex symbol.
        /// </summary>
        /// <value>The RailSymbol_Mflex.</value>
        IOperand RailSymbol_Mflex { get; }
        /// <summary>
        /// Gets the Rail RailSymbol_Nfil symbol.
        /// </summary>
        /// <value>The RailSymbol_Nfil.</value>
        IOperand RailSymbol_Nfil { get; }
        /// <summary>
        /// Gets the Rail RailSymbol_Vfil symbol.
        /// </summary>
        /// <value>The RailSymbol_Vfil.</value>
        IOperand RailSymbol_Vfil { get; }
        /// <summary>
        /// Gets the Rail RailSymbol_NfilVfilInteraction symbol.
        /// </summary>
        /// <value>The RailSymbol_NfilVfilInteraction.</value>
        IOperand RailSymbol_NfilVfilInteraction { get; }
        /// <summary>
        /// Gets the Reinforcement ReinforcementSymbol_NrdA values.
        /// </summary>
        /// <value>The ReinforcementSymbol_NrdA.</value>
        IOperand ReinforcementSymbol_NrdA { get; }
        /// <summary>
        /// Gets the Reinforcement ReinforcementSymbol_NrdRe values.
        /// </summary>
        /// <value>The ReinforcementSymbol_NrdRe.</value>
        IOperand ReinforcementSymbol_NrdRe { get; }
        /// <summary>
        /// Gets the Reinforcement ReinforcementSymbol_NRdcVRdreInteraction Values.
        /// </summary>
        /// <value>The ReinforcementSymbol_NRdcVRdreInteraction.</value>
        IOperand ReinforcementSymbol_NRdcVRdreInteraction { get; }

    }
}
