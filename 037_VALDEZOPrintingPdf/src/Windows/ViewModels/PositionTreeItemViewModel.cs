/*
 * Shows one IPosition as a leaf in the check-box tree and keeps its IsChecked in step with the
 * DialogModel's Positions collection in both directions. Checking or unchecking adds the position
 * to that collection or removes it, and every change to the collection sets IsChecked again from
 * whether the collection contains the position. The setter raises an event only on a real change,
 * so the round trip settles after one pass instead of looping.
 */
using VALDEZO.Contracts;
using VALDEZO.Printing.Pdf.Model;
using VALDEZO.Printing.Pdf.Windows.Providers;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Media;
using static FentaVan.Extensions.EventExtensions;
using static FentaVan.Extensions.GuardExtensions;
using static FentaVan.Extensions.ServiceContainerExtensions;

namespace VALDEZO.Printing.Pdf.Windows.ViewModels
{
    internal class PositionTreeItemViewModel :
        TreeItemViewModel
    {
        public PositionTreeItemViewModel(IPosition position, IServiceProvider serviceProvider)
        {
            m_position = position.ThrowIfNull(nameof(position));
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
            Icon = ImageSourceProvider.GetImageSource(this);

            // Every leaf subscribes to the same shared collection, so each change is checked by
            // every leaf, not only the one whose position changed.
            m_serviceProvider.GetService<DialogModel>().Positions.CollectionChanged += OnPositionCollectionChanged;
        }
        public IPosition Position => m_position;


        public bool IsChecked
        {
            get => m_isChecked;
            set
            {
                if(!Equals(m_isChecked, value))
                {
                    m_isChecked = value;
                    firePropertyChangedEvent(m_isCheckedArgs);
                }
            }
        }

        public ImageSource Icon
        {
            get => m_icon;
            set
            {
                if(!ReferenceEquals(m_icon, value))
                {
                    m_icon = value;
                    firePropertyChangedEvent(m_iconArgs);
                }
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(sender, e);
            if (ReferenceEquals(e,m_isCheckedArgs))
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
            var positionList = m_serviceProvider.GetService<DialogModel>().Positions;

            // The Contains checks stop duplicates from being added and removals from failing. Each
            // Add or Remove raises CollectionChanged, and this leaf's handler then sets the same
            // value again, which raises no further event.
            if (IsChecked && !positionList.Contains(Position))
            {
                positionList.Add(Position);
            }
            else if (!IsChecked && positionList.Contains(Position))
            {
                positionList.Remove(Position);
            }
        }

        private void OnPositionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var positionList = m_serviceProvider.GetService<DialogModel>().Positions;

            // This also updates the parent component nodes, because the IsChecked change runs
            // OnIsCheckedChanged, which finds the collection already agrees and does nothing.
            IsChecked = positionList.Contains(Position);
        }

        private static readonly PropertyChangedEventArgs m_isCheckedArgs = CreatePropertyChangedArgs<PositionTreeItemViewModel>(o => o.IsChecked);
        private static readonly PropertyChangedEventArgs m_iconArgs = CreatePropertyChangedArgs<PositionTreeItemViewModel>(o => o.Icon);

        private readonly IPosition m_position;
        private readonly IServiceProvider m_serviceProvider;

        private bool m_isChecked;
        private ImageSource m_icon;
    }
}
