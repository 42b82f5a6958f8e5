/*
 * Builds a lookup table that turns plain-text variable keys into ordered arrays of DocumentSpan
 * pieces, so a key such as "Vcb_x" can be shown as a base letter followed by a smaller subscript.
 * The one method, createIccDictionary, is a private static member of the partial
 * DocumentVarnameFactory class. It creates a new Dictionary on each call, fills it with a fixed
 * series of Add calls and returns it as an IDictionary. Every key and every span array is written
 * out in code, and nothing is read from outside. Dictionary.Add throws ArgumentException on a
 * repeated key, so each key here must stay distinct or the whole build fails on the first
 * duplicate.
 */
using FentaVan.Documents.Model;
using SellaVia.Common;
using System.Collections.Generic;
using System.Drawing;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    public static partial class DocumentVarnameFactory
    {

        /// <summary>
        /// Returns a new, fully filled table on every call, with no caching, so each caller gets
        /// its own Dictionary and its own DocumentSpan instances. Changing one returned table or
        /// span does not affect another call's result. Keys use the default string comparer, which
        /// is ordinal and case-sensitive. "Vcb" and "vcb" would therefore be different entries, and
        /// a lookup must use the exact spelling added below; any other spelling is simply not
        /// found.
        /// </summary>
        private static IDictionary<string, DocumentSpan[]> createIccDictionary()
        {
            // The concrete Dictionary is kept in a local so the Add calls can run one after
            // another. Their order has no effect on lookups. It only decides which call throws
            // first if a key is ever added twice.
            Dictionary<string, DocumentSpan[]> diDetails = new Dictionary<string, DocumentSpan[]>();

            // The C_cr_ entries use three spans: the base letter, which sets no size or flags,
            // then two separate subscript spans, "cr" and the final letter. Because "cr" and "V"
            // are separate spans, they come out as two subscript runs in a row with no separator.
            // Entries such as "Ncb_x" differ: they put the whole "cb,x" into one span.
            diDetails.Add("C_cr_V",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "C"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "V", IsSubscript = true, FontSize=18 }}
            );
            // Same three-span layout as C_cr_V; only the last subscript text changes, here to "N".
            diDetails.Add("C_cr_N",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "C"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "N", IsSubscript = true, FontSize=18 }}
            );
            // Like the other C_cr_ entries, but the last subscript span holds two characters,
            // "Nb". The key part after the second underscore is copied as that span's text.
            diDetails.Add("C_cr_Nb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "C"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "Nb", IsSubscript = true, FontSize=18 }}
            );
            // Two-span layout used by most simple entries: a base glyph with no size set, then one
            // subscript span at FontSize 18. The key "kcp" has no underscore, so the split into
            // "k" and "cp" is stated only here and cannot be derived from the key.
            diDetails.Add("kcp",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "k"},
                       new DocumentSpan() { Text = "cp", IsSubscript = true, FontSize=18 }}
            );

            //setup identifiers for the lambda columns
            diDetails.Add("Lambda_Vcb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "λ"},
                       new DocumentSpan() { Text = "Vcb", IsSubscript = true, FontSize=18 }}
                );
            // Same two-span lambda layout with subscript "Vsc"; the subscript span again uses
            // FontSize 18, matching every other subscript in this table.
            diDetails.Add("Lambda_Vsc",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "λ"},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 }}
                );
            // Completes the three lambda keys; each one differs only in its subscript text.
            diDetails.Add("Lambda_Vsa",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "λ"},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 }}
                );

            // The N family keeps "N" as the base and moves the rest of the key into one subscript
            // span. Trace: "Nb" gives ["N", subscript "b"], two spans.
            diDetails.Add("Nb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "b", IsSubscript = true, FontSize=18 }}
            );
            // Same pattern: "Ncb" gives ["N", subscript "cb"].
            diDetails.Add("Ncb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "cb", IsSubscript = true, FontSize=18 }}
            );
            // "Nsb" gives ["N", subscript "sb"]; the other N entries follow the same split after
            // the first letter.
            diDetails.Add("Nsb",
                new DocumentSpan[] {
                      new DocumentSpan() { Text = "N"},
                      new DocumentSpan() { Text = "sb", IsSubscript = true, FontSize=18 }}
            );
            // Three spans, with a superscript "0" listed before the subscript "sb", and both at
            // FontSize 18. The spans read N, then a raised 0, then a lowered sb. The "0" in the
            // key becomes the raised character, not part of the subscript.
            diDetails.Add("N0sb",
                new DocumentSpan[] {
                      new DocumentSpan() { Text = "N"},
                      new DocumentSpan() { Text = "0", IsSuperscript = true, FontSize=18 },
                      new DocumentSpan() { Text = "sb", IsSubscript = true, FontSize=18 }}
            );
            // The "_x" suffix becomes ",x" inside a single subscript span, so "Ncb_x" yields one
            // subscript "cb,x" and not two runs.
            diDetails.Add("Ncb_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "cb,x", IsSubscript = true, FontSize=18 }}
            );
            // "Np" gives ["N", subscript "p"]; "Npn" on the next entry extends the same subscript
            // to "pn".
            diDetails.Add("Np",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "p", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Npn",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "pn", IsSubscript = true, FontSize=18 }}
            );
            // "Nsc" and "Nsa" below differ only in the last subscript letter.
            diDetails.Add("Nsc",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "sc", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Nsa",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "sa", IsSubscript = true, FontSize=18 }}
            );
            // The raised "a" is not a separate part of the key. "Nua" maps to N, a raised a and a
            // lowered ua, so the superscript exists only in this array. Vua below uses the same
            // three-span layout.
            diDetails.Add("Nua",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "N"},
                       new DocumentSpan() { Text = "a", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "ua", IsSubscript = true, FontSize=18 }}
            );
            // The Phi entries write the letter "f" with FontFamily "Symbol". In the Symbol font's
            // character mapping, Latin f is drawn as Greek phi, so changing either the letter or
            // the FontFamily changes the glyph shown. This glyph uses FontSize 14 while subscripts
            // use 18. The key part after "Phi_" becomes the subscript.
            diDetails.Add("Phi_Ncb",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           // Text, FontFamily and FontSize are set together on this span. Text "f"
                           // shows as phi only while FontFamily stays "Symbol".
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 }}
            );
            // Same phi layout with subscript "Nsb". The array has two spans, like every plain Phi_
            // entry.
            diDetails.Add("Phi_Nsb",
                new DocumentSpan[] {
                      new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                      new DocumentSpan() { Text = "Nsb", IsSubscript = true, FontSize=18 }}
            );
            // Phi glyph followed by subscript "Npn".
            diDetails.Add("Phi_Npn",
                new DocumentSpan[] {
                      new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                      new DocumentSpan() { Text = "Npn", IsSubscript = true, FontSize=18 }}
            );
            // Phi glyph followed by subscript "Nsc"; Phi_Nsa below uses "Nsa".
            diDetails.Add("Phi_Nsc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Nsc", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Phi_Nsa",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Nsa", IsSubscript = true, FontSize=18 }}
            );
            // The Phi_V entries follow the same two-span layout. Only the subscript text changes,
            // for example "Vcb" here and "Vcp" next.
            diDetails.Add("Phi_Vcb",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vcb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Phi_Vcp",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vcp", IsSubscript = true, FontSize=18 }}
            );
            // Here the subscript is the lower-case-led "cN", copied exactly from the key after
            // "Phi_".
            diDetails.Add("Phi_cN",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "cN", IsSubscript = true, FontSize=18 }}
            );
            // Phi glyph with subscript "Vsc"; the "_x" variant that follows adds ",x".
            diDetails.Add("Phi_Vsc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 }}
            );
            // The "_x" suffix again becomes ",x" inside the one subscript span, giving "Vsc,x".
            diDetails.Add("Phi_Vsc_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc,x", IsSubscript = true, FontSize=18 }}
            );
            // Phi with subscript "Vsa"; Phi_Vsa_x below gives "Vsa,x" in the same way.
            diDetails.Add("Phi_Vsa",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Phi_Vsa_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa,x", IsSubscript = true, FontSize=18 }}
            );
            // The Phi_x_ entries show a product as five spans: the phi glyph, its subscript, a "⋅"
            // operator span, the base letter, and that letter's subscript. Trace for "Phi_x_Vsc":
            // [f (Symbol, 14), subscript "Vsc", "⋅", "V", subscript "sc"]. The dot and the "V" set
            // no FontSize or flags, so they take whatever defaults DocumentSpan has.
            diDetails.Add("Phi_x_Vsc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sc", IsSubscript = true, FontSize=18 }}
            );
            // Same five spans as Phi_x_Vsc, with ",x" added to both subscripts: "Vsc,x" after the
            // phi and "sc,x" after V.
            diDetails.Add("Phi_x_Vsc_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc,x", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sc,x", IsSubscript = true, FontSize=18 }}
            );
            // The "sa" counterpart of Phi_x_Vsc: phi subscript "Vsa", then V with subscript "sa".
            diDetails.Add("Phi_x_Vsa",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sa", IsSubscript = true, FontSize=18 }}
            );
            // Both subscripts carry ",x": "Vsa,x" after the phi and "sa,x" after V.
            diDetails.Add("Phi_x_Vsa_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa,x", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sa,x", IsSubscript = true, FontSize=18 }}
            );
            // Unlike the _x entries, the suffix goes only into the variable's subscript. The phi
            // keeps "Vsc", while V gets "sc,red", so "_red" in the key becomes ",red" in the last
            // span only.
            diDetails.Add("Phi_x_Vsc_red",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sc,red", IsSubscript = true, FontSize=18 }
            });
            // Same layout as Phi_x_Vsc_red for "sa": the phi keeps "Vsa" and V gets "sa,red".
            diDetails.Add("Phi_x_Vsa_red",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "sa,red", IsSubscript = true, FontSize=18 }
            });
            // N-based product: [phi, subscript "Ncb", "⋅", "N", subscript "cb"]. Only the base
            // letter and subscript texts differ from the V entries.
            diDetails.Add("Phi_x_Ncb",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "cb", IsSubscript = true, FontSize=18 }
            });
            // Product form for "Nsb", built with the same five spans.
            diDetails.Add("Phi_x_Nsb",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Nsb", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "sb", IsSubscript = true, FontSize=18 }
            });
            // Adds a leading factor: seven spans in all, starting with formatted 0.75 and a "⋅",
            // followed by the five-span Phi_x_Ncb sequence. The text comes from
            // 0.75.ToString("0.00"), which uses the current culture's decimal separator. It gives
            // "0.75" under an invariant or English culture and "0,75" under a culture that uses a
            // comma. The text is computed each time the method runs, so it follows the thread
            // culture at that moment.
            diDetails.Add("Phi_x_Ncb_x_075",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = 0.75.ToString("0.00") },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "cb", IsSubscript = true, FontSize=18 }
            });
            // Same seven-span layout as Phi_x_Ncb_x_075 with the "sb" subscripts. The 0.75 text
            // follows the same culture rule.
            diDetails.Add("Phi_x_Nsb_x_075",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = 0.75.ToString("0.00") },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Nsb", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "sb", IsSubscript = true, FontSize=18 }
            });
            // Five-span product for "Npn"; the factor-0.75 variant on the next entry prepends the
            // same two spans as above.
            diDetails.Add("Phi_x_Npn",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Npn", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "pn", IsSubscript = true, FontSize=18 }
            });
            // Seven spans: the culture-formatted "0.75", a dot, then the Phi_x_Npn product.
            diDetails.Add("Phi_x_Npn_x_075",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = 0.75.ToString("0.00") },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Npn", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "pn", IsSubscript = true, FontSize=18 }
            });
            // Five-span product for "Nsc"; Phi_x_Nsa below is the "sa" form.
            diDetails.Add("Phi_x_Nsc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Nsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "sc", IsSubscript = true, FontSize=18 }
            });
            diDetails.Add("Phi_x_Nsa",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Nsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "sa", IsSubscript = true, FontSize=18 }
            });
            // Five-span product for "Vcb"; the _x and _x1 variants below change only the two
            // subscript texts.
            diDetails.Add("Phi_x_Vcb",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Vcb", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cb", IsSubscript = true, FontSize=18 }
            });
            // Both subscripts gain ",x": "Vcb,x" and "cb,x".
            diDetails.Add("Phi_x_Vcb_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Vcb,x", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cb,x", IsSubscript = true, FontSize=18 }
            });
            // The "_x1" suffix in the key shows as ",xII" in both subscripts, not ",x1", so the
            // key spelling and the displayed text differ. Trace: "Phi_x_Vcb_x1" gives phi
            // subscript "Vcb,xII" and V subscript "cb,xII".
            diDetails.Add("Phi_x_Vcb_x1",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Vcb,xII", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cb,xII", IsSubscript = true, FontSize=18 }});
            // The digits "90" stay as plain characters inside the subscript spans: "Vcb90" after
            // the phi and "cb90" after V.
            diDetails.Add("Phi_x_Vcb90",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Vcb90", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cb90", IsSubscript = true, FontSize=18 }
            });
            // Five-span product for "Vcp".
            diDetails.Add("Phi_x_Vcp",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "Vcp", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cp", IsSubscript = true, FontSize=18 }
            });
            diDetails.Add("Phi_x_Vcp_x",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14 },
                       new DocumentSpan() { Text = "cN", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "cp,x", IsSubscript = true, FontSize=18 }
            });
            // The Psi entries place the Greek capital psi directly in Text with no FontFamily, in
            // contrast to the Symbol-font letter used for phi. The key part after "Psi_" becomes
            // one subscript span.
            diDetails.Add("Psi_cN",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "cN", IsSubscript = true, FontSize=18 }}
            );
            // Psi with subscript "cNb"; the next few entries vary only the subscript text.
            diDetails.Add("Psi_cNb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "cNb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_gNb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "gNb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_hNb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "hNb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_sNb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "sNb", IsSubscript = true, FontSize=18 }}
            );
            // The "_x" suffix becomes ",x", so "Psi_sN_x" gives subscript "sN,x".
            diDetails.Add("Psi_sN_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "sN,x", IsSubscript = true, FontSize=18 }}
            );
            // The "co" entries keep the whole remainder, for example "coN", as one subscript span.
            diDetails.Add("Psi_coN",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "coN", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_coNb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "coNb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_coV",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "coV", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_cP",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "cP", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_cpN",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "cpN", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_cV",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "cV", IsSubscript = true, FontSize=18 }}
            );
            // Although it sits among the Psi keys, this entry follows the Phi layout: the
            // Symbol-font "f" at FontSize 14 with subscript "cV".
            diDetails.Add("Phi_cV",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "cV", IsSubscript = true, FontSize=18 }}
            );
            // Psi with subscript "edN"; Psi_edV follows with "edV".
            diDetails.Add("Psi_edN",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "edN", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_edV",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "edV", IsSubscript = true, FontSize=18 }}
            );
            // The remaining Psi entries each add one subscript span: "hV", "sN" and "sV".
            diDetails.Add("Psi_hV",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "hV", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_sN",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "sN", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Psi_sV",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "Ψ"},
                       new DocumentSpan() { Text = "sV", IsSubscript = true, FontSize=18 }}
            );
            // The S_cr_ entries copy the C_cr_ layout: base letter, then "cr" and the final part
            // as two separate subscript spans.
            diDetails.Add("S_cr_N",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "S"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "N", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("S_cr_Nb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "S"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "Nb", IsSubscript = true, FontSize=18 }}
            );
            // "S_cr_V" gives ["S", subscript "cr", subscript "V"].
            diDetails.Add("S_cr_V",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "S"},
                       new DocumentSpan() { Text = "cr", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "V", IsSubscript = true, FontSize=18 }}
            );
            // Base "A" with subscript "Vc"; as elsewhere, the "_x1" variants below show ",xII".
            diDetails.Add("AVc",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "A"},
                       new DocumentSpan() { Text = "Vc", IsSubscript = true, FontSize=18 }}
            );
            // "AVc_x1" gives ["A", subscript "Vc,xII"].
            diDetails.Add("AVc_x1",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "A"},
                       new DocumentSpan() { Text = "Vc,xII", IsSubscript = true, FontSize=18 }}
            );
            // "AVco" and its "_x1" form follow the same rules with the longer "Vco" stem.
            diDetails.Add("AVco",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "A"},
                       new DocumentSpan() { Text = "Vco", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("AVco_x1",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "A"},
                       new DocumentSpan() { Text = "Vco,xII", IsSubscript = true, FontSize=18 }}
            );
            // "_red" becomes ",red" within the single subscript, so "Ca1_red" gives ["C",
            // subscript "a1,red"].
            diDetails.Add("Ca1_red",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "C"},
                       new DocumentSpan() { Text = "a1,red", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Ca2_red",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "C"},
                       new DocumentSpan() { Text = "a2,red", IsSubscript = true, FontSize=18 }}
            );
            // The V family splits after the first letter, like the N family: "Vb" gives ["V",
            // subscript "b"].
            diDetails.Add("Vb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "b", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vb_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "b,x", IsSubscript = true, FontSize=18 }}
            );
            // "_x1" shows as ",xII" again: subscript "b,xII".
            diDetails.Add("Vb_x1",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "b,xII", IsSubscript = true, FontSize=18 }}
            );
            // The Vcb group covers the plain, ",x", ",xII" and "90" forms, in that order.
            diDetails.Add("Vcb",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cb", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vcb_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cb,x", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vcb_x1",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cb,xII", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vcb90",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cb90", IsSubscript = true, FontSize=18 }}
            );
            // "Vcp" and "Vcp_x" give subscripts "cp" and "cp,x".
            diDetails.Add("Vcp",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cp", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vcp_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "cp,x", IsSubscript = true, FontSize=18 }}
            );
            // The Vsc and Vsa entries each have a plain form and a ",x" form, built the same way.
            diDetails.Add("Vsc",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sc", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vsc_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sc,x", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vsa",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sa", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vsa_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sa,x", IsSubscript = true, FontSize=18 }}
            );
            // "_red" becomes ",red" in the subscript: "sc,red" here and "sa,red" next.
            diDetails.Add("Vsc_red",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sc,red", IsSubscript = true, FontSize=18 }}
            );
            diDetails.Add("Vsa_red",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "sa,red", IsSubscript = true, FontSize=18 }}
            );
            // Same three-span layout as Nua: V, a raised "a", and a lowered "ua".
            diDetails.Add("Vua",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "a", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "ua", IsSubscript = true, FontSize=18 }}
            );
            // Adds ",x" to the subscript only; the superscript "a" is unchanged.
            diDetails.Add("Vua_x",
                new DocumentSpan[] {
                       new DocumentSpan() { Text = "V"},
                       new DocumentSpan() { Text = "a", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "ua,x", IsSubscript = true, FontSize=18 }}
            );
            // The Beta entries show a sum of two terms. The Symbol-font "b" is drawn as Greek
            // beta, and each term is the beta glyph, its subscript, and an exponent. The exponent
            // text is 1.5.ToString("0.0"), which depends on the current culture and gives "1.5" or
            // "1,5". Seven spans: beta, "Ncb", exponent, "+", beta, "Vcp", exponent. The exponent
            // is not spelled in the key.
            diDetails.Add("BetaNcb_BetaVcp",
                new DocumentSpan[] {
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 },
                        new DocumentSpan() { Text = "+" },
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Vcp", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 }}
            );
            // Here the "2" in the key is the exponent, written as a literal superscript "2" after
            // each subscript. There are seven spans and no culture-dependent text.
            diDetails.Add("BetaNsc2_BetaVsc2",
                new DocumentSpan[] {
                       new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                       new DocumentSpan() { Text = "Nsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 }}
            );
            // Same seven-span sum as BetaNsc2_BetaVsc2, using the "sa" subscripts.
            diDetails.Add("BetaNsa2_BetaVsa2",
                new DocumentSpan[] {
                      new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                       new DocumentSpan() { Text = "Nsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 }}
            );
            // "_red" applies only to the second term's subscript, "Vsc,red"; the first term keeps
            // "Nsc". The final "2" in the key is still the exponent on both terms.
            diDetails.Add("BetaNsc2_BetaVsc_red2",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14
                       },
                       new DocumentSpan() { Text = "Nsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                           Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc,red", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 }}
            );
            // Mirrors BetaNsc2_BetaVsc_red2 for "sa": the second subscript is "Vsa,red" and both
            // terms have exponent "2".
            diDetails.Add("BetaNsa2_BetaVsa_red2",
                new DocumentSpan[] {
                     new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Nsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa,red", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "2", IsSuperscript = true, FontSize=18 }}
            );
            // This key has no exponent, so there are no superscript spans. Five spans remain:
            // beta, "Nsc", "+", beta, "Vsc".
            diDetails.Add("BetaNsc_BetaVsc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Nsc", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsc", IsSubscript = true, FontSize=18 }}
            );
            // Five-span sum with the "sa" subscripts and no exponents.
            diDetails.Add("BetaNsa_BetaVsa",
                new DocumentSpan[] {
                       new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Nsa", IsSubscript = true, FontSize=18 },
                       new DocumentSpan() { Text = "+" },
                       new DocumentSpan() {
                            Text = "b",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "Vsa", IsSubscript = true, FontSize=18 }}
            );
            // Like BetaNcb_BetaVcp, each term carries the culture-formatted 1.5 exponent, even
            // though the key does not mention it.
            diDetails.Add("BetaNcb_BetaVcb",
                new DocumentSpan[] {
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 },
                        new DocumentSpan() { Text = "+" },
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Vcb", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 }}
            );
            // Seven spans; the second subscript is "Vcb90", and both exponents are the formatted
            // 1.5.
            diDetails.Add("BetaNcb_BetaVcb90",
                new DocumentSpan[] {
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Ncb", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 },
                        new DocumentSpan() { Text = "+" },
                        new DocumentSpan() {
                            Text = "b",
                            FontFamily = "Symbol",
                            FontSize = 14},
                        new DocumentSpan() { Text = "Vcb90", IsSubscript = true, FontSize=18 },
                        new DocumentSpan() { Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize=18 }}
            );
            // Four spans: the phi glyph is followed directly by the dot, with no phi subscript
            // span. Then come "N" and subscript "nc".
            diDetails.Add("Phi_x_Nnc",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "N" },
                       new DocumentSpan() { Text = "nc", IsSubscript = true, FontSize=18 }
            });
            // Same four-span layout; the trailing "Y" of the key becomes ",y" in the last
            // subscript, "nc,y".
            diDetails.Add("Phi_x_NncY",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "nc,y", IsSubscript = true, FontSize=18 }
            });
            // Same four-span layout as the previous entry, with "X" shown as ",x" in subscript
            // "nc,x".
            diDetails.Add("Phi_x_NncX",
                new DocumentSpan[] {
                       new DocumentSpan() {
                           Text = "f",
                           FontFamily = "Symbol",
                           FontSize = 14},
                       new DocumentSpan() { Text = "⋅" },
                       new DocumentSpan() { Text = "V" },
                       new DocumentSpan() { Text = "nc,x", IsSubscript = true, FontSize=18 }
            });
            // The concrete Dictionary is returned typed as IDictionary, so callers can still Add
            // or Remove through the interface. Each call builds a new instance, so such changes
            // affect only that caller's table.
            return diDetails;
        }
    }
}
