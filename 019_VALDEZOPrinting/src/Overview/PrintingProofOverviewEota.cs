/*
 * Prints the proof overview section for an IProofProviderEota. It starts a new page when more than
 * ten rows are already used, then writes an underlined heading and a utilisation caption. After
 * that it prints the screw, channel and concrete proof blocks in that order. The fire exposure and
 * fatigue blocks are added only when the provider returns a rail or anchor utilisation for them.
 */
using System.Drawing;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using System;

namespace VALDEZO.Printing.Overview
{
    internal class PrintingProofOverviewEota: AbstractPrintingProofOverview
    {
        private readonly ProofOverviewBlockFactoryEota m_blockFactory;

        public PrintingProofOverviewEota(IServiceProvider serviceContainer, PageFrame pageFrame, IProofProviderEota proofProvider)
            : base(pageFrame)
        {
            m_blockFactory = new ProofOverviewBlockFactoryEota(serviceContainer, proofProvider)
            {
                TabVarname = 100, TabValue = 135
            };
        }

        public override void Print(Graphics g)
        {
            string[] screwProofs = m_blockFactory.GetScrewProofs();

            if (PageFrame.RowOfPage > 10)
                PageFrame.NewPage();
            PageFrame.OutTextRowf(g, ResultResource.OverviewOfProofs.ToUnderline());

            // Centres the caption on x = left edge + 140 by subtracting half of its measured width
            // in the page font.
            PageFrame.OutTextRowf(g, PageFrame.ClientBound.Left + 140 - (g.MeasureString(ResultResource.Utilisation, PageFrame.Font).Width) / 2,
                PageFrame.Row, ResultResource.Utilisation);
            printBlock(g, screwProofs);
           
            printBlock(g, m_blockFactory.GetChannelProofs());

            printBlock(g, m_blockFactory.GetConcreteProofs());

            // Either a rail or an anchor fire utilisation is enough to print the whole block.
            if (m_blockFactory.ProofProvider.GetUtilizationOfRailProof_Nfil() != null ||
                m_blockFactory.ProofProvider.GetUtilizationOfAnchorProof_Nfia() != null)
                printBlock(g, m_blockFactory.GetFireExposureProofs());

            // The fatigue block follows the same rule, using the DeltaN utilisations.
            if (m_blockFactory.ProofProvider.GetUtilizationOfRailProof_DeltaNRdl() != null ||
                m_blockFactory.ProofProvider.GetUtilizationOfAnchorProof_DeltaNRda() != null)
                printBlock(g, m_blockFactory.GetFatiqueLoadingProofs());
        }
    }
}
