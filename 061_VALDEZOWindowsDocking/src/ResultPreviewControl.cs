/*
 * Shows the printable result pages as stacked images inside a scroll viewer. The control registers
 * itself with the calculation service while it is being built, and only if that service exists at
 * that moment. Calculated and cleared notifications are passed to the control's dispatcher with
 * BeginInvoke, so the page panel is changed only on its own thread, whichever thread raises them.
 * Each redraw first refreshes the printing service's images. It then turns every GDI page into a
 * WPF bitmap by way of an in-memory PNG.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.Windows.Docking
{
    /// <summary>
    /// Printing pane: the result pages of the current position, one image each, drawn again after
    /// every calculation and emptied when the results are cleared.
    /// </summary>
    public class ResultPreviewControl : UserControl, ICalculationCalculatedListener, ICalculationClearedListener
    {
        private readonly StackPanel m_pages = new StackPanel();

        public ResultPreviewControl()
        {
            Content = new ScrollViewer { Content = m_pages, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
            // If no calculation service is registered yet, the control is never attached and stays
            // empty.
            ICalculationService calculationService = ApplicationServices.getService<ICalculationService>();
            if (calculationService != null)
            {
                calculationService.attach(this);
            }
        }

        public void OnCalculated(object sender, IResults result)
        {
            Dispatcher.BeginInvoke(new Action(showPages));
        }

        public void OnCleared(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(m_pages.Children.Clear));
        }

        private void showPages()
        {
            // The panel is cleared before the printing service is looked up, so old pages
            // disappear even when that service is missing.
            m_pages.Children.Clear();
            IPrintingService printingService = ApplicationServices.getService<IPrintingService>();
            if (printingService == null)
            {
                return;
            }
            // The images are refreshed before ResultPrintImages is read, so the loop sees the
            // pages of the latest calculation.
            printingService.PrintImagesRefresh();
            foreach (System.Drawing.Image page in printingService.ResultPrintImages.ToList())
            {
                m_pages.Children.Add(new Image { Source = toBitmapSource(page), Margin = new System.Windows.Thickness(4) });
            }
        }

        private static BitmapSource toBitmapSource(System.Drawing.Image image)
        {
            var stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // The stream is rewound after Save, because otherwise the decoder would start reading
            // at its end.
            stream.Position = 0;
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // With OnLoad the whole stream is decoded during EndInit, so the bitmap no longer
            // needs the stream afterwards.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            return bitmap;
        }
    }
}
