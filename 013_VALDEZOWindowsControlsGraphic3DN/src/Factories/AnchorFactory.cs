/*
 * Builds extruded steel meshes for rail anchors from a fixed table of section dimensions keyed by
 * profile name. It also answers height and length queries from the same table. The static
 * constructor fills the table once. CreateIAnchor takes the T variant when the profile name
 * contains "TA"; otherwise the name must equal a key exactly. The T variant and both query methods
 * first shorten the name with the regular expression, so "53/34 TA" is looked up as "53/34".
 * Unknown profiles give null meshes and zero sizes.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using VALDEZO;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  /// <summary>
  /// Maße [mm] und Einbaulängen des IAnker
  /// </summary>
  internal static class AnchorFactory
  {
    /// <summary>
    /// Section dimensions per profile key. Keys must stay unique: Dictionary.Add throws on a
    /// duplicate, which would fail the static constructor and make the whole class unusable.
    /// </summary>
    static Dictionary<string, AnchorGeometry> geometry;
    static Regex regEx;

    static AnchorFactory()
    {
      geometry = new Dictionary<string, AnchorGeometry>();
      // Finds the profile part of a longer name: two digits, a slash and two digits, optionally
      // followed by "P" or " PS". "40/22P" stays "40/22P", and "52/34 TA" becomes "52/34". "53/34
      // PS" matches in full because "P" fails on the space and " PS" is tried next.
      regEx = new Regex(@"\d\d/\d\d(P| PS)?");
      // The arguments are min_la, tw, bh, th and wA, in that order. In the outline, min_la is the
      // height, bh the full width, tw the stem width and th the height of the straight outer edge
      // at each end. wA is the extrusion length.
      geometry.Add("28/15", new AnchorGeometry(62d, 5d, 18d, 3.3, 20d));
      geometry.Add("38/17", new AnchorGeometry(62d, 5d, 18d, 3.3, 20d));
      geometry.Add("40/25", new AnchorGeometry(62d, 5d, 18d, 3.3, 24d));
      geometry.Add("40/22", new AnchorGeometry(62d, 5d, 18d, 3.3, 24d));
      geometry.Add("40/22P", new AnchorGeometry(128d, 6d, 17d, 5d, 30d));
      geometry.Add("49/30", new AnchorGeometry(69d, 5d, 18d, 3.5, 30d));
      geometry.Add("50/30", new AnchorGeometry(69d, 5d, 18d, 3.5, 30d));
      geometry.Add("50/30P", new AnchorGeometry(128d, 6d, 17d, 5d, 35d));
      geometry.Add("54/33", new AnchorGeometry(128d, 6d, 17d, 5d, 40d));
      geometry.Add("52/34", new AnchorGeometry(128d, 6d, 17d, 5d, 40d));
      geometry.Add("55/42", new AnchorGeometry(140d, 7.1, 20d, 6d, 45d));
      geometry.Add("72/49", new AnchorGeometry(140d, 7.1, 20d, 6d, 50d));
      geometry.Add("72/48", new AnchorGeometry(140d, 7.1, 20d, 6d, 50d));

      geometry.Add("29/20", new AnchorGeometry(69d, 5d, 18d, 3.5, 20d));
      geometry.Add("38/23", new AnchorGeometry(128d, 6d, 17d, 5d, 30d));
      geometry.Add("41/27", new AnchorGeometry(128d, 6d, 17d, 5d, 35d));
      geometry.Add("53/34", new AnchorGeometry(128d, 6d, 17d, 5d, 40d));
      geometry.Add("64/44", new AnchorGeometry(140d, 7.1, 20d, 6d, 50d));
      geometry.Add("41/22", new AnchorGeometry(69d, 5d, 18d, 3.5, 20d));



      geometry.Add("53/34 PS", new AnchorGeometry(140d, 5.7, 40d, 8d, 40d));
      geometry.Add("29/20 PS", new AnchorGeometry(140d, 5.7, 40d, 8d, 12d));
      geometry.Add("38/23 PS", new AnchorGeometry(140d, 5.7, 40d, 8d, 18d));
      geometry.Add("41/27 PS", new AnchorGeometry(140d, 5.7, 40d, 8d, 24d));
      geometry.Add("64/44 PS", new AnchorGeometry(140d, 5.7, 40d, 8d, 40d));

    }

    /// <summary>
    /// Returns the extruded anchor mesh for the rail's profile, or null when the profile has no
    /// table entry.
    /// </summary>
    public static Mesh CreateIAnchor(IRail rail)
    {
      // String.Contains is an ordinal, case-sensitive test, so any name that contains "TA"
      // anywhere takes the T path, not only names ending in " TA".
      if (rail.Profile.Name.Contains("TA")) return CreateTAnchor(rail);

      // The regex is not applied on this path, so the full name must equal a key; "40/22 R", for
      // example, returns null.
      if (geometry.ContainsKey(rail.Profile.Name))
      {
        var config = geometry[rail.Profile.Name];
        var points = new List<Point3D>();

        // T-Element Wingheight
        double wingHeight = (config.bh - config.tw) / 2d;
        // rib is how far the sloped underside of each wing rises over wingHeight at 15 degrees.
        // For "28/15" (62, 5, 18, 3.3, 20): wingHeight = (18 - 5) / 2 = 6.5 and rib = 6.5 × tan
        // 15° ≈ 1.74.
        double rib = wingHeight * Math.Tan(15 * Math.PI / 180);
        // Right half of the outline from bottom to top; for "28/15" the points are (0,0), (9,0),
        // (9,3.3), (2.5,5.04), (2.5,56.96), (9,58.7) and (9,62).
        points.Add(new Point3D());
        points.Add(new Point3D(config.bh / 2, 0));
        points.Add(new Point3D(config.bh / 2, config.th));
        points.Add(new Point3D(config.bh / 2 - wingHeight, config.th + rib));
        points.Add(new Point3D(config.bh / 2 - wingHeight, config.min_la - (config.th + rib)));
        points.Add(new Point3D(config.bh / 2, config.min_la - config.th));
        points.Add(new Point3D(config.bh / 2, config.min_la));
        int count = points.Count;
        // Appends the points again in reverse order with X negated. The path therefore runs down
        // the left side and ends at (-0,0), back on the start point, with 14 points in all.
        for (int i = 0; i < count; i++)
        {
          int j = count - i - 1;
          points.Add(new Point3D(-points[j].X, points[j].Y));
        }
        var polyline = new LinearPath(points);
        var region = new Region(new ICurve[] { polyline }, Plane.XY, false);
        // The closed region in the XY plane is extruded by wA to give the anchor its length (20
        // for "28/15"). The cast to Mesh relies on ExtrudeAsMesh returning a Mesh.
        var m = (Mesh)region.ExtrudeAsMesh(config.wA, 1, Mesh.natureType.Smooth);
        m.MaterialName = "steelBlue";
        m.ColorMethod = colorMethodType.byLayer;

        return m;
      }

      return null;
    }
    /// <summary>
    /// Builds the same outline as CreateIAnchor except at the top. The last right-hand point stays
    /// at the stem (bh/2 - wingHeight, min_la), so there is no top flange and the mirrored path has
    /// 12 points.
    /// </summary>
    private static Mesh CreateTAnchor(IRail rail)
    {
      var profileName = GetProfilName(rail);
      if (geometry.ContainsKey(profileName))
      {
        var config = geometry[profileName];
        var points = new List<Point3D>();

        // T-Element Wingheight
        double wingHeight = (config.bh - config.tw) / 2d;
        double rib = wingHeight * Math.Tan(15 * Math.PI / 180);
        points.Add(new Point3D());
        points.Add(new Point3D(config.bh / 2, 0));
        points.Add(new Point3D(config.bh / 2, config.th));
        points.Add(new Point3D(config.bh / 2 - wingHeight, config.th + rib));
        points.Add(new Point3D(config.bh / 2 - wingHeight, config.min_la - (config.th + rib)));
        points.Add(new Point3D(config.bh / 2 - wingHeight, config.min_la));
        int count = points.Count;
        for (int i = 0; i < count; i++)
        {
          int j = count - i - 1;
          points.Add(new Point3D(-points[j].X, points[j].Y));
        }
        var polyline = new LinearPath(points);
        var region = new Region(new ICurve[] { polyline }, Plane.XY, false);
        var m = (Mesh)region.ExtrudeAsMesh(config.wA, 1, Mesh.natureType.Smooth);
        m.MaterialName = "steelBlue";
        m.ColorMethod = colorMethodType.byLayer;

        return m;
      }

      return null;
    }
    /// <summary>
    /// Returns the regex match, or the whole name when nothing matches, so a name that is already a
    /// key passes through unchanged.
    /// </summary>
    private static string GetProfilName(IRail rail)
    {
      Match matcher = regEx.Match(rail.Profile.Name);
      if (!matcher.Success) return rail.Profile.Name;
      return matcher.Value;
    }

    /// <summary>
    /// Returns min_la, the outline height, for the shortened profile name, or 0 when the profile is
    /// unknown.
    /// </summary>
    public static double GetIAnchor_Height(IRail rail)
    {
      var profileName = GetProfilName(rail);
      if (geometry.ContainsKey(profileName))
      {
        var config = geometry[profileName];

        return config.min_la;
      }

      return 0;
    }
    /// <summary>
    /// Returns wA, the extrusion length, for the shortened profile name, or 0 when the profile is
    /// unknown.
    /// </summary>
    public static double GetIAnchor_Length(IRail rail)
    {
      var profileName = GetProfilName(rail);
      if (geometry.ContainsKey(profileName))
      {
        var config = geometry[profileName];

        return config.wA;
      }

      return 0;
    }

    /// <summary>
    /// Fixed set of five section dimensions in millimetres; the values can only be set through the
    /// constructor.
    /// </summary>
    internal class AnchorGeometry
    {
      public AnchorGeometry(double min_la, double tw, double bh, double th, double wA)
      {
        this.min_la = min_la;
        this.tw = tw;
        this.bh = bh;
        this.th = th;
        this.wA = wA;
      }
      public double min_la { get; private set; }
      public double tw { get; private set; }
      public double bh { get; private set; }
      public double th { get; private set; }
      public double wA { get; private set; }
    }

  }
}
