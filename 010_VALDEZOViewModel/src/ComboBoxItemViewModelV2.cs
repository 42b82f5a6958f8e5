/*
 * Describes one entry of a combo box: display text, a foreground given as a string, and the
 * content inherited from the base item class. The setters raise property-changed only when an
 * ordinal string comparison sees a change; the generic subclass types the content while the
 * non-generic interface still sees it as object.
 */
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using FentaVan.WPF.Controls;
using System;
using System.ComponentModel;

namespace VALDEZO.ViewModel
{
    public class ComboBoxItemViewModelV2 : AbstractComboBoxItemViewModel, IContentViewModel
    {
        private static readonly PropertyChangedEventArgs m_textArgs = new PropertyChangedEventArgs("Text");

        private static readonly PropertyChangedEventArgs m_foregroundArgs = new PropertyChangedEventArgs("Foreground");

        /// <summary>
        /// Starts as empty rather than null, so a binding shows an empty label before Text is
        /// assigned.
        /// </summary>
        private string m_text = string.Empty;

        private string m_foreground = string.Empty;

        public ComboBoxItemViewModelV2()
        {
        }

        /// <summary>
        /// Explicit implementation: read-only through IContentViewModel, returning the content the
        /// base class stores.
        /// </summary>
        object IContentViewModel.Content
        {
            get
            {
                return base.Content;
            }
        }

        public string Text
        {
            get => m_text;
            set
            {
                if (!string.Equals(m_text, value))
                {
                    m_text = value;

                    firePropertyChangedEvent(m_textArgs);
                }
            }
        }

        public string Foreground
        {
            get => m_foreground;
            set
            {
                if(!string.Equals(m_foreground, value))
                {
                    m_foreground = value;

                    firePropertyChangedEvent(m_foregroundArgs);
                }
            }
        }
    }

    public class ComboBoxItemViewModelV2<T> : ComboBoxItemViewModelV2, FentaVan.Windows.ViewModels.IContentViewModel<T>
    {
        public ComboBoxItemViewModelV2()
        {
        }

        /// <summary>
        /// Hidden typed accessor over base.Content; the getter's cast throws if the base holds
        /// something other than T.
        /// </summary>
        new public T Content
        {
            get => (T)base.Content;
            set => base.Content = value;
        }

        object IContentViewModel.Content
        {
            get
            {
                return base.Content;
            }
        }
    }
}
