/*
 * Turns an IBolt into BoltElementProperties. Diameter and length are read in millimetres and the
 * block name is always "Bolt". Head values come from a table keyed by the rail designation found
 * inside the bolt name, and a missing or unlisted designation gets the "HS 28/15" values. FileName
 * is never set here, and TemplateLength keeps its default of 150.
 */
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  internal static class BoltFactory
  {
    #region construction
    static BoltFactory()
    {

    }
    #endregion

    #region public
    /// <summary>
    /// Create the Bolt Properties
    /// </summary>
    /// <param name="bolt">IBolt</param>
    /// <returns></returns>
    public static BoltElementProperties CreateBoltProperties(IBolt bolt)
    {     
      // Returns null for a null bolt.
      return getBoltProperties(bolt);
    }
    #endregion


    #region privates

    /// <summary>
    /// HS 28/15 50-G1-8,1-55101,0020-3 >> 50 - Länge, G1 Höhenprägung im Schraubenkopf, 8,1 Appendixlänge, 0020-3 Größennummer
    /// </summary>
    /// <param name="designCodeID"></param>
    /// <param name="rail"></param>
    /// <returns></returns>
    private static List<string> GetBoltDWGFileNames(EDesignCode designCodeID, string rail)
    {
      // Returns a one-item list holding a fixed file name; neither argument changes the result.
      return new List<string>() { "HS 28_15 M8x50 GV-S.dwg" };
    }

    private static BoltElementProperties getBoltProperties(IBolt bolt)
    {
      BoltElementProperties properties = new BoltElementProperties();
      // The null check comes after the allocation, so for a null bolt the new object is dropped
      // and null is returned.
      if (bolt == null) return null;

      properties.BoltBlock = "Bolt";

      properties.Diameter = bolt.Geometry.Diameter[Linear.mm];
      properties.Length = bolt.Geometry.Length[Linear.mm];
      // Head values depend only on the bolt name, not on its geometry.
      properties.BoltHeadProperties = getBoltHeadProperties(bolt.Name);
      return properties;
    }



    private static BoltHeadProperties getBoltHeadProperties(string boltName)
    {
      BoltHeadProperties properties = new BoltHeadProperties();
     
      // Finds the first "H" followed by one or two word characters, a space and a
      // two-digit/two-digit pair. "HS 28/15 50-G1-8,1-55101,0020-3" gives "HS 28/15", and a name
      // starting "HZS 53/34" gives "HZS 53/34".
      Match match = Regex.Match(boltName, @"H\w\w? \d{2}/\d{2}");

      if (match.Success)
      {
        string rail = match.Value;
        // The cases are exact strings. HS designations set Type 1 and HZS designations set Type 2.
        // A match that is not listed, such as "HS 29/20", falls to default.
        switch (rail)
        {
          case "HS 28/15":
            properties.y = 22.2;
            properties.alpha = 5;
            properties.t = 5.5;
            properties.Type = 1;
            break;

          case "HS 38/17":
            properties.y = 30.8;
            properties.alpha = 6;
            properties.t = 8.5;
            properties.Type = 1;
            break;

          case "HS 40/22":
            properties.y = 32.6;
            properties.alpha = 9;
            properties.t = 9;
            properties.Type = 1;
            break;

          case "HS 50/30":
            properties.y = 41.5;
            properties.alpha = 10;
            properties.t = 11;
            properties.Type = 1;
            break;

          case "HS 72/48":
            properties.y = 59.5;
            properties.alpha = 10;
            properties.t = 16;
            properties.Type = 1;
            break;

          case "HZS 29/20":
            properties.y = 20.9;
            properties.alpha = 15;
            properties.t = 6.5;
            properties.Type = 2;
            break;

          case "HZS 38/23":
            properties.y = 28.8;
            properties.alpha = 15;
            properties.t = 8;
            properties.Type = 2;
            break;

          case "HZS 41/22":
            properties.y = 34.7;
            properties.alpha = 10;
            properties.t = 8;
            properties.Type = 2;
            break;

          case "HZS 53/34":
            properties.y = 41.6;
            properties.alpha = 15;
            properties.t = 13;
            properties.Type = 2;
            break;

          case "HZS 64/44":
            properties.y = 51;
            properties.alpha = 15;
            properties.t = 16;
            properties.Type = 2;
            break;

          // The default case and the no-match branch both repeat the "HS 28/15" values, so the
          // caller always gets a filled object.
          default:
            properties.y = 22.2;
            properties.alpha = 5;
            properties.t = 5.5;
            properties.Type = 1;
            break;
        }


      }
      else {
        properties.y = 22.2;
        properties.alpha = 5;
        properties.t = 5.5;
        properties.Type = 1;
      }


          return properties;
      
    }
    #endregion

  }
  /// <summary>
  /// Head values filled in by BoltFactory; alpha and Type are whole numbers, while y and t can be
  /// fractional.
  /// </summary>
  public class BoltHeadProperties
  {
    #region pubblic
    public double y { get; set; }
    public int alpha { get; set; }
    public double t { get; set; }
    public int Type { get; set; }
    #endregion
  }
}
