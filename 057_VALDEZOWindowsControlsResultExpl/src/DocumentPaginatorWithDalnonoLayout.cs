/*
 * Wraps another DocumentPaginator so each page it produces is drawn inside a printed frame. The
 * frame has a header band with logo, construction, project, position and page cells, a footer band
 * with address lines, program name and date, and a rotated company line along the left edge.
 * GetPage asks the wrapped paginator for a page and builds the frame around that page's ContentBox
 * in DrawFrame. It then scales the original page visual down and moves it so it sits between the
 * header and footer bands. Page count, page size and source pass straight through to the wrapped
 * paginator, which the constructor sizes to the printer's printable area.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VALDEZO.Contracts;
using System.Globalization;
using VALDEZO.Windows.Controls.ResultExplorer.Properties;
using System.Reflection;
using SellaVia;
using VALDEZO.Services;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    internal class DocumentPaginatorWithDalnonoLayout : DocumentPaginator
    {
        /// <summary>
        /// Page size in device-independent units (1/96 inch). It is the printer's printable area
        /// when the printer settings can be read, or a fixed fallback otherwise; it is also pushed
        /// onto the wrapped paginator.
        /// </summary>
        private Size m_PageSize;
        /// <summary>
        /// The decorated paginator, which supplies content, page count and source; this class only
        /// decorates its pages and never splits or merges them.
        /// </summary>
        private DocumentPaginator m_Paginator;

        private Typeface m_Typeface;
        /// <summary>
        /// Supplies the name shown in the lower row of the right header block.
        /// </summary>
        private IPosition position;
        /// <summary>
        /// Project read once at construction; it supplies the project number, the three
        /// construction lines and the two footer address lines.
        /// </summary>
        private IStructureProject project;

        /// <summary>
        /// Header band height of 2 cm, converted as 2 / 2.54 inches × 96 ≈ 75.6 units; the footer
        /// below is 1 cm ≈ 37.8 units.
        /// </summary>
        private double headerHeight;
        private double footerHeight;
        /// <summary>
        /// Units per inch for every cm-to-unit conversion in this class (cm / 2.54 * DPI); WPF lays
        /// out at 96 units per inch.
        /// </summary>
        private double DPI = 96;

        public DocumentPaginatorWithDalnonoLayout(DocumentPaginator paginator, IPosition Position)
        {               
            headerHeight = 2 / 2.54 * DPI;
            footerHeight = 1 / 2.54 * DPI;
            // Default text for the rotated left-edge line; DrawFrame reads CompanyAddress for each
            // page, so a caller can overwrite it before pages are requested.
            CompanyAddress = Properties.Resources.DALNONOCompany;

            m_Typeface = new Typeface("Arial");            

            try
            {
                // Reading the default printer settings can throw when no printer is available; the
                // catch below then supplies a fixed size.
                PrinterSettings settings = new PrinterSettings();
                // PrintableArea is in hundredths of an inch, so a width of 827 becomes 8.27 × 96 ≈
                // 793.9 units.
                m_PageSize = new Size(settings.DefaultPageSettings.PrintableArea.Width / 100 * DPI, settings.DefaultPageSettings.PrintableArea.Height / 100 * DPI);
            }
            catch
            {
                // we are going to work with the a pdf-printer so we suppose that 'm_PageSize' is a DinA4. 
                m_PageSize = new Size(210 / 2.54 * DPI, 297 / 2.54 * DPI);
            }

            m_Paginator = paginator;
            position = Position;
            // Resolved once, so the frame shows the project object that was current when this
            // paginator was created.
            project = VALDEZO.Services.ApplicationServices.getService<IDataElementService>().Root.Project;

            // Makes the wrapped paginator lay out its content for the same page size this class
            // draws its frame on.
            m_Paginator.PageSize = m_PageSize;
        }

        /// <summary>
        /// Count, validity and source are pass-throughs, because decorating a page never changes
        /// how many pages there are.
        /// </summary>
        public override bool IsPageCountValid
        {
            get { return m_Paginator.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return m_Paginator.PageCount; }
        }

        public override Size PageSize
        {
            get { return m_Paginator.PageSize; }
            // Setting PageSize reaches only the wrapped paginator; m_PageSize, which GetPage uses
            // for the pages it returns, keeps the value from the constructor.
            set { m_Paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return m_Paginator.Source; }
        }

        public string CompanyAddress { get; set; }

        /// <summary>
        /// Joins the entry assembly's title and description with a space; both attributes must be
        /// present, because indexing [0] on an empty attribute array throws.
        /// </summary>
        private string ProgramName
        {
            get
            {
                // The program's project (016) gives the entry assembly its title and description.
                string shortname = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                return ((AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title + " " + shortname;
            }
        }

        /// <summary>
        /// Builds one output page: the frame first, then the original page visual scaled in on top
        /// of it.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage page = m_Paginator.GetPage(pageNumber);
            // The frame's container also becomes the page root, so the content added to it last is
            // drawn above the frame lines.
            ContainerVisual containerVisual = DrawFrame(page, pageNumber);

            // Bei der DIBt Seite und evt. anderen ist die rechte Seite entweder abgeschnitten 
            // oder Teile stehen auf einer weiteren Seite, dieses Problem habe ich nicht genau verstanden wie es zur Stande kommt
            // deshalb stelle ich die "DocumentPage" als "Visual-Child" eines "ContainerVisual" dar, wo ich dann die Größe und die Position 
            // festlegen kann, so bekomm ich alle Informationen auf die Seite.

            ContainerVisual leverageVisual = new ContainerVisual();
            // The page visual is placed under leverageVisual so that a single transform can scale
            // and move it.
            leverageVisual.Children.Add(page.Visual);

            // Content starts 1 cm from the left edge and 10 units below the header band.
            Point contentPosition = new Point(1 / 2.54 * DPI, headerHeight + 10);
            // Shrink factor that fits the content height between header and footer. For example, a
            // ContentBox 1000 high gives (1000 − 85.6 − 37.8) / 1000 ≈ 0.877. The same factor is
            // used on both axes, so proportions are kept.
            double pageZoom = (page.ContentBox.Height - contentPosition.Y - footerHeight) / page.ContentBox.Height;
            // The offset is divided by the zoom, so with 0.877 the 37.8-unit left offset becomes
            // about 43.1 units; the matrix offset itself is not scaled.
            contentPosition.X = contentPosition.X / pageZoom;

            // Scales by pageZoom and then translates by contentPosition; the arguments are M11,
            // M12, M21, M22, OffsetX and OffsetY.
            leverageVisual.Transform = new MatrixTransform(pageZoom, 0, 0, pageZoom, contentPosition.X, contentPosition.Y);

            containerVisual.Children.Add(leverageVisual);
            
            // The returned page takes its size from m_PageSize but keeps the wrapped page's bleed
            // and content boxes.
            return new DocumentPage(containerVisual, m_PageSize, page.BleedBox, page.ContentBox);
        }

        /// <summary>
        /// Draws the frame lines, logo and texts into one DrawingVisual placed relative to
        /// page.ContentBox, and returns it in a new container that GetPage then adds the content
        /// to.
        /// </summary>
        private ContainerVisual DrawFrame(DocumentPage page, int pageNumber)
        {
            ContainerVisual containerVisual = new ContainerVisual();

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                // One font size for all frame text, so the lineHeight measured from the first text
                // fits every later line.
                double fontSize = 10;

                //*********************************************************
                Func<string, double, double, double> drawText = (
                    string text,
                    double originX,
                    double originY
                    ) =>
                {
                    // drawText draws left-aligned black text with its top-left corner at the given
                    // origin and returns the text height, which callers use for line spacing.
                    FormattedText t = new FormattedText(
                        text,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        m_Typeface,
                        fontSize,
                        Brushes.Black,
                        VisualTreeHelper.GetDpi(containerVisual).PixelsPerDip)
                        { TextAlignment = TextAlignment.Left };
                    drawingContext.DrawText(t, new Point(originX, originY));
                    return t.Height;

                };
                //*********************************************************
                Func<string, double, double, double, double> drawRotatedText = (
                    string text,
                    double originX,
                    double originY,
                    double angleDEG) =>
                {
                    // drawRotatedText does the same but turns the text by angleDEG around its own
                    // origin.
                    FormattedText t = new FormattedText(
                        text,
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        m_Typeface,
                        fontSize,
                        Brushes.Black,
                        VisualTreeHelper.GetDpi(containerVisual).PixelsPerDip)
                        { TextAlignment = TextAlignment.Left };

                    Matrix m = Matrix.Identity;
                    // Positive angles turn clockwise in WPF's y-down coordinates, so −90 makes the
                    // text read from bottom to top, starting at the origin.
                    m.RotateAt(angleDEG, originX, originY);
                    Transform RotateTransform = new MatrixTransform(m);
                    // The transform is pushed just before drawing and popped right after, so only
                    // this text is rotated and later drawing keeps plain coordinates.
                    drawingContext.PushTransform(RotateTransform);
        
                    drawingContext.DrawText(t, new Point(originX, originY));
                    drawingContext.Pop();   // RotateTransform

                    return t.Height;
                };

                //*********************************************************

                Pen pen = new Pen(new SolidColorBrush(Colors.Black), 0.02 / 2.54 * DPI);

                // Frame cell widths in cm: logo cell 4.5, right header block 6.0 and footer right
                // cell 2.5; they are converted to units below.
                double cmiei = 4.50;
                double cmhead = 6.00;
                double cmfooter = 2.50;

                double headerWidth = cmiei / 2.54 * DPI;
                double pageFooterWidth = cmhead / 2.54 * DPI;
                double footerillup = cmfooter / 2.54 * DPI;

                // Inset of every text from the top-left corner of its cell, in units.
                Point pageNumberTextOrigin = new Point(5, 3);
                // All frame geometry is measured from the wrapped page's ContentBox, not from
                // m_PageSize.
                Rect pageRect = page.ContentBox;

                drawingContext.DrawRectangle(null, pen, pageRect);
                
                // The header line spans the full width at the bottom of the header band.
                Point left = new Point(pageRect.Left, pageRect.Top + headerHeight);
                Point right = new Point(pageRect.Right, pageRect.Top + headerHeight);

                drawingContext.DrawLine(pen, left, right);

                // left and right are reused for each line; this one runs from the top to the
                // header line and closes the logo cell 4.5 cm from the left edge.
                left.X = left.X + headerWidth;
                left.Y = pageRect.Top;
                right.X = left.X;
                drawingContext.DrawLine(pen, left, right);

                // The middle cell gets the width left over after the logo cell and the 6 cm right
                // block, so this line lands at Right − 6 cm.
                double width = pageRect.Width - pageFooterWidth - headerWidth;
                left.X = left.X + width;
                right.X = left.X;
                drawingContext.DrawLine(pen, left, right);

                // Horizontal line at half the header height across the right block, splitting it
                // into an upper and a lower row.
                left.Y = left.Y + headerHeight / 2;
                right.X = right.X + pageFooterWidth;
                right.Y = left.Y;
                drawingContext.DrawLine(pen, left, right);

                // Vertical line in the upper row only (right.Y is still half the header height), 3
                // cm into the block, separating the project-number cell from the page cell.
                left.X = left.X + pageFooterWidth / 2;
                left.Y = pageRect.Top;
                right.X = left.X;
                drawingContext.DrawLine(pen, left, right);

                left.X = pageRect.Left;
                // Footer line across the full width, footerHeight above the bottom edge.
                left.Y = pageRect.Top + pageRect.Height - footerHeight;
                right.X = left.X + pageRect.Width;
                right.Y = left.Y;
                drawingContext.DrawLine(pen, left, right);

                // Vertical line from the footer line down to the bottom, 2.5 cm from the right
                // edge, bounding the program-name and date cell.
                left.X = left.X + (pageRect.Width - footerillup);
                right.X = left.X;
                right.Y = left.Y + footerHeight;
                drawingContext.DrawLine(pen, left, right);

                //*********************************************************

                var imageSource = new BitmapImage(new Uri("pack://application:,,,/VALDEZO.Windows.Controls.ResultExplorer;component/Images/DALNONO logo.png"));

                // Scale image and draw it.
                double imageWidth = imageSource.Width;
                double imageHeight = imageSource.Height;
                // Largest uniform scale that fits the image into the logo cell with a 1-unit
                // margin. For example, 200×100 in a 170.1×75.6 cell gives min(0.845, 0.746) =
                // 0.746, which yields 149.2×74.6.
                double imageZoom = Math.Min((headerWidth - 1) / imageWidth, (headerHeight - 1) / imageHeight);
                imageWidth *= imageZoom;
                imageHeight *= imageZoom;
                // Centres the scaled logo by splitting the leftover space equally on both sides.
                Rect logoRect = new Rect(
      pageRect.Left + (headerWidth - imageWidth) / 2,
      pageRect.Top + (headerHeight - imageHeight) / 2,
      imageWidth, imageHeight);
                drawingContext.DrawImage(imageSource, logoRect);

                //  Seitenzahl
                
                double lineHeight = drawText(Properties.Resources.Page, pageRect.Right - pageFooterWidth / 2 + pageNumberTextOrigin.X, pageRect.Top + pageNumberTextOrigin.Y) + 1;
                // lineHeight is the label's height plus 1 and spaces every later line. The page
                // number is 1-based, so pageNumber 0 prints as 1 under the label.
                drawText((pageNumber + 1).ToString(),
                    pageRect.Right - pageFooterWidth / 2 + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y + lineHeight);

                // Project number label and value go in the upper-left cell of the right block.
                drawText(Properties.Resources.PrjNr, pageRect.Right - pageFooterWidth + pageNumberTextOrigin.X, pageRect.Top + pageNumberTextOrigin.Y);
                drawText(project.PrNr,
                    pageRect.Right - pageFooterWidth + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y + lineHeight);

                // Position label and name go in the lower row, starting at half the header height.
                drawText(Properties.Resources.Pos, pageRect.Right - pageFooterWidth + pageNumberTextOrigin.X, pageRect.Top + headerHeight / 2 + pageNumberTextOrigin.Y);
                drawText(position.Name,
                    pageRect.Right - pageFooterWidth + pageNumberTextOrigin.X,
                    pageRect.Top + headerHeight / 2 + pageNumberTextOrigin.Y + lineHeight);

                // Construction label in the middle cell, followed by three lines from get_BP with
                // indices 0, 1 and 2.
                drawText(Properties.Resources.Construct, 
                    pageRect.Left + headerWidth + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y);
                drawText(project.get_BP(0),
                    pageRect.Left + headerWidth + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y + lineHeight);
                drawText(project.get_BP(1),
                    pageRect.Left + headerWidth + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y + 2 * lineHeight);
                drawText(project.get_BP(2),
                    pageRect.Left + headerWidth + pageNumberTextOrigin.X,
                    pageRect.Top + pageNumberTextOrigin.Y + 3 * lineHeight);

                // Program name, and below it today's date in the current culture's short format,
                // fill the 2.5 cm footer cell at the right.
                drawText(ProgramName,
                pageRect.Right - footerillup + pageNumberTextOrigin.X,
                pageRect.Bottom - footerHeight + pageNumberTextOrigin.Y);
                drawText(DateTime.Now.Date.ToShortDateString(),
                pageRect.Right - footerillup + pageNumberTextOrigin.X,
                pageRect.Bottom - footerHeight + pageNumberTextOrigin.Y + lineHeight);
                // The project's first two address lines go in the footer's left part.
                drawText(project.get_Adr(0),
                pageRect.Left + pageNumberTextOrigin.X,
                pageRect.Bottom - footerHeight + pageNumberTextOrigin.Y);
                drawText(project.get_Adr(1),
                pageRect.Left + pageNumberTextOrigin.X,
                pageRect.Bottom - footerHeight + pageNumberTextOrigin.Y + lineHeight);

                // Starts at the footer line, one lineHeight left of the frame, and because of the
                // −90 rotation runs upward outside the frame's left edge.
                drawRotatedText(CompanyAddress, pageRect.Left - lineHeight, pageRect.Top + pageRect.Height - footerHeight, -90);

            }
            // Added after the using block has closed the DrawingContext, which commits the drawn
            // content to drawingVisual.
            containerVisual.Children.Add(drawingVisual);
            return containerVisual;
        }
    }
}
