using FentaVan.Extensions;
using System.ComponentModel;
using System.Linq.Expressions;
using static FentaVan.Extensions.EventExtensions;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    /// <summary>
    /// The <see langword="class"/> for the _<see cref="ButtonViewModel"/>.
    /// </summary>
    public class ButtonViewModel : FentaVan.Windows.ViewModels.ButtonViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonViewModel"/> class.
        /// </summary>
        public ButtonViewModel()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the default for the container.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is default for the container; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsDefault
        {
            get => m_isDefault;
            set
            {
                if (!Equals(m_isDefault, value))
                {
                    m_isDefault = value;
                    // The cached args instance is raised, so handlers may compare by reference, as
                    // TreeItemViewModel does.
                    firePropertyChangedEvent(m_isDefaultArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the cancel for the container.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is cancel for the container; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsCancel
        {
            get => m_isCancel;
            set
            {
                if (!Equals(m_isCancel, value))
                {
                    m_isCancel = value;
                    firePropertyChangedEvent(m_isCancelArgs);
                }
            }
        }

        /// <summary>
        /// Args are built once per type and shared by every instance; raising them allocates
        /// nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_isDefaultArgs = CreatePropertyChangedArgs<ButtonViewModel>(o => o.IsDefault);
        private static readonly PropertyChangedEventArgs m_isCancelArgs = CreatePropertyChangedArgs<ButtonViewModel>(o => o.IsCancel);
        private bool m_isDefault;
        private bool m_isCancel;
    }
}
