/*
 * Tracks which position, if any, the view controller is currently showing. The constructor
 * subscribes weakly to the controller's IModel notifications and reads the initial model. Each
 * later notification recomputes Position, which is null whenever the model is absent or is not a
 * position. A Position change is raised only when the reference differs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FentaVan.Extensions;
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Bolt.Providers
{
    internal sealed class PositionProvider : NotifyPropertyChanged, IWeakEventListener
    {
        private static readonly PropertyChangedEventArgs m_positionArgs =
            new PropertyChangedEventArgs("Position");
        private IPosition m_position;

        public PositionProvider(IApplicationService serviceContainer)
        {
            VALDEZO.Contracts.IViewController viewController = serviceContainer.ThrowIfNull(nameof(serviceContainer)).GetService<VALDEZO.Contracts.IViewController>();
            if (viewController == null)
            {
                // A missing view controller is rejected at construction, so the initial read below
                // always has a controller.
                throw new ArgumentException();
            }

            // Weak subscription, so the view controller does not keep this provider alive.
            PropertyChangedEventManager.AddListener(viewController, this, "IModel");

            Position = GetPosition(viewController);
        }

        public IPosition Position
        {
            get => m_position;
            private set
            {
                if (m_position != value)
                {
                    m_position = value;
                    firePropertyChanged(m_positionArgs);
                }
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                switch (((PropertyChangedEventArgs) e).PropertyName)
                {
                    case "":
                    case "IModel":
                        Position = GetPosition((VALDEZO.Contracts.IViewController) sender);
                        return true;
                }
            }

            return false;
        }

        private IPosition GetPosition(VALDEZO.Contracts.IViewController viewController)
        {
            IModel model = viewController.Model;
            // Looks the interface up by full name on the model's runtime type; passing false makes
            // the name match case-sensitive.
            if (model != null && model.GetType().GetInterface(typeof(IPosition).FullName, false) != null)
            {
                return (IPosition) model;
            }

            return null;
        }
    }
}
