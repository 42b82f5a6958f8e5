/*
 * Supplies the formula symbols that utilization proofs are built with: one IOperand for each
 * anchor, bolt, lip, rail and reinforcement check. Every symbol is a LatexOperand whose
 * LatexString is fixed in the constructor. Each one is wrapped in a Lazy, so the operand is only
 * created when its property is first read. Each ISymbolResolver property just returns the Value of
 * one backing field, so repeated reads give back the same instance, and the class keeps no other
 * state.
 */
using FentaVan.Formula;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.BusinessModel.ProofProvider.Eota.AUS
{
    /// <summary>
    /// Internal and free of dependencies, so code in this assembly can construct it directly with
    /// no setup.
    /// </summary>
    internal class SymbolResolver : ISymbolResolver
    {
        #region Members
        /// <summary>
        /// There is one backing field per exposed symbol. All are readonly and each is assigned
        /// exactly once in the constructor, so none is null once construction has finished.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_DeltaNRda;
        private readonly Lazy<IOperand> m_anchorSymbol_Nc;
        private readonly Lazy<IOperand> m_anchorSymbol_Ncp;
        private readonly Lazy<IOperand> m_anchorSymbol_Nsp;
        private readonly Lazy<IOperand> m_anchorSymbol_Ncb;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVc90Interaction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcpInteraction;
        /// <summary>
        /// The with-reinforcement and without-reinforcement variants are kept as two fields, so
        /// each property has its own operand instance and changing one string leaves the other
        /// untouched.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcpInteraction_WithReinforcement;
        private readonly Lazy<IOperand> m_anchorSymbol_NcVcpInteraction_WithoutReinforcement;
        private readonly Lazy<IOperand> m_anchorSymbol_Nfia;
        private readonly Lazy<IOperand> m_anchorSymbol_NfiaVfiaInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Nsc;
        private readonly Lazy<IOperand> m_anchorSymbol_NscVscInteraction;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc;
        /// <summary>
        /// An _x field holds the x-direction counterpart of the field above it; the unsuffixed
        /// shear fields are built with a y subscript.
        /// </summary>
        private readonly Lazy<IOperand> m_anchorSymbol_Vc_x;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc90;
        private readonly Lazy<IOperand> m_anchorSymbol_Vc90_x;
        private readonly Lazy<IOperand> m_anchorSymbol_Vcp;
        private readonly Lazy<IOperand> m_anchorSymbol_Vcp_x;
        private readonly Lazy<IOperand> m_anchorSymbol_Vfia;
        private readonly Lazy<IOperand> m_anchorSymbol_Vsc;
        private readonly Lazy<IOperand> m_anchorSymbol_Vsc_x;
        private readonly Lazy<IOperand> m_boltSymbol_Nss;
        private readonly Lazy<IOperand> m_boltSymbol_NssVssInteraction;
        private readonly Lazy<IOperand> m_boltSymbol_Vss;
        private readonly Lazy<IOperand> m_lipsSymbol_Nsl;
        private readonly Lazy<IOperand> m_lipsSymbol_NslVslInteraction;
        private readonly Lazy<IOperand> m_lipsSymbol_Vsl;
        /// <summary>
        /// Vslx is the x-direction counterpart of Vsl, written without the underscore that the
        /// anchor _x fields use.
        /// </summary>
        private readonly Lazy<IOperand> m_lipsSymbol_Vslx;
        private readonly Lazy<IOperand> m_railSymbol_DeltaNRdl;
        private readonly Lazy<IOperand> m_railSymbol_Mflex;
        private readonly Lazy<IOperand> m_railSymbol_Nfil;
        private readonly Lazy<IOperand> m_railSymbol_NfilVfilInteraction;
        private readonly Lazy<IOperand> m_railSymbol_Vfil;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NRdcVRdreInteraction;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdRe;
        private readonly Lazy<IOperand> m_reinforcementSymbol_VrdRe;
        private readonly Lazy<IOperand> m_reinforcementSymbol_NrdA;
        #endregion

        #region Constructor

        /// <summary>
        /// Only the Lazy wrappers are built here; no LatexOperand exists until a property is read.
        /// A Lazy&lt;T&gt; created with just a factory uses ExecutionAndPublication mode, so if two
        /// threads read the same property at once, the factory still runs once and both threads
        /// receive the same operand.
        /// </summary>
        public SymbolResolver()
        {
            // In these regular string literals each doubled backslash is stored as a single one.
            // The stored text therefore starts with the LaTeX command \phi, subscript Mc, followed
            // by N with subscript Rk,c.
            m_anchorSymbol_Nc = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}N_{Rk,c}" });
            m_anchorSymbol_Ncp = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}N_{Rk,p}" });
            m_anchorSymbol_Nsp = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}N_{Rk,sp}" });
            m_anchorSymbol_Ncb = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}N_{Rk,cb}" });
            // Shear symbols without a suffix carry the y subscript. Vc yields V_{Rk,c,y}, while
            // Vc_x on the next line yields V_{Rk,c,x}. The 90 variants add 90^{\circ} as a further
            // subscript after the direction.
            m_anchorSymbol_Vc = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,c,y}" });
            m_anchorSymbol_Vc_x = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,c,x}" });
            m_anchorSymbol_Vc90 = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,c,y,90^{\\circ}}" });
            m_anchorSymbol_Vc90_x = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,c,x,90^{\\circ}}" });
            m_anchorSymbol_Vcp = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,cp,y}" });
            m_anchorSymbol_Vcp_x = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Mc}}V_{Rk,cp,x}" });
            // These interaction symbols are short plain labels with no LaTeX commands, unlike the
            // phi-weighted symbols above.
            m_anchorSymbol_NcVc90Interaction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "Nc-Vc90" });
            m_anchorSymbol_NcVcInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "Nc-Vc" });
            m_anchorSymbol_NcVcpInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "Nc-Vcp" });
            // Verbatim @ strings keep backslashes exactly as written, so here a single backslash
            // already starts a LaTeX command.
            m_anchorSymbol_NcVcpInteraction_WithReinforcement = new Lazy<IOperand>(() => new LatexOperand() { LatexString = @"\phi_i N_{Rk,i}-\phi_i V_{Rk,i,y} - \phi_i V_{Rk,i,x}" });
            m_anchorSymbol_NcVcpInteraction_WithoutReinforcement = new Lazy<IOperand>(() => new LatexOperand() { LatexString = @"\phi_i N_{Rk,i}-\phi_i V_{Rk,i,y} - \phi_i V_{Rk,i,x}" });
            m_anchorSymbol_Nfia = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "NRd,fi,a" });
            m_anchorSymbol_Vfia = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "VRd,fi,a" });
            m_anchorSymbol_NfiaVfiaInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "Nfia-Vfia" });
            // Nsc and the two Vsc symbols show the smaller of two phi-weighted terms, one with
            // subscript s,a and one with s,c, separated by a semicolon inside min(...).
            m_anchorSymbol_Nsc = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "min(\\phi_{Ms,a}N_{Rk,s,a}; \\phi_{Ms,c}N_{Rk,s,c})" });
            m_anchorSymbol_Vsc = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "min(\\phi_{Ms,a}V_{Rk,s,a,y}; \\phi_{Ms,c}V_{Rk,s,c,y})" });
            m_anchorSymbol_Vsc_x = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "min(\\phi_{Ms,a}V_{Rk,s,a,x}; \\phi_{Ms,c}V_{Rk,s,c,x})" });
            // In this verbatim string the doubled backslash before the third term is stored as two
            // characters. LaTeX reads that as a line break, so the x-direction shear term is set
            // on a new line.
            m_anchorSymbol_NscVscInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = @"{\phi_{Ms,ca}}N_{Rk,s,a/c} - {\phi_{Ms,ca}}V_{Rk,s,a/c,y}- \\{\phi_{Ms,ca}}V_{Rk,s,a/c,x}" });
            m_boltSymbol_Nss = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms}}N_{Rk,s}" });
            m_boltSymbol_Vss = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms}}V_{Rk,s}" });
            m_boltSymbol_NssVssInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms}}N_{Rk,s} - {\\phi_{Ms}}V_{Rk,s}" });
            m_lipsSymbol_Nsl = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms,l}}N_{Rk,s,l}" });
            m_lipsSymbol_Vsl = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms,l,y}}V_{Rk,s,l,y}" });
            m_lipsSymbol_Vslx = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms,l,x}}V_{Rk,s,l,x}" });
            // Combines four terms. First comes the N term divided by the M flex term; then, after
            // a doubled backslash that LaTeX treats as a line break, come the y and x shear terms,
            // each with its own phi factor.
            m_lipsSymbol_NslVslInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = @"{\phi_{Ms,l}}N_{Rk,s,l} / {\phi_{Ms,flex}}M_{Rk,s,flex} - \\{\phi_{Ms,l,y}}V_{Rk,s,l,y} - {\phi_{Ms,l,x}}V_{Rk,s,l,x}" });
            // The fatigue symbols write the Unicode Δ character directly instead of using a LaTeX
            // command.
            m_anchorSymbol_DeltaNRda = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "ΔNRd,a" });
            m_railSymbol_DeltaNRdl = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "ΔNRd,l"});
            m_railSymbol_Mflex = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "{\\phi_{Ms,flex}}M_{Rk,s,flex}"});
            // The rail fire-exposure symbols and their interaction are plain labels, matching the
            // anchor fire-exposure symbols.
            m_railSymbol_Nfil = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "NRd,fi,l" });
            m_railSymbol_Vfil = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "VRd,fi,l" });
            m_railSymbol_NfilVfilInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "Nfil-Vfil" });
            m_reinforcementSymbol_NrdRe = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "NRd,re" });
            // VrdRe is the only reinforcement symbol that uses a LaTeX command; the others are
            // plain text.
            m_reinforcementSymbol_VrdRe = new Lazy<IOperand>(() => new LatexOperand() { LatexString = @"{\phi N_{st}}" });
            m_reinforcementSymbol_NrdA = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "NRd,a" });
            m_reinforcementSymbol_NRdcVRdreInteraction = new Lazy<IOperand>(() => new LatexOperand() { LatexString = "N_{Rd,c}-V_{Rd,re}" });
        }

        #endregion

        #region ISymbolResolver Members

        /// <summary>
        /// Each property below only returns the Value of its field. The first read of a given
        /// property runs its factory, and every later read returns that same cached operand.
        /// </summary>
        public IOperand AnchorSymbol_DeltaNRda { get { return m_anchorSymbol_DeltaNRda.Value; } }

        public IOperand AnchorSymbol_Nc { get { return m_anchorSymbol_Nc.Value; } }

        public IOperand AnchorSymbol_Ncp { get { return m_anchorSymbol_Ncp.Value; } }

        public IOperand AnchorSymbol_Nsp { get { return m_anchorSymbol_Nsp.Value; } }

        public IOperand AnchorSymbol_Ncb { get { return m_anchorSymbol_Ncb.Value; } }

        public IOperand AnchorSymbol_NcVc90Interaction { get { return m_anchorSymbol_NcVc90Interaction.Value; } }

        public IOperand AnchorSymbol_NcVcInteraction { get { return m_anchorSymbol_NcVcInteraction.Value; } }

        public IOperand AnchorSymbol_NcVcpInteraction { get { return m_anchorSymbol_NcVcpInteraction.Value; } }

        public IOperand AnchorSymbol_NcVcpInteraction_WithReinforcement { get { return m_anchorSymbol_NcVcpInteraction_WithReinforcement.Value; } }

        public IOperand AnchorSymbol_NcVcpInteraction_WithoutReinforcement { get { return m_anchorSymbol_NcVcpInteraction_WithoutReinforcement.Value; } }

        public IOperand AnchorSymbol_Nfia { get { return m_anchorSymbol_Nfia.Value; } }

        public IOperand AnchorSymbol_NfiaVfiaInteraction { get { return m_anchorSymbol_NfiaVfiaInteraction.Value; } }

        public IOperand AnchorSymbol_Nsc { get { return m_anchorSymbol_Nsc.Value; } }

        /// <summary>
        /// The property name reads Nsac-Vsac, but it returns the field built from the Nsc-Vsc
        /// interaction string.
        /// </summary>
        public IOperand AnchorSymbol_NsacVsacInteraction { get { return m_anchorSymbol_NscVscInteraction.Value; } }

        public IOperand AnchorSymbol_Vc { get { return m_anchorSymbol_Vc.Value; } }

        /// <summary>
        /// The _x properties expose the x-direction shear symbols, alongside the unsuffixed
        /// y-direction ones.
        /// </summary>
        public IOperand AnchorSymbol_Vc_x { get { return m_anchorSymbol_Vc_x.Value; } }

        public IOperand AnchorSymbol_Vc90 { get { return m_anchorSymbol_Vc90.Value; } }

        public IOperand AnchorSymbol_Vc90_x { get { return m_anchorSymbol_Vc90_x.Value; } }

        public IOperand AnchorSymbol_Vcp { get { return m_anchorSymbol_Vcp.Value; } }

        public IOperand AnchorSymbol_Vcp_x { get { return m_anchorSymbol_Vcp_x.Value; } }

        public IOperand AnchorSymbol_Vfia { get { return m_anchorSymbol_Vfia.Value; } }

        public IOperand AnchorSymbol_Vsc { get { return m_anchorSymbol_Vsc.Value; } }

        public IOperand AnchorSymbol_Vsc_x { get { return m_anchorSymbol_Vsc_x.Value; } }

        public IOperand BoltSymbol_Nss { get { return m_boltSymbol_Nss.Value; } }

        public IOperand BoltSymbol_NssVssInteraction { get { return m_boltSymbol_NssVssInteraction.Value; } }

        public IOperand BoltSymbol_Vss { get { return m_boltSymbol_Vss.Value; } }

        public IOperand LipsSymbol_Nsl { get { return m_lipsSymbol_Nsl.Value; } }

        public IOperand LipsSymbol_NslVslInteraction { get { return m_lipsSymbol_NslVslInteraction.Value; } }

        public IOperand LipsSymbol_Vsl { get { return m_lipsSymbol_Vsl.Value; } }

        public IOperand LipsSymbol_Vslx { get { return m_lipsSymbol_Vslx.Value; } }

        public IOperand RailSymbol_DeltaNRdl { get { return m_railSymbol_DeltaNRdl.Value; } }

        public IOperand RailSymbol_Mflex { get { return m_railSymbol_Mflex.Value; } }

        public IOperand RailSymbol_Nfil { get { return m_railSymbol_Nfil.Value; } }

        public IOperand RailSymbol_NfilVfilInteraction { get { return m_railSymbol_NfilVfilInteraction.Value; } }

        public IOperand RailSymbol_Vfil { get { return m_railSymbol_Vfil.Value; } }

        public IOperand ReinforcementSymbol_NRdcVRdreInteraction { get { return m_reinforcementSymbol_NRdcVRdreInteraction.Value; } }

        public IOperand ReinforcementSymbol_NrdRe { get { return m_reinforcementSymbol_NrdRe.Value; } }

        /// <summary>
        /// The AUS UtilizationProofFactory reads this to label the Beta value of an
        /// ISupplementaryReinforcementEOTAAUS proof.
        /// </summary>
        public IOperand ReinforcementSymbol_VrdRe { get { return m_reinforcementSymbol_VrdRe.Value; } }

        /// <summary>
        /// Shows the plain text NRd,a and is a separate operand from the anchor symbols, even
        /// though it sits under the reinforcement prefix.
        /// </summary>
        public IOperand ReinforcementSymbol_NrdA { get { return m_reinforcementSymbol_NrdA.Value; } }

        #endregion
    }
}
