using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// A drawable part of a picture, held in model coordinates.
    /// </summary>
    public abstract class vp_Object : ICloneable
    {
        protected vp_Object()
        {
            LineColor = Color.Black;
            LineStyle = DashStyle.Solid;
            FillColor = Color.Transparent;
        }

        protected vp_Object(ref vp_Viewport viewport)
            : this()
        {
            Viewport = viewport;
        }

        /// <summary>The viewport the part was made for, if any.</summary>
        public vp_Viewport Viewport { get; protected set; }

        public Color LineColor { get; set; }

        public DashStyle LineStyle { get; set; }

        /// <summary>Fill of a closed part; transparent leaves it unfilled.</summary>
        public Color FillColor { get; set; }

        /// <summary>Smallest model rectangle holding the part; Y is its lower edge.</summary>
        public abstract RectangleF Bounds { get; }

        /// <summary>True when the part holds no geometry and so has no Bounds.</summary>
        internal abstract bool IsEmpty { get; }

        /// <summary>Shifts the part by dx, dy.</summary>
        public abstract void Move(double dx, double dy);

        /// <summary>Shifts the part so its reference point (the first point set) lies at x, y.</summary>
        public void MoveTo(double x, double y)
        {
            vp_Point reference = ReferencePoint;
            Move(x - reference.X, y - reference.Y);
        }

        internal abstract vp_Point ReferencePoint { get; }

        public object Clone()
        {
            return CloneCore();
        }

        protected virtual vp_Object CloneCore()
        {
            return (vp_Object)MemberwiseClone();
        }

        internal abstract void Draw(Graphics g, vp_Viewport viewport);

        internal abstract void WriteDxf(TextWriter writer);

        internal Pen CreatePen(vp_Viewport viewport)
        {
            return new Pen(viewport.LineColor(LineColor), 0) { DashStyle = LineStyle };
        }

        internal static RectangleF BoundsOf(double left, double bottom, double right, double top)
        {
            return new RectangleF((float)left, (float)bottom, (float)(right - left), (float)(top - bottom));
        }
    }
}
