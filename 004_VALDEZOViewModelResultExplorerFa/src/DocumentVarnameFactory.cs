/*
 * Builds static lookup tables that turn plain variable keys into formatted text runs for result
 * documents. Each of five dictionaries maps a key string such as "F_Ed" to an ordered DocumentSpan
 * array, usually a base symbol followed by a subscript span, so a caller can look up a name and
 * emit the spans in array order. The static constructor fills all five tables once, before any of
 * them is first read, and each table is built by its own create method. The DiBt table here is
 * filled key by key with Dictionary.Add.
 */
using System.Collections.Generic;

using FentaVan.Documents.Model;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents {

  /// <summary>
  /// Repository für Variablen, die für den Varnamen herangezogen werden dürfen.
  /// </summary>
  public static partial class DocumentVarnameFactory {

    /// <summary>
    /// Liefert die Liste des Variablendictionaries für das ICC- Zulassungsverfahren
    /// </summary>
    public static readonly IDictionary<string, DocumentSpan[]> Icc;

    /// <summary>
    /// Liefert die Liste des Variablendictionaries für das EOTA- Zulassungsverfahren
    /// </summary>
    public static readonly IDictionary<string, DocumentSpan[]> Eota;

    /// <summary>
    /// Liefert die Liste des Variablendictionaries für das EOTA- Zulassungsverfahren
    /// </summary>
    public static readonly IDictionary<string, DocumentSpan[]> EotaAus;

    /// <summary>
    /// Liefert die Liste des Variablendictionaries für das ETA- Zulassungsverfahren
    /// </summary>
    public static readonly IDictionary<string, DocumentSpan[]> Eta;

    /// <summary>
    /// Liefert die Liste des Variablendictionaries für das DIBt- Zulassungsverfahren
    /// </summary>
    public static readonly IDictionary<string, DocumentSpan[]> DiBt;

    /// <summary>
    /// Erstellt das Dictionary für die DibTVerfahren
    /// </summary>
    private static IDictionary<string, DocumentSpan[]> createDiBtDictionary() {

      // Dictionary<string, ...> uses the default ordinal string comparer, so a lookup needs the
      // key exactly as added: "F_Ed" is found, but "f_ed" or "F_ED" is not.
      var dictionary = new Dictionary<string, DocumentSpan[]>();

      // The part of the key before the underscore becomes the plain base span, and the part after
      // it becomes a subscript span at FontSize 18. Here "F_z,d" yields "F" followed by subscript
      // "z,d". Add throws ArgumentException on a repeated key, and inside the static constructor
      // that would stop the whole class from initializing, so every key in this method must be
      // distinct.
      dictionary.Add("F_z,d",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F" },
                         new DocumentSpan()
                           {
                             Text = "z,d",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("F_x,d",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F" },
                         new DocumentSpan()
                           {
                             Text = "x,d",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("F_y,d",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F" },
                         new DocumentSpan()
                           {
                             Text = "y,d",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // The key letter does not have to match the displayed text: "d_N" renders as γ with
      // subscript N, not as d.
      dictionary.Add("d_N",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "γ" },
                         new DocumentSpan()
                           {
                             Text = "N",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("F_Ed",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F" },
                         new DocumentSpan()
                           {
                             Text = "Ed",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("F_Rd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F" },
                         new DocumentSpan()
                           {
                             Text = "Rd",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // This entry has three spans. The prefix "zul" and γ stay on the baseline as separate runs,
      // and only the final N is subscripted, giving zulγ with N below.
      dictionary.Add("zul_dN",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "zul" },
                         new DocumentSpan() { Text = "γ" },
                         new DocumentSpan()
                           {
                             Text = "N",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // The base span sets FontFamily "Symbol" with FontSize 14, and in the Symbol font the letter
      // b is shown as β. So this key renders as β with subscript "F,Rd". The subscript span sets
      // only its size and carries no FontFamily of its own.
      dictionary.Add("beta_FRd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "b", FontFamily = "Symbol", FontSize = 14d },
                         new DocumentSpan()
                           {
                             Text = "F,Rd",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // Keys may contain a comma after the underscore. "F_Ed,max" is a key distinct from "F_Ed",
      // and its subscript is the whole text "Ed,max".
      dictionary.Add("F_Ed,max",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F"},
                         new DocumentSpan()
                           {
                             Text = "Ed,max",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // The key "d_Nmax" differs from its subscript text "N,max", which adds a comma the key does
      // not have, so the displayed subscript cannot be derived from the key string alone.
      dictionary.Add("d_Nmax",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() {Text = "γ"},
                         new DocumentSpan()
                           {
                             Text = "N,max",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // The Symbol-font β, a plain γ and subscript N are placed as three consecutive runs, giving
      // βγ with N below.
      dictionary.Add("beta_dN",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "b", FontFamily = "Symbol", FontSize = 14d },
                         new DocumentSpan() { Text = "γ" },
                         new DocumentSpan()
                           {
                             Text = "N",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // Moment and normal-force keys follow the same two-span pattern as the force keys, with M or
      // N as the base letter.
      dictionary.Add("M_Ed",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "M"},
                         new DocumentSpan()
                           {
                             Text = "Ed",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("M_Rd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "M"},
                         new DocumentSpan()
                           {
                             Text = "Rd",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("N_Rd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "N"},
                         new DocumentSpan()
                           {
                             Text = "Rd",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("beta_MRd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "b", FontFamily = "Symbol", FontSize = 14d },
                         new DocumentSpan()
                           {
                             Text = "M,Rd",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // The subscript holds "N,Ed" while the key "beta_NEd" has no comma, so callers must use the
      // key spelling, not the displayed one.
      dictionary.Add("beta_NEd",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "b", FontFamily = "Symbol", FontSize = 14d },
                         new DocumentSpan()
                           {
                             Text = "N,Ed",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // F_FR, zul_FFR and beta_FFR share the subscript FR and differ only in the spans placed
      // before F.
      dictionary.Add("F_FR",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "F"},
                         new DocumentSpan()
                           {
                             Text = "FR",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("zul_FFR",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "zul"},
                         new DocumentSpan() { Text = "F"},
                         new DocumentSpan()
                           {
                             Text = "FR",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      dictionary.Add("beta_FFR",
                     new DocumentSpan[]
                       {
                         new DocumentSpan() { Text = "b", FontFamily = "Symbol", FontSize = 14d },
                         new DocumentSpan() { Text = "F"},
                         new DocumentSpan()
                           {
                             Text = "FR",
                             IsSubscript = true,
                             FontSize = 18d
                           }
                       });

      // Each call returns a fresh instance. The static constructor stores it once in DiBt, so
      // every reader of DiBt shares this same object.
      return dictionary;
    }

    /// <summary>
    /// This runs once per application domain, before the first access to any static member of the
    /// class. If any create method throws, the runtime wraps the error in a
    /// TypeInitializationException, and later accesses to the class fail as well.
    /// </summary>
    static DocumentVarnameFactory() {
      // No field has an initializer, so the five readonly fields receive their values only here.
      // The assignments run top to bottom, with Icc first and DiBt last.
      Icc = createIccDictionary();
      Eota = createEotaDictionary();
      EotaAus = createEotaAusDictionary();
      Eta = createEtaDictionary();
      DiBt = createDiBtDictionary();
    }
  }
}
