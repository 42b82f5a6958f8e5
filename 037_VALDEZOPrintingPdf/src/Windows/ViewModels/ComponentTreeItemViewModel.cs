/*
 * Builds one node of a check-box tree over a StructureComponent. The constructor recursively
 * creates nodes for sub-components and then leaves for positions, and adds up the positions below
 * the node. Its three-state IsChecked comes from how many leaf positions below are checked
 * compared with that total, and it is recomputed each time the DialogModel's Positions collection
 * changes. Setting the node to true or false pushes the value down to its children, and the leaves
 * write it through to that collection; null pushes nothing.
 */
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Printing.Pdf.Model;
using VALDEZO.Printing.Pdf.Windows.Providers;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using static FentaVan.Extensions.EventExtensions;
using static FentaVan.Extensions.GuardExtensions;
using static FentaVan.Extensions.ServiceContainerExtensions;
using RessourcesTreeView = VALDEZO.MergedPrinting.Ressources.TreeViewRessource;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    internal class ComponentTreeItemViewModel :
        TreeItemViewModel
    {
        public ComponentTreeItemViewModel(StructureComponent component,
            IServiceProvider serviceProvider) :
            base()
        {
            m_component = component.ThrowIfNull(nameof(component));
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));

            // Children are built, and subscribe to the collection, before this node subscribes.
            // Handlers run in subscription order, so when this node recounts, its leaves have
            // already updated.
            RefreshLeafs();

            // A component with no parent is the root and is labelled with the resource text for
            // positions.
            if (component.Parent == null)
            {
                Name = RessourcesTreeView.Positions;
            }
            else
            {
                Name = Component.Text;
            }
            Icon = ImageSourceProvider.GetImageSource(this);

            m_serviceProvider.GetService<DialogModel>().Positions.CollectionChanged += OnPositionCollectionChanged;
            // Called once with null arguments to set the starting check state from the
            // collection's current contents; the handler does not read its arguments.
            OnPositionCollectionChanged(null, null);
        }

        public StructureComponent Component => m_component;

        /// <summary>
        /// Null means only some of the positions below are checked.
        /// </summary>
        public bool? IsChecked
        {
            get => m_isChecked;
            set
            {
                // Lifted comparison on bool?: two nulls count as equal, so no event is raised.
                if( m_isChecked != value)
                {
                    m_isChecked = value;
                    firePropertyChangedEvent(m_isCheckedArgs);
                }
            }
        }

        public string Name
        {
            get=>m_name;
            set
            {
                if(!string.Equals(m_name, value))
                {
                    m_name = value;
                    firePropertyChangedEvent(m_nameArgs);
                }
            }
        }

        public ImageSource Icon
        {
            get => m_icon;
            set
            {
                if (!ReferenceEquals(m_icon, value))
                {
                    m_icon = value;
                    firePropertyChangedEvent(m_iconArgs);
                }
            }
        }

        internal int PositionCount { get; private set; }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(sender, e);
            // This matches only events raised with the cached args instance, which is the instance
            // the IsChecked setter passes.
            if(ReferenceEquals(e, m_isCheckedArgs))
            {
                OnIsCheckedChanged();
            }
        }

        protected override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            Icon = ImageSourceProvider.GetImageSource(this);
        }

        protected void OnIsCheckedChanged()
        {
            // The partial state (null) is derived from the children, so it is not pushed down.
            // Otherwise it would wipe out their mixed selection.
            if(IsChecked.HasValue)
            {
                var isChecked = IsChecked.Value;
                foreach (var child in Children.OfType<ComponentTreeItemViewModel>())
                {
                    child.IsChecked = isChecked;
                }

                foreach( var child in Children.OfType<PositionTreeItemViewModel>())
                {
                    child.IsChecked = isChecked;
                }
            }
        }



        /// <summary>
        /// Example: with a PositionCount of 3, two checked leaves give null, three give true and
        /// none gives false. A component with no positions below it has 0 == 0 and so shows as
        /// checked.
        /// </summary>
        private void OnPositionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int checkedChildCount = countCheckedChild(this);

            if (checkedChildCount == PositionCount)
            {
                IsChecked = true;
            }
            else if (checkedChildCount > 0)
            {
                IsChecked = null;
            }
            else
            {
                IsChecked = false;
            }
        }

        /// <summary>
        /// Component nodes add up their children recursively, a checked position leaf counts 1, and
        /// any other node counts 0.
        /// </summary>
        private int countCheckedChild(TreeItemViewModel obj)
        {
            int checkedChildCount = 0;
            if( obj is ComponentTreeItemViewModel)
            {
                foreach (var item in obj.Children)
                {
                    checkedChildCount += countCheckedChild(item);
                }
            }
            else if( obj is PositionTreeItemViewModel && ((PositionTreeItemViewModel)obj).IsChecked)
            {
                checkedChildCount++;
            }
            return checkedChildCount;
        }

        /// <summary>
        /// Aktualisiert die Liste der Untergruppierungsblätter.
        /// </summary>
        private void RefreshLeafs()
        {
            // The count includes nested positions. Example: one sub-component holding 2 positions
            // plus 1 direct position gives 3. Sub-components are added to Children before direct
            // positions.
            PositionCount = 0;
            Children.Clear();
            // Subcomponent Add
            foreach (var subcomponent in m_component.List.OfType<StructureComponent>())
            {
                var structComponent = new ComponentTreeItemViewModel(subcomponent, m_serviceProvider);
                PositionCount += structComponent.PositionCount;
                Children.Add(structComponent);
            }

            // Position Add
            foreach (var position in m_component.List.OfType<IPosition>())
            {
                var positionItem = new PositionTreeItemViewModel(position, m_serviceProvider);
                ++PositionCount;
                Children.Add(positionItem);
            }
        }

        private static readonly PropertyChangedEventArgs m_isCheckedArgs = CreatePropertyChangedArgs<ComponentTreeItemViewModel>(o => o.IsChecked);
        private static readonly PropertyChangedEventArgs m_nameArgs = CreatePropertyChangedArgs<ComponentTreeItemViewModel>(o => o.Name);
        private static readonly PropertyChangedEventArgs m_iconArgs = CreatePropertyChangedArgs<ComponentTreeItemViewModel>(o => o.Icon);

        private readonly StructureComponent m_component;
        private readonly IServiceProvider m_serviceProvider;

        private bool? m_isChecked;
        private string m_name;
        private ImageSource m_icon;
    }
}
