/*
 * Prints the header, graphics and input sections of a calculation report for the current position
 * onto a shared PageFrame. The content comes from the position model and from services resolved
 * through the service container. The PageFrame holds the cursor state (current row and Y, client
 * bound, page being drawn), and each print step moves it forward, so content lands on the page in
 * the order the calls are made. Before a block is written, the invokeOrflip helpers and
 * CheckPagination compare the rows left on the page with the rows the block needs, and start a new
 * page if they are short. Text rows carry inline markup built by the short format helpers.
 * Pictures come from a 2D viewport or from 3D images, each scaled to fit a fixed-height area and
 * centred in it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Globalization;
using FentaVan.Extensions;
using FentaVan.Extensions.Gdi;
using SellaVia;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using SellaVia.ViewGraphic;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace VALDEZO.Printing
{
    /// <summary>
    /// Subclasses supply printCalculation and PrintQualityMarks. The constructor needs a container
    /// that resolves the measurement service, because it reads the main linear unit format straight
    /// away.
    /// </summary>
    abstract class ASpecificPrintingSubjectBase : ISpecificPrintingSubject
    {
        #region Properties
        /// <summary>
        /// Print options read when building graphics: the black-and-white flag and the
        /// fax-optimised flag.
        /// </summary>
        protected VALDEZO.Contracts.IPrintOption printOptions;
        /// <summary>
        /// Resolved once at construction; PrintGraphicSummary reads its SelectedRail to shift the
        /// e1 and e2 edge values.
        /// </summary>
        protected VALDEZO.Contracts.ICalculationService _calculationService;
        /// <summary>
        /// Resolved again on every access, so it always reflects the controller's current model.
        /// </summary>
        protected IPosition Position
        {
            get
            {
                if (ServiceContainer != null)
                {
                    // Casts the view controller to IController to reach its Model; the `as` cast
                    // gives null when that model is not an IPosition.
                    return ((IController)ServiceContainer.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;
                }
                return null;
            }
        }
        /// <summary>
        /// Builds the markup strings that the format helpers (B, U, V, T and the rest) return for
        /// PageFrame text output.
        /// </summary>
        protected IPageFrameFormatProvider m_formatProvider = new PageFrameFormatProvider();
        /// <summary>Gap in millimetres between each side of ClientBound and a proof table.</summary>
        protected const double pad = 1;
        /// <summary>Page millimetres per millimetre of text offset in x; the page frame lays out in millimetres.</summary>
        protected const float MillimeterXTextScale = 1f;
        /// <summary>
        /// Supplies the 3D renders for the whole model, for slab and rail, and for each bracket;
        /// resolved once at construction.
        /// </summary>
        protected readonly IImageProvider3D m_imageProvider;
        /// <summary>
        /// Cached copy taken at construction, while the MeasurementService property below resolves
        /// the service again on each access.
        /// </summary>
        protected IMeasurementService _measurementService;
        protected IMeasurementService MeasurementService
        {
            get
            {
                if (ServiceContainer != null)
                {
                    return ServiceContainer.GetService<IMeasurementService>();
                }
                return null;
            }
        }
        /// <summary>
        /// Shared output cursor; every print method writes through it and moves its row and Y
        /// forward.
        /// </summary>
        public PageFrame PageFrame
        {
            get;
            private set;
        }
        protected IServiceProvider ServiceContainer
        {
            get;
            private set;
        }
        /// <summary>
        /// Option service; printGraphic reads its Options3D to decide whether graphics are printed
        /// in 2D instead of 3D.
        /// </summary>
        protected IOptionService am;
        /// <summary>
        /// Returns a one-character string built from a fixed code point; subclasses may override
        /// it.
        /// </summary>
        public virtual string Dot
        {
            get
            {
                return char.ConvertFromUtf32(183);
            }
        }
        /// <summary>
        /// The constructor replaces this default with the format the measurement service gives for
        /// the main linear unit; PrintGraphicSummary uses it for its numbers.
        /// </summary>
        protected string _mainLinearUnitFormat = "0.00";
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// The assignment order matters: ServiceContainer has to be set before the unit format is
        /// read, because the MeasurementService property goes through it.
        /// </summary>
        protected ASpecificPrintingSubjectBase(IServiceProvider serviceContainer, PageFrame pageFrame, VALDEZO.Contracts.IPrintOption printOptions)
        {
            this.ServiceContainer = serviceContainer;
            this.PageFrame = pageFrame;
            this.printOptions = printOptions;
            _calculationService = serviceContainer.GetService<VALDEZO.Contracts.ICalculationService>();
            m_imageProvider = serviceContainer.GetService<IImageProvider3D>();
            _measurementService = serviceContainer.GetService<IMeasurementService>();

            // Uses both the cached service and the property. This only works because
            // ServiceContainer was already assigned a few lines above.
            _mainLinearUnitFormat = _measurementService.Format(MeasurementService.MainLinearUnit);
            am = serviceContainer.GetService<IOptionService>();
        }
        #endregion

        #region Usefull methods
        /// <summary>
        /// Renders a WPF element that has already been laid out into a 96-dpi bitmap sized from its
        /// ActualWidth and ActualHeight (cut down to whole pixels). It renders that bitmap again
        /// through an Image control set to Stretch.None, encodes the result as PNG in memory, and
        /// loads it as a GDI+ image.
        /// </summary>
        protected static Image getImage(FrameworkElement element)
        {
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int) element.ActualWidth,
                                                                     (int) element.ActualHeight,
                                                                     96f,
                                                                     96f,
                                                                     PixelFormats.Default);
            renderBitmap.Render(element);

            // trim whitespace
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Source = renderBitmap;
            image.Stretch = Stretch.None;
            image.Measure(new System.Windows.Size(image.Source.Width, image.Source.Height));
            System.Windows.Size desiredSize = image.DesiredSize;
            image.Arrange(new Rect(new System.Windows.Point(0, 0), desiredSize));

            RenderTargetBitmap renderBitmap1 = new RenderTargetBitmap((int) image.Source.Width,
                                                                      (int) image.Source.Height,
                                                                      96f,
                                                                      96f,
                                                                      PixelFormats.Default);
            renderBitmap1.Render(image);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(renderBitmap1));

            // The stream is left open, because a GDI+ image loaded from a stream needs that stream
            // to stay open for as long as the image is used.
            Stream ms = new MemoryStream();
            encoder.Save(ms);
            // Rewinds after encoding so that FromStream reads the PNG from its first byte.
            ms.Position = 0;

            return System.Drawing.Image.FromStream(ms);
        }
        /// <summary>
        /// Converts pixels to inches by dividing by the DPI, for example 1024 px at 96 dpi gives
        /// about 10.67 in. Callers only use the ratio of the two sides, so the unit cancels out
        /// when they scale.
        /// </summary>
        protected static SizeF getSize(Image image)
        {
            return new SizeF(image.Width/image.HorizontalResolution, image.Height/image.VerticalResolution);
        }
        #endregion

        #region Printing methods
        /// <summary>
        /// Writes the heading row for the position's design code, then the program-and-version row,
        /// a blank row, the disclaimer in bold, and, if the position has a remark, an underlined
        /// label with the remark text indented after it.
        /// </summary>
        public virtual void printHeader(Graphics g, int page)
        {
            // Looks up the design code entry by the position's design code; the switch below picks
            // the heading from its ID.
            IDesignCode designCode = ServiceContainer.GetService<IDesignCodeService>()[Position.Common.DesignCode];
            // The program's project (016) gives the entry assembly its description.
            string programVersion = (Assembly.GetEntryAssembly().GetCustomAttributes(typeof (AssemblyDescriptionAttribute),
                                                                                     false)[0] as
                                     AssemblyDescriptionAttribute).Description;

            // Every design code writes a heading row except ETACN, which writes none and goes
            // straight to the version row.
            switch (designCode.ID)
            {
                case EDesignCode.DiBt:
                    PageFrame.OutTextRowf(g, GeneralResource.DiBt);
                    break;
                case EDesignCode.ICC:
                    var calculationService = ServiceContainer.GetService<ICalculationService>();
                    // Only a selected rail that is not embedded gets the HZA heading; a missing
                    // service or rail falls back to the VALDEZO heading.
                    if (calculationService != null && calculationService.SelectedRail !=null && calculationService.SelectedRail.RailType!=ERailType.VALDEZO)
                    {
                        PageFrame.OutTextRowf(g, string.Format(GeneralResource.CastInChannelsHeaderFormat, "HZA", "ESR-4016 and ACI 318-14"));
                    }
                    else
                    {
                        PageFrame.OutTextRowf(g, string.Format(GeneralResource.CastInChannelsHeaderFormat,"VALDEZO", designCode.Name));
                    }
                    break;
                case EDesignCode.EOTA:
                    // Changes the casing of one word in the resource text before it is printed,
                    // and does the same in the EOTAAUS and default branches.
                    PageFrame.OutTextRowf(g, string.Format("{0} - {1}", GeneralResource.HALFENHTACECastInChannels.Replace("Dalnono","DALNONO"), "CEN/TS 1992-4"));
                    break;
                case EDesignCode.EOTAAUS:
                    PageFrame.OutTextRowf(g, string.Format("{0} - {1}", GeneralResource.HALFENHTACECastInChannels.Replace("Dalnono","DALNONO"), "AS 5216"));
                    break;
                case EDesignCode.ETACN:
                    break;
                default:
                    PageFrame.OutTextRowf(g,
                                          string.Format("{0} - {1}",
                                                        GeneralResource.HALFENHTACECastInChannels.Replace("Dalnono","DALNONO"), designCode.Name));
                    break;
            }
            // The version text is the description attribute read from the entry assembly above.
            PageFrame.OutTextRowf(g,
                                  string.Format("{0} {1} {2}, {3} {4}", "Dalnono", GeneralResource.CalcationProgram,
                                                "VALDEZO", "Version", programVersion));
            PageFrame.OutTextRow(false);
            // The row format passed here wraps each wrapped line of the disclaimer in a bold tag.
            PageFrame.OutTextMultiRowf(g, GeneralResource.TheDesignIncludingTheStaticValuesDoesOnlyApply,"</BOLD/{0}/>");
            if (Position.Common.Remark.Length > 0)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, string.Format("</UNL/{0}/>:", GeneralResource.Remark), false);

                // The indent is the drawn width of the remark label plus 1, so the remark text
                // starts to the right of the label on the same row.
                float distance = g.MeasureString(GeneralResource.Remark, PageFrame.Font).Width + 1;
                // Saves the bound so it can be restored after the remark, which stops later rows
                // from inheriting the narrower indented area.
                RectangleF initialBound = PageFrame.ClientBound;
                PageFrame.ClientBound = new RectangleF(PageFrame.ClientBound.X + distance, PageFrame.ClientBound.Y,
                                                       PageFrame.ClientBound.Width - distance,
                                                       PageFrame.ClientBound.Height);
                PageFrame.OutTextMultiRowf(g, Position.Common.Remark);
                PageFrame.ClientBound = initialBound;
            }
        }

        /// <summary>
        /// Uses the 2D plan and section picture in Simple program mode or when the 3D option asks
        /// for 2D on printouts; otherwise it prints the 3D images. In both cases the area is 90
        /// page units tall.
        /// </summary>
        public virtual void printGraphic(Graphics g, int page)
        {
            if (VALDEZO.Contracts.ProgramProperties.ProgramMode == EProgramMode.Simple|| am.Options3D.Use2DInsteadOf3DWhenPrinting.Value)
            {
                printGraphic2D(g, 90);
            }
            else
            {
                printGraphic3D(g, 90);
            }
        }

        /// <summary>
        /// Keeps each input block together on one page: the header needs 2 free rows, geometry 6,
        /// material 4, and loads need the table's rows plus 1 for the title. For example, a load
        /// table of 5 rows starts a new page when fewer than 6 rows are left.
        /// </summary>
        public virtual void printInput(Graphics g, int page)
        {
            invokeOrflip(2, (Action<Graphics>)printInputHeader, g);
            invokeOrflip(6, (Action<Graphics>)printGeometry, g);
            invokeOrflip(4, (Action<Graphics>)printMaterial, g);
            if (Position.Loads.Pointloads.Count > 0)
            {
                // Sized to the full client width. It is built before the pagination check because
                // its row count decides how much space to reserve.
                PrintingLoadTable table = new PrintingLoadTable(Position.Loads, MeasurementService,
                                                                PageFrame.ClientBound.Width);
                invokeOrflip(table.Rows + 1, (Action<Graphics, PrintingLoadTable>)printLoads, g, table);
            }
        }

        public abstract void printCalculation(Graphics g, int page);

        protected abstract void PrintQualityMarks(Graphics g, int page, IRail rail);
        #endregion

        #region PrintFormatProvider


        #region GetMethod
        /// <summary>
        /// The format helpers from here on pass their text to the format provider, which wraps it
        /// in the inline tags that PageFrame text output reads.
        /// </summary>
        protected string B(string value)
        {
            return m_formatProvider.Bold(value);
        }
        protected string BB(string value)
        {
            return m_formatProvider.BotAndBold(value);
        }
        protected string U(string value)
        {
            return m_formatProvider.Underline(value);
        }
        /// <summary>
        /// Formats with the current culture, so the decimal separator follows the user's settings.
        /// </summary>
        protected string F(double value, string format)
        {
            return value.ToString(format);
        }
        protected string I(string value)
        {
            return m_formatProvider.Italic(value);
        }
        protected string D(string value)
        {
            return m_formatProvider.Down(value);
        }
        protected string T(string value)
        {
            return m_formatProvider.Top(value);
        }
        protected string TS(string value)
        {
            return m_formatProvider.TopSymbol(value);
        }
        protected string T(double tab)
        {
            return m_formatProvider.Tab(tab);
        }
        protected string T(string value, double tab)
        {
            return m_formatProvider.Tab(value, tab);
        }
        protected string S(string value)
        {
            return m_formatProvider.Symbol(value);
        }
        protected string R(string value, int e)
        {
            return m_formatProvider.Root(value, e);
        }
        protected string V(string n, string i)
        {
            return m_formatProvider.Var(n, i);
        }
        protected string V(string n, string t, string i)
        {
            return m_formatProvider.Var(n, t, i);
        }
        /// <summary>
        /// Looks up the printed symbol and index for a model property path such as "Geometry.C11"
        /// through the variable name service, then formats them like V(n, i).
        /// </summary>
        protected string V(string propertyName)
        {
            IVarNameWrapper varName;
            varName = ServiceContainer.GetService<IVarNameService>()[propertyName];
            return m_formatProvider.Var(varName.Name, varName.Index);
        }
        #endregion

        /// <summary>
        /// Treats values less than 0.01 apart as equal, so 1.004 against 1.0 gives "=" and 1.02
        /// against 1.0 gives "&gt;". The empty string is only reached when neither comparison
        /// holds, as with NaN.
        /// </summary>
        protected string getCompareSign(double value1, double value2)
        {
            if (Math.Abs(value1 - value2) < 0.01)
                return "=";
            else if (value1 > value2)
                return ">";
            else if (value1 < value2)
                return "<";
            return "";
        }

        /// <summary>
        /// Capitalises each word according to the current culture's casing rules.
        /// </summary>
        protected string ToTitleCase(string value)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value);
        }
        /// <summary>
        /// Returns null or empty input unchanged; otherwise it lower-cases only the first character
        /// using the current culture.
        /// </summary>
        protected string ToLowerFirstChar(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return value[0].ToString().ToLower() + value.Substring(1);
        }
        #endregion

        #region Print internal methodes
        /// <summary>
        /// Scales the rendered element evenly to fit a box the full client width wide and height
        /// tall at the cursor, and centres it there. For example, a 10 × 4 in image in a 180 × 90
        /// box gives rate = min(18, 22.5) = 18, so it is drawn 180 × 72 and shifted down by 9. The
        /// cursor then moves past the box plus one row, rounded up.
        /// </summary>
        protected void printImage(Graphics g, FrameworkElement element, Single height)
        {
            RectangleF rectangle = new RectangleF(PageFrame.ClientBound.Left,
                                                   PageFrame.Current.Y,
                                                   PageFrame.ClientBound.Width,
                                                   height);

            // Graphic size
            Image image = getImage(element);
            SizeF size = getSize(image);
            // Compute rateable size
            float rate = Math.Min(rectangle.Width / size.Width, rectangle.Height / size.Height);
            size.Width *= rate;
            size.Height *= rate;

            // Print
            g.DrawImage(image,
                        rectangle.X + (rectangle.Width - size.Width) / 2,
                        rectangle.Y + (rectangle.Height - size.Height) / 2,
                        size.Width, size.Height);

            // Compute place used
            PageFrame.SetRowAtCurrentY(Math.Ceiling(PageFrame.Current.Y + height + PageFrame.HeightRow));
        }
        /// <summary>
        /// Draws only when the page being rendered is the page that holds the current row. The
        /// cursor moves on either way, so row positions stay the same on every page pass.
        /// </summary>
        protected void printGraphic2D(Graphics g, float pictureHeight)
        {
            // Print only at right page
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Calculate size
                float x = PageFrame.ClientBound.Left;
                float y = PageFrame.Current.Y;
                // Sets the viewport to millimetres with a 1-unit margin, a 7 pt font, and the fax
                // and black-and-white flags taken from the print options.
                vp_Viewport viewport = new vp_Viewport();
                viewport.PrinterMeasure = vp_Viewport.eLongMeasure.mm;
                viewport.SecondaryLMeasure = vp_Viewport.eLongMeasure.mm;
                viewport.TextPortrayal = vp_Viewport.eTextPortrayal.All;
                viewport.SetMargin(1, 1);
                viewport.Font = new Font("Arial", 7);
                viewport.OptimizedForFax = printOptions.OptimizedForFax;
                viewport.ColorBlackWhite = printOptions.ColorBlackWhite;
                float width = PageFrame.ClientBound.Width;
                var partPicture = new vp_PartPicture(viewport);
                var graphic2DService = ServiceContainer.GetService<IGraphic2DService>();
                if (graphic2DService != null)
                {
                    // "Copy"
                    partPicture.Add(graphic2DService.GetPartPicture(viewport, EGraphic2DPartPicture.Plan | EGraphic2DPartPicture.Section));
                }
                partPicture.Viewport.Size(x, y, width, pictureHeight, false);
                partPicture.Viewport.Reset();
                partPicture.Reset();

                // Print
                partPicture.Print(ref g);
            }

            // Compute place used
            PageFrame.SetRowAtCurrentY(PageFrame.Current.Y + pictureHeight + PageFrame.HeightRow);
            // Leaves two empty rows under the picture before the one-line geometry summary.
            PageFrame.OutTextRowf(g, "");
            PageFrame.OutTextRowf(g, "");
            PrintGraphicSummary(g);
        }
        /// <summary>
        /// Prints the full model first. If the position has brackets, it then prints a
        /// slab-and-rail image and one image per bracket, each height tall, so 2 brackets give 4
        /// images.
        /// </summary>
        protected void printGraphic3D(Graphics g, Single height)
        {
            printGraphic3D(g, m_imageProvider, height, "All");

            // layer Slab and Rail if any brackets
            if (Position.Brackets.Count() > 0)
            {
                printGraphic3D(g, m_imageProvider, height, "SlabAndRail");
                for (int i = 0; i < Position.Brackets.Count(); i++)
                {
                    printGraphic3D(g, m_imageProvider, height, "Bracket", i);
                }
            }
        }
        /// <summary>
        /// Starts a new page when the rows left on the page, plus 1 for any layer other than "All",
        /// times the row height is less than height. For example, with height 90, a row height of
        /// 4.5 and 18 rows left, a bracket layer gives 19 × 4.5 = 85.5 &lt; 90, so it breaks the
        /// page.
        /// </summary>
        void printGraphic3D(Graphics g, IImageProvider3D imageProvider, Single height, string layer, int bracketNumber=-1)
        {
            if ((PageFrame.RowDistanceToPageEnd() + (!layer.Equals("All") ? 1 : 0)) * PageFrame.HeightRow < height)
            {
                PageFrame.NewPage();
            }

            // Somes precising appear just above
            if (layer.Equals("SlabAndRail"))
            {
                PageFrame.OutTextRow(g, GeneralResource.SlabAndRail);
            }
            else if (layer.Equals("Bracket"))
            {
                // Bracket captions count from 1, while the provider is called with the index that
                // starts at 0.
                PageFrame.OutTextRow(g, $"{GeneralResource.Bracket} {bracketNumber+1}");
            }

            // Print only at right page
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Calculate Real size in 3D and real print area
                RectangleF area3D = new RectangleF(PageFrame.ClientBound.Left,
                                                   PageFrame.Current.Y,
                                                   PageFrame.ClientBound.Width,
                                                   height);
                // Renders 1024 px wide and sets the height from the area's aspect ratio, for
                // example a 180 × 90 area gives 1024 × 512 px.
                Size imageSize = new Size(1024, (int)(1024 * height / PageFrame.ClientBound.Width));
                Image image = null;
                if (layer.Equals("All"))
                {
                    image = imageProvider.GetGraphicAsImage(imageSize);
                }
                else if (layer.Equals("SlabAndRail"))
                {
                    image = imageProvider.GetGraphicFromSlabAndRailAsImage(imageSize);
                }
                else if (layer.Equals("Bracket"))
                {
                    image= imageProvider.GetGraphicFromBracketAsImage(imageSize, bracketNumber);
                }


                // Flattens transparency onto white. The original image is disposed inside
                // NormalizeImage, so only the returned image may be used from here on.
                image = NormalizeImage(image);

                // Color
                if (printOptions.ColorBlackWhite)
                {
                    // Replaces the image with a grey-scale version when black-and-white output is
                    // asked for.
                    image = image.GrayScaleGdi();
                }
                // real size
                SizeF imageRealSize = getSize(image);
                // Compute rateable size
                float rate = Math.Min(area3D.Width/imageRealSize.Width, area3D.Height/imageRealSize.Height);
                imageRealSize.Width *= rate;
                imageRealSize.Height *= rate;

                // Print
                g.DrawImage(image,
                            area3D.X + (area3D.Width - imageRealSize.Width)/2,
                            area3D.Y + (area3D.Height - imageRealSize.Height)/2,
                            imageRealSize.Width, imageRealSize.Height);
            }

            // Compute place used
            PageFrame.SetRowAtCurrentY(Math.Ceiling(PageFrame.Current.Y + height));

            // The geometry summary follows only the full-model image, not the slab-and-rail or
            // bracket images.
            if (layer.Equals("All"))
            {
                PrintGraphicSummary(g);
            }
        }
        /// <summary>
        /// Builds one tabbed row with h and l, then adds c11, c12, c21, c22 and the rail-pair
        /// margin only for the features that are enabled. The first tab is at 30 and each added
        /// item moves the tab by 25, so with C11 and E1 on, the tabs fall at 30, 50 and 75. A
        /// second row shows the concrete cover.
        /// </summary>
        public virtual void PrintGraphicSummary(Graphics g)
        {
            int width=25;
            int widthCumul = width;
            var units = MeasurementService.MainLinearUnit;
            string line = $"h = {Position.Geometry.ComponentThickness.ToString(units,_mainLinearUnitFormat,true)}</TAB/30/>l = {Position.Rail.Length.ToString(units,_mainLinearUnitFormat,true)}";
            if (Position.Geometry.EdgeC11)
            {
                line =$"{line}</TAB/{widthCumul += width}/>{V("Geometry.C11")} = {Position.Geometry.c11.ToString(units, _mainLinearUnitFormat, true)}";
            }
            if (Position.Geometry.EdgeC12)
            {
                line =$"{line}</TAB/{widthCumul += width}/>{V("Geometry.C12")} = {Position.Geometry.c12.ToString(units, _mainLinearUnitFormat, true)}";
            }
            if (Position.Geometry.EdgeE1)
            {
                 double e1 = Position.Geometry.e1[units];
                 // Adds the x position of the selected rail's first anchor, or 0 when no rail is
                 // selected or it has no anchors. For example, e1 = 100 with an anchor at 25
                 // prints 125 as c21.
                 e1 += (_calculationService.SelectedRail!=null && _calculationService.SelectedRail.Anchors.Count > 0) ? _calculationService.SelectedRail.Anchors[0].x[units]:0;
                line =$"{line}</TAB/{widthCumul += width}/>{V("c", "21")} = {e1.ToString(_mainLinearUnitFormat)} {units.Symbol}";
            }
            if (Position.Geometry.EdgeE2)
            {
                double e2 = Position.Geometry.e2[units];
                e2 += (_calculationService.SelectedRail!=null && _calculationService.SelectedRail.Anchors.Count > 0) ? _calculationService.SelectedRail.Anchors[0].x[units]:0;
                line =$"{line}</TAB/{widthCumul += width}/>{V("c", "22")} = {e2.ToString(_mainLinearUnitFormat)} {units.Symbol}";
            }
            if (Position.Geometry.RailPairUsed)
            {
                line = $"{line}</TAB/{widthCumul += width}/>{V("Geometry.RailPairMargin")} = {Position.Geometry.RailPairMargin.ToString(units, _mainLinearUnitFormat, true)}";
            }
            PageFrame.OutTextRowf(g, line);
            PageFrame.OutTextRowf(g, $"{V("Geometry.ConcreteCover")} = {Position.Geometry.ConcreteCoverBack.ToString(units, _mainLinearUnitFormat, true)}");
        }
        #endregion

        #region print methodes
        /// <summary>
        /// Starts the input section with a rule line and a bold label; invokeOrflip reserves 2 rows
        /// for it.
        /// </summary>
        protected virtual void printInputHeader(Graphics g)
        {
            PageFrame.LineRow(g);
            PageFrame.OutTextRowf(g, B(GeneralResource.Input + ":"));
        }
        /// <summary>
        /// Writes a blank row, the title, and one row for each of the four edges, six rows in all
        /// to match the reservation in printInput. An edge that is switched off prints the "None"
        /// text instead of a measurement.
        /// </summary>
        protected virtual void printGeometry(Graphics g)
        {
            // Title
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, U(GeneralResource.Geometry + ":"));

            // C
            if (Position.Geometry.EdgeC11)
            {
                this.printMeasurement<SellaVia.Measurement.Linear>(g, GeneralResource.BottomEdge, "c", "11", Position.Geometry.c11, MeasurementService.MainLinearUnit);
            }
            else
            {
                printValue(g, GeneralResource.BottomEdge, "c", "11", GeneralResource.None);
            }
            if (Position.Geometry.EdgeC12)
            {
                this.printMeasurement<SellaVia.Measurement.Linear>(g, GeneralResource.TopEdge, "c", "12", Position.Geometry.c12, MeasurementService.MainLinearUnit);
            }
            else
            {
                printValue(g, GeneralResource.TopEdge, "c", "12", GeneralResource.None);
            }

            // E
            if (Position.Geometry.EdgeE1)
            {
                this.printMeasurement<SellaVia.Measurement.Linear>(g, GeneralResource.LeftEdge, "e", "1", Position.Geometry.e1, MeasurementService.MainLinearUnit);
            }
            else
            {
                printValue(g, GeneralResource.LeftEdge, "e", "1", GeneralResource.None);
            }
            if (Position.Geometry.EdgeE2)
            {
                this.printMeasurement<SellaVia.Measurement.Linear>(g, GeneralResource.RightEdge, "e", "2", Position.Geometry.e2, MeasurementService.MainLinearUnit);
            }
            else
            {
                printValue(g, GeneralResource.RightEdge, "e", "2", GeneralResource.None);
            }
        }
        /// <summary>
        /// Writes a blank row, the title, the concrete row and the cracked-or-not row, four rows in
        /// all, with the value tabbed to 20.
        /// </summary>
        protected virtual void printMaterial(Graphics g)
        {
            // Title
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, U(GeneralResource.Material + ":"));

            // Concret
            PageFrame.OutTextRowf(g,
                                  string.Format("{1}:</TAB[{0}]/>{2}", 20, GeneralResource.Concrete,
                                                Position.Material.Concrete));
            PageFrame.OutTextRowf(g,
                                  string.Format("{1}:</TAB[{0}]/>{2}", 20, GeneralResource.Concrete,
                                                getString(Position.Material.CrackedConcrete)));
        }
        /// <summary>
        /// Writes a blank row and the loads title, then lets the table draw its rows through the
        /// shared page frame.
        /// </summary>
        protected virtual void printLoads(Graphics g, PrintingLoadTable table)
        {
            // Title
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, U(ResultResource.Loads+":"));
            
            // Print table
            table.print(PageFrame, g);
        }
        #endregion

        /// <summary>
        /// Maps cracked and non-cracked to their resource text; any other value gives an empty
        /// string.
        /// </summary>
        protected string getString(VALDEZO.Contracts.ECrackedConcreteType value)
        {
            switch (value)
            {
                case ECrackedConcreteType.Cracked:
                    return VALDEZO.Printing.Resources.GeneralResource.Cracked;
                case ECrackedConcreteType.NonCracked:
                    return VALDEZO.Printing.Resources.GeneralResource.NonCracked;
            };
            return String.Empty;
        }
        /// <summary>
        /// Maps the rail material to its resource text; materials not listed give an empty string.
        /// </summary>
        protected string getString(ERailMaterial value)
        {
            switch (value)
            {
                case ERailMaterial.A4:
                    return  GeneralResource.StainlessSteel;
                case ERailMaterial.fv:
                    return  GeneralResource.SteelGalvanised;
                case ERailMaterial.HCR:
                    return GeneralResource.SteelHCR;
            };
            return String.Empty;
        }
        /// <summary>
        /// Gives the usual class label for the listed bolt strengths and falls back to the enum
        /// member's name for any other value.
        /// </summary>
        protected string getString(EBoltStrengthClass value)
        {
            switch (value)
            {
                case EBoltStrengthClass.BSC4_6:
                    return "4.6";
                case EBoltStrengthClass.BSC8_8:
                    return "8.8";
                case EBoltStrengthClass.BSCA4_50:
                    return "A4-50";
                case EBoltStrengthClass.BSCA4_70:
                    return "A4-70";
            };
            return value.ToString();
        }
        #region tooles
        /// <summary>
        /// Turns a distance into whole rows by rounding up, so 10 with a row height of 4.5 needs 3
        /// rows. Integer arguments pick the int overload instead.
        /// </summary>
        protected void invokeOrflip(double distance, Delegate todo, params object[] args)
        {
            invokeOrflip((int)Math.Ceiling(distance / PageFrame.HeightRow), todo, args);
        }
        protected void invokeOrflip(int rowCount, Delegate todo, params object[] args)
        {
            invokeOrflip(rowCount, this, todo, args);
        }
        /// <summary>
        /// Starts a new page if fewer than rowCount rows are left, then calls the delegate's method
        /// through reflection on obj, ignoring the delegate's own target. args must match that
        /// method's parameters, and any exception it throws arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        protected void invokeOrflip(int rowCount, object obj, Delegate todo, params object[] args)
        {
            if (PageFrame.RowDistanceToPageEnd() < rowCount)
            {
                PageFrame.NewPage();
            }
            todo.Method.Invoke(obj, args);
        }
        /// <summary>
        /// Reads the value in the given unit and prints it with two decimals followed by the unit
        /// symbol.
        /// </summary>
        protected void printMeasurement<MeasurementType>(Graphics g,
            string description, string varName, string varIndex, IMeasurementProperty<MeasurementType> value,
            SellaVia.Measurement.MeasurementUnit<MeasurementType> unit)
            where MeasurementType : SellaVia.Measurement.MeasurementBase, new()
        {
            printValue(g, description, varName, varIndex, string.Format("{0} {1}", F(value[unit], "0.00"), unit.Symbol));
        }
        /// <summary>
        /// Lays out the description, a tab to 20, the variable symbol with its index, a tab to 30,
        /// then " = " and the value.
        /// </summary>
        protected void printValue(Graphics g, string description, string varName, string varIndex, string value)
        {
            PageFrame.OutTextRowf(g,
                                  string.Format("{2}</TAB[{0}]/>{3}</TAB[{1}]/> = {4}", 20, 30, description,
                                                V(varName, varIndex), value));
        }
        /// <summary>
        /// Prefers the calculation service's selected rail. Without it, the factory builds a rail
        /// from the position's profile, and the result is null if neither service is available.
        /// </summary>
        protected IRail getRail()
        {
            var calctionService = ServiceContainer.GetService<ICalculationService>();
            var factoryService = ServiceContainer.GetService<IFactoryService>();
            return calctionService?.SelectedRail ?? factoryService?.createRail(Position.Rail.Profil);
        }
        /// <summary>
        /// Returns the selected bolt, or null when the calculation service cannot be resolved.
        /// </summary>
        protected IBolt getBolt()
        {
            var calctionService = ServiceContainer.GetService<ICalculationService>();
            var factoryService = ServiceContainer.GetService<IFactoryService>();
            if (calctionService == null)
                return null;
             return calctionService.SelectedBolt;
        }
        #endregion
        /// <summary>
        /// Uses the same page-break test as invokeOrflip but without running a print step, so
        /// callers can reserve rows before writing them one by one.
        /// </summary>
        protected void CheckPagination(int lines)
        {

            if (PageFrame.RowDistanceToPageEnd() < lines)
            {
                PageFrame.NewPage();
            }
        }
        #region NormalizeImage

        /// <summary>
        /// Redraws the source onto an opaque white 32-bit ARGB bitmap and keeps the source DPI, so
        /// getSize gives the same physical size. The source is disposed here, so callers must use
        /// only the returned image.
        /// </summary>
        private static Image NormalizeImage(Image source)
        {
            Bitmap retImage = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            retImage.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(retImage))
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            source.Dispose();
            return retImage;
        }
        #endregion
    }
}
