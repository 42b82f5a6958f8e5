/*
 * Builds the named formula symbols used in proof output, one for each quantity and each paired
 * check, and hands each one out on first use. Every symbol sits in its own Lazy field whose
 * factory runs on the first read of the matching property, and the result is cached from then on.
 * Most paired entries are Operation nodes whose operands come from this class's own single-symbol
 * properties. Reading a paired symbol therefore also creates and caches its two single symbols,
 * and the paired entry and direct callers share those same instances.
 */
using System;
using FentaVan.Formula;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// Each instance keeps its own set of caches. Symbols from two different resolvers are separate
    /// objects even when their Name and Index match.
    /// </summary>
    internal class SymbolResolver : ISymbolResolver
    {
        /// <summary>
        /// A symbol holds either a VarnameOperand, which is a Name with an Index, or an Operation
        /// that joins two operands with "-". Nothing is built in the constructor, so an entry that
        /// is never read costs only its Lazy wrapper.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_DeltaNRda;
        private readonly Lazy<IOperand> m_anchorSymbol_Nc;
        private readonly Lazy<IOperand> m_anchorSymbol_Ncp;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVc90Interaction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcpInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Nfia;
        private readonly Lazy<IOperand> m_anchorSymbol_NfiaVfiaInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Nsc;
        private readonly Lazy<IOperand> m_anchorSymbol_NscVscInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc90;
        private readonly Lazy<IOperand> m_anchorSymbol_Vcp;
        private readonly Lazy<IOperand> m_anchorSymbol_Vfia;
        private readonly Lazy<IOperand> m_anchorSymbol_Vsc;
        private readonly Lazy<IOperand> m_boltSymbol_Nss;
        private readonly Lazy<IOperand> m_boltSymbol_NssVssInteraction;
        private readonly Lazy<IOperand> m_boltSymbol_Vss;
        private readonly Lazy<IOperand> m_lipsSymbol_Nsl;
        private readonly Lazy<IOperand> m_lipsSymbol_NslVslInteraction;
        private readonly Lazy<IOperand> m_lipsSymbol_Vsl;
        private readonly Lazy<IOperand> m_railSymbol_DeltaNRdl;
        private readonly Lazy<IOperand> m_railSymbol_Mflex;
        private readonly Lazy<IOperand> m_railSymbol_Nfil;
        private readonly Lazy<IOperand> m_railSymbol_NfilVfilInteraction;
        private readonly Lazy<IOperand> m_railSymbol_Vfil;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NRdcVRdreInteraction;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdRe;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdA;

        /// <summary>
        /// The constructor only stores factory delegates, so the order of the assignments has no
        /// effect. The delegates read properties through this instance, and they run only after
        /// construction, on the first read of a property.
        /// </summary>
        public SymbolResolver()
        {
            // The default Lazy constructor is thread-safe. Concurrent first reads run the factory
            // once and all get the same VarnameOperand.
            m_anchorSymbol_Nc = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "c"
            });
            m_anchorSymbol_Ncp = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "cp"
            });
            m_anchorSymbol_Vc = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,c"
            });
            m_anchorSymbol_Vc90 = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,c90"
            });
            m_anchorSymbol_Vcp = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,cp"
            });
            // The Operation reads AnchorSymbol_Nc and AnchorSymbol_Vc90, not new operands. The
            // first read creates both if needed, and the one Nc instance becomes Operand1 of three
            // Operations here.
            m_anchorSymbol_NcVc90Interaction = new Lazy<IOperand>(() => new Operation
            {
                Operand1 = AnchorSymbol_Nc,
                Operator = "-",
                Operand2 = AnchorSymbol_Vc90
            });
            m_anchorSymbol_NcVcInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = AnchorSymbol_Nc,
                Operator = "-",
                Operand2 = AnchorSymbol_Vc
            });
            m_anchorSymbol_NcVcpInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = AnchorSymbol_Nc,
                Operator = "-",
                Operand2 = AnchorSymbol_Vcp
            });
            m_anchorSymbol_Nfia = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,fi,a"
            });
            m_anchorSymbol_Vfia = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,fi,a"
            });
            m_anchorSymbol_NfiaVfiaInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = AnchorSymbol_Nfia,
                Operator = "-",
                Operand2 = AnchorSymbol_Vfia
            });
            m_anchorSymbol_Nsc = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,s,c"
            });
            m_anchorSymbol_Vsc = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,s,c"
            });
            // This Operation has the same shape as the other paired entries: the N symbol is
            // Operand1, "-" is the Operator, and the V symbol with the same Index is Operand2,
            // both taken from this class's properties.
            m_anchorSymbol_NscVscInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = AnchorSymbol_Nsc,
                Operator = "-",
                Operand2 = AnchorSymbol_Vsc
            });
            // The N and V symbols here share the Index "Rd,s,s" and differ only in Name. That
            // split into Name and Index is the pattern every single symbol in this class follows.
            m_boltSymbol_Nss = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,s,s"
            });
            m_boltSymbol_Vss = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,s,s"
            });
            m_boltSymbol_NssVssInteraction = new Lazy<IOperand>(() => new Operation
            {
                Operand1 = BoltSymbol_Nss,
                Operator = "-",
                Operand2 = BoltSymbol_Vss
            });
            m_lipsSymbol_Nsl = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,s,l"
            });
            m_lipsSymbol_Vsl = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,s,l"
            });
            m_lipsSymbol_NslVslInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = LipsSymbol_Nsl,
                Operator = "-",
                Operand2 = LipsSymbol_Vsl
            });
            // Name is the string "ΔN", with a non-ASCII first character, not "N". Anything that
            // matches or renders symbols by Name sees it as a different name from the plain N
            // symbols.
            m_anchorSymbol_DeltaNRda = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "ΔN", Index = "Rd,a"
            });
            m_railSymbol_DeltaNRdl = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "ΔN", Index = "Rd,l"
            });
            m_railSymbol_Mflex = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "M", Index = "Rd,s,flex"
            });
            m_railSymbol_Nfil = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,fi,l"
            });
            m_railSymbol_Vfil = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "V", Index = "Rd,fi,l"
            });
            m_railSymbol_NfilVfilInteraction = new Lazy<IOperand>(() => new Operation {
                Operand1 = RailSymbol_Nfil,
                Operator = "-",
                Operand2 = RailSymbol_Vfil
            });
            // The Index "Rd,re" also appears in the V operand built inline for
            // ReinforcementSymbol_NRdcVRdreInteraction. That operand has Name "V", though, so it
            // is a different symbol from this one.
            m_reinforcementSymbol_NrdRe = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,re"
            });
            // This entry has the same Name and Index as AnchorSymbol_DeltaNRda except for the
            // Name, "N" against "ΔN". It is also a separate instance from any anchor symbol.
            m_reinforcementSymbol_NrdA = new Lazy<IOperand>(() => new VarnameOperand
            {
                Name = "N", Index = "Rd,a"
            });
            // Unlike the other paired entries, both operands are new VarnameOperand objects
            // created inside the factory. They are not shared with any property here, and none of
            // these properties returns the N "Rd,c" operand.
            m_reinforcementSymbol_NRdcVRdreInteraction = new Lazy<IOperand>(() => new Operation
            {
                Operand1 = new VarnameOperand {Name = "N", Index = "Rd,c" },
                Operator = "-",
                Operand2 = new VarnameOperand { Name = "V", Index = "Rd,re" }
            });

        }
        /// <summary>
        /// Each property returns the cached Lazy value. Repeated reads give back the same object
        /// reference, so callers that change a returned operand change what every later reader and
        /// every containing Operation sees.
        /// </summary>
        public IOperand AnchorSymbol_DeltaNRda => m_anchorSymbol_DeltaNRda.Value;
        public IOperand AnchorSymbol_Nc => m_anchorSymbol_Nc.Value;
        public IOperand AnchorSymbol_Ncp => m_anchorSymbol_Ncp.Value;
        /// <summary>
        /// Reading this property also forces creation of AnchorSymbol_Nc and AnchorSymbol_Vc90 if
        /// they have not been read yet.
        /// </summary>
        public IOperand AnchorSymbol_NcVc90Interaction => m_anchorSymbol_NcVc90Interaction.Value;
        public IOperand AnchorSymbol_NcVcInteraction => m_anchorSymbol_NcVcInteraction.Value;
        public IOperand AnchorSymbol_NcVcpInteraction => m_anchorSymbol_NcVcpInteraction.Value;
        public IOperand AnchorSymbol_Nfia => m_anchorSymbol_Nfia.Value;
        public IOperand AnchorSymbol_NfiaVfiaInteraction => m_anchorSymbol_NfiaVfiaInteraction.Value;
        public IOperand AnchorSymbol_Nsc => m_anchorSymbol_Nsc.Value;
        public IOperand AnchorSymbol_NscVscInteraction => m_anchorSymbol_NscVscInteraction.Value;
        public IOperand AnchorSymbol_Vc => m_anchorSymbol_Vc.Value;
        public IOperand AnchorSymbol_Vc90 => m_anchorSymbol_Vc90.Value;
        public IOperand AnchorSymbol_Vcp => m_anchorSymbol_Vcp.Value;
        public IOperand AnchorSymbol_Vfia => m_anchorSymbol_Vfia.Value;
        public IOperand AnchorSymbol_Vsc => m_anchorSymbol_Vsc.Value;
        public IOperand BoltSymbol_Nss => m_boltSymbol_Nss.Value;
        /// <summary>
        /// This returns the Operation for the bolt pair. Its operands are the same instances that
        /// BoltSymbol_Nss and BoltSymbol_Vss return.
        /// </summary>
        public IOperand BoltSymbol_NssVssInteraction => m_boltSymbol_NssVssInteraction.Value;
        public IOperand BoltSymbol_Vss => m_boltSymbol_Vss.Value;
        public IOperand LipsSymbol_Nsl => m_lipsSymbol_Nsl.Value;
        /// <summary>
        /// This returns the Operation for the lips pair. Its operands are the same instances that
        /// LipsSymbol_Nsl and LipsSymbol_Vsl return.
        /// </summary>
        public IOperand LipsSymbol_NslVslInteraction => m_lipsSymbol_NslVslInteraction.Value;
        public IOperand LipsSymbol_Vsl => m_lipsSymbol_Vsl.Value;
        public IOperand RailSymbol_DeltaNRdl => m_railSymbol_DeltaNRdl.Value;
        public IOperand RailSymbol_Mflex => m_railSymbol_Mflex.Value;
        public IOperand RailSymbol_Nfil => m_railSymbol_Nfil.Value;
        /// <summary>
        /// This returns the Operation for the rail pair. Its operands are the same instances that
        /// RailSymbol_Nfil and RailSymbol_Vfil return.
        /// </summary>
        public IOperand RailSymbol_NfilVfilInteraction => m_railSymbol_NfilVfilInteraction.Value;
        public IOperand RailSymbol_Vfil => m_railSymbol_Vfil.Value;
        /// <summary>
        /// The returned Operation is cached like the others, so its two inline operands are also
        /// built only once per resolver. They are still reachable only through this Operation.
        /// </summary>
        public IOperand ReinforcementSymbol_NRdcVRdreInteraction => m_reinforcementSymbol_NRdcVRdreInteraction.Value;
        public IOperand ReinforcementSymbol_NrdRe => m_reinforcementSymbol_NrdRe.Value;
        /// <summary>
        /// This returns the VarnameOperand with Name "N" and Index "Rd,a", built on first read and
        /// cached from then on.
        /// </summary>
        public IOperand ReinforcementSymbol_NrdA => m_reinforcementSymbol_NrdA.Value;
    }
}
