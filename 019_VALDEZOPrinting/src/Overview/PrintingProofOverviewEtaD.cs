using System.Drawing;
using SellaVia;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Contracts;

namespace VALDEZO.Printing.Overview
{
    /// <summary>
    /// Implements the printing of the proof overview for projects with anchor plates.
    /// </summary>
    internal class PrintingProofOverviewEtaD : AbstractPrintingProofOverview
    {
        /// <summary>
        /// Stores a <see cref="IProofOverviewBlockFactory"/> for preparing blocks.
        /// </summary>
        private readonly ProofOverviewBlockFactoryEta m_blockFactory;
        /// <summary>
        /// Initializes a new instance of <see cref="PrintingProofOverviewEtaD"/>.
        /// </summary>
        /// <param name="pageFrame"></param>
        /// <param name="proofProvider"></param>
        public PrintingProofOverviewEtaD(PageFrame pageFrame, IProofProviderEta proofProvider)
            : base(pageFrame)
        {
            m_blockFactory = new ProofOverviewBlockFactoryEta(proofProvider)
            {
                TabVarname = 80d,
                TabValue = 125d
            };
        }
        /// <summary>
        /// Performs the printing on <paramref name="g"></paramref>.
        /// </summary>
        /// <param name="g"></param>
        public override void Print(Graphics g)
        {

            // The screw lines are built before any page handling, so the decisive proof is already
            // set when the first block is printed.
            string[] lines = m_blockFactory.GetScrewProofs();
            // Past row 10 the overview starts on a fresh page, keeping the heading with its first
            // block.
            if (PageFrame.RowOfPage > 10)
                PageFrame.NewPage();
            PageFrame.OutTextRowf(g, ResultResource.OverviewOfProofs.ToUnderline());
            printBlock(g, lines);
            printBlock(g, m_blockFactory.GetChannelProofs());
            printBlock(g, m_blockFactory.GetConcreteProofs());
            printBlock(g, m_blockFactory.GetReinforcementProofs());
            // Fire and fatigue blocks are printed only when at least one of their tension or range
            // results exists; unlike the other blocks, they are otherwise left out entirely.
            if (m_blockFactory.ProofProvider.GetUtilizationOfRailProof_Nfil() != null
                || m_blockFactory.ProofProvider.GetUtilizationOfAnchorProof_Nfia() != null)
                printBlock(g, m_blockFactory.GetFireExposureProofs());
            if (m_blockFactory.ProofProvider.GetUtilizationOfRailProof_DeltaNRdl() != null
                || m_blockFactory.ProofProvider.GetUtilizationOfAnchorProof_DeltaNRda() != null)
                printBlock(g, m_blockFactory.GetFatiqueLoadingProofs());
        }
    }
}
