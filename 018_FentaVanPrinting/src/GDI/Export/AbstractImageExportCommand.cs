using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace FentaVan.Printing.GDI.Export
{
    /// <summary>
    /// Base for exporters that write each page to its own image file in the format given to the
    /// constructor.
    /// </summary>
    public abstract class AbstractImageExportCommand : IFileExportCommand
    {
        protected readonly ImageFormat m_imageFormat;

        protected AbstractImageExportCommand( ImageFormat imageFormat )
        {
            m_imageFormat = imageFormat;
        }

        public abstract string Extension { get; }
        public abstract string Description { get; }

        /// <summary>
        /// Exports the specified pages next to the specified destination file name. Each page is saved to its own file 
        /// whose name gets the 1-based page number appended, in the format *{1-n}.jpg 
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="pages"></param>
        public virtual void Export( string destination, IEnumerable<Image> pages )
        {
            if( string.IsNullOrEmpty( destination ) )
            {
                throw new System.ArgumentNullException( "destination" );
            }

            if( pages == null )
            {
                throw new System.ArgumentNullException( "pages" );
            }

            // A bare file name yields an empty folder, which means the current folder; only a
            // non-empty folder is handed to CreateDirectory.
            var destinationFolder = Path.GetDirectoryName( destination );
            if( !string.IsNullOrEmpty( destinationFolder ) && !Directory.Exists( destinationFolder ) )
            {
                Directory.CreateDirectory( destinationFolder );
            }

            // The pages are materialised once so a lazy sequence is enumerated only a single time.
            var imgs = pages.ToList();
            var fileName = Path.GetFileNameWithoutExtension( destination );
            var extension = Path.GetExtension( destination );

            // Page numbers start at 1: "report.jpg" with three pages gives report1.jpg,
            // report2.jpg, report3.jpg. An empty page list writes no files.
            for( int i = 0; i < imgs.Count; i++ )
            {
                imgs[ i ].Save( Path.Combine( destinationFolder ?? string.Empty, string.Format( "{0}{1}{2}", fileName, i + 1, extension ) ), m_imageFormat );
            }
        }
    }
}
