/*
 * Computes the points of a circular fillet of radius r that rounds the corner at (v2X, v2Y)
 * between the legs running toward (v1X, v1Y) and (v3X, v3Y). It finds the tangent point on each
 * leg and the arc centre on the angle bisector. It then fills the arc with copies of the first
 * tangent point rotated about the centre.
 */
using devDept.Geometry;
using SellaVia.Math;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
  class GeometryFactory
  {

    #region construction
    public GeometryFactory()
    {

    }
    #endregion

    /// <summary>
    /// Builds an ouble ended rounded edge by two points and a r
    /// </summary>
    /// <param name="v1X">to point</param>
    /// <param name="v1Y">to point</param>
    /// <param name="v2X">start point</param>
    /// <param name="v2Y">start point</param>
    /// <param name="v3X">second to point</param>
    /// <param name="v3Y">second to point</param>
    /// <param name="r"></param>
    /// <param name="partition360"></param>
    /// <returns></returns>
    public List<Point3D> GetRoundedCornerPoints(double v1X, double v1Y, double v2X, double v2Y, double v3X, double v3Y, double r, int partition360 = 32)
    {

      System.Numerics.Vector2 v1 = new System.Numerics.Vector2((float)v1X, (float)v1Y);
      System.Numerics.Vector2 v2 = new System.Numerics.Vector2((float)v2X, (float)v2Y);
      System.Numerics.Vector2 v3 = new System.Numerics.Vector2((float)v3X, (float)v3Y);


      System.Numerics.Vector2 vec1 = v1 - v2;
      System.Numerics.Vector2 vec2 = v3 - v2;

      // Angles are treated as degrees from here on, as the comparisons with 90 and 270 and the
      // PI/180 factor show.
      double angle = VectorGeo.GetAngleBetweenTwoVectors(vec1, vec2);
      var bisect = VectorGeo.BisectorsOfAnAngle(vec1, vec2);
      // Returns no fillet when the bisector helper gives none, so callers must handle null.
      if (bisect == null) return null;

      // distance is how far each tangent point lies from the corner along its leg, r /
      // tan(angle/2); at 90° or 270° it is taken as r. midPointDist is the hypotenuse from the
      // corner to the arc centre. For r = 10 at a 90° corner, distance is 10 and midPointDist ≈
      // 14.14.
      float distance = (float)((angle == 90d || angle == 270d) ? r : r / System.Math.Tan(angle / 2 * Math.PI / 180));
      if (double.IsNaN(distance)) distance = (float)r;
      float midPointDist = (float)Math.Sqrt(Math.Pow(r, 2) + Math.Pow(distance, 2));

      System.Numerics.Vector2 center = System.Numerics.Vector2.Normalize((Vector2)bisect) * midPointDist + v2;
      System.Numerics.Vector2 f1 = System.Numerics.Vector2.Normalize(vec1) * distance + v2;
      System.Numerics.Vector2 f2 = System.Numerics.Vector2.Normalize(vec2) * distance + v2;


      // sign sets the direction of rotation from the side of the line v2→f1 on which the centre
      // lies, so the arc runs from f1 toward f2.
      var sign = VectorGeo.IsPointOnRightSide(center, v2, f1) ? 1f : -1f;

      // angle is reused as the arc's sweep between the two tangent radii; in the 90° example the
      // sweep is 90°.
      angle = VectorGeo.GetAngleBetweenTwoVectors(f1 - center, f2 - center);

      // The segment count scales with partition360 per full circle: 90 / 360 × 32 = 8 segments of
      // 11.25°. That gives f1, seven rotated points and f2, nine points in all.
      int segment = MathPlus.RoundUp<int>(angle / 360 * partition360);
      double angleStep = angle / segment * sign;
      List<Point3D> roundPolylinePoints = new List<Point3D>() { new Point3D(f1.X, f1.Y) };
      for (int j = 1; j < segment; j++)
      {
        System.Numerics.Vector2 fromV = new Vector2(f1.X, f1.Y);
        fromV = Vector2Extensions.RotateAt(fromV, angleStep * j, center);
        roundPolylinePoints.Add(new Point3D(fromV.X, fromV.Y));
      }
      roundPolylinePoints.Add(new Point3D(f2.X, f2.Y));

      return roundPolylinePoints;
    }

  }
}
