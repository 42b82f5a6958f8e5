/*
 * Serves one family of utilization proofs and their formula symbols. It builds a proof resolver
 * from the application service, a symbol resolver, and a utilization factory that uses both. The
 * symbol properties pass straight through to the symbol resolver. The proof getters pass straight
 * through to the factory, and none of them cache, so every call evaluates again. GetProofList
 * feeds the inherited GetDecisiveProof, which returns the listed proof with the highest
 * utilization. Callers can therefore ask for one named proof or for the governing one.
 */
using System.Collections.Generic;

using FentaVan.Formula;

using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
  internal sealed class ProofProvider : AbstractProofProvider, IProofProviderIcc
  {
    #region private members

    // Zugriff auf die Beweise
    private readonly IProofResolver m_proofResolver;

    /// <summary>
    /// This is the same resolver instance that is handed to the utilization factory, so the symbols
    /// exposed here come from the same object the factory is given.
    /// </summary>
    private readonly ISymbolResolver m_symbolResolver;
    /// <summary>
    /// This factory produces every proof returned by this class. The class never builds a proof
    /// itself.
    /// </summary>
    private readonly IUtilizationProofFactory m_utilizationFactory;

    #endregion private members

    #region ctr    

    /// <summary>
    /// Order matters here: both resolvers must exist before the factory is created, because the
    /// factory receives them as constructor arguments.
    /// </summary>
    public ProofProvider(IApplicationService serviceContainer)
    {
      this.m_proofResolver = new ProofResolver(serviceContainer);
      this.m_symbolResolver = new SymbolResolver();
      this.m_utilizationFactory = new UtilizationProofFactory(this.m_proofResolver, this.m_symbolResolver);
    }
    #endregion ctr



    /// <summary>
    /// This getter and each symbol getter that follows read the resolver on every access. Nothing
    /// is stored in this class.
    /// </summary>
    public IOperand Np
    {
      get { return this.m_symbolResolver.Np; }
    }

    /// <summary>
    /// NCB
    /// </summary>
    public IOperand Ncb
    {
      get { return this.m_symbolResolver.Ncb; }
    }

    /// <summary>
    /// NCB
    /// </summary>
    public IOperand Ncb_x
    {
      get { return this.m_symbolResolver.Ncb_x; }
    }

    public IOperand Nsa
    {
      get { return this.m_symbolResolver.Nsa; }
    }

    public IOperand Nsc
    {
      get { return this.m_symbolResolver.Nsc; }
    }

    public IOperand Vcp
    {
      get { return this.m_symbolResolver.Vcp; }
    }

    public IOperand Vcp_x
    {
      get { return this.m_symbolResolver.Vcp_x; }
    }

    public IOperand Vsa
    {
      get { return this.m_symbolResolver.Vsa; }
    }

    public IOperand Vsa_x
    {
      get { return this.m_symbolResolver.Vsa_x; }
    }

    public IOperand Vsc
    {
      get { return this.m_symbolResolver.Vsc; }
    }

    public IOperand Vsc_x
    {
      get { return this.m_symbolResolver.Vsc_x; }
    }

    public IOperand Vcb
    {
      get { return this.m_symbolResolver.Vcb; }
    }

    public IOperand Vcb_x
    {
      get { return this.m_symbolResolver.Vcb_x; }
    }

    public IOperand Vcb_x1
    {
      get { return this.m_symbolResolver.Vcb_x1; }
    }

    public IOperand Vcb90
    {
      get { return this.m_symbolResolver.Vcb90; }
    }

    /// <summary>
    /// NcbVcpInteraction, NcbVcbInteraction and NcbVcb90Interaction expose symbols only. This class
    /// has no proof getter for them, and they do not appear in GetProofList.
    /// </summary>
    public IOperand NcbVcpInteraction
    {
      get { return this.m_symbolResolver.NcbVcpInteraction; }
    }

    public IOperand NcbVcbInteraction
    {
      get { return this.m_symbolResolver.NcbVcbInteraction; }
    }

    public IOperand NcbVcb90Interaction
    {
      get { return this.m_symbolResolver.NcbVcb90Interaction; }
    }

    public IOperand NsaVsaInteraction
    {
      get { return this.m_symbolResolver.NsaVsaInteraction; }
    }

    public IOperand NscVscInteraction
    {
      get { return this.m_symbolResolver.NscVscInteraction; }
    }

    public IOperand BendingResistance
    {
      get { return this.m_symbolResolver.BendingResistance; }
    }

    public IOperand Nsl
    {
      get { return this.m_symbolResolver.Nsl; }
    }

    public IOperand Vsl
    {
      get { return this.m_symbolResolver.Vsl; }
    }

    public IOperand Vsl_x
    {
      get { return this.m_symbolResolver.Vsl_x; }
    }

    public IOperand NslVslInteraction
    {
      get { return this.m_symbolResolver.NslVslInteraction; }
    }

    public IOperand Nss
    {
      get { return this.m_symbolResolver.Nss; }
    }

    public IOperand Vss
    {
      get { return this.m_symbolResolver.Vss; }
    }

    public IOperand NssVssInteraction
    {
      get { return this.m_symbolResolver.NssVssInteraction; }
    }

    public IOperand MuMsflexVslInteraction
    {
      get { return this.m_symbolResolver.MuMsflexVslInteraction; }
    }

    /// <summary>
    /// This symbol has a matching proof in GetProofList and a getter further down.
    /// </summary>
    public IOperand NsaNsc_VsaVsc_VsaxVscxInteraction
    {
      get { return this.m_symbolResolver.NsaNsc_VsaVsc_VsaxVscxInteraction; }
    }

    public IOperand VssM
    {
      get { return this.m_symbolResolver.VssM; }
    }

    public IOperand NslMslVslInteraction
    {
      get { return this.m_symbolResolver.NslMslVslInteraction; }
    }

    public IOperand NncVncyVncxInteraction
    {
      get { return this.m_symbolResolver.NncVncyVncxInteraction; }
    }

    public IOperand Nsb
    {
      get { return this.m_symbolResolver.Nsb; }
    }

    /// <summary>
    /// Builds a new list of 25 proofs on every call, so each GetDecisiveProof evaluates them all
    /// again. Null entries are allowed because the base class filters them out. Entry order decides
    /// ties: if Np and VssM both had the top utilization, VssM would be returned because it comes
    /// later. The proofs for Vsl_x and the Nsl/Msl/Vsl interaction are reachable only through their
    /// own getters and are not weighed here.
    /// </summary>
    protected override List<IUtilizationProof> GetProofList()
    {
      return new List<IUtilizationProof>
      {
        this.m_utilizationFactory.GetProof_Np(),
        this.m_utilizationFactory.GetProof_Ncb(),
        this.m_utilizationFactory.GetProof_Nsa(),
        this.m_utilizationFactory.GetProof_Nsc(),
        this.m_utilizationFactory.GetProof_Vcp(),
        this.m_utilizationFactory.GetProof_Vcp_x(),
        this.m_utilizationFactory.GetProof_Vcb(),
        this.m_utilizationFactory.GetProof_Vcb_x(),
        this.m_utilizationFactory.GetProof_Vcb_x1(),
        this.m_utilizationFactory.GetProof_Vcb90(),
        this.m_utilizationFactory.GetProof_Vsa(),
        this.m_utilizationFactory.GetProof_Vsa_x(),
        this.m_utilizationFactory.GetProof_Vsc(),
        this.m_utilizationFactory.GetProof_Vsc_x(),
        this.m_utilizationFactory.GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction(),
        this.m_utilizationFactory.GetProof_NncVncyVncxInteraction(),
        this.m_utilizationFactory.GetProof_BendingResistance(),
        this.m_utilizationFactory.GetProof_Nsl(),
        this.m_utilizationFactory.GetProof_Vsl(),
        this.m_utilizationFactory.GetProof_NslVslInteraction(),
        this.m_utilizationFactory.GetProof_Nss(),
        this.m_utilizationFactory.GetProof_Vss(),
        this.m_utilizationFactory.GetProof_NssVssInteraction(),
        this.m_utilizationFactory.GetProof_MuMsflexVslInteraction(),
        this.m_utilizationFactory.GetProof_VssM()
      };
    }

    #region Implementation of IProofProviderIcc

    /// <summary>
    /// Each getter below asks the factory for a fresh proof and may return null when the factory
    /// produces none.
    /// </summary>
    public IUtilizationProof GetUtilizationOfProof_Np()
    {
      return this.m_utilizationFactory.GetProof_Np();
    }

    public IUtilizationProof GetUtilizationOfProof_Ncb()
    {
      return this.m_utilizationFactory.GetProof_Ncb();
    }

    public IUtilizationProof GetUtilizationOfProof_Nsa()
    {
      return this.m_utilizationFactory.GetProof_Nsa();
    }

    public IUtilizationProof GetUtilizationOfProof_Nsc()
    {
      return this.m_utilizationFactory.GetProof_Nsc();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcp()
    {
      return this.m_utilizationFactory.GetProof_Vcp();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcp_x()
    {
      return this.m_utilizationFactory.GetProof_Vcp_x();
    }

    public IUtilizationProof GetUtilizationOfProof_Vsa()
    {
      return this.m_utilizationFactory.GetProof_Vsa();
    }

    public IUtilizationProof GetUtilizationOfProof_Vsa_x()
    {
      return this.m_utilizationFactory.GetProof_Vsa_x();
    }


    public IUtilizationProof GetUtilizationOfProof_Vsc()
    {
      return this.m_utilizationFactory.GetProof_Vsc();
    }

    public IUtilizationProof GetUtilizationOfProof_Vsc_x()
    {
      return this.m_utilizationFactory.GetProof_Vsc_x();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcb()
    {
      return this.m_utilizationFactory.GetProof_Vcb();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcb_x()
    {
      return this.m_utilizationFactory.GetProof_Vcb_x();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcb_x1()
    {
      return this.m_utilizationFactory.GetProof_Vcb_x1();
    }

    public IUtilizationProof GetUtilizationOfProof_Vcb90()
    {
      return this.m_utilizationFactory.GetProof_Vcb90();
    }

    public IUtilizationProof GetUtilizationOfProof_BendingResistance()
    {
      return this.m_utilizationFactory.GetProof_BendingResistance();
    }

    public IUtilizationProof GetUtilizationOfProof_Nsl()
    {
      return this.m_utilizationFactory.GetProof_Nsl();
    }

    public IUtilizationProof GetUtilizationOfProof_Vsl()
    {
      return this.m_utilizationFactory.GetProof_Vsl();
    }

    /// <summary>
    /// This proof is available only here and is not part of GetProofList.
    /// </summary>
    public IUtilizationProof GetUtilizationOfProof_Vsl_x()
    {
      return this.m_utilizationFactory.GetProof_Vsl_x();
    }

    public IUtilizationProof GetUtilizationOfProof_NslVslInteraction()
    {
      return this.m_utilizationFactory.GetProof_NslVslInteraction();
    }

    public IUtilizationProof GetUtilizationOfProof_Nss()
    {
      return this.m_utilizationFactory.GetProof_Nss();
    }

    public IUtilizationProof GetUtilizationOfProof_Vss()
    {
      return this.m_utilizationFactory.GetProof_Vss();
    }

    public IUtilizationProof GetUtilizationOfProof_VssM()
    {
      return this.m_utilizationFactory.GetProof_VssM();
    }

    public IUtilizationProof GetUtilizationOfProof_NssVssInteraction()
    {
      return this.m_utilizationFactory.GetProof_NssVssInteraction();
    }

    public IUtilizationProof GetUtilizationOfProof_MuMsflexVslInteraction()
    {
      return this.m_utilizationFactory.GetProof_MuMsflexVslInteraction();
    }

    public IUtilizationProof GetUtilizationOfProof_NsaNsc_VsaVsc_VsaxVscxInteraction()
    {
      return this.m_utilizationFactory.GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction();
    }

    public IUtilizationProof GetUtilizationOfProof_NslMslVslInteraction()
    {
      // This forwards to a factory method that follows a different naming pattern from the other
      // getters.
      return this.m_utilizationFactory.GetUtilizationOfProof_Nsl_Msl_VslInteraction();
    }

    public IUtilizationProof GetUtilizationOfProof_NncVncyVncxInteraction()
    {
      return this.m_utilizationFactory.GetProof_NncVncyVncxInteraction();
    }

    #endregion
  }
}
