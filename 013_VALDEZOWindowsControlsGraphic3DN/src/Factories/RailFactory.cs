/*
 * Maps a design code and a profile name to a rail DWG file name, then reads that file's block data
 * from the database service into RailElementProperties. The name lookup is a chain of exact string
 * checks in which the first match wins, and each profile is accepted only under certain groups of
 * design codes. An empty name stops before any database call and yields null. Otherwise the first
 * row returned for the file fills the properties, and no row leaves the defaults in place.
 */
using FentaVan.Extensions;
using VALDEZO.Contracts;
using System;
using System.Data;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  internal static class RailFactory
  {


    
    #region construction
    static RailFactory()
    {

    }
    #endregion

    #region public

    /// <summary>
    /// Erstellt aus den DesignCode, Profile und IServiceProvider dann RailProperties 
    /// </summary>
    /// <param name="designCodeID">EDesignCode</param>
    /// <param name="profile">string</param>
    /// <param name="serviceProvider">IServiceProvider</param>
    /// <returns></returns>
    public static RailElementProperties CreateRailProperties(EDesignCode designCodeID, string profile, IServiceProvider serviceProvider)
    {
      // The name is resolved before the service provider is checked. An unknown pair still goes
      // through ThrowIfNull on the next line before getRailDWGProperties returns null.
      string railFile = GetRailDWGFileName(designCodeID, profile);
      return getRailDWGProperties(railFile, serviceProvider.ThrowIfNull("serviceProvider"));
    }

    #endregion

    #region private

    /// <summary>
    /// Returnieren den Railnamen.
    /// </summary>
    /// <param name="designCodeID">EDesignCode</param>
    /// <param name="profile">string</param>
    /// <returns></returns>
    private static string GetRailDWGFileName(EDesignCode designCodeID, string profile) {
      // ETAD, DiBt and EOTA share the file names in this first block. DiBt with "53/34" gives
      // "HZA_53_34-FV-150-KF.dwg". ETACN with "53/34" matches neither here nor further down and
      // ends with an empty name.
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.DiBt || designCodeID == EDesignCode.EOTA) && profile == "29/20") {
        return "HZA_29_20-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.DiBt || designCodeID == EDesignCode.EOTA) && profile == "38/23") {
        return "HZA_38_23-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.DiBt || designCodeID == EDesignCode.EOTA) && profile == "41/22") {
        return "HZA_41_22-FV-100-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.DiBt || designCodeID == EDesignCode.EOTA) && profile == "53/34") {
        return "HZA_53_34-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.DiBt || designCodeID == EDesignCode.EOTA) && profile == "64/44") {
        return "HZA_64_44-FV-150-KF.dwg";
      }
      // Unlike the preceding profiles, DiBt is not accepted for 41/27.
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA) && profile == "41/27") {
        return "HZA 41-27.dwg";
      }
      // This block accepts ETAD, EOTA, ETACN, ETAAUS and EOTAAUS. DiBt and ICC are not among them,
      // so DiBt with "28/15" fails every check and returns an empty name.
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "28/15") {
        return "VALDEZO-CE_28_15-FV-100-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "38/17") {
        return "VALDEZO-CE_38_17-FV-100-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "40/22P") {
        return "VALDEZO-CE_40_22P-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "40/25") {
        return "VALDEZO-CE_40_25-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "49/30") {
        return "VALDEZO-CE_49_30-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "50/30P") {
        return "VALDEZO-CE_50_30P-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "52/34") {
        return "VALDEZO-CE_52_34-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "54/33") {
        return "VALDEZO-CE_54_33-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "55/42") {
        return "VALDEZO-CE_55_42-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "72/48") {
        return "VALDEZO-CE_72_48-FV-150-KF.dwg";
      }
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "72/49") {
        // This file name has A4 where the other names in this block have FV.
        return "VALDEZO-CE_72_49-A4-150-KF.dwg";
      }
      // The space before "PS" must be present exactly as written. Only "53/34 PS" has a file here,
      // although AnchorFactory has dimensions for more PS profiles.
      if ((designCodeID == EDesignCode.ETAD || designCodeID == EDesignCode.EOTA || designCodeID == EDesignCode.ETACN || designCodeID == EDesignCode.ETAAUS || designCodeID == EDesignCode.EOTAAUS) && profile == "53/34 PS") {
        return "HZA-PS-53-34-200.dwg";
      }

      // ICC only: plain profiles plus " R" and " TA" variants, each an exact string. ICC with
      // "53/34 TA" gives "HZA 53-34-TA USA.dwg", while ICC with "53/34 PS" matches nothing.
      if (designCodeID == EDesignCode.ICC && profile == "28/15") {
        return "VALDEZO 28-15 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "38/17") {
        return "VALDEZO 38-17 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "40/22") {
        return "VALDEZO 40-22 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "49/30") {
        return "VALDEZO 49-30 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "50/30") {
        return "VALDEZO 50-30 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "52/34") {
        return "VALDEZO 52-34 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "55/42") {
        return "VALDEZO 55-42 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "72/48") {
        return "VALDEZO 72-48 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "38/23") {
        return "HZA 38-23 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "53/34") {
        return "HZA 53-34 USA mm.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "40/22 R") {
        return "VALDEZO-R 40-22 USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "55/42 R") {
        return "VALDEZO-R 55-42 USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "50/30 R") {
        return "VALDEZO-R 50-30 USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "52/34 R") {
        return "VALDEZO-R 52-34 USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "50/30 TA") {
        return "VALDEZO 50-30-TA USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "52/34 TA") {
        return "VALDEZO 52-34-TA USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "55/42 TA") {
        return "VALDEZO 55-42-TA USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "53/34 TA") {
        return "HZA 53-34-TA USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "53/34 R") {
        return "HZA-R 53-34 USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "38/23 TA") {
        return "HZA 38-23-TA USA.dwg";
      }
      if (designCodeID == EDesignCode.ICC && profile == "38/23 R") {
        return "HZA-R 38-23 USA.dwg";
      }
      // Both endings return an empty name, so "Dummy" and every unmatched pair make
      // getRailDWGProperties return null.
      if (profile == "Dummy") return string.Empty;
      return "";
    }



    /// <summary>
    /// Liest die DWG-Blockeigenschaften der Schiene aus der Datenbank.
    /// </summary>
    /// <param name="fileName">string</param>
    /// <param name="serviceProvider">IServiceProvider</param>
    /// <returns></returns>
    private static RailElementProperties getRailDWGProperties(string fileName, IServiceProvider serviceProvider)
    {
      // This object is created before the empty-name check; for an empty name it is dropped and
      // null is returned.
      RailElementProperties properties = new RailElementProperties();

      if (string.IsNullOrEmpty(fileName)) return null;

      // The database service is resolved on every call rather than kept.
      IDataBaseService dataBaseService = serviceProvider.ThrowIfNull("serviceProvider" ).GetService<IDataBaseService>();

      // The service builds the query text for this file name, and the result is read into a table
      // named "dwgBlocks".
      DataTable dataTable = dataBaseService.readDataTable(dataBaseService.getRailDWGBlocksQuery(fileName), "dwgBlocks");
      // Maps DBNull to an empty string. Any other value must be a string, or the cast throws.
      Func<object, string> str = (value) => value != DBNull.Value ? (string)value : string.Empty;
      // Only the first row is used and extra rows are ignored. With no rows, the returned object
      // keeps null strings, zero DeltaAnchor and ChannelLipHeight, and TemplateLength 150.
      DataRow row = dataTable.Rows.Count > 0 ? dataTable.Rows[0] : null;
      if (row != null)
      {
        properties.FileName = str(row["FileName"]);
        properties.RailBlock = str(row["RailBlock"]);
        properties.AnchorConnectionBlock = str(row["AnchorConnectionBlock"]);
        properties.AnchorBlock = str(row["AnchorBlock"]);
        // Unboxing needs the exact stored type: DeltaAnchor must be an Int32 and the two lengths
        // must be Double, or the cast throws InvalidCastException. A DBNull TemplateLength becomes
        // 0 here, not the default of 150.
        properties.DeltaAnchor = row["DeltaAnchor"] != DBNull.Value ? (int)row["DeltaAnchor"] : 0;
        properties.TemplateLength = row["TemplateLength"] != DBNull.Value ? (double)row["TemplateLength"] : 0;
        properties.ChannelLipHeight = row["ChannelLipHeight"] != DBNull.Value ? (double)row["ChannelLipHeight"] : 0;
      }

      return properties;
    }
    #endregion
  }

}
