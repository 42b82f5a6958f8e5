/*
 * Window-level view model that adds content, title and icon to the visible and enabled state
 * inherited from AbstractControlViewModel. Each setter compares the new value with the stored one,
 * stores it, and raises the inherited firePropertyChangedEvent with event arguments built from an
 * expression naming the property, so assigning an equal value raises nothing.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;


namespace FentaVan.Windows.ViewModels {

    public abstract class AbstractWindowViewModel : AbstractControlViewModel, IContentViewModel {



        #region IContentViewModel

        private object m_content;


        public object Content {
            get { return this.m_content; }
            set {
                if (!Equals(this.m_content, value)) {
                    this.m_content = value;
                    this.firePropertyChangedEvent(m_contentArgs);
                }
            }
        }


        /// <summary>
        /// Created once when the type initializes and reused for every Content change, shared by
        /// all instances.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_contentArgs = ((Expression<Func<AbstractWindowViewModel, object>>)(o => o.Content)).CreatePropertyChangedArgs();


        #endregion

        private string m_title;


        public string Title
        {
            get { return this.m_title; }
            set
            {
                // string.Equals is ordinal and accepts nulls, so null and an empty title count as
                // different and switching between them raises a notification.
                if (!string.Equals(this.m_title, value))
                {
                    this.m_title = value;
                    this.firePropertyChangedEvent(m_titleArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_titleArgs = ((Expression<Func<AbstractWindowViewModel, object>>)(o => o.Title)).CreatePropertyChangedArgs();



        private object m_icon;


        public object Icon
        {
            get { return this.m_icon; }
            set
            {
                if (!Equals(this.m_icon, value))
                {
                    this.m_icon = value;
                    this.firePropertyChangedEvent(m_iconArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_iconArgs = ((Expression<Func<AbstractWindowViewModel, object>>)(o => o.Icon)).CreatePropertyChangedArgs();
    }


}
