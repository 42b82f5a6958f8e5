using System.Drawing;
using System.Text.RegularExpressions;
using SellaVia;

namespace VALDEZO.Printing.Overview
{
    /// <summary>
    /// Base class to all printed overviews.
    /// </summary>
    internal abstract class AbstractPrintingProofOverview
    {
        /// <summary>
        /// Initializes a new instance of <see cref="AbstractPrintingProofOverview"/>.
        /// </summary>
        /// <param name="pageFrame"></param>
        public AbstractPrintingProofOverview(PageFrame pageFrame)
        {
            PageFrame = pageFrame;
        }
        /// <summary>
        /// Gets the <see cref="PageFrame"/>
        /// </summary>
        protected PageFrame PageFrame { get; set; }
        /// <summary>
        /// Prints the overview into the page frame.
        /// </summary>
        /// <param name="g">Graphic to be printed on.</param>
        public abstract void Print(Graphics g);
        /// <summary>
        /// Prints the lines of a block.
        /// </summary>
        /// <param name="g">Graphic to be printed on.</param>
        /// <param name="lines">Lines of the block.</param>
        protected void printBlock(Graphics g, string[] lines)
        {
            if (lines.Length == 0)
                return;
            // Adds one row to the block length so the separating row before the block is counted
            // when checking the remaining space.
            if (ShouldNewPage(lines, 1))
                PageFrame.NewPage();
            else
                PageFrame.OutTextRow(false);
            foreach (string j in lines)
                PageFrame.OutTextRowf(g, j);
        }
        /// <summary>
        /// Prints the lines of a block.
        /// </summary>
        /// <param name="g">Graphic to be printed on.</param>
        /// <param name="lines">Lines of the block.</param>
        protected void printLatexBlock(Graphics g, string[] lines)
        {
            if (lines.Length == 0)
                return;
            if (ShouldNewPage(lines, 1))
                PageFrame.NewPage();
            else
                PageFrame.OutTextRow(false);
            // Greedy groups mean only the last Latex tag pair in a line is split out; anything
            // before it stays in Pre as plain text.
            string pattern = "(?<Pre>.*)(?<Tag><Latex\\s*>)(?<TagText>.*)(<\\/Latex>)(?<Post>.*)";
            Regex regex = new Regex(pattern);
            foreach (string j in lines)
            {
                Match m = regex.Match(j);
                if (m.Success)
                {
                    string pre = m.Groups["Pre"].Value;
                    string latex = m.Groups["TagText"].Value;
                    string post = m.Groups["Post"].Value;
                    // Pre and the formula are written without ending the row, so pre text, formula
                    // and post text share one printed line.
                    PageFrame.OutTextRowf(g, pre, false);
                    PageFrame.Formulas.OutTextRow(g, PageFrame.Current.X, latex, false);
                    PageFrame.OutTextRowf(g, post);
                }
                else
                    PageFrame.OutTextRowf(g, j);
            }
        }
        /// <summary>
        /// Gets a value indicating if the specified number of lines fit on the current page.
        /// </summary>
        /// <param name="lines">Lines to output.</param>
        /// <param name="offset">Offset of lines to use as threshhold.</param>
        /// <returns></returns>
        protected bool ShouldNewPage(string[] lines, int offset = 0)
        {
            // A new page is needed when fewer rows remain than lines plus offset; for example 8
            // lines with offset 1 need at least 9 free rows.
            return PageFrame.RowDistanceToPageEnd() < lines.Length + offset;
        }
    }
}
