/*
 * Wraps one ILogItem for display. It passes the item's text through unchanged and picks an icon
 * resource path from its log type.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Batch.UI.ViewModels
{
    internal class LogItemViewModel
    {
        private ILogItem item;
        private string imageSource = string.Empty;

        public LogItemViewModel(ILogItem item)
        {
            this.item = item;
            // With a null item, ImageSource stays the empty string.
            if (item == null)
            {
                return;
            }

            switch (item.LogType)
            {
                case LogItemType.Error:
                    // Each path is a WPF component path, naming the assembly and then the icon
                    // file within it.
                    imageSource = "/VALDEZO.Batch.UI;component/Images/Error.ico"; break;
                case LogItemType.Info:
                    imageSource = "/VALDEZO.Batch.UI;component/Images/Info.ico"; break;
                case LogItemType.Warning:
                    imageSource = "/VALDEZO.Batch.UI;component/Images/Warning.ico"; break;
                // Any other log type keeps the empty string, so no icon path is given.
                default:
                    break;
            }
        }

        public string ImageSource
        {
            get { return imageSource; }
        }

        public string Text
        {
            get { return item.Text; }
        }
    }
}
