/*
 * Turns a free-text part description into the address of a 3D model page and opens that page in
 * the default browser. Rail names are parsed by a regular expression into main type, profile,
 * length and anchor count, and bolt names into type, profile, diameter, material and strength
 * class. Open and ElementAvailable run the same two checks, rail then bolt, each of which parses
 * the name and looks it up in the static tables. An Open method runs only after its check has
 * passed, and it appends a variable set carrying the parsed length or diameter to the page
 * address.
 */
using SellaVia.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;


namespace VALDEZO.PARTcommunity
{
  public static class CadenasFactory
  {
    /// <summary>
    /// Rail pages keyed by display name. Lookups never compare keys exactly: they test that a key
    /// contains both the parsed main type and the profile. So "HZA" with "29/20" matches both "HZA
    /// 29/20" and "HZA-PS 29/20", and FirstOrDefault takes whichever the enumeration yields first.
    /// </summary>
    static IDictionary<string, string> railURIs = new Dictionary<string, string>() {
        {"VALDEZO-CE 28/15", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-28-15-fv-100-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_28_15_asmtab.prj" },
        {"VALDEZO-CE 38/17", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-38-17-fv-100-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_38_17_asmtab.prj" },
        {"VALDEZO-CE 40/22P", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-40-22p-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_40_22_p_asmtab.prj" },
        {"VALDEZO-CE 40/25", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-40-25-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_40_25_asmtab.prj" },
        {"VALDEZO-CE 49/30", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-49-30-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_49_30_asmtab.prj" },
        {"VALDEZO-CE 50/30P", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-50-30p-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_50_30_p_asmtab.prj" },
        {"VALDEZO-CE 52/34", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-52-34-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_52_34_asmtab.prj" },
        {"VALDEZO-CE 54/33", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-54-33-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_54_33_asmtab.prj" },
        {"VALDEZO-CE 55/42", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-55-42-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_55_42_asmtab.prj" },
        {"VALDEZO-CE 72/48", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-72-48-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_72_48_asmtab.prj" },
        {"VALDEZO-CE 72/49", "https://dalnono.partcommunity.com/3d-cad-models/valdezo-ce-72-49-a4-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhta_72_49_asmtab.prj" },
        {"HZA 29/20", "https://dalnono.partcommunity.com/3d-cad-models/hza29-20-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_29_20_asmtab.prj" },
        {"HZA 38/23", "https://dalnono.partcommunity.com/3d-cad-models/hza-38-23-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_38_23_asmtab.prj" },
        {"HZA 41/22", "https://dalnono.partcommunity.com/3d-cad-models/hza-41-22-fv-100-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_41_22_asmtab.prj" },
        {"HZA 53/34", "https://dalnono.partcommunity.com/3d-cad-models/hza-53-34-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_53_34_asmtab.prj" },
        {"HZA 64/44", "https://dalnono.partcommunity.com/3d-cad-models/hza-64-44-fv-150-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_64_44_asmtab.prj" },
        {"HZA-PS 29/20", "https://dalnono.partcommunity.com/3d-cad-models/hza-ps-29-20-fv-200-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_ps_29_20_asmtab.prj" },
        {"HZA-PS 38/23", "https://dalnono.partcommunity.com/3d-cad-models/hza-ps-38-23-fv-200-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_ps_38_23_asmtab.prj" },
        {"HZA-PS 53/34", "https://dalnono.partcommunity.com/3d-cad-models/hza-ps-53-34fv-200-kf-dalnono?info=dalnono%2Fverankerungssysteme%2Fankerschienen%2Fhza_ps_53_34_asmtab.prj" },

    };

    /// <summary>
    /// Bolt pages keyed by bolt kind, a space and the profile, e.g. "HS 28/15". BoltAvailable needs
    /// the exact key, while OpenBolt finds the page again by containment.
    /// </summary>
    static IDictionary<string, string> boltURIs = new Dictionary<string, string>() {
        { "HS 20/12", "https://dalnono.partcommunity.com/3d-cad-models/hs-20-12-m8x15-gv-s-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_20_12.prj" },
        {"HS 28/15", "https://dalnono.partcommunity.com/3d-cad-models/hs-28-15-m8x125-gv-s-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_28_15.prj" },
        {"HS 29/20", "https://dalnono.partcommunity.com/3d-cad-models/hs-29-20-m12x60-gv-s-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_29_20.prj" },
        {"HS 38/17", "https://dalnono.partcommunity.com/3d-cad-models/hs-38-17-m12x60-a4-70-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_38_17.prj" },
        {"HS 38/23", "https://dalnono.partcommunity.com/3d-cad-models/hs-38-23-m16x60-gv-s-4-6-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_38_23.prj" },
        {"HS 40/22", "https://dalnono.partcommunity.com/3d-cad-models/hs-40-22-m12x80-gv-s-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_40_22.prj" },
        {"HS 41/41", "https://dalnono.partcommunity.com/3d-cad-models/hs-41-41-m10x35-a4-50-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_41_41.prj" },
        {"HS 50/30", "https://dalnono.partcommunity.com/3d-cad-models/hs-50-30-m16x70-gv-s-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_50_30.prj" },
        {"HS 72/48", "https://dalnono.partcommunity.com/3d-cad-models/hs-72-48-m24x75-fv-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhs_72_48.prj" },
        {"HSR 40/22", "https://dalnono.partcommunity.com/3d-cad-models/hsr-40-22-m16x40-gv-s-8-8-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhsr_40_22.prj" },
        {"HSR 50/30", "https://dalnono.partcommunity.com/3d-cad-models/hsr-50-30-m16x60-gv-s-8-8-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhsr_50_30.prj" },
        {"HSR 72/48", "https://dalnono.partcommunity.com/3d-cad-models/hsr-72-48-m20x75-fv-8-8-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhsr_72_48.prj" },
        {"HZS 29/20", "https://dalnono.partcommunity.com/3d-cad-models/hzs-29-20-m12x30-gv-s-8-8-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_29_20.prj" },
        {"HZS 38/23", "https://dalnono.partcommunity.com/3d-cad-models/hzs-38-23-m12x200-gv-s-8-8-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_38_23.prj" },
        {"HZS 41/22", "https://dalnono.partcommunity.com/3d-cad-models/hzs-41-22-m16x35-a2-50-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_41_22.prj" },
        {"HZS 41/41", "https://dalnono.partcommunity.com/3d-cad-models/hzs-41-41-m10x75-zl-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_41_41.prj" },
        {"HZS 53/34", "https://dalnono.partcommunity.com/3d-cad-models/hzs-53-34-m16x100-a4-70-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_53_34.prj" },
        {"HZS 64/44", "https://dalnono.partcommunity.com/3d-cad-models/hzs-64-44-m20x125-a4-70-dalnono?info=dalnono%2Fmontagetechnik%2Fhalfenschrauben_und_gewindeplatten%2Fhzs_64_44.prj" },
    };

    /// <summary>
    /// Allowed M thread sizes for each bolt key. BoltAvailable indexes this table with any key it
    /// has found in boltURIs, so a key added there needs an entry here too, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    static IDictionary<string, List<int>> boltDiameters = new Dictionary<string, List<int>>() {
        { "HS 20/12", new List<int>(){ 6, 8 } },
        {"HS 28/15", new List<int>(){ 6, 8, 10, 12 } },
        {"HS 29/20", new List<int>(){ 12 } },
        {"HS 38/17", new List<int>(){ 10, 12, 16 } },
        {"HS 38/23", new List<int>(){ 16 } },
        {"HS 40/22", new List<int>(){ 10, 12, 16 } },
        {"HS 41/41", new List<int>(){ 10, 12 } },
        {"HS 50/30", new List<int>(){ 10, 12, 16, 20 } },
        {"HS 72/48", new List<int>(){ 20, 24, 27, 30 } },
        {"HSR 40/22", new List<int>(){ 16 } },
        {"HSR 50/30", new List<int>(){ 16, 20 } },
        {"HSR 72/48", new List<int>(){ 20 } },
        {"HZS 29/20", new List<int>(){ 12 } },
        {"HZS 38/23", new List<int>(){ 12, 16 } },
        {"HZS 41/22", new List<int>(){ 12, 16 } },
        {"HZS 41/41", new List<int>(){ 6, 8, 10, 12, 16 } },
        {"HZS 53/34", new List<int>(){ 16, 20 } },
        {"HZS 64/44", new List<int>(){ 20, 24 } },
    };

    /// <summary>
    /// Does nothing when neither check passes. Each Open method relies on its check having passed,
    /// because it uses the parsed values and the looked-up address without testing them for null.
    /// </summary>
    public static void Open(string name)
    {
      if (RailAvailable(name))
      {
        OpenRail(name);
      }
      // The two checks are independent, so a name that passes both opens two pages.
      if (BoltAvailable(name))
      {
        OpenBolt(name);
      }
    }

    private static void OpenRail(string rail)
    {
      RailValues values = GetRailValuesFromString(rail);
      // Uses the same containment test that RailAvailable ran with Any, so after a passed check
      // the lookup finds an address.
      string uri = railURIs.Where(n => n.Key.Contains(values.ProfileType) && n.Key.Contains(values.MainType)).FirstOrDefault().Value;
      // Braces are doubled to escape them in String.Format, so a length of 100 gives
      // "&varset={L=100}".
      string variables = String.Format("&varset={{L={0}}}", values.Length);
      // A URL opens in the default browser through the shell.
      Process.Start(new ProcessStartInfo(uri + variables) { UseShellExecute = true });
    }

    private static void OpenBolt(string bolt)
    {
      BoltValues values = GetBoltValuesFromString(bolt);
      // With main type "HS" and profile "40/22", both "HS 40/22" and "HSR 40/22" contain the two
      // parts, and the first one enumerated is used.
      string uri = boltURIs.Where(n => n.Key.Contains(values.BoltType) && n.Key.Contains(values.MainType)).FirstOrDefault().Value;
      // The M removed during parsing is put back here, so diameter 10 gives "&varset={M=M10}".
      string variables = String.Format("&varset={{M=M{0}}}", values.Diameter);
      Process.Start(new ProcessStartInfo(uri + variables) { UseShellExecute = true });
    }

    /// <summary>
    /// Accepts both spacing styles listed below; names without an "VALDEZO" or "HZA" prefix do not
    /// match and give null.
    /// </summary>
    private static RailValues GetRailValuesFromString(string rail)
    {
      //"HZA 29/20 - FV - 150 / KF"
      //"VALDEZO-CE 28/15 - FV - 100 / KF"
      //"VALDEZO-CE 40/22P FV-150 / KF"
      //"VALDEZO-CE 54/33 FV-150 / KF"
      //"HZA-PS 29/20 - FV - 200 / KF"
      //"HZA 38/23  - FV - 150 / KF"
      //"HZA 41/22  - FV - 100 / KF"
      //"53/34 - FV - 150 / KF"
      //"64/44 - FV - 150 / KF"

      //"HZA - 29/20 - FV - 150/KF"
      //"VALDEZO-CE 28/15 - FV - 100/KF"
      //"VALDEZO-CE 54/33 - FV - 150/KF"
      //"HZA-PS 29/20 - FV - 200/KF"
      //"HZA 38/23 - FV - 150/KF"
      //"HZA 41/22 - FV - 100/KF"
      //"53/34 - FV - 150/KF"
      //"64/44 - FV - 150/KF"

      string expression = @"(?<mainType>(VALDEZO|H(T|Z)A)(-CE)?(-R)?) *(?<profilType>\d\d/\d\dP?)(?<ta> *TA)? *- *\w* *- *(?<length>\d*) */ *(?<anchorCount>\d*)";
      // The pattern wants VALDEZO, HTA or HZA with optional -CE and -R, then a two-digit/two-digit
      // profile with an optional P, an optional TA, then dash, word, dash, length digits, slash
      // and anchor digits. Regex.Match returns the first match anywhere in the string, so
      // surrounding text is ignored.
      Match match = Regex.Match(rail, expression);
      if (match.Success)
      {
        // E.g. "VALDEZO-CE 28/15 - FV - 100 / KF" gives MainType "VALDEZO-CE", ProfileType "28/15"
        // and Length 100. Because "KF" has no digits, AnchorCount is 0.
        RailValues values = new RailValues();
        values.MainType = match.Groups["mainType"].Value;
        // A TA marker after the profile is folded into the main type, so "HZA 38/23 TA ..."
        // becomes "HZA-TA", which RailAvailable then refuses.
        if (!string.IsNullOrEmpty(match.Groups["ta"].Value))
        {
          values.MainType += "-TA";
        }
        values.ProfileType = match.Groups["profilType"].Value;
        // The length digits can match empty, and then Convert.ToInt32 throws FormatException. The
        // anchor count below falls back to 0 instead.
        values.Length = Convert.ToInt32(match.Groups["length"].Value);
        values.AnchorCount = string.IsNullOrEmpty(match.Groups["anchorCount"].Value) ? 0 : Convert.ToInt32(match.Groups["anchorCount"].Value);
        return values;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Same checks in the same order as Open, so callers can test a name before opening it.
    /// </summary>
    public static bool ElementAvailable(string name)
    {
        if (RailAvailable(name))
        {
            return true;
        }

        if (BoltAvailable(name))
        {
            return true;
        }

        return false;
    }
    private static bool RailAvailable(string name)
    {
      RailValues values = GetRailValuesFromString(name);
      // Main types "-R" and "-TA" on plain HZA and VALDEZO are refused before the lookup. Other
      // forms such as "VALDEZO-CE-TA" fail only because no key contains them.
      if (values != null && values.MainType != "HZA-R" && values.MainType != "HZA-TA" && values.MainType != "VALDEZO-R" && values.MainType != "VALDEZO-TA"
          && railURIs.Keys.Any(k => k.Contains(values.ProfileType) && k.Contains(values.MainType)))
      {
        return true;
      }
      else
      {
        return false;
      }
    }


    private static bool BoltAvailable(string name)
    {
      BoltValues values = GetBoltValuesFromString(name);
      // The key is rebuilt as type, space and profile, e.g. "HS" and "28/15" give "HS 28/15", and
      // it must equal a table key exactly.
      if (values != null && boltURIs.Keys.Contains(values.MainType + " " + values.BoltType))
      {
        List<int> diameters = boltDiameters[values.MainType + " " + values.BoltType];
        // E.g. "HS 28/15" allows 6, 8, 10 and 12, so M10 passes and M16 does not.
        if (diameters != null && diameters.Contains(values.Diameter))
        {
            return true;
        }
        else
        {
            return false;
        }
      }
      else
      {
        return false;
      }
    }

    private static BoltValues GetBoltValuesFromString(string bolt)
    {
      //"HS 20/12 M14 x (>= 30) FV 34/020"
      string expression = @"(?<mainType>(HS)|(HSR)|(HZS)) *(?<boltType>\d\d/\d\d) *(?<diameter>M *\d*)( *x *\(>=.*\))? *(?<material>(FV)|(GV(-S)?)|(EP)|(A4)|(HDG)|(HCR))(?<strengthclass>( *\d\.\d)|(-\d\d))";

      // The pattern needs HS, HSR or HZS, a profile, an M size, an optional "x (>= …)" length
      // clause, a material code, and a strength class written either as " 4.6" or "-70".
      Match match = Regex.Match(bolt, expression);
      if (match.Success)
      {
        // E.g. "HS 28/15 M10 GV-S 4.6" gives MainType "HS", BoltType "28/15", Diameter 10,
        // Material "GV-S" and Strengthclass "4.6".
        BoltValues values = new BoltValues();
        values.MainType = match.Groups["mainType"].Value;
        if (!string.IsNullOrEmpty(match.Groups["ta"].Value))
        {
          values.MainType += "-TA";
        }
        values.BoltType = match.Groups["boltType"].Value;
        // The M and spaces are stripped, so "M 12" gives 12. An M with no digits leaves an empty
        // string, and Convert.ToInt32 then throws FormatException.
        values.Diameter = Convert.ToInt32(match.Groups["diameter"].Value.Replace("M", string.Empty).Trim());
        values.Material = match.Groups["material"].Value;
        // The dash form is normalised, so "A4-70" gives material "A4" and strength class "70".
        values.Strengthclass = match.Groups["strengthclass"].Value.Replace("-", string.Empty).Trim();
        return values;
      }
      else
      {
        return null;
      }
    }
  }
}
