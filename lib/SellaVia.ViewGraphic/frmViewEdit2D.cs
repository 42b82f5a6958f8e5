/*
 * Shows a vp_Picture in a PictureBox and routes every toolbar click, and any host command, through
 * Execute, which switches on the command name. Screen pixels and printer margins are converted to
 * the viewport's PrinterMeasure units (millimetres or points) before the viewport is sized or
 * asked to map a point to model coordinates. Zoom-window and distance measuring share a two-click
 * state: a mode set by Execute, a pending first point, and the current mouse point, drawn as a
 * dashed band by the paint handler. Changes raised by the picture or its viewport repaint the box
 * on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SellaVia.ViewGraphic
{
    /// <summary>
    /// Viewer for a vp_Picture: a tool strip (zoom, measure, copy, preview, print, DXF, font) over
    /// the drawing box. As an ICommand it runs the same actions by name ("ZoomAll", "ZoomPlus",
    /// "ZoomMinus", "Zoom", "MeasureDistance", "Copy", "PreView", "Print", "DXF", "Font",
    /// "FontBiggerSize", "FontDefaultSize", "FontLesserSize"), so a host can drive it with its own toolbar.
    /// </summary>
    public class frmViewEdit2D : Form, SellaVia.Common.ICommand
    {
        private const float DefaultFontSize = 8f;
        /// <summary>
        /// ZoomPlus and the wheel forward pass 1.25 to the viewport; ZoomMinus and the wheel
        /// backward pass 1/1.25 = 0.8.
        /// </summary>
        private const double ZoomStep = 1.25;

        private enum eMouseMode
        {
            None,
            Zoom,
            MeasureDistance
        }

        private readonly ComponentResourceManager m_resources = new ComponentResourceManager(typeof(frmViewEdit2D));
        private vp_Picture m_picture;
        private eMouseMode m_mouseMode;
        /// <summary>
        /// Set by the first click of a zoom or measure and null otherwise; while it is set, the
        /// paint handler draws a band to m_mouseCurrent.
        /// </summary>
        private Point? m_mouseStart;
        private Point m_mouseCurrent;

        protected ToolStripContainer ToolStripContainer1;
        protected ToolStrip ToolStrip1;
        protected PictureBox ViewBox;

        public frmViewEdit2D()
        {
            InitializeViewer();
        }

        /// <summary>Hides the tool strip, leaving only the drawing (the host brings its own toolbar).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowCoverOnly
        {
            // Inverted: the property is true when the top tool strip panel is hidden.
            get { return !ToolStripContainer1.TopToolStripPanelVisible; }
            set { ToolStripContainer1.TopToolStripPanelVisible = !value; }
        }

        /// <summary>The drawing box takes the focus when the mouse enters it (for the mouse wheel zoom).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoFocus { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public vp_Picture Picture
        {
            get { return m_picture; }
            set
            {
                // Detaches from the old picture first, so its changes stop repainting this form.
                if (m_picture != null)
                {
                    m_picture.Changed -= OnPictureChanged;
                    m_picture.Viewport.Changed -= OnPictureChanged;
                }
                m_picture = value;
                if (m_picture != null)
                {
                    m_picture.Changed += OnPictureChanged;
                    m_picture.Viewport.Changed += OnPictureChanged;
                    // A new picture is fitted to the current box size at once, not only on the
                    // next resize.
                    FitViewport(true);
                }
                // CanExecute depends only on whether a picture is set, so hosts are told after
                // every assignment, null included.
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
                ViewBox.Invalidate();
            }
        }

        #region ICommand

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return m_picture != null;
        }

        public void Execute(object parameter)
        {
            if (m_picture == null)
                return;
            vp_Viewport viewport = m_picture.Viewport;
            // Any name not listed, and any parameter that is not a string, falls through and does
            // nothing.
            switch (parameter as string)
            {
                case "ZoomAll":
                    viewport.ZoomAll();
                    break;
                case "ZoomPlus":
                    viewport.Zoom(ZoomStep);
                    break;
                case "ZoomMinus":
                    viewport.Zoom(1 / ZoomStep);
                    break;
                case "Zoom":
                    m_mouseMode = eMouseMode.Zoom;
                    // Choosing a mode drops a pending first click, so a half-finished zoom never
                    // completes as a measure.
                    m_mouseStart = null;
                    break;
                case "MeasureDistance":
                    m_mouseMode = eMouseMode.MeasureDistance;
                    m_mouseStart = null;
                    break;
                case "Copy":
                    // Bitmap needs a positive size, so a collapsed box still yields a 1×1 image
                    // instead of an exception.
                    using (var bitmap = new Bitmap(Math.Max(1, ViewBox.ClientSize.Width), Math.Max(1, ViewBox.ClientSize.Height)))
                    {
                        ViewBox.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                        Clipboard.SetImage(bitmap);
                    }
                    break;
                case "PreView":
                    // The print document and the dialog are disposed once the preview closes.
                    using (PrintDocument document = CreatePrintDocument())
                    using (var dialog = new PrintPreviewDialog { Document = document })
                        dialog.ShowDialog(this);
                    break;
                case "Print":
                    // Prints only when the dialog is confirmed; the dialog works on the same
                    // document, so the chosen printer settings apply.
                    using (PrintDocument document = CreatePrintDocument())
                    using (var dialog = new PrintDialog { Document = document })
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            document.Print();
                    break;
                case "DXF":
                    using (var dialog = new SaveFileDialog { Filter = "DXF (*.dxf)|*.dxf", DefaultExt = ".dxf" })
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            m_picture.WriteDxf(dialog.FileName);
                    break;
                case "Font":
                    using (var dialog = new FontDialog { Font = viewport.Font })
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                            viewport.Font = dialog.Font;
                    break;
                case "FontBiggerSize":
                    // Steps by whole points and keeps family and style; 8 pt becomes 9 pt.
                    viewport.Font = new Font(viewport.Font.FontFamily, viewport.Font.SizeInPoints + 1, viewport.Font.Style, GraphicsUnit.Point);
                    break;
                case "FontDefaultSize":
                    viewport.Font = new Font(viewport.Font.FontFamily, DefaultFontSize, viewport.Font.Style, GraphicsUnit.Point);
                    break;
                case "FontLesserSize":
                    // Stops at 1 point: 2 becomes 1, and 1 stays 1.
                    if (viewport.Font.SizeInPoints > 1)
                        viewport.Font = new Font(viewport.Font.FontFamily, viewport.Font.SizeInPoints - 1, viewport.Font.Style, GraphicsUnit.Point);
                    break;
            }
        }

        #endregion

        #region Drawing

        private void InitializeViewer()
        {
            ToolStripContainer1 = new ToolStripContainer { Dock = DockStyle.Fill };
            ToolStrip1 = new ToolStrip();
            ViewBox = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.White };
            ((ISupportInitialize)ViewBox).BeginInit();
            SuspendLayout();
            // The three font buttons carry names that differ from their commands; CreateButton
            // maps them.
            foreach (var button in new[] { "ZoomAll", "ZoomPlus", "ZoomMinus", "Zoom", "MeasureDistance", "Copy", "PreView", "Print", "DXF", "Font", "FontSizeUp", "FontSizeDefault", "FontSizeDown" })
                ToolStrip1.Items.Add(CreateButton(button));
            ToolStripContainer1.TopToolStripPanel.Controls.Add(ToolStrip1);
            ToolStripContainer1.ContentPanel.Controls.Add(ViewBox);
            Controls.Add(ToolStripContainer1);
            ViewBox.Paint += ViewBox_Paint;
            // Every resize refits the viewport with zoomAll set.
            ViewBox.Resize += (s, e) => FitViewport(true);
            ViewBox.MouseDown += ViewBox_MouseDown;
            ViewBox.MouseMove += ViewBox_MouseMove;
            // Wheel events go to the focused control, so without focus the wheel zoom below does
            // nothing.
            ViewBox.MouseEnter += (s, e) => { if (AutoFocus) ViewBox.Focus(); };
            // Turning the wheel away from the user zooms by 1.25 and toward the user by 0.8, one
            // step per event whatever the delta.
            ViewBox.MouseWheel += (s, e) => { if (m_picture != null) m_picture.Viewport.Zoom(e.Delta > 0 ? ZoomStep : 1 / ZoomStep); };
            ((ISupportInitialize)ViewBox).EndInit();
            ResumeLayout(false);
        }

        /// <summary>Tool strip button named e.g. "ZoomAllToolStripButton", texts from the form's resources.</summary>
        private ToolStripButton CreateButton(string name)
        {
            string command = name.Replace("FontSizeUp", "FontBiggerSize").Replace("FontSizeDefault", "FontDefaultSize").Replace("FontSizeDown", "FontLesserSize");
            var button = new ToolStripButton
            {
                Name = name + "ToolStripButton",
                Text = m_resources.GetString(name + "ToolStripButton.Text"),
                DisplayStyle = ToolStripItemDisplayStyle.Text
            };
            // Without a tool tip resource, the button text minus its '&' mnemonic marks is used;
            // e.g. "&Print" gives "Print".
            button.ToolTipText = m_resources.GetString(name + "ToolStripButton.ToolTipText") ?? button.Text?.Replace("&", "");
            button.Click += (s, e) => Execute(command);
            return button;
        }

        /// <summary>Device units (the viewport's PrinterMeasure) per screen pixel.</summary>
        private float UnitsPerPixel(vp_Viewport viewport)
        {
            // Divides one inch in device units by the control's DPI: at 96 DPI a pixel is 25.4/96
            // ≈ 0.265 mm, or 72/96 = 0.75 pt.
            float inch = viewport.PrinterMeasure == vp_Viewport.eLongMeasure.mm ? 25.4f : 72f;
            return inch / DeviceDpi;
        }

        private void FitViewport(bool zoomAll)
        {
            if (m_picture == null)
                return;
            vp_Viewport viewport = m_picture.Viewport;
            float unit = UnitsPerPixel(viewport);
            // Sizes the viewport from the origin to the box's extent in device units; e.g. an 800
            // px wide box at 96 DPI becomes 211.67 mm.
            viewport.Size(0, 0, ViewBox.ClientSize.Width * unit, ViewBox.ClientSize.Height * unit, zoomAll);
        }

        private vp_Point ToModel(Point pixel)
        {
            // Pixels are turned into device units first, and the viewport maps device units to
            // model coordinates.
            float unit = UnitsPerPixel(m_picture.Viewport);
            return m_picture.Viewport.ToModel(new PointF(pixel.X * unit, pixel.Y * unit));
        }

        private void ViewBox_Paint(object sender, PaintEventArgs e)
        {
            if (m_picture == null)
                return;
            Graphics g = e.Graphics;
            // The picture is drawn first so the dashed band lies on top of it.
            m_picture.Print(ref g);
            if (m_mouseStart.HasValue)
                using (var pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                {
                    Point a = m_mouseStart.Value, b = m_mouseCurrent;
                    // Min and Abs normalise the corners, so a drag in any direction gives a
                    // rectangle of non-negative size.
                    if (m_mouseMode == eMouseMode.Zoom)
                        e.Graphics.DrawRectangle(pen, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
                    else
                        e.Graphics.DrawLine(pen, a, b);
                }
        }

        /// <summary>In zoom and measure mode the first click fixes one corner or end, the second finishes.</summary>
        private void ViewBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_picture == null || m_mouseMode == eMouseMode.None || e.Button != MouseButtons.Left)
                return;
            if (!m_mouseStart.HasValue)
            {
                // Both points start at the click, so the band has zero length until the mouse
                // moves.
                m_mouseStart = m_mouseCurrent = e.Location;
                return;
            }
            // Both points are converted and the mode is kept locally before the state is cleared.
            // The band is then gone, and the next click starts afresh, even while the modal
            // message box is open.
            vp_Point start = ToModel(m_mouseStart.Value), end = ToModel(e.Location);
            eMouseMode mode = m_mouseMode;
            m_mouseStart = null;
            m_mouseMode = eMouseMode.None;
            ViewBox.Invalidate();
            // A zoom gets the two model corners sorted into min and max. A measure shows the
            // straight distance in model units with at most two decimals (12.345 shows 12.35),
            // titled with the measure button's tool tip.
            if (mode == eMouseMode.Zoom)
                m_picture.Viewport.ZoomWindow(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            else
                MessageBox.Show(this, Geo.Distance(start, end).ToString("0.##"), m_resources.GetString("MeasureDistanceToolStripButton.ToolTipText"));
        }

        private void ViewBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are tracked only between the first and second click.
            if (!m_mouseStart.HasValue)
                return;
            m_mouseCurrent = e.Location;
            ViewBox.Invalidate();
        }

        private void OnPictureChanged(object sender, EventArgs e)
        {
            // Without a window handle there is nothing to repaint, and BeginInvoke could not be
            // used.
            if (!IsHandleCreated)
                return;
            // Changes raised on another thread are posted to the UI thread.
            if (InvokeRequired)
                BeginInvoke(new Action(ViewBox.Invalidate));
            else
                ViewBox.Invalidate();
        }

        /// <summary>Prints the picture fitted into the page margins, then fits it back into the view.</summary>
        private PrintDocument CreatePrintDocument()
        {
            var document = new PrintDocument();
            document.PrintPage += (s, e) =>
            {
                vp_Viewport viewport = m_picture.Viewport;
                // Margin bounds are in hundredths of an inch.
                float unit = viewport.PrinterMeasure == vp_Viewport.eLongMeasure.mm ? 0.254f : 0.72f;
                Rectangle m = e.MarginBounds;
                // One hundredth of an inch is 0.254 mm or 0.72 pt, so a margin area 650 wide
                // becomes 165.1 mm; the viewport is sized with zoomAll set to fill it.
                viewport.Size(m.X * unit, m.Y * unit, m.Width * unit, m.Height * unit, true);
                Graphics g = e.Graphics;
                m_picture.Print(ref g);
                // The viewport is shared with the screen, so it is fitted back to the box right
                // after the page is drawn.
                FitViewport(true);
                e.HasMorePages = false;
            };
            return document;
        }

        #endregion
    }
}
