/*
 * Supplies formula symbols as operand trees from FentaVan.Formula. Each tree is either a
 * VarnameOperand holding a name letter and an index string, or an Operation that chains such
 * operands with the "-" operator. Every value sits behind a Lazy<IOperand>, so a property builds
 * its operand on first read and returns the cached object after that. Plain symbols are created by
 * field initializers. The interaction symbols are wired up in the constructor, because their
 * factories read this instance's properties and C# field initializers cannot do that. Field
 * initializers run before the constructor body, so those properties are already backed when the
 * constructor refers to them.
 */
using FentaVan.Formula;

using System;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    internal class SymbolResolver : ISymbolResolver
    {
        /// <summary>
        /// The inner operations of the Nsl, BendingResistance and Nnc chains are built right here,
        /// not inside a Lazy. So constructing a resolver already reads Nsl, Vsl, BendingResistance,
        /// Nnc and Vnc and forces those five lazy values; all other symbols wait for their first
        /// read.
        /// </summary>
        public SymbolResolver()
        {
            // Built once per resolver and captured by the MuMsflexVslInteraction factory; no
            // property exposes it on its own.
            var muflex = new VarnameOperand { Name = "M", Index = "u,flex" };

            // Each factory reads properties rather than the m_ fields when it first runs, which
            // forces the leaf Lazy values it needs. For example, NcbVcpInteraction yields
            // Operation(N "cb" − V "cp,y").
            m_NcbVcpInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = Ncb, Operator = "-", Operand2 = Vcp });
            m_NcbVcbInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = Ncb, Operator = "-", Operand2 = Vcb });
            m_NcbVcb90Interaction = new Lazy<IOperand>(() => new Operation { Operand1 = Ncb, Operator = "-", Operand2 = Vcb90 });
            m_NsaVsaInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = Nsa, Operator = "-", Operand2 = Vsa });
            m_NscVscInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = Nsc, Operator = "-", Operand2 = Vsc });

            // Three-term chains nest a prebuilt two-term operation as the left operand, so the
            // subtraction is grouped from the left.
            var nsl_vslOperation = new Operation()
            {
                Operand1 = Nsl,
                Operator = "-",
                Operand2 = Vsl
            };

            // Trace: NslVslInteraction becomes Operation(Operation(N "sl" − V "sl,y") − V "sl,x"),
            // that is (Nsl − Vsl) − Vsl_x.
            m_NslVslInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = nsl_vslOperation, Operator = "-", Operand2 = Vsl_x });
            m_NssVssInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = Nss, Operator = "-", Operand2 = Vss });
            // The left operand is the local muflex (M, index "u,flex"), not a property value.
            m_MuMsflexVslInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = muflex, Operator = "-", Operand2 = Vsl });

            var nsl_mslOperation = new Operation()
            {
                Operand1 = BendingResistance,
                Operator = "-",
                Operand2 = Vsl
            };

            // Same shape as NslVslInteraction: the inner operation (BendingResistance − Vsl),
            // built earlier in this constructor, followed by − Vsl_x.
            m_NslMslVslInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = nsl_mslOperation, Operator = "-", Operand2 = Vsl_x });

            var nnc_vncyOperation = new Operation()
            {
                Operand1 = Nnc,
                Operator = "-",
                Operand2 = Vnc
            };

            // Gives (Nnc − Vnc) − Vnc_x, with the indices "nc", "nc,y" and "nc,x".
            m_NncVncyVncxInteraction = new Lazy<IOperand>(() => new Operation { Operand1 = nnc_vncyOperation, Operator = "-", Operand2 = Vnc_x });
        }

        #region IEntitySymbols

        private const string Phi = "</SYM/#102/>";

        /// <summary>
        /// Leaf symbols: each Lazy creates one VarnameOperand on first read. The default Lazy
        /// constructor is thread-safe, so concurrent first reads still produce a single instance.
        /// </summary>
        private readonly Lazy<IOperand> m_Np = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "pn" });
        private readonly Lazy<IOperand> m_Ncb = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "cb" });
        private readonly Lazy<IOperand> m_Nsb = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "sb" });
        private readonly Lazy<IOperand> m_Ncb_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "cb,x" });
        private readonly Lazy<IOperand> m_Nsa = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "sa" });
        private readonly Lazy<IOperand> m_Nsc = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "sc" });
        private readonly Lazy<IOperand> m_Vcp = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cp,y" });
        private readonly Lazy<IOperand> m_Vcp_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cp,x" });
        private readonly Lazy<IOperand> m_Vsa = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sa,y" });
        private readonly Lazy<IOperand> m_Vsa_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sa,x" });
        private readonly Lazy<IOperand> m_Vsc = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sc,y" });
        private readonly Lazy<IOperand> m_Vsc_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sc,x" });
        private readonly Lazy<IOperand> m_Vcb = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cb,y" });
        private readonly Lazy<IOperand> m_Vcb_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cb,x" });
        private readonly Lazy<IOperand> m_Vcb_x1 = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cb,x,||" });
        private readonly Lazy<IOperand> m_Vcb90 = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "cb,y,||" });
        private readonly Lazy<IOperand> m_NcbVcpInteraction;
        private readonly Lazy<IOperand> m_NcbVcbInteraction;
        private readonly Lazy<IOperand> m_NcbVcb90Interaction;
        private readonly Lazy<IOperand> m_NsaVsaInteraction;
        private readonly Lazy<IOperand> m_NscVscInteraction;

        /// <summary>
        /// Name "M" with index "s,flex". The constructor also uses it as the left operand of the
        /// NslMslVslInteraction chain, which forces it at construction.
        /// </summary>
        private readonly Lazy<IOperand> m_BendingResistance = new Lazy<IOperand>(() => new VarnameOperand { Name = "M", Index = "s,flex" });
        private readonly Lazy<IOperand> m_Nsl = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "sl" });
        private readonly Lazy<IOperand> m_Vsl = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sl,y" });
        private readonly Lazy<IOperand> m_Msl = new Lazy<IOperand>(() => new VarnameOperand { Name = "M", Index = "sl" });
        private readonly Lazy<IOperand> m_Vsl_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "sl,x" });

        private readonly Lazy<IOperand> m_NslVslInteraction;
        private readonly Lazy<IOperand> m_Nss = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "ss" });
        private readonly Lazy<IOperand> m_Vss = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "ss" });
        private readonly Lazy<IOperand> m_Vss_M = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "ss,M" });
        private readonly Lazy<IOperand> m_NssVssInteraction;

        private readonly Lazy<IOperand> m_MuMsflexVslInteraction;

        /// <summary>
        /// This factory creates its own three VarnameOperands (indices "sa,c", "sa,c,y" and
        /// "sa,c,x") instead of reading properties. Its parts are therefore new objects, separate
        /// from anything Nsa, Vsa or the other properties return.
        /// </summary>
        private readonly Lazy<IOperand> m_NsaNsc_VsaVsc_VsaxVscxInteraction = new Lazy<IOperand>(()
            => new Operation { Operand1 = new Operation { Operand1 = new VarnameOperand { Name = "N", Index = "sa,c" }, Operator = "-", Operand2 = new VarnameOperand { Name = "V", Index = "sa,c,y" } }, Operator = "-", Operand2 = new VarnameOperand { Name = "V", Index = "sa,c,x" }
            });

        private readonly Lazy<IOperand> m_NslMslVslInteraction;

        private readonly Lazy<IOperand> m_Nnc = new Lazy<IOperand>(() => new VarnameOperand { Name = "N", Index = "nc" });
        private readonly Lazy<IOperand> m_Vnc = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "nc,y" });
        private readonly Lazy<IOperand> m_Vnc_x = new Lazy<IOperand>(() => new VarnameOperand { Name = "V", Index = "nc,x" });
        private readonly Lazy<IOperand> m_NncVncyVncxInteraction;

        /// <summary>
        /// Each property returns its Lazy's Value: the first read creates the operand, and later
        /// reads return the cached one.
        /// </summary>
        public IOperand Np => m_Np.Value;

        public IOperand Ncb => m_Ncb.Value;

        public IOperand Ncb_x => m_Ncb_x.Value;

        public IOperand Nsa => m_Nsa.Value;

        public IOperand Nsc => m_Nsc.Value;

        public IOperand Vcp => m_Vcp.Value;

        public IOperand Vcp_x => m_Vcp_x.Value;

        public IOperand Vsa => m_Vsa.Value;

        public IOperand Vsa_x => m_Vsa_x.Value;

        public IOperand Vsc => m_Vsc.Value;

        public IOperand Vsc_x => m_Vsc_x.Value;

        public IOperand Vcb => m_Vcb.Value;

        public IOperand Vcb_x => m_Vcb_x.Value;

        public IOperand Vcb_x1 => m_Vcb_x1.Value;

        public IOperand Vcb90 => m_Vcb90.Value;

        public IOperand NcbVcpInteraction => m_NcbVcpInteraction.Value;

        public IOperand NcbVcbInteraction => m_NcbVcbInteraction.Value;

        public IOperand NcbVcb90Interaction => m_NcbVcb90Interaction.Value;

        public IOperand NsaVsaInteraction => m_NsaVsaInteraction.Value;

        public IOperand NscVscInteraction => m_NscVscInteraction.Value;

        public IOperand BendingResistance => m_BendingResistance.Value;

        public IOperand Nsl => m_Nsl.Value;

        public IOperand Vsl => m_Vsl.Value;

        public IOperand Msl => m_Msl.Value;

        public IOperand Vsl_x => m_Vsl_x.Value;

        public IOperand NslVslInteraction => m_NslVslInteraction.Value;

        public IOperand Nss => m_Nss.Value;

        public IOperand Vss => m_Vss.Value;

        public IOperand NssVssInteraction => m_NssVssInteraction.Value;

        public IOperand MuMsflexVslInteraction => m_MuMsflexVslInteraction.Value;

        public IOperand NsaNsc_VsaVsc_VsaxVscxInteraction => m_NsaNsc_VsaVsc_VsaxVscxInteraction.Value;

        /// <summary>
        /// Backed by m_Vss_M, whose index is "ss,M"; the property name and the field name differ.
        /// </summary>
        public IOperand VssM => m_Vss_M.Value;

        public IOperand NslMslVslInteraction => m_NslMslVslInteraction.Value;

        public IOperand Nnc => m_Nnc.Value;

        public IOperand Vnc => m_Vnc.Value;

        public IOperand Vnc_x => m_Vnc_x.Value;

        public IOperand NncVncyVncxInteraction => m_NncVncyVncxInteraction.Value;


        /// <summary>
        /// Backed by the field initialized with index "sb". Like the other leaf symbols, it needs
        /// nothing from the constructor.
        /// </summary>
        public IOperand Nsb => m_Nsb.Value;

        #endregion


    }
}
