using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using FentaVan.Documents.Model;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    public static partial class DocumentVarnameFactory
    {
        /// <summary>
        /// Erstellt das Dictionary für das EOTA- Verfahren: jeder Schlüssel aus <see cref="EotaKeys" />, dessen Symbol das
        /// ETA- oder ICC- Vokabular kennt, bekommt dessen Darstellung; die übrigen zeigt createVarName als Text.
        /// </summary>
        private static IDictionary<string, DocumentSpan[]> createEotaDictionary()
        {
            return createDictionary(typeof(EotaKeys), createEtaDictionary(), createIccDictionary());
        }

        /// <summary>
        /// Erstellt das Dictionary für das EOTA- Verfahren (Australien) aus <see cref="EotaAusKeys" />; die Symbole kommen
        /// aus dem EOTA-, ETA- und ICC- Vokabular.
        /// </summary>
        private static IDictionary<string, DocumentSpan[]> createEotaAusDictionary()
        {
            return createDictionary(typeof(EotaAusKeys), createEotaDictionary(), createEtaDictionary(), createIccDictionary());
        }

        /// <summary>
        /// Sammelt für die Schlüssel-Konstanten von <paramref name="keys" /> die Darstellung aus der ersten Quelle, die den
        /// Schlüssel kennt.
        /// </summary>
        private static IDictionary<string, DocumentSpan[]> createDictionary(Type keys, params IDictionary<string, DocumentSpan[]>[] sources)
        {
            var dictionary = new Dictionary<string, DocumentSpan[]>();
            var names = keys.GetFields(BindingFlags.Public | BindingFlags.Static)
                            .Where(f => f.IsLiteral && f.FieldType == typeof(string))
                            .Select(f => (string)f.GetRawConstantValue())
                            .Distinct();

            foreach (var name in names)
            {
                var source = sources.FirstOrDefault(s => s.ContainsKey(name));
                if (source != null)
                {
                    dictionary.Add(name, source[name]);
                }
            }

            return dictionary;
        }
    }
}
