/*
 * Code-behind for a summary view. It wires Loaded and the _views selection to handlers on its view
 * model and restricts a start-number box to digits. It also shows one shared tooltip describing
 * the status icon under the mouse, chosen by which icon file name the image source contains.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALDEZO.PARTcommunity
{
  /// <summary>
  /// Interaction logic for SummaryPage.xaml
  /// </summary>
  public partial class SummaryPage : UserControl
  {
    private SummaryPageViewModel _viewModel;

    private ToolTip _tooltip;

    public SummaryPage()
    {
      InitializeComponent();

      _viewModel = new SummaryPageViewModel();
      this.Loaded += new System.Windows.RoutedEventHandler(_viewModel.OnLoaded);
      _views.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(_viewModel.OnViewChanged);

      // Set data context
      this.DataContext = _viewModel;

      // One tooltip serves all status icons and is opened and closed by hand in the mouse
      // handlers.
      _tooltip = new ToolTip();
    }

    private void SideStartNumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      bool approvedDecimal = true;
      foreach (char c in e.Text)
      {
        // Every typed character must be a digit, e.g. "12" passes and "1a" does not. Handled set
        // to true cancels the input.
        approvedDecimal &= char.IsDigit(c);
      }
      e.Handled = !approvedDecimal;
    }

    private void _statusIcon_MouseMove(object sender, MouseEventArgs e)
    {
      if (sender.GetType().Equals(typeof(Image)))
      {
        // Returning while the tooltip is open stops each mouse move from resetting its content.
        if (_tooltip.IsOpen)
          return;
        if (((Image)sender).Source.ToString().Contains("OK.ico"))
          _tooltip.Content = "Calculation successfull";
        if (((Image)sender).Source.ToString().Contains("Warning.ico"))
          _tooltip.Content = "Position not yet calculated";
        if (((Image)sender).Source.ToString().Contains("Error.ico"))
          _tooltip.Content = "Calculation contains errors";
        _tooltip.IsOpen = true;
      }
    }

    private void _statusIcon_MouseLeave(object sender, MouseEventArgs e)
    {
      // Closing on leave lets the next move over an icon set fresh text and reopen it.
      _tooltip.IsOpen = false;
    }

  }
}
