/*
 * Drives a two-page wizard, tree selection then print options, through an ICollectionView whose
 * current item is the page shown. Back and Next move the current item, and Next is shown only
 * while a later page exists. A one-way binding keeps Ok visible exactly when Next is hidden, and
 * Ok sets DialogResult on the Wizard window and closes it. The parameterless constructor sets up
 * buttons and bindings; the service-provider constructor runs it first, then swaps in pages built
 * with services and starts tracking page changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Bindings.Storage;
using FentaVan.Windows.ViewModels;
using FentaVan.Bindings;

using SellaVia.Common;
using SellaVia.Data;

using VALDEZO.Printing.Pdf.Windows.ViewModels;
using VALDEZO.Printing.Pdf.Properties;
using VALDEZO.Contracts;
using VALDEZO.MergedPrinting.Ressources;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    internal class WizardViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel
    {
        public WizardViewModel()
        {
            m_bindings = new BindingCollection();

            // These pages are built without services. The service-provider constructor replaces
            // this view, so only a WizardViewModel made without arguments keeps it.
            m_view = CollectionViewSource.GetDefaultView(new object[]
            {
                new TreeViewModel(),
                new PrintOptionViewModel()
            });

            m_cancel = new ButtonViewModel()
            {
                Content = WizardRessource.Cancel,
                IsCancel = true,
            };

            m_back = new ButtonViewModel()
            {
                Content = WizardRessource.Back,
                Command = new DelegateCommand(NavigatePrevious, CanNavigatePrevious)
            };

            m_next = new ButtonViewModel()
            {
                Content = WizardRessource.Next,
                Command = new DelegateCommand(NavigateNext, CanNavigateNext)
            };

            m_ok = new ButtonViewModel()
            {
                Content = WizardRessource.Finished,
                IsDefault = true,
                Command = new DelegateCommand(Finish)
            };

            // Ok.IsVisible follows the negation of Next.IsVisible, so setting Next's visibility in
            // OnCurrentChanged also toggles Ok.
            m_bindings.AddOneWay(() => Next.IsVisible, () => Ok.IsVisible, isVisible => !isVisible, false);

            // Pushes the initial values through the active bindings, since no source change has
            // fired yet.
            foreach (IBindingNode node in m_bindings.Where(b => b.Mode == FentaVan.Bindings.BindingMode.Actived))
                node.ForceTargetUpdate();
        }

        public WizardViewModel(IServiceProvider serviceProvider) : this()
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));

            m_view = CollectionViewSource.GetDefaultView(new object[]
            {
                new TreeViewModel(serviceProvider),
                new PrintOptionViewModel(serviceProvider)
            });

            // CurrentChanged fires only on later moves. The handler is therefore called once by
            // hand when the view already has a current page, which sets the buttons for the first
            // page.
            m_view.CurrentChanged += OnCurrentChanged;

            if (m_view.CurrentItem != null)
                OnCurrentChanged(m_view, EventArgs.Empty);
        }

        public String Title
        {
            get
            {
                return Resources.WizardTitle;
            }
        }
        public ICollectionView View
        {
            get
            {
                return m_view;
            }
        }

        public ButtonViewModel Cancel
        {
            get
            {
                return m_cancel;
            }
        }

        public ButtonViewModel Back
        {
            get
            {
                return m_back;
            }
        }

        public ButtonViewModel Next
        {
            get
            {
                return m_next;
            }
        }

        public ButtonViewModel Ok
        {
            get
            {
                return m_ok;
            }
        }

        private void OnCurrentChanged(object sender, EventArgs e)
        {
            Next.IsVisible = CanNavigateNext(null);
        }

        private bool CanNavigatePrevious(object parameter)
        {
            // False on the first page, so Back is disabled there.
            return (View.CurrentPosition > 0);
        }

        private void NavigatePrevious(object parameter)
        {
            View.MoveCurrentToPrevious();
        }

        private bool CanNavigateNext(object parameter)
        {
            // With two pages the count is 2. On page 0 the test is 0 < 1, so Next is available; on
            // page 1 it is 1 < 1, so Next hides and Ok shows.
            return (View.CurrentPosition < View.Cast<object>().Count() - 1);
        }

        private void NavigateNext(object parameter)
        {
            View.MoveCurrentToNext();
        }

        private void Finish(object parameter)
        {
            // Looks up the Wizard window through the service provider; when none is registered,
            // the button does nothing.
            var window = m_serviceProvider.GetService<Wizard>();
            if (window != null)
            {
                window.DialogResult = true;
                window.Close();
            }
        }

        #region Member Attributes

        private readonly IServiceProvider m_serviceProvider;
        private readonly BindingCollection m_bindings;

        private readonly ICollectionView m_view;
        private readonly ButtonViewModel m_cancel;
        private readonly ButtonViewModel m_back;
        private readonly ButtonViewModel m_next;
        private readonly ButtonViewModel m_ok;

        #endregion
    }
}
