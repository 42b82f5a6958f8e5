/*
 * Prints a small two-row table onto a PageFrame: a header row, a rule line, then a value row, with
 * each cell placed at the column start taken from Tabs. Tabs must be assigned before Print is
 * called, because the constructor only fixes the frame.
 */
using System;
using System.Drawing;
using System.Text;

using SellaVia;

using VALDEZO.Printing.Extensions;
using FentaVan.Extensions;

namespace VALDEZO.Printing
{
    class PrintTableHelper
    {
        private readonly PageFrame m_pageFrame;

        public PrintTableHelper(PageFrame pageFrame)
        {
            m_pageFrame = pageFrame.ThrowIfNull(nameof(pageFrame));
        }

        /// <summary>
        /// Column starts, indexed in parallel with the header and value arrays. Tabs may be longer
        /// than a row, and any extra entries are ignored.
        /// </summary>
        public double[] Tabs { get; set; }

        public void Print(Graphics g, string[] headers, string[] values)
        {
            headers.ThrowIfNull(nameof(headers));

            values.ThrowIfNull(nameof(values));

            // Checks run in order: Tabs is set, both arrays are non-empty, Tabs covers each array,
            // and the two lengths match. For example, four tabs with three headers and three
            // values pass, and Tabs[3] goes unused.
            if(Tabs == null)
            {
                throw new InvalidOperationException("Tabs nicht festgelegt.");
            }
            else if(object.Equals(headers.Length, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(headers));
            }
            else if(object.Equals(values.Length, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(values));
            }
            else if(Tabs.Length < headers.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(headers), "Die Anzahl der Spalten der Kopfzeile überschreitet die Anzahl der Spaltenanfänge.");
            }
            else if(Tabs.Length < values.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(values), "Die Anzahl der Spalten der Wertezeile überschreitet die Anzahl der Spaltenanfänge.");
            }
            else if(headers.Length != values.Length)
            {
                throw new InvalidOperationException("Die Anzahl der Spalten der Kopfzeile ist nicht gleich der Anzahl der Spalten der Wertezeile.");
            }

            StringBuilder builder = new StringBuilder();

            for(int i = 0; i < headers.Length; i++)
            {
                builder.Append(headers[i].ToTab(Tabs[i]));
            }

            m_pageFrame.OutTextRowf(g, builder.ToString());

            m_pageFrame.LineRow(g);

            builder.Clear();

            // Looping to headers.Length also covers every value, because the checks above require
            // the two lengths to be equal.
            for(int i = 0; i < headers.Length; i++)
            {
                builder.Append(values[i].ToTab(Tabs[i]));
            }

            m_pageFrame.OutTextRowf(g, builder.ToString());
        }
    }
}
