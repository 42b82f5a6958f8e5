/*
 * Code-behind for a page whose content is defined entirely in its XAML; the class adds no logic
 * beyond building that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO.Packaging;

using FlowDocumentReader = System.Windows.Controls.FlowDocumentReader;
using FlowDocument = System.Windows.Documents.FlowDocument;
using Section = System.Windows.Documents.Section;
using Block = System.Windows.Documents.Block;
using Paragraph = System.Windows.Documents.Paragraph;
using Run = System.Windows.Documents.Run;
using Table = System.Windows.Documents.Table;

namespace VALDEZO.Windows.Controls.ResultExplorer.Pages
{
    /// <summary>
    /// Interaction logic for RailValidationGeometryPage.xaml
    /// </summary>
    public partial class RailValidationGeometryPage : UserControl
    {
        public RailValidationGeometryPage()
        {
            // Builds the elements and named fields declared in the XAML file.
            InitializeComponent();
        }
    }
}
