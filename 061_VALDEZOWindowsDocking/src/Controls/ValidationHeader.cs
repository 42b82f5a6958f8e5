using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace VALDEZO.Windows.Docking.Controls
{
    /// <summary>
    /// Header of the validation pane: the state icon (error or OK) before the text.
    /// </summary>
    internal class ValidationHeader : StackPanel
    {
        private readonly Image m_image = new Image { Width = 16, Height = 16, Margin = new System.Windows.Thickness(0, 0, 4, 0) };
        private readonly TextBlock m_text = new TextBlock();
        private string m_icon;

        public ValidationHeader()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(m_image);
            Children.Add(m_text);
        }

        public string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        /// <summary>
        /// Pack URI of the icon, relative to the application.
        /// </summary>
        public string Icon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                m_image.Source = new BitmapImage(new Uri(value, UriKind.Relative));
            }
        }
    }
}
