/*
 * Shows a modal text-input dialog built entirely in code and returns what the user typed.
 * ShowDialog creates a new fixed-size window on every call, with the description above a text box
 * and the OK and cancel buttons below, then blocks until the window closes. The button handlers
 * and the window's KeyDown handler record the choice in PressedButton and close the window;
 * ShowDialog reads that field afterwards to decide the result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;

namespace VALDEZO.Windows.Controls
{
    public class InputBox
    {
        public InputBox()
        {
        }

        public string ShowDialog(Window owner, string caption, string description, string defaultInputValue)
        {

            StackPanel dialogPanel = new StackPanel
            {
                Margin = new Thickness(5)
            };

            StackPanel spTextBoxes = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };

            StackPanel spInput = new StackPanel();


            // Vertical order of the dialog: description row, then the text box, then the button
            // row added further below.
            dialogPanel.Children.Add(spTextBoxes);
            dialogPanel.Children.Add(spInput);

            StackPanel spBounds = new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            StackPanel spButtons = new StackPanel
            {
                Width = 75,
                Orientation = Orientation.Horizontal
            };

            spTextBoxes.Children.Add(spBounds);;
            dialogPanel.Children.Add(spButtons);

            m_dialogWindow = new Window
            {
                Title = caption,
                Owner = owner,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                WindowStyle= WindowStyle.ThreeDBorderWindow ,
                ResizeMode= ResizeMode.NoResize,
                Width = 310,
                Height = 120,
                Content = dialogPanel,
                ShowInTaskbar = false,
                
                Background = Brushes.LightGray,
            };

            TextBlock tbCaption = new TextBlock
            {
                Text = description,
                TextWrapping = System.Windows.TextWrapping.Wrap,
                MaxHeight = 50
            };
            TextBox tbDefValue = new TextBox
            {
                Text = defaultInputValue,

            };

            Button btnOk = new Button
            {
                Content = "Ok",
                Margin = new Thickness(5),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center

            };
            Button btnCancel = new Button
            {
                Content = "Abbrechen",
                Margin = new Thickness(5),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center
            };

            btnOk.Click += OkButton_Click;
            btnCancel.Click += CancelButton_Click;
            // Attached to the window so Enter and Escape work wherever focus is, as long as the
            // focused child does not handle the key itself.
            m_dialogWindow.KeyDown += dialogWindow_KeyDown;

            spBounds.Children.Add(tbCaption);
            spInput.Children.Add(tbDefValue);

            spButtons.Children.Add(btnOk);
            spButtons.Children.Add(btnCancel);

            // Reset before each show, so a choice left from an earlier call cannot leak in;
            // closing with the title-bar button keeps Default.
            PressedButton = InputBoxResult.Default;
            m_dialogWindow.ShowDialog();

            // Only Ok returns the edited text; Cancel and a plain close both give an empty string,
            // so a caller cannot tell a cancel apart from an empty entry.
            switch (PressedButton)
            {
                case InputBoxResult.Ok:
                    return tbDefValue.Text;

                case InputBoxResult.Cancel:
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }



        void OkButton_Click(object sender, RoutedEventArgs e)
        {
            PressedButton = InputBoxResult.Ok;
            m_dialogWindow.Close();
        }

        void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            PressedButton = InputBoxResult.Cancel;
            m_dialogWindow.Close();
        }



        void dialogWindow_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    PressedButton = InputBoxResult.Ok;
                    m_dialogWindow.Close();
                    break;

                case Key.Escape:
                    PressedButton = InputBoxResult.Cancel;
                    m_dialogWindow.Close();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Kept as a field so the click and key handlers can close the window that ShowDialog
        /// opened.
        /// </summary>
        private Window m_dialogWindow;

        InputBoxResult PressedButton;
        /// <summary>
        /// Default marks a dialog closed without OK or cancel.
        /// </summary>
        private enum InputBoxResult
        {
            Ok,
            Cancel,
            Default
        }
    }
}
