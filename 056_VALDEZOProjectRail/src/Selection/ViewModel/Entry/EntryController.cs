/*
 * View model for one rail entry in a combo box. It shows the rail's name and a background that
 * depends on the profile in its header, and it hands validation results to a header icon and a
 * tool tip. Setting Content moves a weak collection-change listener from the old rail's Bolts
 * collection to the new one, so bolt changes and content changes both run OnContentChanged. That
 * method validates the rail only while the rail is part of the rail provider's Rails. Otherwise it
 * disposes and clears the contexts held by the icon controller and the tool tip.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Selection.ViewModel.Entry
{
    internal sealed class EntryController :AbstractComboBoxItemViewModel, IWeakEventListener
    {
        #region Fields

        private static readonly PropertyChangedEventArgs m_validationContextArgs =
            new PropertyChangedEventArgs("ValidationContext");

        /// <summary>
        /// Used on every content refresh to look up the validation service and the rail provider.
        /// </summary>
        private readonly IApplicationService m_serviceContainer;

        private readonly EntryHeader m_header;

        private readonly EntryToolTips m_toolTip;

        private readonly EntryHeaderIconController m_headerIconController;

        #endregion Fields

        #region Constructors

        public EntryController(IApplicationService serviceContainer)
        {
            m_serviceContainer = serviceContainer.ThrowIfNull("serviceContainer");

            m_header = new EntryHeader();
            // The icon controller receives the same header instance that the Header property
            // returns.
            m_headerIconController = new EntryHeaderIconController(m_header);
            m_toolTip = new EntryToolTips();
        }

        #endregion Constructors

        #region Properties

        public new IRail Content
        {
            get { return (IRail) base.Content; }
            set
            {
                if (!Equals(Content, value))
                {
                    // The listener is detached before the base content changes, while Content
                    // still refers to the old rail. Bolts is observed only when its runtime type
                    // implements INotifyCollectionChanged.
                    if (Content != null &&
                        Content.Bolts != null &&
                        typeof (INotifyCollectionChanged).IsAssignableFrom(Content.Bolts.GetType()))
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged) Content.Bolts, this);
                    }
                    base.Content = value;
                    // The check runs again against the new rail, so a rail whose Bolts is null or
                    // does not notify gets no listener.
                    if (Content != null &&
                        Content.Bolts != null &&
                        typeof (INotifyCollectionChanged).IsAssignableFrom(Content.Bolts.GetType()))
                    {
                        CollectionChangedEventManager.AddListener((INotifyCollectionChanged) Content.Bolts, this);
                    }
                    OnContentChanged();
                }
            }
        }

        public EntryHeader Header
        {
            get { return m_header; }
        }

        public EntryToolTips ToolTip
        {
            get { return m_toolTip; }
        }

        #endregion Properties

        #region Methods

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only collection events from the current rail's Bolts trigger a refresh. Events still
            // arriving from a former rail's collection return false.
            if (typeof (CollectionChangedEventManager).IsAssignableFrom(managerType)
                && sender == Content.Bolts)
            {
                OnContentChanged();
                return true;
            }
            return false;
        }

        private void OnContentChanged()
        {
            var content = Content;
            // With no content the header text is emptied, but the background keeps its previous
            // brush.
            if (content == null)
                Header.Header = string.Empty;
            else
            {
                Header.Header = content.Name;
                // Toothed profiles get a pale goldenrod background; every other profile type is
                // white.
                Header.Background = Content.Profile.ProfileType != ERailProfileType.Toothed ? Brushes.White : Brushes.PaleGoldenrod; 
            }

            var validationService = m_serviceContainer.GetService<IRailProviderValidationService>();
            // Membership is checked against the provider's current Rails. An entry whose rail is
            // not in the provider gets its validation contexts disposed and cleared.
            if (m_serviceContainer.GetService<IRailProvider>().Rails.Contains<IRail>(Content))
            {
                // Wrapping the single rail in DummyRailProvider runs provider-level validation for
                // just this rail. If no validation service is registered, the null-conditional
                // call yields null, which clears both consumers.
                var validationContext = validationService?.GetValidation(
                    new DummyRailProvider(Content), m_serviceContainer);
                // The icon controller and the tool tip share one context instance.
                m_headerIconController.ValidationContext = validationContext;
                m_toolTip.ValidationContext = validationContext;
            }
            else
            {
                // Each holder's context is disposed before its reference is dropped. The two
                // checks are separate because either holder may already be null.
                if (m_headerIconController.ValidationContext != null)
                {
                    m_headerIconController.ValidationContext.Dispose();
                    m_headerIconController.ValidationContext = null;
                }
                if (m_toolTip.ValidationContext != null)
                {
                    m_toolTip.ValidationContext.Dispose();
                    m_toolTip.ValidationContext = null;
                }
            }
        }

        #endregion Methods

        #region Member classes

        /// <summary>
        /// Minimal IRailProvider that exposes exactly one rail and serves only as input to the
        /// validation service. Its load callback throws and its Dispose does nothing.
        /// </summary>
        private class DummyRailProvider : NotifyPropertyChanged, IRailProvider
        {
            #region Fields

            private readonly IEnumerable<IRail> m_rails;

            #endregion Fields

            #region Constructors

            public DummyRailProvider(IRail rail)
            {
                m_rails = new IRail[]
                          {
                              rail
                          };
            }

            #endregion Constructors

            #region Properties

            public IEnumerable<IRail> Rails
            {
                get { return m_rails; }
            }

            #endregion Properties

            public void OnApplicationServiceLoadFinished(IApplicationService sender)
            {
                throw new NotSupportedException();
            }

            #region IService Members

            public string Name => GetType().FullName;

            #endregion

            public void Dispose()
            {
            }
        }

        #endregion Member classes
    }
}
