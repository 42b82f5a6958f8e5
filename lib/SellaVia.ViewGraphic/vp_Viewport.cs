using System;
using System.Collections.Generic;
using System.Drawing;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Maps model coordinates (y upwards) onto a device rectangle (y downwards) with one scale for
    /// both axes. The pictures drawn through the viewport register their extent (Include); ZoomAll
    /// fits that extent into the device rectangle less the margins and centres it.
    /// </summary>
    public class vp_Viewport
    {
        /// <summary>Length units of the device rectangle and the margins.</summary>
        public enum eLongMeasure
        {
            ePoint,
            mm
        }

        /// <summary>
        /// All: every text is drawn. eCross: a text that would overlap one drawn before it is left out.
        /// </summary>
        public enum eTextPortrayal
        {
            eCross,
            All
        }

        private const double MmPerPoint = 25.4 / 72.0;

        private RectangleF m_device = new RectangleF(0, 0, 100, 100);
        private float m_marginX;
        private float m_marginY;
        private bool m_hasExtent;
        private double m_extentLeft, m_extentBottom, m_extentRight, m_extentTop;
        private double m_scale = 1;
        private double m_offsetX;
        private double m_offsetY;
        private Font m_font;
        internal readonly List<RectangleF> DrawnTexts = new List<RectangleF>();

        public vp_Viewport()
        {
            PrinterMeasure = eLongMeasure.ePoint;
            SecondaryLMeasure = eLongMeasure.ePoint;
            TextPortrayal = eTextPortrayal.All;
        }

        /// <summary>Unit of the device rectangle given to Size, and of the graphics drawn on.</summary>
        public eLongMeasure PrinterMeasure { get; set; }

        /// <summary>Unit of the margins given to SetMargin.</summary>
        public eLongMeasure SecondaryLMeasure { get; set; }

        public eTextPortrayal TextPortrayal { get; set; }

        /// <summary>Font of all texts; Arial 8 pt when none is set.</summary>
        public Font Font
        {
            get { return m_font ?? (m_font = new Font("Arial", 8f)); }
            set { m_font = value; OnChanged(); }
        }

        /// <summary>Fax output: no filled areas, lines and texts black.</summary>
        public bool OptimizedForFax { get; set; }

        /// <summary>Black and white output: lines and texts black, fills in grey.</summary>
        public bool ColorBlackWhite { get; set; }

        /// <summary>Device units per model unit.</summary>
        public double Scale => m_scale;

        /// <summary>Device rectangle, in PrinterMeasure units.</summary>
        public RectangleF DeviceBounds => m_device;

        /// <summary>Raised when the mapping or the font changes.</summary>
        public event EventHandler Changed;

        /// <summary>Sets the device rectangle; with zoomAll the extent is fitted into it at once.</summary>
        public void Size(float x, float y, float width, float height, bool zoomAll)
        {
            m_device = new RectangleF(x, y, width, height);
            if (zoomAll)
                ZoomAll();
        }

        /// <summary>Free space kept inside the device rectangle on each side, in SecondaryLMeasure units.</summary>
        public void SetMargin(float x, float y)
        {
            m_marginX = x;
            m_marginY = y;
        }

        /// <summary>Forgets the registered extent and goes back to scale 1 at the device origin.</summary>
        public void Reset()
        {
            m_hasExtent = false;
            m_scale = 1;
            m_offsetX = m_device.X;
            m_offsetY = m_device.Y;
        }

        /// <summary>Adds a model rectangle (Y is its lower edge) to the extent that ZoomAll fits.</summary>
        public void Include(RectangleF bounds)
        {
            if (!m_hasExtent)
            {
                m_extentLeft = bounds.Left;
                m_extentBottom = bounds.Top;
                m_extentRight = bounds.Right;
                m_extentTop = bounds.Bottom;
                m_hasExtent = true;
                return;
            }
            m_extentLeft = Math.Min(m_extentLeft, bounds.Left);
            m_extentBottom = Math.Min(m_extentBottom, bounds.Top);
            m_extentRight = Math.Max(m_extentRight, bounds.Right);
            m_extentTop = Math.Max(m_extentTop, bounds.Bottom);
        }

        /// <summary>Fits the registered extent into the device rectangle less the margins.</summary>
        public void ZoomAll()
        {
            if (m_hasExtent)
                ZoomWindow(m_extentLeft, m_extentBottom, m_extentRight, m_extentTop);
        }

        /// <summary>Fits the model window into the device rectangle less the margins, centred.</summary>
        public void ZoomWindow(double left, double bottom, double right, double top)
        {
            float mx = ToPrinter(m_marginX), my = ToPrinter(m_marginY);
            double innerX = m_device.X + mx, innerY = m_device.Y + my;
            double innerW = Math.Max(0, m_device.Width - 2 * mx), innerH = Math.Max(0, m_device.Height - 2 * my);
            double w = right - left, h = top - bottom;
            if (w > 0 && h > 0)
                m_scale = Math.Min(innerW / w, innerH / h);
            else if (w > 0)
                m_scale = innerW / w;
            else if (h > 0)
                m_scale = innerH / h;
            m_offsetX = innerX + (innerW - w * m_scale) / 2 - left * m_scale;
            m_offsetY = innerY + (innerH - h * m_scale) / 2 + top * m_scale;
            OnChanged();
        }

        /// <summary>Zooms by factor about the centre of the device rectangle.</summary>
        public void Zoom(double factor)
        {
            double cx = m_device.X + m_device.Width / 2, cy = m_device.Y + m_device.Height / 2;
            m_offsetX = cx - (cx - m_offsetX) * factor;
            m_offsetY = cy - (cy - m_offsetY) * factor;
            m_scale *= factor;
            OnChanged();
        }

        public PointF ToDevice(double x, double y)
        {
            return new PointF((float)(m_offsetX + x * m_scale), (float)(m_offsetY - y * m_scale));
        }

        public PointF ToDevice(vp_Point point)
        {
            return ToDevice(point.X, point.Y);
        }

        public vp_Point ToModel(PointF device)
        {
            return new vp_Point((device.X - m_offsetX) / m_scale, (m_offsetY - device.Y) / m_scale);
        }

        /// <summary>Converts a length in SecondaryLMeasure units to PrinterMeasure units.</summary>
        internal float ToPrinter(float secondary)
        {
            if (SecondaryLMeasure == PrinterMeasure)
                return secondary;
            return SecondaryLMeasure == eLongMeasure.mm ? (float)(secondary / MmPerPoint) : (float)(secondary * MmPerPoint);
        }

        internal GraphicsUnit GraphicsUnit => PrinterMeasure == eLongMeasure.mm ? GraphicsUnit.Millimeter : GraphicsUnit.Point;

        internal Color LineColor(Color color)
        {
            return OptimizedForFax || ColorBlackWhite ? Color.Black : color;
        }

        /// <summary>Fill colour as drawn; Color.Empty when nothing is filled.</summary>
        internal Color FillColor(Color color)
        {
            if (color.A == 0 || OptimizedForFax)
                return Color.Empty;
            if (ColorBlackWhite)
            {
                int grey = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                return Color.FromArgb(color.A, grey, grey, grey);
            }
            return color;
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
