/*
 * Draws one printed result page. The constructor keeps the options, copies the black-white and fax
 * flags into members not declared here, and asks SpecificPrintingFactory for a page-specific
 * printer chosen by LongPrinting. For each page, Draw paints the logo and then the header, input
 * and calculation through that printer. If the factory returns null, Draw paints nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using VALDEZO.Printing.Properties;

namespace VALDEZO.Printing
{
    internal class PrintingResultSubject : APrintingSubject
    {
        #region Fields
        #endregion
        #region Construction


        internal PrintingResultSubject(SellaVia.Print_PHYSICAL printer, SellaVia.PageFrame pageFrame, System.IServiceProvider serviceContainer, IPrintOption printOptions) :
                base(printer, pageFrame, serviceContainer)
        {
            PrintOptions = printOptions;

            // These flags are copied once, so later changes to the options object are not seen
            // here.
            ColorBlackWhite = printOptions.ColorBlackWhite;
            OptimizedForFax = printOptions.OptimizedForFax;

            SpecificPrinting = new SpecificPrintingFactory()
                .getSpecificPrinting(ServiceContainer, PageFrame, printOptions.LongPrinting, printOptions);
        }
        #endregion
        #region Properties
        protected IPrintOption PrintOptions { get; private set; }

        private ISpecificPrintingSubject SpecificPrinting { get; set; }
        #endregion
        #region Methods
        #region Draw

        #region 总调用

        /// <summary>
        /// The logo is drawn first, so header, input and calculation are painted over it.
        /// </summary>
        internal override void Draw(System.Drawing.Graphics g, int page)
        {
            if (SpecificPrinting != null)
            {
                DrawLogo(g, page);

                SpecificPrinting.printHeader(g, page);

                SpecificPrinting.printInput(g, page);

                ServiceContainer.GetService<ICalculationService>();

                SpecificPrinting.printCalculation(g, page);
            }
        }

        #endregion

        #region LogoEtc.

        private void DrawLogo(Graphics g, Int32 Page)
        {
            // This cast throws InvalidCastException if the factory returned an implementation not
            // derived from ASpecificPrintingSubjectBase.
            var PageFrame = ((ASpecificPrintingSubjectBase)SpecificPrinting).PageFrame;
            var logoBase =    PageFrame.Current.Y;
            var logoBorder =  PageFrame.HeightRow;
            var logoHeight = 15f;

            // This value keeps the image's aspect ratio for the rectangle's height while its width
            // is fixed at 15. For example, a 300 by 100 image gives 15 × 100 / 300 = 5.
            var logoWidth = Convert.ToSingle(
                   (logoHeight * Properties.Resources.Dalnono_Logo.Height) / Properties.Resources.Dalnono_Logo.Width);


            // X is the right client edge minus 7.5, so the logo extends 7.5 units past the right
            // edge, top-aligned with the client area.
            var logoPosition = new RectangleF(
                 PageFrame.ClientBound.Left + PageFrame.ClientBound.Width - logoHeight / 2,
                 PageFrame.ClientBound.Top,
                 logoHeight,
                 logoWidth);

            //---------绘制出界处理----------
            GraphicsState PrinterState = g.Save();
            // The clip is widened by 10 units on the right, enough to show the 7.5-unit overhang
            // in full.
            g.SetClip(new RectangleF(
                    PageFrame.ClientBound.X,
                    PageFrame.ClientBound.Y,
                    PageFrame.ClientBound.Width + 10,
                    PageFrame.ClientBound.Height));
            PageFrame.DrawImage(g, Properties.Resources.Dalnono_Logo, logoPosition, false);
            // Restoring the saved state removes the clip before the header and the rest are drawn.
            g.Restore(PrinterState);
            //---------绘制出界处理----------
        }

        #endregion
        #endregion
        #endregion
        #region Events
        #endregion
    }
}
