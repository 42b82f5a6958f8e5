/*
 * Exports pages as JPEG images, one file per page, through the base class. Extension and
 * Description give the "*.jpg" pattern and label shown for this format.
 */
using System.Drawing.Imaging;

namespace FentaVan.Printing.GDI.Export
{
    public class JpgExportCommand : AbstractImageExportCommand
    {
        public JpgExportCommand()
            : base( ImageFormat.Jpeg )
        {
        }

        public override string Extension
        {
            get
            {
                return "*.jpg";
            }
        }

        public override string Description
        {
            get
            {
                return "JPG Files";
            }
        }
    }
}
