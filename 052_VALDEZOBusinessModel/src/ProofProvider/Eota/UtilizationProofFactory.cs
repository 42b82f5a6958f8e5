/*
 * Turns single proof results into IUtilizationProof objects by handing createUtilizationProof
 * three things per check: a resolver method that yields the proof object, the matching symbol from
 * the symbol resolver, and a selector that reads one utilization value from that proof. Both
 * resolvers come in through the constructor and sit in protected read-only fields that subclasses
 * share. The reinforcement methods work differently: they fetch the reinforcement object at once,
 * test its runtime type, and return null when it does not match.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
	internal class UtilizationProofFactory : AbstractUtilizationProofFactory, IUtilizationProofFactory
	{
		/// <summary>
		/// Each Get method passes one of this resolver's methods into createUtilizationProof, or,
		/// in the reinforcement case, the object it returns.
		/// </summary>
		protected readonly IProofResolver m_proofResolver;

		protected readonly ISymbolResolver m_symbolResolver;

		public UtilizationProofFactory(IProofResolver proofResolver, ISymbolResolver symbolResolver)
		{
			// Both fields are set from the values ThrowIfNull returns for the given parameter
			// names, and later methods use them without checks of their own.
			m_proofResolver = proofResolver.ThrowIfNull("proofResolver");
			m_symbolResolver = symbolResolver.ThrowIfNull("symbolResolver");
		}

		/// <summary>Get-Methods for the anchor proofes</summary>
		public IUtilizationProof GetAnchorProof_DeltaNRda()
		{
			// The resolver method goes in as a method group, not a call, so this line does not run
			// GetAnchorProof_DeltaNRda itself; the lambda's parameter type fixes which proof
			// interface the selector reads.
			return createUtilizationProof(m_proofResolver.GetAnchorProof_DeltaNRda, m_symbolResolver.AnchorSymbol_DeltaNRda, (IFatigueLoadingAnchorProof p) => p.BetaDeltaNRd_a);
		}

		/// <summary>Get-Methods for the anchor proofes</summary>
		public IUtilizationProof GetAnchorProof_Nc()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Nc, m_symbolResolver.AnchorSymbol_Nc, (ITensionAnchorProofEOTA p) => p.Beta_N_c);
		}

		/// <summary>Get-Methods for the anchor proofes</summary>
		public IUtilizationProof GetAnchorProof_Ncp()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Ncp, m_symbolResolver.AnchorSymbol_Ncp, (ITensionAnchorProofEOTA p) => p.Beta_N_p);
		}

		/// <summary>Get-Methods for the anchor proofes</summary>
		public IUtilizationProof GetAnchorProof_Nsp()
		{
			// A missing Nsp part gives 0.0 instead of a dereference, so a tension proof whose Nsp
			// is null reports zero utilization for this check.
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Nsp, m_symbolResolver.AnchorSymbol_Nsp, (ITensionAnchorProofEOTA p) => (p.Nsp == null) ? 0.0 : p.Nsp.Beta);
		}

		public IUtilizationProof GetAnchorProof_Ncb()
		{
			// Same guard as for Nsp: a null Ncb gives 0.0, otherwise Ncb.Beta.
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Ncb, m_symbolResolver.AnchorSymbol_Ncb, (ITensionAnchorProofEOTA p) => (p.Ncb == null) ? 0.0 : p.Ncb.Beta);
		}

		public IUtilizationProof GetAnchorProof_Nc_p_sp_Vc_cp_Interaction()
		{
			// The interaction proof holds several parts; this selector reads only its Concrete
			// part, while GetAnchorProof_NsacVsacInteraction reads the AnchorRail part of the same
			// interface type.
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Nc_p_sp_Vc_cp_Interaction, m_symbolResolver.AnchorSymbol_NcVcInteraction, (IAnchorProofEOTATensionShearInteraction p) => p.Concrete.Beta);
		}

		public IUtilizationProof GetAnchorProof_Nfia()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Nfia, m_symbolResolver.AnchorSymbol_Nfia, (IFireExposureAnchorProof p) => p.BetaNRd_fi_a);
		}

		public IUtilizationProof GetAnchorProof_NfiaVfiaInteraction()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_NfiaVfiaInteraction, m_symbolResolver.AnchorSymbol_NfiaVfiaInteraction, (IFireExposureAnchorProof p) => p.BetaNdfia2_BetaVdfia2);
		}

		public IUtilizationProof GetAnchorProof_Nsc()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Nsc, m_symbolResolver.AnchorSymbol_Nsc, (ITensionAnchorProofEOTA p) => p.Beta_N_sc);
		}

		public IUtilizationProof GetAnchorProof_NsacVsacInteraction()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_NsacVsacInteraction, m_symbolResolver.AnchorSymbol_NsacVsacInteraction, (IAnchorProofEOTATensionShearInteraction p) => p.AnchorRail.Beta);
		}

		public IUtilizationProof GetAnchorProof_Vc()
		{
			// When the shear proof carries supplementary reinforcement, the value is forced to
			// 0.0, e.g. SupplementaryReinforcement set and Beta_V_c at 0.8 gives 0.0;
			// GetAnchorProof_Vc90 reads the same Beta_V_c with no such test.
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Vc, m_symbolResolver.AnchorSymbol_Vc, (IShearAnchorProofEOTA p) => (p.SupplementaryReinforcement != null) ? 0.0 : p.Beta_V_c);
		}

		public IUtilizationProof GetAnchorProof_Vc_x()
		{
			// The _x variants call resolver methods named GetProof_* rather than GetAnchorProof_*,
			// and read Beta from their own per-variant interfaces.
			return createUtilizationProof(m_proofResolver.GetProof_Vc_x, m_symbolResolver.AnchorSymbol_Vc_x, (IVc_xEOTA p) => p.Beta);
		}

		public IUtilizationProof GetAnchorProof_Vc90()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Vc90, m_symbolResolver.AnchorSymbol_Vc90, (IShearAnchorProofEOTA p) => p.Beta_V_c);
		}

		public IUtilizationProof GetAnchorProof_Vc90_x()
		{
			return createUtilizationProof(m_proofResolver.GetProof_Vc90_x, m_symbolResolver.AnchorSymbol_Vc90_x, (IVc90_xEOTA p) => p.Beta);
		}

		public IUtilizationProof GetAnchorProof_Vcp()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Vcp, m_symbolResolver.AnchorSymbol_Vcp, (IShearAnchorProofEOTA p) => p.Beta_V_cp);
		}

		public IUtilizationProof GetAnchorProof_Vcp_x()
		{
			return createUtilizationProof(m_proofResolver.GetProof_Vcp_x, m_symbolResolver.AnchorSymbol_Vcp_x, (IVcp_xEOTA p) => p.Beta);
		}

		public IUtilizationProof GetAnchorProof_Vfia()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Vfia, m_symbolResolver.AnchorSymbol_Vfia, (IFireExposureAnchorProof p) => p.BetaVRd_fi_a);
		}

		public IUtilizationProof GetAnchorProof_Vsc()
		{
			return createUtilizationProof(m_proofResolver.GetAnchorProof_Vsc, m_symbolResolver.AnchorSymbol_Vsc, (IShearAnchorProofEOTA p) => p.Beta_V_sc);
		}

		public IUtilizationProof GetAnchorProof_Vsc_x()
		{
			return createUtilizationProof(m_proofResolver.GetProof_Vsc_x, m_symbolResolver.AnchorSymbol_Vsc_x, (IVsc_xEOTA p) => p.Beta);
		}

		public IUtilizationProof GetBoltProof_Nss()
		{
			return createUtilizationProof(m_proofResolver.GetBoltProof_Nss, m_symbolResolver.BoltSymbol_Nss, (IBoltProofEOTA p) => p.BetaNd_s);
		}

		public IUtilizationProof GetBoltProof_NssVssInteraction()
		{
			// The interaction value is read ready-made from Sqrt_BetaNds2_BetaVds2; BetaNd_s and
			// BetaVd_s are not combined in this class.
			return createUtilizationProof(m_proofResolver.GetBoltProof_NssVssInteraction, m_symbolResolver.BoltSymbol_NssVssInteraction, (IBoltProofEOTA p) => p.Sqrt_BetaNds2_BetaVds2);
		}

		public IUtilizationProof GetBoltProof_Vss()
		{
			return createUtilizationProof(m_proofResolver.GetBoltProof_Vss, m_symbolResolver.BoltSymbol_Vss, (IBoltProofEOTA p) => p.BetaVd_s);
		}

		/// <summary>Get-Methods for the lips proofes</summary>
		public IUtilizationProof GetLipsProof_Nsl()
		{
			return createUtilizationProof(m_proofResolver.GetLipsProof_Nsl, m_symbolResolver.LipsSymbol_Nsl, (ILocalFlexureOfLipsBoltProofEOTA p) => p.BetaNRd_s_l);
		}

		/// <summary>Get-Methods for the lips proofes</summary>
		public IUtilizationProof GetLipsProof_NslVslInteraction()
		{
			return createUtilizationProof(m_proofResolver.GetLipsProof_NslVslInteraction, m_symbolResolver.LipsSymbol_NslVslInteraction, (ILocalFlexureOfLipsBoltProofEOTA p) => p.Beta_Interaction);
		}

		/// <summary>Get-Methods for the lips proofes</summary>
		public IUtilizationProof GetLipsProof_Vsl()
		{
			return createUtilizationProof(m_proofResolver.GetLipsProof_Vsl, m_symbolResolver.LipsSymbol_Vsl, (ILocalFlexureOfLipsBoltProofEOTA p) => p.BetaVRd_s_l);
		}

		/// <summary>Get-Methods for the lips proofes</summary>
		public IUtilizationProof GetLipsProof_Vslx()
		{
			return createUtilizationProof(m_proofResolver.GetLipsProof_Vsl_x, m_symbolResolver.LipsSymbol_Vslx, (ILocalFlexureOfLipsBoltProofEOTA p) => p.BetaVsl_x);
		}

		/// <summary>Get-Methods for the rail proofes</summary>
		public IUtilizationProof GetRailProof_DeltaNRdl()
		{
			return createUtilizationProof(m_proofResolver.GetRailProof_DeltaNRdl, m_symbolResolver.RailSymbol_DeltaNRdl, (IFatigueLoadingRailProof p) => p.BetaDeltaNRd_l);
		}

		public IUtilizationProof GetRailProof_Mflex()
		{
			return createUtilizationProof(m_proofResolver.GetRailProof_Mflex, m_symbolResolver.RailSymbol_Mflex, (IBendingResistanceChannelProofEOTA p) => p.BetaM_flex);
		}

		public IUtilizationProof GetRailProof_Nfil()
		{
			return createUtilizationProof(m_proofResolver.GetRailProof_Nfil, m_symbolResolver.RailSymbol_Nfil, (IFireExposureRailProof p) => p.BetaNRd_fi_l);
		}

		public IUtilizationProof GetRailProof_NfilVfilInteraction()
		{
			return createUtilizationProof(m_proofResolver.GetRailProof_NfilVfilInteraction, m_symbolResolver.RailSymbol_NfilVfilInteraction, (IFireExposureRailProof p) => p.BetaNdfil2_BetaVdfil2);
		}

		public IUtilizationProof GetRailProof_Vfil()
		{
			return createUtilizationProof(m_proofResolver.GetRailProof_Vfil, m_symbolResolver.RailSymbol_Vfil, (IFireExposureRailProof p) => p.BetaVRd_fi_l);
		}

		/// <summary>Get-Methods for the reinforcement proofes</summary>
		public virtual IUtilizationProof GetReinforcementProof_VrdRe()
		{
			// The object is fetched right away because its runtime type decides whether a proof is
			// built; the lambda below only returns this captured instance, cast.
			ISupplementaryReinforcement reinforcementProof = m_proofResolver.GetReinforcementProof();
			// The null test must come first, since GetType on null throws; IsAssignableFrom on the
			// runtime type accepts any object implementing ISupplementaryReinforcementEOTA.
			if (reinforcementProof != null && typeof(ISupplementaryReinforcementEOTA).IsAssignableFrom(reinforcementProof.GetType()))
			{
				return createUtilizationProof(() => (ISupplementaryReinforcementEOTA)reinforcementProof, m_symbolResolver.ReinforcementSymbol_NRdcVRdreInteraction, (ISupplementaryReinforcementEOTA p) => p.Beta);
			}
			// An absent or non-matching reinforcement gives null; the method is virtual, so
			// subclasses can replace this choice.
			return null;
		}

		/// <summary>Get-Methods for the reinforcement proofes</summary>
		public virtual IUtilizationProof GetReinforcementProof_NrdRe()
		{
			ISupplementaryReinforcement reinforcementProof = m_proofResolver.GetReinforcementProof();
			// Each reinforcement method tests a different interface, so one object can yield a
			// proof from some and null from others, e.g. an object implementing only
			// ISupplementaryReinforcementCEN gives a proof from GetReinforcementProof_NrdA alone.
			if (reinforcementProof != null && typeof(ISupplementaryReinforcementCENEOTA).IsAssignableFrom(reinforcementProof.GetType()))
			{
				// This pairs ReinforcementSymbol_NrdRe with Beta_re, whereas
				// GetReinforcementProof_VrdRe pairs ReinforcementSymbol_NRdcVRdreInteraction with
				// Beta.
				return createUtilizationProof(() => (ISupplementaryReinforcementCENEOTA)reinforcementProof, m_symbolResolver.ReinforcementSymbol_NrdRe, (ISupplementaryReinforcementCENEOTA p) => p.Beta_re);
			}
			return null;
		}

		public IUtilizationProof GetReinforcementProof_NrdA()
		{
			ISupplementaryReinforcement reinforcementProof = m_proofResolver.GetReinforcementProof();
			if (reinforcementProof != null && typeof(ISupplementaryReinforcementCEN).IsAssignableFrom(reinforcementProof.GetType()))
			{
				// Unlike the two methods above, this one is not virtual, so subclasses cannot
				// override the CEN check or the BetaA selection.
				return createUtilizationProof(() => (ISupplementaryReinforcementCEN)reinforcementProof, m_symbolResolver.ReinforcementSymbol_NrdA, (ISupplementaryReinforcementCEN p) => p.BetaA);
			}
			// Null results when the resolver gives no reinforcement or one that does not implement
			// ISupplementaryReinforcementCEN.
			return null;
		}
	}
}
