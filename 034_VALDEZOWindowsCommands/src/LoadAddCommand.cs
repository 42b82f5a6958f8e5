/*
 * Adds a new point load to the loads of the position that the view controller currently shows. The
 * command attaches itself to the controller as a view and takes the controller's model as an
 * IPosition. It refreshes that reference when the model changes, and each change of the tracked
 * position raises CanExecuteChanged. Execute asks the factory service for a characteristic or a
 * design load, according to the position's load type.
 */
using SellaVia.Common;
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.Windows.Commands
{
    internal class LoadAddCommand : CommandBase, IView
    {
        #region Fields

        private VALDEZO.Contracts.IViewController m_viewController;
        private IPosition m_position;

        #endregion Fields

        #region Ctors

        public LoadAddCommand()
        {
            ViewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            FactoryService = ApplicationServices.getService<IFactoryService>();
        }

        #endregion Ctors

        #region Properties

        private VALDEZO.Contracts.IViewController ViewController
        {
            get { return m_viewController; }
            set
            {
                // Swapping controllers detaches from the old one first, so this command never
                // listens to two at once. It then re-reads the position from the new controller.
                if (ViewController != value)
                {
                    if (ViewController != null)
                        ViewController.Detach(this);

                    m_viewController = value;

                    if (ViewController != null)
                    {
                        ViewController.Attach(this);
                        Position = ViewController.Model as IPosition;
                    }
                }
            }
        }

        private IFactoryService FactoryService { get; set; }

        private IPosition Position
        {
            get { return m_position; }
            set
            {
                if (Position != value)
                {
                    m_position = value;
                    fireCanExecuteChanged();
                }
            }
        }
        #endregion Properties

        #region Methods

        #region ICommand members

        public override bool CanExecute(object parameter)
        {
            // Needs both the factory and a current position. A model that is not an IPosition
            // leaves Position null and disables the command.
            return FactoryService != null && Position != null;
        }

        public override void Execute(object parameter)
        {
            Position.Loads.Pointloads.Add(createDesignLoad());
        }

        #endregion ICommand members

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the IModel property name triggers a refresh; other model changes leave the
            // position as it is.
            if (string.Equals(e.PropertyName, "IModel"))
                Position = ViewController.Model as IPosition;
        }
        #endregion Methods

        #region Helper
        private IDesignLoad createDesignLoad()
        {
            // Any load type other than characteristic falls through to a design load.
            if (Position.Loads.LoadType == ELoadType.characteristic)
            {
                return FactoryService.createCharacteristicLoad();
            }

            return FactoryService.createDesignLoad();
        }

        #endregion Helper
    }
}
