/*
 * Holds the text, item list and validation pattern of an editable string combo box. Whenever Items
 * or ValuePattern is replaced, the current text is checked against the pattern and, if it fails,
 * replaced by the first item; assigning Text itself skips this check.
 */
using FentaVan.Extensions;
using FentaVan.Windows.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace VALDEZO.ViewModel
{
    public class EditableStringComboBox : AbstractControlViewModel
    {
        private static readonly PropertyChangedEventArgs m_isEditableArgs
            = EventExtensions.CreatePropertyChangedArgs<EditableStringComboBox>(o => o.IsEditable);

        private static readonly PropertyChangedEventArgs m_itemsArgs
            = EventExtensions.CreatePropertyChangedArgs<EditableStringComboBox>(o => o.Items);

        private static readonly PropertyChangedEventArgs m_textArgs
            = EventExtensions.CreatePropertyChangedArgs<EditableStringComboBox>(o => o.Text);

        private static readonly PropertyChangedEventArgs m_valuePatternArgs
            = EventExtensions.CreatePropertyChangedArgs<EditableStringComboBox>(o => o.ValuePattern);

        private bool m_isEditable;

        private ObservableCollection<string> m_items;

        private string m_text;

        private Regex m_valuePattern;

        /// <summary>
        /// Routed through the setter, so IsEditable starts true and raises its event during
        /// construction.
        /// </summary>
        public EditableStringComboBox()
        {
            IsEditable = true;
        }

        public bool IsEditable
        {
            get => m_isEditable;
            set
            {
                if (!Equals(m_isEditable, value))
                {
                    m_isEditable = value;
                    firePropertyChangedEvent(m_isEditableArgs);
                }
            }
        }

        public ObservableCollection<string> Items
        {
            get => m_items;
            set
            {
                // Reference comparison: adding or removing entries inside the same collection
                // neither raises this event nor rechecks Text.
                if (m_items != value)
                {
                    m_items = value;
                    firePropertyChangedEvent(m_itemsArgs);

                    CheckForTextUpdate();
                }
            }
        }

        public string Text
        {
            get => m_text;
            set
            {
                if (!String.Equals(m_text, value))
                {
                    forceTextUpdate(value);
                }
            }
        }

        public Regex ValuePattern
        {
            get => m_valuePattern;
            set
            {
                // Regex does not override Equals, so two instances built from the same pattern
                // still count as a change and trigger a recheck.
                if (!Equals(m_valuePattern, value))
                {
                    m_valuePattern = value;
                    firePropertyChangedEvent(m_valuePatternArgs);

                    CheckForTextUpdate();
                }
            }
        }

        protected virtual void CheckForTextUpdate()
        {
            // Does nothing while any of the three is missing or Text is empty. Example: pattern
            // ^\d+$, Text "abc" and Items "10", "20" set Text to "10"; Text "42" stays and its
            // change event is raised again so bindings re-read it. An empty Items list sets Text
            // to null.
            if (Items != null && ValuePattern != null && !String.IsNullOrEmpty(Text))
            {
                if (ValuePattern.IsMatch(Text))
                    firePropertyChangedEvent(m_textArgs);
                else
                    forceTextUpdate(Items.FirstOrDefault());
            }
        }

        protected void forceTextUpdate(string value)
        {
            m_text = value;

            firePropertyChangedEvent(m_textArgs);
        }
    }
}
