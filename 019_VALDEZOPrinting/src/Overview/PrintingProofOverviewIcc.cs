/*
 * Prints the proof overview section for an IProofProviderIcc. After a page break when more than
 * ten rows are used, it writes the underlined heading and a utilisation caption centred on x =
 * left edge + 130. It then prints the screw, channel and concrete blocks, with no optional fire or
 * fatigue sections.
 */
using System.Drawing;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Overview
{
    internal class PrintingProofOverviewIcc : AbstractPrintingProofOverview
    {
        private readonly ProofOverviewBlockFactoryIcc m_blockFactory;

        public PrintingProofOverviewIcc(PageFrame pageFrame, IProofProviderIcc proofProvider)
            : base(pageFrame)
        {
            m_blockFactory = new ProofOverviewBlockFactoryIcc(proofProvider)
            {
                TabVarname = 80, TabValue = 125
            };
        }

        public override void Print(Graphics g)
        {
          // The screw proofs are fetched before the page check and printed after the caption.
          string[] screwProofs = m_blockFactory.GetScrewProofs();

          if (PageFrame.RowOfPage > 10)
                PageFrame.NewPage();
            PageFrame.OutTextRowf(g, ResultResource.OverviewOfProofs.ToUnderline());
            PageFrame.OutTextRowf(g, PageFrame.ClientBound.Left + 130 - (g.MeasureString(ResultResource.Utilisation, PageFrame.Font).Width) / 2,
                PageFrame.Row, ResultResource.Utilisation);
            printBlock(g, screwProofs);
            printBlock(g, m_blockFactory.GetChannelProofs());
            printBlock(g, m_blockFactory.GetConcreteProofs());
        }
    }
}
