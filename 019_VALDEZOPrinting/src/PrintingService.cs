/*
 * Acts as the printing service and view for VALDEZO. Once application services finish loading, it
 * attaches to the view controller, tracks the current IPosition model and creates the PrintingItem
 * that does the rendering. Each print, preview, image, EMF and PDF command forwards to that
 * PrintingItem, mostly with the tracked Position and service container, so
 * OnApplicationServiceLoadFinished must run before any command. Image and EMF export write one
 * numbered file per rendered page. PDF export runs on a background task and reports its state
 * through IsPDFWorking, and PrintImagesRefresh caches preview pages in ResultPrintImages under a
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FentaVan.Printing;
using SellaVia;
using SellaVia.Common;
using VALDEZO.Contracts;
using SellaVia.Data;

namespace VALDEZO.Printing
{
    internal class PrintingService : IPrintingService, System.ComponentModel.INotifyPropertyChanged, IDSIPrintingService, IView
    {
        IPrintSideNotation printSideNotation = new PrintSideNotation();

        private IApplicationService m_serviceContainer = null;
        private VALDEZO.Contracts.IViewController m_viewController = null;

        private System.Drawing.Printing.PageSettings pageSettings;

        /// <summary>
        /// Cached preview pages. PrintImagesRefresh clears this list in place and then replaces it,
        /// so a caller still holding the list from an earlier ResultPrintImages read sees it
        /// emptied.
        /// </summary>
        private IList<System.Drawing.Image> m_ResultPrintImages = new List<System.Drawing.Image>();
        public IList<System.Drawing.Image> ResultPrintImages
        {
            get
            {
                return m_ResultPrintImages;
            }
        }
        /// <summary>
        /// Options used only while PrintImagesRefresh renders; they are swapped into PrintingItem
        /// and the previous options are put back afterwards.
        /// </summary>
        private PrintOptions _PreViewResultPrintOptions = new PrintOptions();
        /// <summary>
        /// Lock object that serialises PrintImagesRefresh calls.
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// Backing field for IsPDFWorking; true while the fallback PDF export in PrintPdf is
        /// running.
        /// </summary>
        bool m_isPDFWorking; 

        public PrintingService()
        {
        }

        /// <summary>
        /// get Name from GetType().FullName
        /// </summary>
        public string Name
        {
            get
            {
                return GetType().FullName;
            }
        }

        public IApplicationService ServiceContainer
        {
            get
            {
                return m_serviceContainer;
            }
            set
            {
                // Only a changed container re-wires: the old view controller is detached first,
                // then the new container's IViewController is looked up and attached; setting null
                // leaves the service detached.
                if (value != ServiceContainer)
                {
                    ViewController = null;

                    m_serviceContainer = value;

                    if (ServiceContainer != null)
                    {
                        ViewController = ServiceContainer.GetService<VALDEZO.Contracts.IViewController>();
                    }
                }
            }
        }

        /// <summary>
        /// Null until OnApplicationServiceLoadFinished has created PrintingItem, so
        /// executeLongPrinting and executeShortPrinting need that call first.
        /// </summary>
        public IPrintOption Options
        {
            get
            {
                return PrintingItem == null ? null : PrintingItem.PrintOptions;
            }
        }

        #region model

        [DllImport("gdi32.dll")]//EMFストリームのコピーを作る関数
        private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, string lpszFile);

        [DllImport("gdi32.dll")]//EMFストリームを削除する関数
        private static extern int DeleteEnhMetaFile(IntPtr hemf);

        /// <summary>
        /// Model of the attached view controller, or null when that Model is not an IPosition;
        /// passed to the PrintingItem calls that take no explicit position.
        /// </summary>
        private IPosition Position { get; set; }
        private IPrintingItem PrintingItem { get; set; }
        #endregion

        #region controller
        private VALDEZO.Contracts.IViewController ViewController
        {
            get
            {
                return m_viewController;
            }
            set
            {
                // Swapping controllers detaches the old one before attaching the new one, so this
                // view is never registered with two controllers at once; Position is then
                // refreshed from the new controller's Model.
                if (value != ViewController)
                {
                    if (ViewController != null)
                    {
                        ViewController.Detach(this);
                    }

                    m_viewController = value;

                    if (ViewController != null)
                    {
                        ViewController.Attach(this);
                        Position = ViewController.Model as IPosition;
                    }
                }
            }
        }
        #endregion

        #region view
        public void Dispose()
        {
        }

        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the controller's IModel property refreshes Position; other property
            // changes are ignored.
            if (object.Equals(e.PropertyName, "IModel"))
            {
                Position = (sender as VALDEZO.Contracts.IViewController).Model as IPosition;
            }
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // Errors while wiring up are only written to standard error; PrintingItem or
            // pageSettings may then stay null, and init will throw.
            try
            {
                ServiceContainer = sender;
                PrintingItem = new PrintingItem();

                pageSettings = PageSettingsHelper.pageSettings;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
        #endregion

        #region commands

        public void executeLongPrinting()
        {
            // Sets the long-printing flag on the current options before rendering the Result
            // subject; the returned images are not kept.
            Options.LongPrinting = true;
            PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
        }

        public void executeShortPrinting()
        {
            Options.LongPrinting = false;
            PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
        }

        // 初始化
        public void init(IPosition position,EPrintSubject subject,IPrintOption options,PageFrame pageFrame)
        {
            // Refuses to run before the service container is set, while the current runtime is
            // ERUNTIME.Nothing, or before PrintingItem exists.
            if(ServiceContainer == null || ServiceContainer.CurrentRuntime ==ERUNTIME.Nothing || PrintingItem == null)
            {
                throw new InvalidOperationException();
            }

            if(PrintingItem != null)
            {
                PrintingItem.ServiceContainer = ServiceContainer;
                PrintingItem.init(position,subject,options, pageFrame);
            }
        }

        /// <summary>
        /// The signature matches the PrintPage event of System.Drawing.Printing.PrintDocument, so
        /// this can be attached as that handler; PrintingItem draws the page.
        /// </summary>
        public void print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            PrintingItem.print(sender, e);
        }

        public void preview(EPrintSubject subject)
        {
            preview(subject, Position, ServiceContainer);
        }

        public void print(EPrintSubject subject)
        {
            print(subject, Position, ServiceContainer);
        }

        public System.Drawing.Printing.PageSettings PageSettings
        {
            get { return pageSettings; }
        }

        public bool IsPDFWorking
        {
            get
            {
                return m_isPDFWorking;
            }
            set
            {
                if (!object.Equals(m_isPDFWorking, value))
                {
                    m_isPDFWorking = value;
                    firePropertyChangedEvent("IsPDFWorking");
                }
            }
        }

        public void showPageSettingsDialog()
        {
             PrintingItem.ShowPageSettingDialog();
        }
        
        public void PrintImage(EPrintSubject subject, string path)
        {
            // Trimming first keeps stray spaces out of the split below; for example
            // "C:\out\page.png" gives directory C:\out, name page and extension .png.
            path = path.Trim();
            string directoryStr = Path.GetDirectoryName(path);
            string filename = Path.GetFileNameWithoutExtension(path);
            string extensin = Path.GetExtension(path);

            // The extension check ignores case. An EMF path is handed to PrintEmf with the file
            // name as prefix, so pages become page1.emf, page2.emf and so on in that directory.
            if (extensin.ToUpper() == ".EMF")
            {
                //先EMF画像をを変えて、出力・保存)
                PrintEmf(subject, directoryStr, filename);
                return;
            }
            
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            var images = PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
            int index = 0;
            try
            {
                foreach (var image in images)
                {
                    // Page numbers start at 1 and are appended to the base name: with two pages,
                    // C:\out\page.png yields C:\out\page1.png and C:\out\page2.png.
                    index++;
                    if (!Directory.Exists(directoryStr))
                    {
                        Directory.CreateDirectory(directoryStr);
                    }
                    // Appends the trailing backslash once; later pages find it already there.
                    if (directoryStr[directoryStr.Length - 1] != '\\')
                    {
                        directoryStr += "\\";
                    }

                    image.Save(string.Format("{0}{1}{2}{3}", directoryStr, filename, index, extensin));
                    // Each page image is disposed right after it is written, so the returned
                    // images cannot be used afterwards.
                    image.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure shows a message box and stops saving the remaining pages.
                MessageBox.Show(ex.Message, "VALDEZO", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            stopwatch.Stop();
        }

        public void preview(EPrintSubject subject, IPosition position, IApplicationService serviceContainer)
        {
            try
            {
                PrintingItem.preview(subject, position, serviceContainer);
            }
            catch (Exception ex)
            {
                // Failures are logged with the data XML of the given position rather than
                // rethrown, so callers get no error.
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.ERROR, ex, m_serviceContainer.GetService<IDataElementService>().Root.GetDataXML(position));
            }
        }

        public void print(EPrintSubject subject, IPosition position, IApplicationService serviceContainer)
        {
            try
            {
                PrintingItem.print(subject, position, serviceContainer);
            }
            catch (Exception ex)
            {
                // Same handling as preview: the error is logged with the position's data XML and
                // not rethrown.
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.ERROR, ex, m_serviceContainer.GetService<IDataElementService>().Root.GetDataXML(position));
            }
        }

        public void PrintEmf(EPrintSubject subject)
        {
            // Default EMF target is an EMF folder under the current directory, with files named
            // PrintingResults1.emf, PrintingResults2.emf and so on.
            string path = string.Format("{0}\\{1}", System.Environment.CurrentDirectory, "EMF");
            PrintEmf(subject, path, "PrintingResults");
        }

        //	PrintEMF画像をスプールする
        public void PrintEmf(EPrintSubject subject, string path, string prefix)
        {
            //	ゴミ排除
            path = path.Trim();
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            var images = PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
            int index = 0;
            foreach (var image in images)
            {
                index++;
                //EMFストリームの作成
                Metafile emf = null;
                // The memory stream only backs the metafile while it is recorded; the file on disk
                // comes from CopyEnhMetaFile below.
                MemoryStream mss = new MemoryStream();
                {
                    // A screen device context (window handle zero) serves as the reference device
                    // for the new metafile; its HDC is released before the Graphics is disposed.
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        IntPtr hdc = g.GetHdc();

                        // The frame is one tenth of the image's PhysicalDimension on each axis, in
                        // millimetres: a 2100 by 2970 dimension gives a 210 by 297 mm frame. Only
                        // EMF+ records are written.
                        emf = new Metafile(
                            mss,
                            hdc,
                            new System.Drawing.RectangleF(
                                0,
                                0,
                                image.PhysicalDimension.Width / 10f,
                                image.PhysicalDimension.Height / 10f
                            ),
                            MetafileFrameUnit.Millimeter,
                            EmfType.EmfPlusOnly);

                        g.ReleaseHdc(hdc);
                        g.Dispose();
                    }
                }

                using (Graphics g2 = Graphics.FromImage(emf))
                {
                    g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g2.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    g2.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    emf.GetMetafileHeader();
                    // The page is drawn under a tenfold scale with millimetre page units; changing
                    // either one changes the drawn size relative to the frame set above.
                    g2.ScaleTransform(10f, 10f);
                    g2.PageUnit = GraphicsUnit.Millimeter;

                    g2.DrawImage(image, 0, 0);
                }

                // After GetHenhmetafile the Metafile object can no longer be used, and the handle
                // is the only way to reach the recorded content.
                IntPtr hemf = emf.GetHenhmetafile();//ストリームを複製

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                if (path[path.Length - 1] != '\\')
                {
                    path += "\\";
                }

                // Writes the handle's content to prefix plus page number plus .emf.
                // DeleteEnhMetaFile then frees only the in-memory handle, not the written file.
                CopyEnhMetaFile(hemf, string.Format("{0}{1}{2}.emf", path, prefix, index));
                DeleteEnhMetaFile(hemf);//不要なストリームを削除
                mss.Dispose();
            }
            stopwatch.Stop();
        }

        public void PrintPdf(EPrintSubject subject, string path)
        {
            // Runs on a background task and returns at once; completion is reported only through
            // IsPDFWorking and the continuation below.
            Task task = Task.Factory.StartNew(() =>
            {
                // Uses the installed system PDF printer when one with exactly this name is
                // present. Otherwise pages are rendered to images and written by the FentaVan PDF
                // exporter.
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.OfType<string>().Contains("Microsoft Print to PDF"))
                {
                    PrintingItem.PrintWithSystemPrinter("Microsoft Print to PDF", path);
                }
                else
                {
                    IList<System.Drawing.Image> images = PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
                    FentaVan.Printing.GDI.Export.PdfExportCommand pdfExport = new FentaVan.Printing.GDI.Export.PdfExportCommand();
                    // IsPDFWorking becomes true only on this fallback path, and only after the
                    // pages have been rendered.
                    this.IsPDFWorking = true;
                    pdfExport.Export(path, images);
                }
            });

            Task.Factory.ContinueWhenAny(new[] { task }, (t) =>
                {
                    // Runs after the task ends, whether it succeeded or faulted, and clears
                    // IsPDFWorking for both paths.
                    this.IsPDFWorking = false;
                    if (t.Status == TaskStatus.Faulted)
                    {
                        // Every inner exception message is joined, one per line, into a single
                        // message box.
                        var exces = t.Exception.InnerExceptions;
                        string msg = string.Empty;
                        foreach (Exception ex in exces)
                        {
                            msg += string.Format("{0}{1}", ex.Message, Environment.NewLine);
                        }
                        MessageBox.Show(msg, "PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
        }
        #endregion

        #region  INotifyPropertyChanged メンバ
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void firePropertyChangedEvent(string propertyName)
        {
            firePropertyChangedEvent(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected void firePropertyChangedEvent(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot lead to a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion  INotifyPropertyChanged メンバ

        public void PrintImagesRefresh()
        {
            lock (syncObject)
            {
                this.m_ResultPrintImages.Clear();

                IPrintOption oldOpt = PrintingItem.PrintOptions;

                // Renders with the preview options, then restores the options PrintingItem had
                // before, so other print commands keep their own settings.
                PrintingItem.PrintOptions = (IPrintOption)this._PreViewResultPrintOptions;
                this.m_ResultPrintImages = PrintingItem.PrintImages(EPrintSubject.Result, Position, ServiceContainer);
                PrintingItem.PrintOptions = (IPrintOption)oldOpt;
            }
        }
    }
}
