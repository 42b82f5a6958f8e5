/*
 * Holds chart data for a view: a point list seeded in the constructor with seven sample points, a
 * raster size and a load range. It derives the chart extent from the largest X and Y among the
 * points. The extents are recomputed on each read, so replacing or editing Points changes them at
 * once.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ChartControll
{
    internal class ChartViewModel
    {
        public ChartViewModel()
        {
            // Defaults are a raster of 5 and a load range of 180; with the seeded points XSize is
            // 290 and YSize is 254.3.
            _rasterSize = 5;
            _loadRange = 180.0;
            _points = new PointCollection();
            _points.Add(new Point(0, 0));
            _points.Add(new Point(10, 55));
            _points.Add(new Point(12, 65));
            _points.Add(new Point(125, 180));
            _points.Add(new Point(180, 200));
            _points.Add(new Point(200, 220));
            _points.Add(new Point(290, 254.3));
        }

        private PointCollection _points;

        private int _rasterSize;

        private double _loadRange;

        /// <summary>
        /// Recomputed from Points on every read; an empty collection makes Max throw
        /// InvalidOperationException.
        /// </summary>
        public double XSize
        {
            get { return GetMaxX(); }
        }

        public double YSize
        {
            get { return GetMaxY(); }
        }

        public double LoadRange
        {
            get { return _loadRange; }
            set { _loadRange = value; }
        }

        public PointCollection Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public int RasterSize
        {
            get { return _rasterSize; }
            set { _rasterSize = value; }
        }

        private double GetMaxX()
        {
            return _points.Select(p => new { p }).Max(p2 => p2.p.X);
        }

        private double GetMaxY()
        {
            return _points.Select(p => new { p }).Max(p2 => p2.p.Y);
        }
    }
}
