/*
 * Draws the parts list report onto the shared page frame in two sections: a table of single
 * positions grouped by position, then a composition table of summary elements. Text is built with
 * PageFrameFormatProvider tags through short helpers, such as B for bold and T for tab or top.
 * Each table repeats its header when the frame reaches row 1 of a new page. The parts list is read
 * once at construction from ApplicationServices.
 */
using FentaVan.Extensions;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VALDEZO.Printing
{
    internal class PrintingPartlistSubject : APrintingSubject
    {
        #region Constructor

        internal PrintingPartlistSubject(Print_PHYSICAL printer, PageFrame pageFrame, IServiceProvider serviceContainer, IPrintOption printOptions)
            : base(printer, pageFrame, serviceContainer)
        {
            // The list comes from the global application services, not from the provider passed to
            // the constructor.
            IPartsListService partsListService = ApplicationServices.getService<IPartsListService>();
            this._partsList = partsListService.PartsList;
        }
        #endregion

        #region APrintingSubject Members

        /// <summary>
        /// Both sections are written in sequence on the same frame, so the summary continues where
        /// the position table ended.
        /// </summary>
        internal override void Draw(Graphics g, int page)
        {
            DrawSinglePositionElements(g);
            DrawSummaryElements(g, page);
        }

        #endregion

        #region Private Properties

        private IPartsListService PartListService { get { return ServiceContainer.GetService<IPartsListService>(); } }
        #endregion

        #region Private Methods

        private void DrawSinglePositionElements(Graphics g)
        {

            //Tabellenüberschriften
            float[] tabs = { 40, 60, 80, 140 };
            // Tab stops are given for a 158-unit text width and scaled to the actual width, e.g.
            // width 316 gives factor 2 and turns the first stop, 40, into 80.
            float tabFactor = PageFrame.ClientBound.Width/158;
            for (int tabIndex = 0; tabIndex < tabs.Length - 1; tabIndex++)
            {
                tabs[tabIndex] *= tabFactor;
            }
            // Tabellentitel
            Font curFont = PageFrame.Font;
            // The title font is swapped in and the previous font restored right after, so later
            // rows use the frame's normal font.
            PageFrame.Font = new Font("Arial", 16, FontStyle.Bold);
            PageFrame.OutTextRow(g, "DALNONO VALDEZO-" + Resources.PartslistResource.Partslist);
            PageFrame.Font = curFont;
            PageFrame.Row += 2;

            // Tabelle einzelne Positionen
            DrawSinglePositionsTableHeader(g, tabs);
            //Datenbereich einzelne Positionen
            if (_partsList == null) return;
            // firstElement suppresses the dotted separator before the first group on a page.
            // position holds the last printed position, so its name and count appear once per
            // group.
            bool firstElement = true;
            string position = "";
            foreach (IPartsListSinglePositionElement element in _partsList.PartsListSinglePositionElements)
            {
                // Row 1 of a page means a page break happened, so the header is repeated and the
                // separator suppressed.
                if (PageFrame.RowOfPage == 1)
                {
                    DrawSinglePositionsTableHeader(g, tabs);
                    firstElement = true;
                }
                // Elements whose status is the enum default or None are skipped.
                if (!element.Status.Equals(default(EPositionStatus)))
                {
                    if (!element.Status.Equals(EPositionStatus.None))
                    {
                        // Name and count are printed only when the position changes; further
                        // elements of the same group fill only the element columns.
                        if (!position.Equals(element.Position))
                        {
                            if (!firstElement)
                            {
                                PageFrame.LineRow(
                                  g, 0.125f, DashStyle.Dot, Color.Gray);
                            }
                            PageFrame.OutTextRow(
                              g, element.Position, false);
                            PageFrame.OutTextRowf(
                              g, T(tabs[0] + 3) + element.PositionCount, false);
                            position = element.Position;
                        }
                        // These columns start 3 units past their tab stop, except the description.
                        PageFrame.OutTextRowf(g, T(tabs[1] + 3) + element.ElementsCount, false);
                        PageFrame.OutTextRowf(g, T(tabs[2]) + element.Description, false);
                        PageFrame.OutTextRowf(g, T(tabs[3] + 3) + element.TotalCount);
                        firstElement = false;
                    }
                }
            }
        }

        private void DrawSinglePositionsTableHeader(Graphics g, float[] tabs)
        {
            // The header spans two rows: position, position, element, description and total, then
            // count labels under the second and third columns.
            PageFrame.OutTextRowf(g, B(PartslistResource.Position), false);
            PageFrame.OutTextRowf(g, T(tabs[0]) + B(PartslistResource.Position), false);
            PageFrame.OutTextRowf(g, T(tabs[1]) + B(PartslistResource.Element), false);
            PageFrame.OutTextRowf(g, T(tabs[2]) + B(PartslistResource.Description), false);
            PageFrame.OutTextRowf(g, T(tabs[3]) + B(PartslistResource.Total));

            PageFrame.OutTextRowf(g, T(tabs[0]) + B(PartslistResource.Count), false);
            PageFrame.OutTextRowf(g, T(tabs[1]) + B(PartslistResource.Count));
            PageFrame.LineRow(g);
        }

        private void DrawSummaryElements(Graphics g, int page)
        {
            //Tabellenüberschriften
            float[] tabs = { 0, 20 };
            float tabFactor = PageFrame.ClientBound.Width/158;
            for (int tabIndex = 0; tabIndex < tabs.Length - 1; tabIndex++)
            {
                tabs[tabIndex] *= tabFactor;
            }
            //neuer Abschnitt beginnen
            PageFrame.OutTextRow(3);
            // A three-row gap opens the section. If RowDistanceToPageEnd reports less than 7, the
            // section moves to a new page so the title is not left at the bottom.
            if (PageFrame.RowDistanceToPageEnd() < 7)
            {
                PageFrame.NewPage();
            }
            // Tabellentitel
            Font curFont = PageFrame.Font;
            PageFrame.Font = new Font("Arial", 16, FontStyle.Bold);
            PageFrame.OutTextRow(g, "DALNONO VALDEZO " + PartslistResource.PartslistComposition);
            PageFrame.Font = curFont;
            PageFrame.Row += 2;

            //Tabelle Elementliste
            DrawSummaryElementsTableHeader(g, tabs);
            //Datenbereich ElementListe
            if (_partsList == null) return;
            foreach (IPartsListSummaryElement element in _partsList.PartsListSummaryElements)
            {
                // The summary header is repeated at the top of each new page.
                if (PageFrame.RowOfPage == 1)
                {
                    DrawSummaryElementsTableHeader(g, tabs);
                }
                PageFrame.OutTextRowf(g, T(tabs[0]) + element.TotalCount, false);
                PageFrame.OutTextRowf(g, T(tabs[1]) + element.Description);
            }
        }

        private void DrawSummaryElementsTableHeader(Graphics g, float[] tabs)
        {
            PageFrame.OutTextRowf(g, T(tabs[0]) + B(PartslistResource.Elements), false);
            PageFrame.OutTextRowf(g, T(tabs[1]) + B(PartslistResource.Description));
            // Total goes in the first column on a second header row, below Elements.
            PageFrame.OutTextRowf(g, T(tabs[0]) + B(PartslistResource.Total));
            PageFrame.LineRow(g);
        }
        #endregion

        #region Data

        private IPartsList _partsList;
        #endregion

        #region FormatProvider

        /// <summary>
        /// The helpers below forward to this provider, except F.
        /// </summary>
        protected IPageFrameFormatProvider m_formatProvider = new PageFrameFormatProvider();

        protected string B(string value)
        {
            return m_formatProvider.Bold(value);
        }

        protected string U(string value)
        {
            return m_formatProvider.Underline(value);
        }

        protected string F(double value, string format)
        {
            // Uses a composite format string, e.g. F(2.5, "{0:0.00}") gives 2.50.
            return string.Format(format, value);
        }

        protected string I(string value)
        {
            return m_formatProvider.Italic(value);
        }

        protected string D(string value)
        {
            return m_formatProvider.Down(value);
        }

        /// <summary>
        /// T is overloaded by argument type: a string gives the top tag, and a double gives a tab
        /// tag.
        /// </summary>
        protected string T(string value)
        {
            return m_formatProvider.Top(value);
        }

        protected string T(double tab)
        {
            return m_formatProvider.Tab(tab);
        }

        protected string T(string value, double tab)
        {
            return m_formatProvider.Tab(value, tab);
        }

        protected string S(string value)
        {
            return m_formatProvider.Symbol(value);
        }

        protected string R(string value, int e)
        {
            return m_formatProvider.Root(value, e);
        }

        protected string V(string n, string i)
        {
            return m_formatProvider.Var(n, i);
        }
        #endregion
    }
}
