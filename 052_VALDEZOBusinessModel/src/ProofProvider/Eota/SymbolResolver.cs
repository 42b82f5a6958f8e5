/*
 * Supplies named formula symbols, grouped as anchor, bolt, lips, rail and reinforcement, as
 * IOperand objects through the ISymbolResolver contract. Each symbol lives in a Lazy field that
 * the constructor fills with a factory, and the matching property returns that Lazy's Value. So a
 * symbol is built on its first read and the same instance is returned afterwards. Plain symbols
 * are VarnameOperand values made of a Name and an Index string. Interaction symbols are Operation
 * values that join two operands with the operator string "-", and most of them take their operands
 * from the plain-symbol properties.
 */
#region Using Directives

using System;

using FentaVan.Formula;

using SellaVia.Common;

#endregion

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    /// <summary>
    /// Holds no state beyond the Lazy holders. A Lazy&lt;T&gt; built from only a factory uses
    /// ExecutionAndPublication mode, so concurrent first reads of one property run its factory
    /// once.
    /// </summary>
    internal class SymbolResolver : ISymbolResolver
    {
        #region Fields

        /// <summary>
        /// One holder per symbol, none null after construction. Once created, a Value is cached for
        /// the life of this resolver. Every caller therefore gets the same operand object, and any
        /// change made to its Name or Index is seen by all later readers, including interactions
        /// that hold it.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_Nc;
        private readonly Lazy<IOperand> m_anchorSymbol_Ncp;
        private readonly Lazy<IOperand> m_anchorSymbol_Nsp;
        private readonly Lazy<IOperand> m_anchorSymbol_Ncb;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc_x;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc90;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc90_x;
        private readonly Lazy<IOperand> m_anchorSymbol_Vcp;
        private readonly Lazy<IOperand> m_anchorSymbol_Vcp_x;
        /// <summary>
        /// These three interaction fields reuse the Nc symbol (Index "c") as their first operand,
        /// each paired with a different V symbol.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_NcVc90Interaction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcpInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Nfia;
        private readonly Lazy<IOperand> m_anchorSymbol_Vfia;
        private readonly Lazy<IOperand> m_anchorSymbol_NfiaVfiaInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Nsc;
        private readonly Lazy<IOperand> m_anchorSymbol_Vsc;
        private readonly Lazy<IOperand> m_anchorSymbol_Vsc_x;
        private readonly Lazy<IOperand> m_anchorSymbol_NscVscInteraction;

        /// <summary>
        /// Bolt symbols follow the same N, V and N-minus-V interaction pattern as the anchor
        /// groups, with Index "Rd,s,s".
        /// </summary>
        private readonly Lazy<IOperand> m_boltSymbol_Nss;
        private readonly Lazy<IOperand> m_boltSymbol_Vss;
        private readonly Lazy<IOperand> m_boltSymbol_NssVssInteraction;

        /// <summary>
        /// The lips group adds an ",x" variant of V that no interaction here uses.
        /// </summary>
        private readonly Lazy<IOperand> m_lipsSymbol_Nsl;
        private readonly Lazy<IOperand> m_lipsSymbol_Vsl;
        private readonly Lazy<IOperand> m_lipsSymbol_Vslx;
        private readonly Lazy<IOperand> m_lipsSymbol_NslVslInteraction;

        private readonly Lazy<IOperand> m_anchorSymbol_DeltaNRda;

        private readonly Lazy<IOperand> m_railSymbol_DeltaNRdl;
        private readonly Lazy<IOperand> m_railSymbol_Mflex;
        private readonly Lazy<IOperand> m_railSymbol_Nfil;
        private readonly Lazy<IOperand> m_railSymbol_Vfil;
        private readonly Lazy<IOperand> m_railSymbol_NfilVfilInteraction;

        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdRe;
        private readonly Lazy<IOperand> m_reinforcementSymbol_VrdRe;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdA;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NRdcVRdreInteraction;

        #endregion
        #region Constructors

        /// <summary>
        /// Only registers factories, so no operand is created here. Interaction lambdas can refer
        /// to properties whose fields are assigned further down, because the lambdas run only when
        /// a Value is first read, after every field is set.
        /// </summary>
        public SymbolResolver()
        {
            m_anchorSymbol_Nc = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "c" });
            m_anchorSymbol_Ncp = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "cp" });
            m_anchorSymbol_Nsp = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "sp" });
            m_anchorSymbol_Ncb = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "cb" });
            m_anchorSymbol_Vc = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,c" });
            m_anchorSymbol_Vc_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,c,x" });
            m_anchorSymbol_Vc90 = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,c90" });
            m_anchorSymbol_Vc90_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,c90,x" });
            m_anchorSymbol_Vcp = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,cp" });
            m_anchorSymbol_Vcp_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,cp,x" });
            // Example: the first read of AnchorSymbol_NcVc90Interaction runs this factory. It
            // reads AnchorSymbol_Nc, creating N with Index "c", and AnchorSymbol_Vc90, creating V
            // with Index "Rd,c90". A later read of AnchorSymbol_Nc returns the very object held as
            // Operand1.
            m_anchorSymbol_NcVc90Interaction = new Lazy<IOperand>(() => new Operation { Operand1 = AnchorSymbol_Nc, Operator = "-", Operand2 = AnchorSymbol_Vc90 });
            m_anchorSymbol_NcVcInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = AnchorSymbol_Nc, Operator = "-", Operand2 = AnchorSymbol_Vc });
            m_anchorSymbol_NcVcpInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = AnchorSymbol_Nc, Operator = "-", Operand2 = AnchorSymbol_Vcp });
            m_anchorSymbol_Nfia = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,fi,a" });
            m_anchorSymbol_Vfia = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,fi,a" });
            m_anchorSymbol_NfiaVfiaInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = AnchorSymbol_Nfia, Operator = "-", Operand2 = AnchorSymbol_Vfia });
            m_anchorSymbol_Nsc = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,s,c" });
            m_anchorSymbol_Vsc = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,s,c" });
            m_anchorSymbol_Vsc_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,s,c,x" });
            m_anchorSymbol_NscVscInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = AnchorSymbol_Nsc, Operator = "-", Operand2 = AnchorSymbol_Vsc });
            m_boltSymbol_Nss = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,s,s" });
            m_boltSymbol_Vss = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,s,s" });
            m_boltSymbol_NssVssInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = BoltSymbol_Nss, Operator = "-", Operand2 = BoltSymbol_Vss });
            m_lipsSymbol_Nsl = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,s,l" });
            m_lipsSymbol_Vsl = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,s,l" });
            m_lipsSymbol_Vslx = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,s,l,x" });
            m_lipsSymbol_NslVslInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = LipsSymbol_Nsl, Operator = "-", Operand2 = LipsSymbol_Vsl });
            // The Name is "ΔN" rather than "N". The source file's encoding must keep the Greek
            // letter for the name to stay as written.
            m_anchorSymbol_DeltaNRda = new Lazy<IOperand>(() => new VarnameOperand { Name = "ΔN", Index = "Rd,a" });
            m_railSymbol_DeltaNRdl = new Lazy<IOperand>(() => new VarnameOperand { Name = "ΔN", Index = "Rd,l" });
            m_railSymbol_Mflex = new Lazy<IOperand>(() => new VarnameOperand { Name = "M", Index = "Rd,s,flex" });
            m_railSymbol_Nfil = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,fi,l" });
            m_railSymbol_Vfil = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,fi,l" });
            m_railSymbol_NfilVfilInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = RailSymbol_Nfil, Operator = "-", Operand2 = RailSymbol_Vfil });
            m_reinforcementSymbol_NrdRe = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,re" });
            m_reinforcementSymbol_VrdRe = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "Rd,re" });
            m_reinforcementSymbol_NrdA = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "Rd,a" });
            // Both operands are built inline instead of read from properties, so reading this
            // creates no other cached symbol. Its "V" "Rd,re" operand is a separate object from
            // ReinforcementSymbol_VrdRe. Its "N" "Rd,c" operand matches no property here;
            // AnchorSymbol_Nc uses Index "c".
            m_reinforcementSymbol_NRdcVRdreInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = new VarnameOperand { Name = "N", Index = "Rd,c" }, Operator = "-", Operand2 = new VarnameOperand { Name = "V", Index = "Rd,re" } });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every property is read-only and forwards to its Lazy's Value. Reading one may trigger
        /// its factory, and for interactions also the factories of the two operand properties.
        /// </summary>
        public IOperand AnchorSymbol_DeltaNRda => m_anchorSymbol_DeltaNRda.Value;

        public IOperand AnchorSymbol_Nc => m_anchorSymbol_Nc.Value;

        public IOperand AnchorSymbol_Ncp => m_anchorSymbol_Ncp.Value;

        public IOperand AnchorSymbol_Nsp => m_anchorSymbol_Nsp.Value;

        public IOperand AnchorSymbol_Ncb => m_anchorSymbol_Ncb.Value;

        public IOperand AnchorSymbol_NcVc90Interaction => m_anchorSymbol_NcVc90Interaction.Value;

        public IOperand AnchorSymbol_NcVcInteraction => m_anchorSymbol_NcVcInteraction.Value;

        public IOperand AnchorSymbol_NcVcpInteraction => m_anchorSymbol_NcVcpInteraction.Value;

        /// <summary>
        /// EOTA prints the same Nc-Vcp interaction with and without supplementary reinforcement.
        /// </summary>
        public IOperand AnchorSymbol_NcVcpInteraction_WithReinforcement => AnchorSymbol_NcVcpInteraction;

        /// <summary>
        /// Returns the same object as both the WithReinforcement variant and
        /// AnchorSymbol_NcVcpInteraction. Callers cannot tell the two cases apart by content or by
        /// reference.
        /// </summary>
        public IOperand AnchorSymbol_NcVcpInteraction_WithoutReinforcement => AnchorSymbol_NcVcpInteraction;

        public IOperand AnchorSymbol_Nfia => m_anchorSymbol_Nfia.Value;

        public IOperand AnchorSymbol_NfiaVfiaInteraction => m_anchorSymbol_NfiaVfiaInteraction.Value;

        public IOperand AnchorSymbol_Nsc => m_anchorSymbol_Nsc.Value;

        /// <summary>
        /// The name says Nsac and Vsac, but it returns the field built from AnchorSymbol_Nsc and
        /// AnchorSymbol_Vsc, both with Index "Rd,s,c".
        /// </summary>
        public IOperand AnchorSymbol_NsacVsacInteraction => m_anchorSymbol_NscVscInteraction.Value;

        public IOperand AnchorSymbol_Vc => m_anchorSymbol_Vc.Value;

        /// <summary>
        /// The ",x" symbols are independent VarnameOperand objects whose Index has ",x" appended.
        /// They are not derived from the base symbol, so changing one does not affect the other.
        /// </summary>
        public IOperand AnchorSymbol_Vc_x => m_anchorSymbol_Vc_x.Value;

        public IOperand AnchorSymbol_Vc90 => m_anchorSymbol_Vc90.Value;

        public IOperand AnchorSymbol_Vc90_x => m_anchorSymbol_Vc90_x.Value;

        public IOperand AnchorSymbol_Vcp => m_anchorSymbol_Vcp.Value;

        public IOperand AnchorSymbol_Vcp_x => m_anchorSymbol_Vcp_x.Value;

        public IOperand AnchorSymbol_Vfia => m_anchorSymbol_Vfia.Value;

        public IOperand AnchorSymbol_Vsc => m_anchorSymbol_Vsc.Value;

        public IOperand AnchorSymbol_Vsc_x => m_anchorSymbol_Vsc_x.Value;

        public IOperand BoltSymbol_Nss => m_boltSymbol_Nss.Value;

        /// <summary>
        /// The first read forces BoltSymbol_Nss and BoltSymbol_Vss into existence and shares them
        /// as its operands.
        /// </summary>
        public IOperand BoltSymbol_NssVssInteraction => m_boltSymbol_NssVssInteraction.Value;

        public IOperand BoltSymbol_Vss => m_boltSymbol_Vss.Value;

        public IOperand LipsSymbol_Nsl => m_lipsSymbol_Nsl.Value;

        public IOperand LipsSymbol_NslVslInteraction => m_lipsSymbol_NslVslInteraction.Value;

        public IOperand LipsSymbol_Vsl => m_lipsSymbol_Vsl.Value;

        public IOperand LipsSymbol_Vslx => m_lipsSymbol_Vslx.Value;

        /// <summary>
        /// Rail ΔN uses Index "Rd,l", which sets it apart from AnchorSymbol_DeltaNRda's "Rd,a".
        /// </summary>
        public IOperand RailSymbol_DeltaNRdl => m_railSymbol_DeltaNRdl.Value;

        public IOperand RailSymbol_Mflex => m_railSymbol_Mflex.Value;

        public IOperand RailSymbol_Nfil => m_railSymbol_Nfil.Value;

        /// <summary>
        /// Its operands are the cached RailSymbol_Nfil and RailSymbol_Vfil instances, both with
        /// Index "Rd,fi,l".
        /// </summary>
        public IOperand RailSymbol_NfilVfilInteraction => m_railSymbol_NfilVfilInteraction.Value;

        public IOperand RailSymbol_Vfil => m_railSymbol_Vfil.Value;

        /// <summary>
        /// Unlike the other interaction properties, this one does not cause any plain-symbol
        /// property to be cached.
        /// </summary>
        public IOperand ReinforcementSymbol_NRdcVRdreInteraction => m_reinforcementSymbol_NRdcVRdreInteraction.Value;

        public IOperand ReinforcementSymbol_NrdRe => m_reinforcementSymbol_NrdRe.Value;

        public IOperand ReinforcementSymbol_VrdRe => m_reinforcementSymbol_VrdRe.Value;

        /// <summary>
        /// Shares Index "Rd,a" with AnchorSymbol_DeltaNRda but has Name "N" instead of "ΔN", and is
        /// a separate object.
        /// </summary>
        public IOperand ReinforcementSymbol_NrdA => m_reinforcementSymbol_NrdA.Value;

        #endregion
    }
}
