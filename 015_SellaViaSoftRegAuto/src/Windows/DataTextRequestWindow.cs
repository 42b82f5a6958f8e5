using System.Windows;
using System.Windows.Data;
using SellaVia.SoftReg.Auto.ViewModels;

namespace SellaVia.SoftReg.Auto.Windows
{
    /// <summary>
    /// Shows an offline registration request for copying or saving; closes with true once saved.
    /// </summary>
    public class DataTextRequestWindow : Window
    {
        private readonly DataTextRequestViewModel m_viewModel;

        public DataTextRequestWindow(string requestText)
        {
            m_viewModel = new DataTextRequestViewModel { EmailText = requestText, Window = this };
            DataContext = m_viewModel;
            SetBinding(TitleProperty, new Binding("Title"));
            Width = 600;
            Height = 500;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var text = Layout.Input("EmailText", true);
            text.AcceptsReturn = true;
            text.Height = 340;
            text.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;

            Content = Layout.Stack(
                Layout.Row("SendtheRequestTo_Description", Layout.Input("Email", true)),
                text,
                Layout.Buttons(Layout.Button("SaveButton_Description", "SaveButtonCommand")));
        }

        /// <summary>File the request was saved to; empty while not saved.</summary>
        public string FileName => m_viewModel.FileName;
    }
}
