namespace VALDEZO.Windows.Controls
{
    using VALDEZO.ViewModel;

    /// <summary>
    /// Interaktionslogik für UndoRedoControl.xaml
    /// </summary>
    public partial class UndoRedoControl : InputControlBase<UndoRedoControlViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoControl"/> class.
        /// </summary>
        public UndoRedoControl()
        {
            // Only loads the XAML; undo and redo behavior comes from UndoRedoControlViewModel
            // through the base class.
            InitializeComponent();
        }
    }
}
