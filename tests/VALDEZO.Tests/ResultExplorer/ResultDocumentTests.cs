/*
 * Tests how the result explorer's document factories turn (name, value) pairs into paragraph
 * spans, using one varname dictionary per design code that maps names to symbol spans. A known
 * name becomes its symbol spans and an unknown name becomes a single plain span. A value then
 * follows as one "= value" span that ends in a newline. Only Paragraph and DocumentSpan objects
 * are built here, never a Document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FentaVan.Documents.Model;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using Xunit;

namespace VALDEZO.Tests.ResultExplorer
{
    /// <summary>
    /// Result explorer, 004's document factories: the varname rows of a proof's paragraphs (a Document itself needs WPF).
    /// </summary>
    public class ResultDocumentTests
    {
        /// <summary>Exposes the Icc factories' (key, value) paragraph.</summary>
        private sealed class PairFactory : AbstractDocumentFactory
        {
            public PairFactory() : base(DocumentVarnameFactory.Icc) { }

            /// <summary>
            /// Wraps createParagraph so the test can call it; the output shows the Icc dictionary
            /// knows neither test key, so both rows come out as plain text.
            /// </summary>
            public Paragraph Create(string header, (string Key, object Value) line, params (string Key, object Value)[] lines) => createParagraph(header, line, lines);
        }

        private static string Text(IEnumerable<DocumentSpan> spans) => string.Concat(spans.Select(s => s.Text));

        [Fact]
        public void VarnameRows_ShowSymbolSpansAndFormattedValues()
        {
            var paragraph = new Paragraph();
            new AbstractDocumentFactory(DocumentVarnameFactory.DiBt).AddLines(paragraph,
                new DictionaryEntry("F_Ed", 2.5),
                new DictionaryEntry("unknown", "3 kN"));

            var spans = paragraph.Elements.Cast<DocumentSpan>().ToList();
            Assert.Equal("F", spans[0].Text);
            Assert.Equal("Ed", spans[1].Text);
            Assert.True(spans[1].IsSubscript);
            // A double is written with two decimals, so 2.5 gives "= 2.50", while a string value
            // such as "3 kN" is copied as it stands.
            Assert.Equal("= 2.50" + Environment.NewLine, spans[2].Text);
            Assert.Equal("unknown", spans[3].Text);
            Assert.Equal("= 3 kN" + Environment.NewLine, spans[4].Text);
        }

        [Fact]
        public void EotaVarnames_TakeKnownSymbolsAndLeaveOthersAsText()
        {
            Assert.Equal(Text(DocumentVarnameFactory.Eta["As"]), Text(DocumentVarnameFactory.Eota["As"]));
            Assert.True(DocumentVarnameFactory.Eota["As"][1].IsSubscript);
            // Every Eota name must also exist in the Eta or the Icc dictionary, so Eota introduces
            // no name that neither of them knows.
            Assert.All(DocumentVarnameFactory.Eota.Keys, k => Assert.True(DocumentVarnameFactory.Eta.ContainsKey(k) || DocumentVarnameFactory.Icc.ContainsKey(k)));
            Assert.Equal(Text(DocumentVarnameFactory.Eota["As"]), Text(DocumentVarnameFactory.EotaAus["As"]));

            var paragraph = new Paragraph();
            new AbstractDocumentFactory(DocumentVarnameFactory.Eota).AddLines(paragraph, new DictionaryEntry(DocumentVarnameFactory.EotaKeys.BetaNcpsp_Vccp_Vx_15, null));
            // A null value adds no "=" span: the paragraph's whole text is the key name alone.
            Assert.Equal("BetaNcpsp_Vccp_Vx15", Text(paragraph.Elements.Cast<DocumentSpan>()));
        }

        [Fact]
        public void IccPairs_BecomeRowsUnderTheHeader()
        {
            var paragraph = new PairFactory().Create("Header", ("unknown", "1 kN"), ("other", 0.75));

            var texts = paragraph.Elements.Cast<DocumentSpan>().Select(s => s.Text).ToList();
            // The header span carries its own newline and comes before the first row, and 0.75 is
            // written as "= 0.75".
            Assert.Equal(new[] { "Header" + Environment.NewLine, "unknown", "= 1 kN" + Environment.NewLine, "other", "= 0.75" + Environment.NewLine }, texts);
        }
    }
}
