/*
 * Shares the reader viewing mode and zoom process-wide as static values, read once from the
 * Options settings section on first use and saved back whenever a setter changes them.
 */
namespace VALDEZO.ViewModel.ResultExplorer
{
    public abstract class FlowDocumentController
    {
        private static System.Windows.Controls.FlowDocumentReaderViewingMode viewingMode;
        private static double zoom;

        static FlowDocumentController()
        {
            viewingMode = System.Windows.Controls.FlowDocumentReaderViewingMode.Scroll;
            zoom = 100;

            // Stored settings override the Scroll and 100 defaults set above, which are also
            // passed to GetValue as fallbacks.
            viewingMode =  SellaVia.Setting.GetValue<System.Windows.Controls.FlowDocumentReaderViewingMode>
                ("Options", "FlowDocumentViewingMode", System.Windows.Controls.FlowDocumentReaderViewingMode.Scroll);
            zoom = SellaVia.Setting.GetValue<double>("Options", "FlowDocumentZoom", 100);
        }

        public static System.Windows.Controls.FlowDocumentReaderViewingMode ViewingMode
        {
            get
            {
                return viewingMode;
            }
            set
            {
                // Saves only on an actual change, so assigning the same value again causes no
                // write.
                if (viewingMode != value)
                {
                    viewingMode = value;
                    SellaVia.Setting.SetValue("Options", "FlowDocumentViewingMode", viewingMode.ToString());
                }
            }
        }

        public static double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                if (zoom != value)
                {
                    zoom = value;
                    // Keeps at most four decimals, so 112.34567 is saved as 112.3457 and 100 as
                    // 100.
                    SellaVia.Setting.SetValue("Options", "FlowDocumentZoom", zoom.ToString("0.####"));
                }
            }
        }
    }
}
