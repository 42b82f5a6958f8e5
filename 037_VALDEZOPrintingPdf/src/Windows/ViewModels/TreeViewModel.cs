/*
 * Backs the wizard page where the structure to print is picked. Items holds the top-level tree
 * nodes, and the Select all and Select none buttons check or uncheck the component nodes among
 * them. The service-provider constructor loads the data element service's root component as the
 * single item and checks it at once. The three properties raise PropertyChanged with cached event
 * args, and only when a different reference is assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using FentaVan.Extensions;
using FentaVan.WPF.Controls;
using FentaVan.Windows.ViewModels;

using SellaVia.Common;

using VALDEZO.Contracts;
using VALDEZO.Printing.Pdf.Windows.ViewModels;
using VALDEZO.MergedPrinting.Ressources;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    public class TreeViewModel : FentaVan.Windows.ViewModels.AbstractControlViewModel
    {
        /// <summary>
        /// Leaves Items empty and the service provider null; the parameterless WizardViewModel
        /// constructor builds its page this way.
        /// </summary>
        public TreeViewModel()
        {
            this.Items = new ObservableCollection<TreeItemViewModel>();

            this.SelectAll = new ButtonViewModel()
            {
                Content = TreeViewRessource.SelectAll,
                Command = new DelegateCommand(selectAll)
            };
            this.SelectNone = new ButtonViewModel()
            {
                Content = TreeViewRessource.SelectNone,
                Command = new DelegateCommand(selectNone)
            };
        }

        public TreeViewModel(IServiceProvider serviceProvider) : this()
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));

            // Load System Structure
            ComponentTreeItemViewModel root = new ComponentTreeItemViewModel(m_serviceProvider.GetService<IDataElementService>().Root.RootComponent, serviceProvider);
            // Only the root is added here; any nested nodes come from ComponentTreeItemViewModel.
            this.Items.Add(root);

            // The root starts checked, the same state that Select all produces.
            selectAll(null);
        }

        #region Propreties

        public ObservableCollection<TreeItemViewModel> Items
        {
            get
            {
                return this.m_items;
            }
            set
            {
                // Compares references, so assigning the same collection raises nothing, while a
                // new collection raises a change for Items so that bound views pick it up.
                if (this.m_items != value)
                {
                    this.m_items = value;
                    this.firePropertyChangedEvent(m_itemsArgs);
                }
            }
        }

        public ButtonViewModel SelectAll
        {
            get
            {
                return this.m_selectAll;
            }
            set
            {
                if (this.m_selectAll != value)
                {
                    this.m_selectAll = value;
                    this.firePropertyChangedEvent(m_selectAllArgs);
                }
            }
        }

        public ButtonViewModel SelectNone
        {
            get
            {
                return this.m_selectNone;
            }
            set
            {
                if (this.m_selectNone != value)
                {
                    this.m_selectNone = value;
                    this.firePropertyChangedEvent(m_selectNoneArgs);
                }
            }
        }
        
        #endregion

        #region Member

        private void selectAll(object parameter)
        {
            // Only the top-level entries of Items are visited, and OfType skips non-component
            // items; what happens to nested nodes depends on how ComponentTreeItemViewModel
            // handles IsChecked. The command parameter is ignored.
            foreach (ComponentTreeItemViewModel node in this.Items.OfType<ComponentTreeItemViewModel>())
                node.IsChecked = true;
        }

        private void selectNone(object parameter)
        {
            foreach (ComponentTreeItemViewModel node in this.Items.OfType<ComponentTreeItemViewModel>())
                node.IsChecked = false;
        }


        #endregion

        #region Member Attributes

        private readonly IServiceProvider m_serviceProvider;

        private ObservableCollection<TreeItemViewModel> m_items;
        private ButtonViewModel m_selectAll;
        private ButtonViewModel m_selectNone;

        /// <summary>
        /// Built once from an expression, so each notification reuses the same args and the
        /// property name follows renames.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_itemsArgs = EventExtensions.CreatePropertyChangedArgs<TreeViewModel>(o => o.Items);
        private static readonly PropertyChangedEventArgs m_selectAllArgs = EventExtensions.CreatePropertyChangedArgs<TreeViewModel>(o => o.SelectAll);
        private static readonly PropertyChangedEventArgs m_selectNoneArgs = EventExtensions.CreatePropertyChangedArgs<TreeViewModel>(o => o.SelectNone);
        #endregion

    }
}
