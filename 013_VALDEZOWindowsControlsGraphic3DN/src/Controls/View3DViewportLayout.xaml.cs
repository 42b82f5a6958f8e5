/*
 * An Eyeshot Model subclass used as the 3D viewport. Its constructor lights the view cube and
 * rotates the coordinate icon by -90° about Z, exchanging the icon's X and Y colors and labels. It
 * also rebuilds the toolbar from the first seven stock buttons plus picture, DWG and PDF export
 * buttons. Invalidate and ZoomFit requests arrive through RequestSource, whose events are
 * subscribed and unsubscribed as that property changes. DWG and PDF exports run on a background
 * task while SaveStoryboard plays. Dispose raises Disposing and Disposed around the base disposal,
 * which View3D uses to replace the viewport.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Integration;
using devDept.Eyeshot;
using devDept.Graphics;
using System.Drawing.Drawing2D;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;


using System.Windows.Interop;
using devDept.Geometry;
using SellaVia.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controls
{
    /// <summary>
    /// Interaction logic for View3DViewportLayout.xaml
    /// </summary>
    public partial class View3DViewportLayout : Model
    {
        /// <summary>Defines the Disposing routed event.</summary>
        public static readonly RoutedEvent DisposingEvent = EventManager.RegisterRoutedEvent("Disposing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(View3DViewportLayout));

        /// <summary>Defines the Disposed routed event.</summary>
        public static readonly RoutedEvent DisposedEvent = EventManager.RegisterRoutedEvent("Disposed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(View3DViewportLayout));

        /// <summary>Defines the RequestSource dependency property.</summary>
        public static readonly DependencyProperty RequestSourceProperty = DependencyProperty.Register("RequestSource", typeof(IRequestSource), typeof(View3DViewportLayout), new PropertyMetadata(null));

        /// <summary>Indicates whether the instance was disposed or not.</summary>
        private bool m_isDisposed;

        
        public View3DViewportLayout()
        {
            InitializeComponent();

            // Registers a line type named Dash from the pattern {4, -2}, for entities that refer
            // to it by that name.
            LineTypes.Add("Dash", new[] { 4f, -2f });

            this.GetViewCubeIcon().Lighting = true;
            Translation materialTranslation = new Translation(0, 0, 0);
            // A -π/2 rotation about Z turns the icon a quarter turn clockwise as seen from +Z. The
            // zero translation leaves the product equal to the rotation alone.
            devDept.Geometry.Rotation materialRotation = new devDept.Geometry.Rotation(-Math.PI / 2, Vector3D.AxisZ);
            Transformation materialTransform = (Transformation)materialTranslation * (Transformation)materialRotation;
            GetCoordinateSystemIcon().Transformation = materialTransform;

            // The X and Y arrow colors are exchanged through a temporary, and the labels are
            // swapped to match.
            var arrowColorX = GetCoordinateSystemIcon().ArrowColorX;
            GetCoordinateSystemIcon().ArrowColorX = GetCoordinateSystemIcon().ArrowColorY;
            GetCoordinateSystemIcon().ArrowColorY = arrowColorX;
            GetCoordinateSystemIcon().LabelAxisX = "Y";
            GetCoordinateSystemIcon().LabelAxisY = "X";

            // Only stock buttons 0 to 6 are kept. This assumes the stock toolbar has at least
            // seven buttons.
            List<ToolBarButton> tblList = new List<ToolBarButton>();
            tblList.Add(GetToolBar().Buttons[0]);
            tblList.Add(GetToolBar().Buttons[1]);
            tblList.Add(GetToolBar().Buttons[2]);
            tblList.Add(GetToolBar().Buttons[3]);
            tblList.Add(GetToolBar().Buttons[4]);
            tblList.Add(GetToolBar().Buttons[5]);
            tblList.Add(GetToolBar().Buttons[6]);


            // Each added button loads its icon from this assembly's Images folder through
            // GetUriFromResource.
            ToolBarButton tbb = new ToolBarButton(new BitmapImage(GetUriFromResource("SavePicture.png")), 
                "SavePictureButton", "Save picture", ToolBarButton.styleType.ToggleButton, true);
            tbb.Click += (s, e) =>
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = String.Format("PNG ({0})|{0}", "*.png");
                sfd.DefaultExt = ".png";
                if (sfd.ShowDialog() == true)
                {
                    // The coordinate icon is hidden only while RenderToBitmap captures the
                    // viewport at its current Size. It is then restored to its earlier visibility,
                    // so the saved image omits it.
                    bool coor = GetCoordinateSystemIcon().Visible;
                    GetCoordinateSystemIcon().Visible = false;
                    System.Drawing.Bitmap bmp = RenderToBitmap(Size);
                    
                    GetCoordinateSystemIcon().Visible = coor;

                    bmp.Save(sfd.FileName);
                }
            };
            tblList.Add(tbb);


            tbb = new ToolBarButton(new BitmapImage(GetUriFromResource("SaveDWG.png")), 
                "SaveDWGButton", "Save DWG", ToolBarButton.styleType.ToggleButton, true);
            tbb.Click += (s, e) =>
            {
               
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = String.Format("DWG ({0})|{0}", "*.dwg");
                sfd.DefaultExt = ".dwg";
                if (sfd.ShowDialog() == true)
                {
                    // Export parameters are created from this viewport on the UI thread. The
                    // Labeltext layer is switched on here and off again in the continuation.
                    var factory = NativeEyeshotFactories.WriteAutoDesk;
                    var acadParam = factory.CreateParams(this);
                    acadParam.Format = SellaVia.Eyeshot.AutocadFormatType.DWG;
                    acadParam.Version = SellaVia.Eyeshot.AutocadVersionType.VERSION_2007;

                    acadParam.NativeInstance.Layers.TurnOn("Labeltext");
                    // The export runs on a thread-pool task. The storyboard is started through
                    // Dispatcher.Invoke because it belongs to the UI thread.
                    var tTask = new Task(() =>
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            SaveStoryboard?.Begin();
                        }));
                        factory.CreateWorkUnit(acadParam, sfd.FileName).DoWork();
                    });
                    // This continuation runs even when the task faults; the storyboard is stopped and
                    // any error is shown through the dispatcher.
                    tTask.ContinueWith(n =>
                    {
                        // The layer is turned off outside the dispatcher call; only the storyboard
                        // and the message box are marshalled to the UI thread.
                        acadParam.NativeInstance.Layers.TurnOff("Labeltext");
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            SaveStoryboard?.Stop();
                            // A faulted task holds an AggregateException, and GetBaseException
                            // unwraps it to the innermost error for the message box.
                            if (n.IsFaulted)
                                MessageBox.Show(n.Exception.GetBaseException().Message);
                        }));
                    });
                    tTask.Start();
                }
            };

            tblList.Add(tbb);



            tbb = new ToolBarButton(new BitmapImage(GetUriFromResource("SavePDF.png")), 
                "SavePDFButton", "Save PDF", ToolBarButton.styleType.ToggleButton, true);
            tbb.Click += (s, e) =>
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = String.Format("PDF ({0})|{0}", "*.pdf");
                sfd.DefaultExt = ".pdf";
                if (sfd.ShowDialog() == true)
                {

                    // PDF export follows the same steps as DWG export, but sets no format or
                    // version on the parameters.
                    var factory = NativeEyeshotFactories.WritePdf;
                    var pdfParam = factory.CreateParams(this);

                    pdfParam.NativeInstance.Layers.TurnOn("Labeltext");

                    var tTask = new Task(() =>
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            SaveStoryboard?.Begin();
                        }));
                        factory.CreateWorkUnit(pdfParam, sfd.FileName).DoWork();
                    });
                    tTask.ContinueWith(n => {
                        pdfParam.NativeInstance.Layers.TurnOff("Labeltext");
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            SaveStoryboard?.Stop();
                            if (n.IsFaulted)
                                MessageBox.Show(n.Exception.GetBaseException().Message);
                        }));
                    });

                    tTask.Start();
                }
            };
            tblList.Add(tbb);

            // The toolbar ends up with ten buttons: the seven kept stock buttons followed by the
            // three export buttons.
            GetToolBar().Buttons = new ToolBarButtonList(GetToolBar(), tblList);
        }

        /// <summary>
        /// The file name is appended unchecked to a pack URI for the Images folder of the
        /// VALDEZO.Windows.Controls.Graphic3D.New assembly.
        /// </summary>
        private Uri GetUriFromResource(string resourceFilename)
        {
            return new Uri("pack://application:,,,/VALDEZO.Windows.Controls.Graphic3D.New;component/Images/" + resourceFilename);
        }

        /// <summary>Gets or sets the source of the ViewportLayout's requests.</summary>
        public IRequestSource RequestSource
        {
            get { return (IRequestSource)GetValue(RequestSourceProperty); }
            set { SetValue(RequestSourceProperty, value); }
        }

        /// <summary>
        /// View3D sets this from its resources; it may stay null, which the ?. calls in the export
        /// handlers tolerate.
        /// </summary>
        public Storyboard SaveStoryboard { get; set; }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == RequestSourceProperty)
                this.OnRequestSourceChanged(e);

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Moves the Invalidate and ZoomFit subscriptions from the old source to the new one, so
        /// the viewport listens only to its current source. Setting RequestSource to null in
        /// Dispose detaches both.
        /// </summary>
        protected void OnRequestSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                var oldValue = (IRequestSource)e.OldValue;

                oldValue.Invalidate -= this.OnInvalidateRequested;
                oldValue.ZoomFit -= this.OnZoomFitRequested;
            }

            if (e.NewValue != null)
            {
                var newValue = (IRequestSource)e.NewValue;

                newValue.Invalidate += this.OnInvalidateRequested;
                newValue.ZoomFit += this.OnZoomFitRequested;
            }
        }

        private void OnInvalidateRequested(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void OnZoomFitRequested(object sender, EventArgs e)
        {
            try
            {
                // ZoomFit is skipped until the native window handle exists, and any exception it
                // throws is swallowed.
                if (this.IsHandleCreated)
                    this.ZoomFit();
            }
            catch
            {
                // zoom fit may be called before viewport is totally ready
            }
        }

        /// <summary>
        /// Repeat calls return at once. Disposing is raised first, while this instance is still
        /// intact, so View3D can swap in a replacement. Clearing DataContext and RequestSource
        /// unhooks the request events before the base disposal, and Disposed is raised last.
        /// </summary>
        public override void Dispose()
        {
            if (m_isDisposed)
                return;

            this.fireDisposing();

            this.DataContext = null;
            this.RequestSource = null;

            m_isDisposed = true;

            base.Dispose();

            this.fireDisposed();
        }

        private void fireDisposing()
        {
            // Both events bubble, so ancestors can handle them as well; View3D attaches its
            // handler directly to the viewport.
            var e = new RoutedEventArgs(DisposingEvent);
            this.RaiseEvent(e);
        }

        private void fireDisposed()
        {
            var e = new RoutedEventArgs(DisposedEvent);
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Planar reflections, silhouettes and shadows are switched off before every render, so any
        /// outside change to these settings lasts only until the next render.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            Rendered.PlanarReflections = false;
            this.Rendered.SilhouettesDrawingMode = silhouettesDrawingType.Never;
            this.Rendered.ShadowMode = shadowType.None;

            base.OnRender(dc);
        }
       
    }
}
