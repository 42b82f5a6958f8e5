/*
 * Prints the proof overview section for an IProofProviderEotaAus. The page break, heading and
 * centred caption work as in the other overviews. The screw, channel and concrete blocks are
 * printed with printLatexBlock. The optional fire exposure and fatigue blocks use printBlock and
 * depend on utilisations read through IProofProviderEota.
 */
using System.Drawing;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Overview
{
    internal class PrintingProofOverviewEotaAUS: AbstractPrintingProofOverview
    {
        private readonly ProofOverviewBlockFactoryEotaAUS m_blockFactory;

        public PrintingProofOverviewEotaAUS(PageFrame pageFrame, IProofProviderEotaAus proofProvider)
            : base(pageFrame)
        {
            m_blockFactory = new ProofOverviewBlockFactoryEotaAUS(proofProvider)
            {
                TabVarname = 40, TabValue = 145
            };
        }

        public override void Print(Graphics g)
        {
          string[] screwProofs = m_blockFactory.GetScrewProofs();

          if (PageFrame.RowOfPage > 10)
                PageFrame.NewPage();
            PageFrame.OutTextRowf(g, ResultResource.OverviewOfProofs.ToUnderline());
            PageFrame.OutTextRowf(g, PageFrame.ClientBound.Left + 140 - (g.MeasureString(ResultResource.Utilisation, PageFrame.Font).Width) / 2,
              PageFrame.Row, ResultResource.Utilisation);
            // These three blocks go through printLatexBlock, while the fire and fatigue blocks
            // below use printBlock.
            printLatexBlock(g, screwProofs);
            printLatexBlock(g, m_blockFactory.GetChannelProofs());
            printLatexBlock(g, m_blockFactory.GetConcreteProofs());

            // ProofProvider is cast to IProofProviderEota to reach the rail and anchor getters.
            // The explicit cast throws InvalidCastException if the provider does not implement
            // that interface.
            if (((IProofProviderEota)m_blockFactory.ProofProvider).GetUtilizationOfRailProof_Nfil() != null ||
                ((IProofProviderEota)m_blockFactory.ProofProvider).GetUtilizationOfAnchorProof_Nfia() != null)
                printBlock(g, m_blockFactory.GetFireExposureProofs());

            if (((IProofProviderEota)m_blockFactory.ProofProvider).GetUtilizationOfRailProof_DeltaNRdl() != null ||
                ((IProofProviderEota)m_blockFactory.ProofProvider).GetUtilizationOfAnchorProof_DeltaNRda() != null)
                printBlock(g, m_blockFactory.GetFatiqueLoadingProofs());
        }
    }
}
