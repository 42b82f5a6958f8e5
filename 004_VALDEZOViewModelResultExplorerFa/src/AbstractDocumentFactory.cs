using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using FentaVan.Documents.Extensions;
using FentaVan.Documents.Model;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents.Resources;
using FentaVan.Documents;
using VALDEZO.ViewModel.ResultExplorer.Factories;


namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    /// <summary>
    ///     Abstract Base-Class for DocumentFactories
    /// </summary>
    public class AbstractDocumentFactory
    {
        /// <param name="varNames"></param>
        public AbstractDocumentFactory(IDictionary<string, DocumentSpan[]> varNames)
        {
            // A null dictionary throws here, so every later lookup in createVarName can rely on
            // m_varNames being set; the field initializer's empty dictionary is always replaced.
            m_varNames = varNames.ThrowIfNull("varNames");
        }

        protected readonly IDictionary<string, DocumentSpan[]> m_varNames = new Dictionary<string, DocumentSpan[]>();

        /// <summary>
        ///     Tje zu nutzende <see cref="IMeasurementService" />
        /// </summary>
        public IMeasurementService MeasurementService => ApplicationServices.getService<IMeasurementService>();

        /// <summary>
        ///     Der zu nutzende <see cref="IViewController" />
        /// </summary>
        public virtual IViewController ViewController => ApplicationServices.getService<IViewController>();

        /// <summary>
        ///     Der zu nutzende <see cref="ICalculationService" />
        /// </summary>
        public ICalculationService CalculationService => ApplicationServices.getService<ICalculationService>();

        /// <summary>
        ///     die anzuzeigende Position
        /// </summary>
        public IPosition Position => ViewController?.Model as IPosition;

        /// <summary>
        ///     Erstellt ein nicht nutzbares Mock- <see cref="Document" />
        /// </summary>
        /// <returns></returns>
        [Obsolete("Durch geeigneten Inhalt ersetzen")]
        public Document CreateMockDocument()
        {
            var doc = new Document();
            var b = new Paragraph();
            var e = new DocumentSpan {Text = "Hier Text"};
            b.Elements.Add(e);
            doc.Blocks.Add(b);
            return doc;
        }

        /// <summary>
        ///     Erstellt einen <see cref="Paragraph" /> (kann ggf nicht benutzt werden, wenn <paramref name="lines" /> zu groß ist)
        /// </summary>
        /// <param name="header"></param>
        /// <param name="lines"></param>
        /// <returns></returns>
        protected Paragraph createParagraph(string header, params DictionaryEntry[] lines)
        {
            var result = new Paragraph();
            // The header is written black before the lines, so it always stands first in the
            // paragraph.
            result.AddLine(header, Color.Black, true, true, false, false, false);
            AddLines(result, lines);
            return result;
        }

        /// <summary>
        ///     Erstellt einen <see cref="Paragraph" /> mit Zeilen als (Schlüssel, Wert)-Paare
        /// </summary>
        protected Paragraph createParagraph(string header, (string Key, object Value) line, params (string Key, object Value)[] lines)
        {
            return createParagraph(header, new[] {line}.Concat(lines).Select(l => new DictionaryEntry(l.Key, l.Value)).ToArray());
        }

        /// <summary>
        ///     Fügt dem <paramref name="paragraph" /> einzelne Zeilen (<paramref name="lines" />) hinzu.
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="lines"></param>
        public void AddLines(Paragraph paragraph, params DictionaryEntry[] lines)
        {
            // A null array adds nothing instead of throwing; null entries inside are skipped by
            // the key and value checks.
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    if (line.Key != null)
                    {
                        // Known keys are replaced by their prepared spans, unknown keys appear as
                        // their plain text.
                        foreach (var documentSpan in createVarName(line.Key.ToString()))
                        {
                            paragraph.Elements.Add(documentSpan);
                        }
                    }

                    // Key and value are handled independently, so an entry may contribute only a
                    // name or only a value line.
                    if (line.Value != null)
                    {
                        var messageFormat = "= {0}";
                        // Only a double gets the fixed format "0.00#", e.g. 2.5 becomes "= 2.50";
                        // other types, including float and decimal, use their default text.
                        if (typeof (double).IsAssignableFrom(line.Value.GetType()))
                        {
                            messageFormat = "= {0:0.00#}";
                        }

                        paragraph.AddLine(string.Format(messageFormat, line.Value));
                    }
                }
            }
        }

        /// <summary>
        ///     Gibt die VarNames für einen Zeileneintrag zurück.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected DocumentSpan[] createVarName(string key)
        {
            if (m_varNames.ContainsKey(key))
            {
                // The stored array itself is returned, so its span instances are added to every
                // paragraph that uses this key.
                return m_varNames[key];
            }

            return new[] {new DocumentSpan {Text = key.ToString()}};
        }

        /// <summary>
        ///     Schreibt ein Beta in das <paramref name="paragraph" />. Der Wert wird so formatiert, dass der Nutzer die
        ///     spezielle
        ///     Eigenschaft von BETA wahrnehmen kann ( je kleiner desto schlechter)
        /// </summary>
        /// <param name="beta"></param>
        /// <param name="paragraph"></param>
        protected void printBeta(double beta, Paragraph paragraph)
        {
            printBeta(string.Empty, beta, paragraph);
        }

        /// <summary>
        ///     Schreibt ein Beta mit einem Index in das <paramref name="paragraph" />. Der Wert wird so formatiert, dass der
        ///     Nutzer die
        ///     spezielle
        ///     Eigenschaft von BETA wahrnehmen kann ( je kleiner desto schlechter).
        /// </summary>
        /// <param name="betaIndex"></param>
        /// <param name="beta"></param>
        /// <param name="paragraph"></param>
        protected void printBeta(string betaIndex, double beta, Paragraph paragraph)
        {
            // Red when beta exceeds ProgramProperties.MaxStressUtilization or is negative, green
            // otherwise; exactly the limit or zero stays green.
            var color = beta > ProgramProperties.MaxStressUtilization || beta < 0 ? Color.Red : Color.Green;

            // Starts a new line so the beta symbol does not run on from the previous content.
            paragraph.AddLine(string.Empty);
            // In the Symbol font the letter "b" renders as the Greek beta, so the text must stay
            // "b" while this font is set.
            paragraph.Elements.Add(new DocumentSpan {Text = "b", FontFamily = "Symbol", FontSize = 14.0});
            // An empty index adds no subscript span; a null index throws here, so callers pass
            // string.Empty instead.
            if (betaIndex.Length > 0)
            {
                paragraph.Elements.Add(new DocumentSpan {Text = betaIndex, IsSubscript = true, FontSize = 18.0});
            }

            paragraph.AddSpan(" = ");
            // Format "0.0##" keeps one to three decimals, e.g. 0.9 shows as "0.9" and 1.23456 as
            // "1.235".
            paragraph.AddLine(beta.ToString("0.0##"), color, false, false, false, false, false);
        }

        /// <summary>
        ///     Schreibt ein Beta-Wert zu einem Key (<paramref name="key" />) aus dem Vokabular <see cref="m_varNames" /> in das
        ///     <paramref name="paragraph" />. Der Wert wird so formatiert, dass der Nutzer die spezielle
        ///     Eigenschaft von BETA wahrnehmen kann ( je kleiner desto schlechter)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="beta"></param>
        /// <param name="paragraph"></param>
        protected void printBetaWithKey(string key, double beta, Paragraph paragraph)
        {
            // Only the upper limit is checked here, so a negative beta is shown green, unlike
            // printBeta with an index.
            var color = beta > ProgramProperties.MaxStressUtilization ? Color.Red : Color.Green;

            paragraph.AddLine(string.Empty);
            foreach (var documentSpan in createVarName(key))
            {
                paragraph.Elements.Add(documentSpan);
            }

            paragraph.AddSpan(" = ");
            paragraph.AddLine(beta.ToString("0.0##"), color, false, false, false, false, false);
        }

        /// <summary>
        ///     The concrete interaction of an EOTA anchor: the concrete resistances in tension and shear,
        ///     then the decisive beta. <paramref name="keySuffix" /> picks the seismic varnames ("_eq").
        /// </summary>
        protected Paragraph createInteractionConcreteCollapseParagraph(IAnchorProofEOTATensionShearInteraction specificProof, string keySuffix = "", MeasurementUnit<Pointload> pointloadUnit = null)
        {
            if (pointloadUnit == null)
                pointloadUnit = MeasurementService.MainPointloadUnit;

            var paragraph = createParagraph(GeneralResource.ConcreteCollapse);
            AddLines(paragraph,
                     new DictionaryEntry("NRd_c" + keySuffix, specificProof.Concrete.TensionAnchorProof.NRd_c.ToString(pointloadUnit)),
                     new DictionaryEntry("NRd_p" + keySuffix, specificProof.Concrete.TensionAnchorProof.NRd_p.ToString(pointloadUnit)),
                     new DictionaryEntry("VRd_c" + keySuffix, specificProof.Concrete.ShearAnchorProof.VRd_c.ToString(pointloadUnit)),
                     new DictionaryEntry("VRd_cp" + keySuffix, specificProof.Concrete.ShearAnchorProof.VRd_cp.ToString(pointloadUnit)));

            printBeta(specificProof.Concrete.Beta, paragraph);
            return paragraph;
        }
    }
}
