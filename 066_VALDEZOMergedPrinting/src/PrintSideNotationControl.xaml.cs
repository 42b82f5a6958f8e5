/*
 * Code-behind for a page-numbering input in which the start-number text box accepts only digits.
 * PreviewKeyDown lets through the digit keys of the top row and the numeric pad, plus Tab and
 * Backspace, and PreviewTextInput then rejects any composed text that holds a non-digit character.
 * The two filters work together: a shifted digit key passes the key filter, but any non-digit
 * character it produces is stopped by the text filter. Focusing a text box selects its whole
 * content, so typing replaces the old value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// Interaction logic for PrintSideNotationControl.xaml
    /// </summary>
    public partial class PrintSideNotationControl : UserControl
    {
        #region Init and Constructor

        public PrintSideNotationControl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// This eventhandler checks if the keystroke is valid for
        /// entering in a numerics-only textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SideStartNumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Empty text stays valid because the loop never runs, so it is let through.
            bool isValid = true;

            String StringToCheck = e.Text;

            foreach (char c in StringToCheck)
            {
                isValid = isValid && Char.IsDigit(c);
            }

            e.Handled = !isValid; //do NOT 'Handle' the event if it is valid
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The handler ignores senders that are not text boxes.
            System.Windows.Controls.TextBox tb = sender as System.Windows.Controls.TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Any key not listed is marked handled and never reaches the text box, so Delete, the
        /// arrow keys, Enter and the Space key are blocked as well.
        /// </summary>
        private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Tab:
                case Key.D0:
                case Key.NumPad0:
                case Key.D1:
                case Key.NumPad1:
                case Key.D2:
                case Key.NumPad2:
                case Key.D3:
                case Key.NumPad3:
                case Key.D4:
                case Key.NumPad4:
                case Key.D5:
                case Key.NumPad5:
                case Key.D6:
                case Key.NumPad6:
                case Key.D7:
                case Key.NumPad7:
                case Key.D8:
                case Key.NumPad8:
                case Key.D9:
                case Key.NumPad9:
                case Key.Back:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }
    }
}
