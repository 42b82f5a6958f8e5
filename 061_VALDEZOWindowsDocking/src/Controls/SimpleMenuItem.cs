using System;
using System.ComponentModel;
using SellaVia.Common;

namespace VALDEZO.Windows.Docking.Controls
{
    /// <summary>
    /// A view menu entry with a fixed header and the command that shows its pane.
    /// </summary>
    internal class SimpleMenuItem : IMenuItem
    {
        public SimpleMenuItem(String header, ICommand clickCommand)
        {
            Header = header;
            ClickCommand = clickCommand;
        }

        public String Header { get; private set; }

        public ICommand ClickCommand { get; private set; }

        /// <summary>
        /// Never raised: the header is fixed; a language change builds new items.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
