/*
 * Splits the moment mz over a bolt group. It finds the bolts' centroid, shifts the coordinates
 * onto it and sums the squared distances into Ips. Each bolt gets a share proportional to its
 * distance, stored as x and y components and as a magnitude. Each Calculate call clears and
 * refills the lists, so results belong to the last call, and at least one bolt is needed.
 */
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.Common
{
    public class PolarMomentOfInertia
    {
        public Vector2D CenterPoint { get; private set; } = new Vector2D();

        public List<Vector2D> CoordinatesRelativeToCenterPoint { get; private set; } = new List<Vector2D>();
        public double Ips { get; private set; }
        public List<double> Fix { get; private set; } = new List<double>();
        public List<double> Fiy { get; private set; } = new List<double>();
        public List<double> Fi { get; private set; } = new List<double>();

        public void Calculate(List<Vector2D> boltCoordinates, double mz)
        {
            CoordinatesRelativeToCenterPoint.Clear();
            Fix.Clear();
            Fiy.Clear();
            Fi.Clear();

            var sumX = boltCoordinates.Sum(n => n.X);
            var sumY = boltCoordinates.Sum(n => n.Y);
            CenterPoint = new Vector2D(sumX / boltCoordinates.Count, sumY / boltCoordinates.Count);

            foreach(var vector in boltCoordinates)
            {
                CoordinatesRelativeToCenterPoint.Add(new Vector2D(vector.X - CenterPoint.X, vector.Y - CenterPoint.Y));
            }

            Ips = CoordinatesRelativeToCenterPoint.Sum(n => Math.Pow(n.X, 2) + Math.Pow(n.Y, 2));

            foreach(var vector in CoordinatesRelativeToCenterPoint)
            {
                // The components equal -mz*y/Ips and mz*x/Ips, perpendicular to each bolt's
                // radius. Example: bolts (0,0) and (100,0) with mz 1000 give centroid (50,0), Ips
                // 5000, Fiy -10 and +10, Fix 0 and Fi 10 each.
                var tmpFx = mz * Math.Abs(vector.Y) / Ips;
                if (vector.Y > 0) tmpFx *= -1;
                Fix.Add(tmpFx);

                var tmpFy = mz * Math.Abs(vector.X) / Ips;
                if (vector.X < 0) tmpFy *= -1;
                Fiy.Add(tmpFy);

                Fi.Add(mz * vector.Length / Ips);
            }
        }
    }
}
