/*
 * Builds a lookup table that turns short variable keys into formatted text for documents: each key
 * maps to an ordered array of DocumentSpan pieces whose Text, subscript, superscript, font family
 * and font size settings together spell one symbol or small formula. The single method fills most
 * entries through a collection initializer, then adds the rest with Add calls. Some of those later
 * Add calls splice arrays already stored under other keys, so those entries depend on their parts
 * being added first. Each call builds a new dictionary with new spans and hands that mutable
 * dictionary back to the caller.
 */
using FentaVan.Documents.Model;
using SellaVia.Common;
using SellaVia.Measurement;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    public static partial class DocumentVarnameFactory
    {
        /// <summary>
        /// Takes no input and keeps no state, so each call builds a separate dictionary with new
        /// spans. The result is complete only after the last Add, because the spliced entries near
        /// the end read earlier ones through the indexer. Keys use the default case-sensitive
        /// string comparer, so "K12" and "K5" must be looked up with a capital K and "k13" with a
        /// lower-case k. Entries are not expanded into each other: in "Beta_NMk13_Vk13" the raised
        /// "k13" is plain superscript text, not the spans stored under "k13".
        /// </summary>
        static IDictionary<string, DocumentSpan[]> createEtaDictionary()
        {
            // The collection initializer calls Add once per braced pair, in the order written, so
            // a repeated key throws ArgumentException instead of overwriting. Most entries put a
            // base span in the default style, followed by spans with IsSubscript set and FontSize
            // 18. Greek letters appear in two ways: "b" or "D" with FontFamily "Symbol" at size
            // 14, which that font draws as β and Δ, or literal characters such as "α" and "γ" in
            // the default font. Exponents come from ToString, so 1.5.ToString("0.0") gives "1.5"
            // or "1,5" depending on the current culture, and 2.ToString("0") gives "2".
            Dictionary<string, DocumentSpan[]> a = new Dictionary<string, DocumentSpan[]>()
            {
                {
                    "As",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "A"},
                        new DocumentSpan(){ Text = "s", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "a_max",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "a"},
                        new DocumentSpan(){ Text = "max", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_90V",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "90V", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_cN",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "c,N", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_cV",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "c,V", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_eN",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "e,N", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_hV",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "h,V", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_sN",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "s,N", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Psi_ch_sV",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "α"},
                        new DocumentSpan(){ Text = "s,V", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaDeltaNRda",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14 },
                        new DocumentSpan(){ Text = "N"},
                        new DocumentSpan(){ Text = "Rd", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",a", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaDeltaNRdl",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14 },
                        new DocumentSpan(){ Text = "N"},
                        new DocumentSpan(){ Text = "Rd", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",l", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaM_flex",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "M,flex", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaN_BetaA",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "A", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaN_BetaV",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaN_BetaV_re",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",re", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNc15_BetaVc15",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize =18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize =18}
                    }
                },
                {
                    "BetaNc_BetaVc12",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "("},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ") /"},
                        new DocumentSpan(){ Text = 1.2.ToString("0.0")}
                    }
                },
                {
                    "BetaNc15_BetaVcp15",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize =18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V,cp", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 1.5.ToString("0.0"), IsSuperscript = true, FontSize =18}
                    }
                },
                {
                    "BetaNc_BetaVcp12",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "("},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V,cp", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ") /"},
                        new DocumentSpan(){ Text = 1.2.ToString("0.0")}
                    }
                },
                {
                    "BetaNd_s",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Nd,s", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaNds2_BetaVds2",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Nd,s", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Vd,s", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNRd_fi_a",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "NRd,fi,a", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaNRd_fi_a2_BetaVRd_fi_a2",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "NRd,fi,a", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "VRd,fi,a", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNRd_fi_l",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "NRd,fi,l", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaNRd_fi_l2_BetaVRd_fi_l2",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "NRd,fi,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "VRd,fi,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNRd_s_l",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "NRd,s,l", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNsc2_BetaVsc2",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Ns,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Vs,c", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = 2.ToString("0"), IsSuperscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaNV",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "N,V", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaVd_s",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Vd,s", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaVRd_fi_a",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "VRd,fi,a", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaVRd_fi_l",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "VRd,fi,l", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "BetaVRd_s_l",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "VRd,s,l", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "BetaV_re",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "V,re", IsSubscript=true, FontSize =18}
                    }
                },
                {
                    "k13",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "k"},
                        new DocumentSpan(){ Text = "13", IsSubscript = true, FontSize = 18d},
                    }
                },
                {
                    "Beta_NM",
                    new DocumentSpan[]{
                        new DocumentSpan(){Text = "max { " },
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Nd,s,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = "; "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Md,s,flex", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = " }"},
                    }
                },
                {
                    "Beta_NMk13_Vk13",
                    new DocumentSpan[]{
                        new DocumentSpan(){Text = "max { " },
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Nd,s,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = "; "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Md,s,flex", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = " }"},
                        new DocumentSpan(){ Text = "k13", IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){Text = " + "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Vd,s,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "k13", IsSuperscript = true, FontSize = 18}
                    }
                },
                {
                    "Beta_NM2_redV2",
                    new DocumentSpan[]{
                        new DocumentSpan(){Text = "max { "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Nd,s,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = "; "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "Md,s,flex", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){Text = " }"},
                        new DocumentSpan(){ Text = "2", IsSuperscript = true, FontSize = 18},
                        new DocumentSpan(){Text = " + "},
                        new DocumentSpan(){ Text = "b", FontFamily = "Symbol", FontSize = 14},
                        new DocumentSpan(){ Text = "red Vd,s,l", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "2", IsSuperscript = true, FontSize = 18}
                    }
                },

                {
                    "cc",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "c"},
                        new DocumentSpan(){ Text = "c", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "ds",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "d"},
                        new DocumentSpan(){ Text = "s", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "dsL",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "d"},
                        new DocumentSpan(){ Text = "sL", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "es",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "e"},
                        new DocumentSpan(){ Text = "s", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "es_z_1",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "e"},
                        new DocumentSpan(){ Text = "s", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "/"},
                        new DocumentSpan(){ Text = "z"},
                        new DocumentSpan(){ Text = "+"},
                        new DocumentSpan(){ Text = "1"},
                    }
                },
                {
                    "e_max",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "e"},
                        new DocumentSpan(){ Text = "max", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "fyk",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "f"},
                        new DocumentSpan(){ Text = "yk", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "Gamma_Ms_flex",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript=true, FontSize = 18},
                        new DocumentSpan(){ Text = ",flex", IsSubscript=true,FontSize = 18},
                    }
                },

                 {
                    "Gamma_Mss_N",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript=true, FontSize = 18},
                        new DocumentSpan(){ Text = ",s,N", IsSubscript=true,FontSize = 18},
                    }
                },
                {
                    "Gamma_Mss_V",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript=true, FontSize = 18},
                        new DocumentSpan(){ Text = ",s,V", IsSubscript=true,FontSize = 18},
                    }
                },
                {
                    "GammaM_c",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "M", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",c", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "GammaM_cp",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "M", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "c,p", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "GammaM_s_a",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",a", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "GammaM_sc",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",c", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "GammaMs_l",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",l", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "GammaMs_re",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "γ"},
                        new DocumentSpan(){ Text = "Ms", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = "re", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "K12",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "k"},
                        new DocumentSpan(){ Text = "12", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "K5",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "k"},
                        new DocumentSpan(){ Text = "5", IsSubscript = true, FontSize = 18},
                    }
                },
                {
                    "M0Rkss",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "M0"},
                        new DocumentSpan(){ Text = "Rk", IsSubscript = true, FontSize = 18},
                        new DocumentSpan(){ Text = ",s,s", IsSubscript = true, FontSize = 18}
                    }
                },
                {
                    "maxMEd",
                    new DocumentSpan[]{
                        new DocumentSpan(){ Text = "max"},
                        new DocumentSpan(){ Text = "MEd", IsSubscript = true, FontSize = 18}
                    }
                }
            };

            // Splices a combined entry from two stored ones: a "MIN[" span, the eight spans of
            // "BetaNc_BetaVc12", a " ; " separator, the seven spans of "BetaNc15_BetaVc15" and a
            // closing "]". That gives up to 18 spans reading MIN[(βN,c+βV,c) /1.2 ;
            // βN,c1.5+βV,c1.5]. Either indexer lookup throws KeyNotFoundException if its key is
            // missing, so this must stay after the initializer. Union keeps input order but yields
            // an element only once if it compares equal to one already yielded, so the final count
            // depends on how DocumentSpan defines equality. ToArray turns the sequence into the
            // stored array.
            a.Add("Min_BetaNc_BetaVc",
                new DocumentSpan[]{
                    new DocumentSpan() { Text = "MIN["}
                }
                .Union(a["BetaNc_BetaVc12"])
                .Union(new DocumentSpan[]{new DocumentSpan(){Text = " ; "}}).Union(a["BetaNc15_BetaVc15"]).Union(
                    new DocumentSpan[]{new DocumentSpan(){ Text = "]"}}).ToArray());

            // Same construction as "Min_BetaNc_BetaVc", but it draws on the cp pair.
            // "BetaNc_BetaVcp12" contributes (βN,c+βV,cp) /1.2 and "BetaNc15_BetaVcp15"
            // contributes βN,c1.5+βV,cp1.5, so only the second term's subscript changes, from V,c
            // to V,cp. Add throws ArgumentException if this key is already present.
            a.Add("Min_BetaNc_BetaVcp",
                new DocumentSpan[]{
                    new DocumentSpan() { Text = "MIN["}
                }
                .Union(a["BetaNc_BetaVcp12"])
                .Union(new DocumentSpan[]{new DocumentSpan(){Text = " ; "}}).Union(a["BetaNc15_BetaVcp15"]).Union(
                    new DocumentSpan[]{new DocumentSpan(){ Text = "]"}}).ToArray());

            // A plain two-span entry: "min" in the default style and "s,s" as a size-18 subscript.
            // From here on entries use Add directly, so their position matters only relative to
            // the splices that read them: "NaEd", "NRd_a" and "NRd_l" must be added before the Δ
            // entries at the end.
            a.Add("min_s_s",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "min"},
                    new DocumentSpan(){ Text = "s,s", IsSubscript = true, FontSize = 18}
                });

            // Renders M with its subscript split over two adjacent spans, "Rd" and ",s,flex", both
            // flagged IsSubscript at size 18, so together they read M followed by a lowered
            // Rd,s,flex. Most of the Add entries below repeat this base-plus-split-subscript
            // layout.
            a.Add("MRd_s_flex",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "M"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,flex", IsSubscript=true, FontSize =18},
                });
            // Same layout as "MRd_s_flex" except that the first subscript span is "Rk" instead of
            // "Rd". Each Add builds its own array, so editing one of the pair leaves the other
            // unchanged.
            a.Add("MRk_s_flex",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "M"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,flex", IsSubscript=true, FontSize =18},
                });
            // The base span holds three characters, "Mch", in the default style, and only "Ed" is
            // lowered. The "ch" stays on the baseline because it sits in the span without
            // IsSubscript.
            a.Add("MchEd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Mch"},
                    new DocumentSpan(){ Text = "Ed", IsSubscript=true, FontSize =18}
                });
            // M with subscripts "Rk" and ",s,s". The initializer's "M0Rkss" uses the base "M0"
            // instead of "M". The two keys are separate entries, so a caller must pick the one
            // that matches the text wanted.
            a.Add("MRkss",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "M"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,s", IsSubscript=true, FontSize =18},
                });
            // Uses the Symbol font: the Latin "a" with FontFamily "Symbol" at size 14 is what
            // appears as α, followed by "M" as a size-18 subscript. The "Psi_ch_*" entries in the
            // initializer instead put a literal "α" in the default font.
            a.Add("AlphaM",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "a", FontFamily = "Symbol", FontSize = 14},
                    new DocumentSpan(){ Text = "M", IsSubscript=true, FontSize =18}
                });
            // l with a subscript "a". The key is all lower-case, and with the case-sensitive
            // comparer a lookup for "La" or "LA" finds nothing.
            a.Add("la",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "l"},
                    new DocumentSpan(){ Text = "a", IsSubscript=true, FontSize =18}
                });
            // The base span "N0" keeps the digit on the baseline and only "Rk" is lowered, so the
            // entry reads N0 with a subscript Rk. This entry uses one subscript span, while
            // "N0Rk_c" next adds a second.
            a.Add("N0Rk",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N0"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                });
            // Extends the "N0Rk" layout with a third span ",c" at subscript size 18. Its spans are
            // written out again rather than reused from the "N0Rk" array, so the two entries stay
            // independent.
            a.Add("N0Rk_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N0"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18}
                });
            // A two-character base "Na" with subscript "Ed". The "DeltaNaEd" splice at the end
            // reads this entry back, so removing or renaming it makes that later indexer call
            // throw KeyNotFoundException.
            a.Add("NaEd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Na"},
                    new DocumentSpan(){ Text = "Ed", IsSubscript = true, FontSize = 18}
                });
            // The key "Nd" shows N with subscript "Ed", not "d"; the spans alone set the displayed
            // text, and the key is only the lookup name. "DeltaNEd" later builds the same
            // N-plus-Ed spans inline after a Δ.
            a.Add("Nd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N" },
                    new DocumentSpan(){ Text = "Ed", IsSubscript = true, FontSize = 18}
                });
            // n with the three-letter subscript "eff" held in a single span, since no comma
            // separates parts of this subscript.
            a.Add("n_eff",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "n"},
                    new DocumentSpan(){ Text ="eff", IsSubscript = true, FontSize = 18}
                });
            // N followed by three consecutive subscript spans, "h", "Ed" and ",re". Together they
            // read hEd,re in lowered text, with no separator between h and Ed.
            a.Add("NhEd_re",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "h", IsSubscript=true, FontSize = 18},
                    new DocumentSpan(){ Text = "Ed", IsSubscript=true, FontSize = 18},
                    new DocumentSpan(){ Text = ",re", IsSubscript=true, FontSize = 18}
                });
            // N with subscripts "Rd" and ",a". The "DeltaNRda" splice reads this entry and puts a
            // Symbol-font "D", drawn as Δ, in front of it, so a change to these spans here shows
            // up in both entries.
            a.Add("NRd_a",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",a", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rd" and ",c". It pairs with "NRk_c" further down, which differs
            // only in having "Rk" as its first subscript span.
            a.Add("NRd_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                });
            // The key ends in "_p", but the second subscript span is ",cp", so the rendered text
            // is N with Rd,cp lowered. "NRk_p" below follows the same pattern.
            a.Add("NRd_p",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",cp", IsSubscript=true, FontSize =18},
                });
            // Four spans: N, then three subscript spans "Rd", ",fi" and ",a" that together read
            // Rd,fi,a. The initializer's "BetaNRd_fi_a" instead puts "NRd,fi,a" into one subscript
            // span after the β, so the same letters are split into spans differently across
            // entries.
            a.Add("NRd_fi_a",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",fi", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",a", IsSubscript=true, FontSize =18}
                });
            // Same four-span layout as "NRd_fi_a", with ",l" in place of ",a" as the last
            // subscript span.
            a.Add("NRd_fi_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",fi", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",l", IsSubscript=true, FontSize =18}
                });
            // N with subscripts "Rd" and ",l". The "DeltaNRdl" splice at the end reads this entry,
            // so it must be added before that line runs.
            a.Add("NRd_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",l", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rd" and ",s,l". The second span already carries both commas, so
            // no extra span is needed to separate s and l.
            a.Add("NRd_s_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,l", IsSubscript=true, FontSize =18},
                });
            // The key starts with "NRd", but the base span is "Na", so the entry renders Na with
            // Rd,s,s lowered. "NRk_s_s" below uses the same "Na" base.
            a.Add("NRd_s_s",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Na"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,s", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rd" and ",sa". Here s and a share one span with no comma between
            // them, while "VRd_sa" below uses the second span ",s,a".
            a.Add("NRd_sa",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sa", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rd" and ",sc", again with s and c joined in one span without a
            // comma.
            a.Add("NRd_sc",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sc", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rd" and ",sp". It completes the group of "NRd_s*" keys whose
            // second subscript span is a comma followed by two letters.
            a.Add("NRd_sp",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sp", IsSubscript=true, FontSize =18},
                });
            // First of the "NRk_*" group, which mirrors the "NRd_*" entries above with "Rk" as the
            // first subscript span; this one ends in ",c".
            a.Add("NRk_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                });
            // The key suffix is "_p" and the second subscript span is ",cp", the same pairing used
            // by "NRd_p".
            a.Add("NRk_p",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",cp", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rk" and ",s,l", the Rk counterpart of "NRd_s_l".
            a.Add("NRk_s_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,l", IsSubscript=true, FontSize =18},
                });
            // Uses the "Na" base span like "NRd_s_s", giving Na with Rk,s,s lowered.
            a.Add("NRk_s_s",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Na"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,s", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rk" and ",sa", the counterpart of "NRd_sa", with s and a again
            // sharing one span.
            a.Add("NRk_sa",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sa", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rk" and ",sc", the counterpart of "NRd_sc".
            a.Add("NRk_sc",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sc", IsSubscript=true, FontSize =18},
                });
            // N with subscripts "Rk" and ",sp", the counterpart of "NRd_sp". It ends the run of
            // N-based entries before the Ψ entries.
            a.Add("NRk_sp",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",sp", IsSubscript=true, FontSize =18},
                });
            // Ψ is a literal Unicode character in the default font, not a Symbol-font letter, and
            // the subscript "1N" is a single span. FontSize is written before IsSubscript here,
            // which only changes the order in which the setters run compared with the entries
            // above.
            a.Add("Psi_1N",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Ψ"},
                    new DocumentSpan(){ Text = "1N", FontSize = 18, IsSubscript = true}
                });
            // Ψ with the single subscript span "re,N".
            a.Add("Psi_reN",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Ψ"},
                    new DocumentSpan(){ Text = "re,N", FontSize = 18, IsSubscript = true}
                });
            // Ψ with subscript "re,V". It pairs with "Psi_reN" above and differs only in the final
            // letter.
            a.Add("Psi_reV",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Ψ"},
                    new DocumentSpan(){ Text = "re,V", FontSize = 18, IsSubscript = true}
                });
            // Ψ with a subscript span "ucr,N", five characters including the comma.
            a.Add("Psi_ucr_N",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Ψ"},
                    new DocumentSpan(){ Text = "ucr,N", FontSize = 18, IsSubscript = true}
                });
            // Ψ with subscript "h,sp". Like the other Ψ entries, it leaves FontFamily unset on
            // both spans.
            a.Add("Psi_hsp",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Ψ"},
                    new DocumentSpan(){ Text = "h,sp", FontSize = 18, IsSubscript = true}
                });
            // s with subscript "1,N". The key "s_1N" has no comma while the displayed subscript
            // has one, so the display text cannot be derived from the key.
            a.Add("s_1N",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "s"},
                    new DocumentSpan(){ Text = "1,N", FontSize = 18, IsSubscript = true}
                });
            // s with the three-letter subscript "slb".
            a.Add("s_slb",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "s"},
                    new DocumentSpan(){ Text = "slb", FontSize = 18, IsSubscript = true}
                });
            // s with subscript "sl". It is a separate key from "s_slb" above even though one key
            // is a prefix of the other, because the dictionary matches whole keys only.
            a.Add("s_sl",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "s"},
                    new DocumentSpan(){ Text = "sl", FontSize = 18, IsSubscript = true}
                });
            // s with subscript "sr", the last of the s-based entries.
            a.Add("s_sr",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "s"},
                    new DocumentSpan(){ Text = "sr", FontSize = 18, IsSubscript = true}
                });
            // The base span "V0" with subscripts "Rk" and ",c", the V counterpart of "N0Rk_c".
            a.Add("V0Rk_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V0"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18}
                });
            // The base "Va" with the single-letter subscript "d", unlike "VaEd" next, whose
            // subscript is "Ed".
            a.Add("Vad",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Va"},
                    new DocumentSpan(){ Text = "d", IsSubscript = true, FontSize = 18}
                });
            // The base "Va" with subscript "Ed", the same layout as "NaEd". Unlike "NaEd", no
            // later splice reads this entry.
            a.Add("VaEd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "Va"},
                    new DocumentSpan(){ Text = "Ed", IsSubscript = true, FontSize = 18}
                });
            // The key "Vd" renders V with subscript "Ed", mirroring how "Nd" renders N with "Ed".
            a.Add("Vd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Ed", IsSubscript = true, FontSize = 18}
                });
            // V with subscripts "Rd" and ",c". It starts the "VRd_*" group, each built from a base
            // "V" span and split subscript spans at size 18.
            a.Add("VRd_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                });
            // Adds a third subscript span ",90" after "Rd" and ",c", so the lowered text reads
            // Rd,c,90.
            a.Add("VRd_c90",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",90", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",cp". This key spells cp out in full, unlike "NRd_p".
            a.Add("VRd_cp",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",cp", IsSubscript=true, FontSize =18},
                });
            // V with three subscript spans "Rd", ",fi" and ",a", the V counterpart of "NRd_fi_a".
            a.Add("VRd_fi_a",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",fi", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",a", IsSubscript=true, FontSize =18},
                });
            // Same as "VRd_fi_a", with ",l" as the last subscript span.
            a.Add("VRd_fi_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",fi", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",l", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",s,l". The next entry, "red_VRd_s_l", differs only in
            // its base span.
            a.Add("VRd_s_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,l", IsSubscript=true, FontSize =18},
                });
            // The base span is "red V", a single span holding a word, a space and the letter, so
            // all of it stays on the baseline while Rd,s,l is lowered. "VRd_sa_red" and
            // "VRd_sc_red" below put "red" and "V" in separate spans instead, with no space
            // character between them.
            a.Add("red_VRd_s_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "red V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,l", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",s,s". Unlike "NRd_s_s", the base span here is a plain
            // "V".
            a.Add("VRd_s_s",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,s", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",s,a", where the second span has a comma between s and
            // a.
            a.Add("VRd_sa",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,a", IsSubscript=true, FontSize =18},
                });
            // Four spans: "red" and "V" as two unflagged default-style spans, then "Rd" and ",s,a"
            // lowered. Neither of the first two spans holds a space, so any gap between red and V
            // depends on how adjacent spans are joined when drawn.
            a.Add("VRd_sa_red",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "red"},
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,a", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",s,c", the c counterpart of "VRd_sa".
            a.Add("VRd_sc",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,c", IsSubscript=true, FontSize =18},
                });
            // Same four-span layout as "VRd_sa_red", with ",s,c" as the last subscript span.
            a.Add("VRd_sc_red",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "red"},
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,c", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rd" and ",re". The initializer's "BetaV_re" instead puts "V,re"
            // into one subscript span after β.
            a.Add("VRd_re",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rd", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",re", IsSubscript=true, FontSize =18},
                });
            // First of the "VRk_c*" entries: V with subscripts "Rk" and ",c". The next four
            // entries extend this prefix with one or two more subscript spans.
            a.Add("VRk_c",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                });
            // Extends "VRk_c" with a third subscript span ",re", so it reads Rk,c,re.
            a.Add("VRk_c_re",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",re", IsSubscript=true, FontSize =18},
                });
            // Five spans: V followed by four subscript spans in a row, "Rk", ",c", ",re" and
            // ",max", which read Rk,c,re,max.
            a.Add("VRk_c_re_max",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",re", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",max", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk", ",c" and ",hook".
            a.Add("VRk_c_hook",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",hook", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk", ",c" and ",bond", the same shape as "VRk_c_hook".
            a.Add("VRk_c_bond",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",c", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",bond", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk" and ",cp", the counterpart of "VRd_cp".
            a.Add("VRk_cp",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",cp", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk" and ",s,l", the counterpart of "VRd_s_l".
            a.Add("VRk_s_l",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,l", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk" and ",s,a", the counterpart of "VRd_sa".
            a.Add("VRk_sa",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,a", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk" and ",s,c", the counterpart of "VRd_sc".
            a.Add("VRk_sc",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",s,c", IsSubscript=true, FontSize =18},
                });
            // V with subscripts "Rk" and ",re", the counterpart of "VRd_re" and the last plain
            // entry before the Δ entries.
            a.Add("VRk_re",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "V"},
                    new DocumentSpan(){ Text = "Rk", IsSubscript=true, FontSize =18},
                    new DocumentSpan(){ Text = ",re", IsSubscript=true, FontSize =18},
                });

            // Puts a Symbol-font "D", drawn as Δ, in front of the spans stored under "NaEd",
            // giving up to three spans that read ΔNa with Ed lowered. The new [] literal infers
            // DocumentSpan[], and Union followed by ToArray produces the stored array. The indexer
            // throws KeyNotFoundException if "NaEd" has not been added earlier.
            a.Add("DeltaNaEd",
                new []{
                    new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14}
                }.Union(a["NaEd"]).ToArray());
            // Built inline instead of by splicing "Nd": Δ from the Symbol-font "D", then "N" and a
            // subscript "Ed", the same text "Nd" holds. Because these spans are written here,
            // editing "Nd" does not change this entry.
            a.Add("DeltaNEd",
                new DocumentSpan[]{
                    new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14},
                    new DocumentSpan(){ Text = "N"},
                    new DocumentSpan(){ Text = "Ed", IsSubscript=true, FontSize =18}
                });
            // Splices Δ before the "NRd_a" spans, giving ΔN with Rd,a lowered in up to four spans.
            // Compare "BetaDeltaNRda" in the initializer, which puts a β before the Δ and writes
            // its own N spans.
            a.Add("DeltaNRda",
                new []{
                    new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14}
                }.Union(a["NRd_a"]).ToArray());
            // Same splice as "DeltaNRda" but using "NRd_l", giving ΔN with Rd,l lowered. It needs
            // "NRd_l" to be present already.
            a.Add("DeltaNRdl",
                new []{
                    new DocumentSpan(){ Text = "D", FontFamily = "Symbol", FontSize = 14}
                }.Union(a["NRd_l"]).ToArray());

            // Returns the Dictionary itself, typed as IDictionary, so callers get a mutable table
            // and can add or replace entries. Such changes affect only this call's result, since
            // the next call builds a new one.
            return a;
        }


    }

}
