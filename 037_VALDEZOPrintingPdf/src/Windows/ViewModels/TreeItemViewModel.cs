using System.Collections.ObjectModel;
using System.ComponentModel;
using static FentaVan.Extensions.EventExtensions;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    /// <summary>
    /// The <see langword="class"/> for the _<see cref="TreeItemViewModel"/>.
    /// </summary>
    public class TreeItemViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeItemViewModel"/> class.
        /// </summary>
        public TreeItemViewModel()
        {
            // Children starts as an empty collection, so derived constructors can add to it
            // straight away.
            Children = new ObservableCollection<TreeItemViewModel>();
            // Subscribing to its own PropertyChanged lets derived classes react to property
            // changes through the OnPropertyChanged override.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        ///   The children.
        /// </value>
        public ObservableCollection<TreeItemViewModel> Children
        {
            get => m_children;
            set
            {
                if (!ReferenceEquals(m_children, value))
                {
                    m_children = value;
                    firePropertyChangedEvent(m_childrenArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is expanded; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsExpanded
        {
            get => m_isExpanded;
            set
            {
                if (!Equals(m_isExpanded, value))
                {
                    m_isExpanded = value;
                    firePropertyChangedEvent(m_isExpandedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is selected; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsSelected
        {
            get => m_isSelected;
            set
            {
                if (!Equals(m_isSelected, value))
                {
                    m_isSelected = value;
                    firePropertyChangedEvent(m_isSelectedArgs);
                }
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match is by reference, so only the cached IsSelected args trigger
            // OnSelectedChanged; an args instance made elsewhere with the same name does not.
            if (ReferenceEquals(e, m_isSelectedArgs))
            {
                OnSelectedChanged();
            }
        }
        /// <summary>
        /// Called when [selected changed].
        /// </summary>
        protected virtual void OnSelectedChanged()
        {
        }

        private static readonly PropertyChangedEventArgs m_childrenArgs = CreatePropertyChangedArgs<TreeItemViewModel>(o => o.Children);

        private static readonly PropertyChangedEventArgs m_isExpandedArgs = CreatePropertyChangedArgs<TreeItemViewModel>(o => o.IsExpanded);

        private static readonly PropertyChangedEventArgs m_isSelectedArgs = CreatePropertyChangedArgs<TreeItemViewModel>(o => o.IsSelected);

        private ObservableCollection<TreeItemViewModel> m_children;

        private bool m_isSelected;

        /// <summary>
        /// Items start expanded, so the whole tree is visible when it is first shown.
        /// </summary>
        private bool m_isExpanded = true;
    }
}
