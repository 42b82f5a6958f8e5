/*
 * Builds one PDF from the page images, one PDF page per image. Each image is shrunk by ScaleFactor
 * into a white-filled bitmap, which is encoded as PNG and drawn at the page's top-left corner. The
 * document is saved to the destination path after all pages are added.
 */
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace FentaVan.Printing.GDI.Export
{
    public class PdfExportCommand : IFileExportCommand
    {
        /// <summary>
        /// The default of 2 halves each dimension: a 1700 by 2200 image gives an 850 by 1100 page.
        /// </summary>
        private double m_scaleFactor = 2;

        public PdfExportCommand()
        {
        }

        public string Extension
        {
            get
            {
                return "*.pdf";
            }
        }

        public string Description
        {
            get
            {
                return "PDF Files";
            }
        }

        public double ScaleFactor
        {
            get { return m_scaleFactor; }
            set { m_scaleFactor = value; }
        }

        public void Export( string destination, IEnumerable<Image> pages )
        {
            var pdfDocument = new PdfDocument();
            Bitmap squareBitmap = null;
            foreach( var page in pages )
            {
                var pdfPage = pdfDocument.AddPage( new PdfPage
                {
                    Width = page.Width/ScaleFactor,
                    Height = page.Height/ScaleFactor
                } );
                var graph = XGraphics.FromPdfPage( pdfPage );

                // The bitmap is created only once, sized from the first page, and reused for every
                // later page.
                if( squareBitmap == null )
                {
                    squareBitmap = new Bitmap( ( int )( page.Width/ScaleFactor ), ( int )( page.Height/ScaleFactor ) );
                }

                var tmpGr = Graphics.FromImage( squareBitmap );
                // Clearing to white stops the previous page's pixels showing through.
                tmpGr.Clear( Color.White );
                tmpGr.DrawImage( page, 0f, 0f, ( float )( page.Width/ScaleFactor ), ( float )( page.Height/ScaleFactor ) );

                // The image is drawn at the bitmap's own size, so it fills the page made for the
                // first image.
                graph.DrawImage( XImage.FromStream( ToPngStream( squareBitmap ) ), 0, 0, squareBitmap.Width, squareBitmap.Height );
            }

            pdfDocument.Save( destination );
        }

        // The PDFsharp core build takes images as streams, not as GDI+ images.
        private static System.IO.Stream ToPngStream( Image image )
        {
            // The stream is returned open, and the caller owns it.
            var stream = new System.IO.MemoryStream();
            image.Save( stream, System.Drawing.Imaging.ImageFormat.Png );
            return stream;
        }
    }
}
