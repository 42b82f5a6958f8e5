using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// A group of parts (shapes, texts, dimensions, other part pictures) drawn through one
    /// viewport. Bounds are kept from the last Reset and follow Move.
    /// </summary>
    public class vp_PartPicture : vp_Object
    {
        private readonly List<vp_Object> m_parts = new List<vp_Object>();
        private RectangleF m_bounds = RectangleF.Empty;

        protected vp_PartPicture()
        {
        }

        public vp_PartPicture(vp_Viewport viewport)
        {
            Viewport = viewport;
        }

        /// <summary>The parts in drawing order.</summary>
        public IReadOnlyList<vp_Object> Parts => m_parts;

        /// <summary>Raised when parts are added or removed.</summary>
        public event EventHandler Changed;

        /// <summary>Appends a part, drawn over the earlier ones; a null part (a picture that failed to build) adds nothing.</summary>
        public void Add(vp_Object part)
        {
            if (part == null)
                return;
            m_parts.Add(part);
            OnChanged();
        }

        protected void RemoveAll()
        {
            m_parts.Clear();
            m_bounds = RectangleF.Empty;
            OnChanged();
        }

        /// <summary>Model bounds as of the last Reset (of this picture or one holding it), moved along by Move.</summary>
        public override RectangleF Bounds => m_bounds;

        internal override bool IsEmpty => m_parts.All(p => p.IsEmpty);

        internal override vp_Point ReferencePoint => new vp_Point(m_bounds.X, m_bounds.Y);

        /// <summary>
        /// Takes the bounds anew from the parts, adds them to the viewport's extent and fits the
        /// viewport to that extent.
        /// </summary>
        public void Reset()
        {
            UpdateBounds();
            if (!IsEmpty)
                Viewport.Include(m_bounds);
            Viewport.ZoomAll();
        }

        private void UpdateBounds()
        {
            var filled = new List<RectangleF>();
            foreach (vp_Object part in m_parts)
            {
                (part as vp_PartPicture)?.UpdateBounds();
                if (!part.IsEmpty)
                    filled.Add(part.Bounds);
            }
            m_bounds = filled.Count == 0
                ? RectangleF.Empty
                : RectangleF.FromLTRB(filled.Min(b => b.Left), filled.Min(b => b.Top), filled.Max(b => b.Right), filled.Max(b => b.Bottom));
        }

        public override void Move(double dx, double dy)
        {
            foreach (vp_Object part in m_parts)
                part.Move(dx, dy);
            m_bounds.Offset((float)dx, (float)dy);
        }

        /// <summary>Shifts all parts by dx, dy; the picture is plane, so dz changes nothing.</summary>
        public void Move(double dx, double dy, double dz)
        {
            Move(dx, dy);
        }

        protected override vp_Object CloneCore()
        {
            var clone = new vp_PartPicture(Viewport);
            foreach (vp_Object part in m_parts)
                clone.m_parts.Add((vp_Object)part.Clone());
            clone.m_bounds = m_bounds;
            return clone;
        }

        /// <summary>
        /// Draws all parts through the viewport onto g, in the viewport's PrinterMeasure units and
        /// clipped to its device rectangle; g's own settings are restored afterwards.
        /// </summary>
        public void Print(ref Graphics g)
        {
            GraphicsState state = g.Save();
            try
            {
                g.PageUnit = Viewport.GraphicsUnit;
                g.PageScale = 1;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.SetClip(Viewport.DeviceBounds);
                Viewport.DrawnTexts.Clear();
                Draw(g, Viewport);
            }
            finally
            {
                g.Restore(state);
            }
        }

        internal override void Draw(Graphics g, vp_Viewport viewport)
        {
            foreach (vp_Object part in m_parts)
                part.Draw(g, viewport);
        }

        /// <summary>Writes all parts as DXF (R12) entities in model coordinates.</summary>
        public void WriteDxf(string fileName)
        {
            using (var writer = new StreamWriter(fileName))
            {
                DxfWriter.Begin(writer);
                WriteDxf(writer);
                DxfWriter.End(writer);
            }
        }

        internal override void WriteDxf(TextWriter writer)
        {
            foreach (vp_Object part in m_parts)
                part.WriteDxf(writer);
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
