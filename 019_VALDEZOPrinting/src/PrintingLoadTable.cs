/*
 * Prints a table of point loads onto a PageFrame: one heading row, then one row per point load.
 * The constructor picks the column width and the print routine from the load type. Design loads
 * get three columns of width/3 and printDesignLoads. Characteristic loads get width/5 and
 * printCharacteristicsLoads, which writes nothing. print only invokes the chosen routine, so one
 * of these two load types must have been given. Values are converted into the measurement
 * service's main linear and point-load units and written with two decimals.
 */
using System;
using System.Drawing;

using SellaVia;
using SellaVia.Measurement;

using VALDEZO.Contracts;

using VALDEZO.Printing.Resources;
using FentaVan.Extensions;

namespace VALDEZO.Printing
{
    class PrintingLoadTable
    {
        /// <summary>
        /// Total table width; the column tabs are computed backwards from it in printDesignLoadRow.
        /// </summary>
        private double m_width;

        private double m_columnWidth;

        private PageFrameFormatProvider m_formatProvider;

        /// <summary>
        /// Chosen once in the constructor from the load type and never reassigned.
        /// </summary>
        private readonly Action<PageFrame, Graphics> printingDelegate;

        public PrintingLoadTable(ILoads loads, IMeasurementService measurementService, double width)
        {
            if(loads == null)
            {
                throw new ArgumentNullException(nameof(loads));
            }
            if(measurementService == null)
            {
                throw new ArgumentNullException(nameof(measurementService));
            }

            Loads = loads;

            MeasurementService = measurementService;

            m_width = width;

            m_formatProvider = new PageFrameFormatProvider();

            // For a load type other than design or characteristic, neither branch runs, so no
            // column width and no print routine are set.
            if(loads.LoadType == ELoadType.design)
            {
                m_columnWidth = m_width / 3d;

                printingDelegate = printDesignLoads;
            }
            else if(loads.LoadType == ELoadType.characteristic)
            {
                m_columnWidth = m_width / 5d;

                printingDelegate = printCharacteristicsLoads;
            }
        }

        private ILoads Loads { get; set; }

        private IMeasurementService MeasurementService { get; set; }

        #region " Print "

        /// <summary>
        /// One heading row plus one row per point load. For example, four point loads give 5 rows.
        /// </summary>
        internal int Rows
        {
            get
            {
                return Loads.Pointloads.Count + 1;
            }
        }

        #region " formatting "

        protected string B(string value)
        {
            return m_formatProvider.Bold(value);
        }

        /// <summary>
        /// Underline
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string U(string value)
        {
            return m_formatProvider.Underline(value);
        }

        /// <summary>
        /// format is a composite format string that receives the value as {0}, for example
        /// "{0:0.00}".
        /// </summary>
        protected string F(double value, string format)
        {
            return string.Format(format, value);
        }

        /// <summary>
        /// Italic 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string I(string value)
        {
            return m_formatProvider.Italic(value);
        }

        /// <summary>
        /// Down
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string D(string value)
        {
            return m_formatProvider.Down(value);
        }

        /// <summary>
        /// Top
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string T(string value)
        {
            return m_formatProvider.Top(value);
        }

        /// <summary>
        /// TAB[d]
        /// </summary>
        /// <param name="tab"></param>
        /// <returns></returns>
        protected string T(double tab)
        {
            return m_formatProvider.Tab(tab);
        }

        /// <summary>
        /// TAB[d]
        /// </summary>
        /// <param name="value"></param>
        /// <param name="tab"></param>
        /// <returns></returns>
        protected string T(string value, double tab)
        {
            return m_formatProvider.Tab(value, tab);
        }

        /// <summary>
        /// Symbol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string S(string value)
        {
            return m_formatProvider.Symbol(value);
        }

        protected string R(string value, int e)
        {
            return m_formatProvider.Root(value, e);
        }

        /// <summary>
        /// Builds the markup for the heading symbols, for example V("N", "Ed"). The distance column
        /// passes an empty second part.
        /// </summary>
        protected string V(string n, string i)
        {
            return m_formatProvider.Var(n, i);
        }

        #endregion

        public void print(PageFrame pageFrame, Graphics g)
        {
            printingDelegate(pageFrame, g);
        }

        private void printDesignLoads(PageFrame pageFrame, Graphics g)
        {
            // The heading shows the same main units that the value rows below convert into, so the
            // headings and the numbers agree.
            printDesignLoadRow(pageFrame, g,
                string.Format("{0} [{1}]", V("s", string.Empty), MeasurementService.MainLinearUnit.Symbol),
                string.Format("{0} [{1}]", V("N", "Ed"), MeasurementService.MainPointloadUnit.Symbol),
                string.Format("{0} [{1}]", V("V", "Ed"), MeasurementService.MainPointloadUnit.Symbol)
            );

            foreach(var pointload in Loads.Pointloads)
            {
                // Each quantity is indexed by the main unit to get its number in that unit, then
                // formatted to two decimals.
                printDesignLoadRow(pageFrame, g,
                    pointload.s[MeasurementService.MainLinearUnit].ToString("0.00"),
                    pointload.Nd[MeasurementService.MainPointloadUnit].ToString("0.00"),
                    pointload.Vd[MeasurementService.MainPointloadUnit].ToString("0.00")
                );
            }
        }

        private void printDesignLoadRow(PageFrame pageFrame, Graphics g, string sText, string ndText, string vdText)
        {
            // The tabs are m_width minus three, two and one column widths. With width/3 columns
            // these are 0, c and 2c. For example, a width of 150 gives tabs at 0, 50 and 100.
            pageFrame.OutTextRowf(g, string.Format("</TAB[{0}]/>{1}</TAB[{2}]/>{3}</TAB[{4}]/>{5}", m_width - m_columnWidth * 3d, sText, m_width - m_columnWidth * 2d, ndText, m_width - m_columnWidth * 1d, vdText));
        }

        /// <summary>
        /// Empty body, so characteristic loads produce no printed rows.
        /// </summary>
        private void printCharacteristicsLoads(PageFrame pageFrame, Graphics g)
        {
        }

        #endregion
    }
}
