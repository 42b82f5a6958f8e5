/*
 * Removes every point load from the position shown by the view controller. It follows the same
 * pattern as LoadAddCommand. It attaches to the controller as a view, tracks the controller's
 * model as an IPosition and refreshes it on an IModel property change. It raises CanExecuteChanged
 * whenever the tracked position changes.
 */
using SellaVia.Common;
using SellaVia.Data;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.ComponentModel;
using System.Windows;

namespace VALDEZO.Windows.Commands
{
    internal class LoadClearCommand : CommandBase, IView
    {
        #region Fields

        private VALDEZO.Contracts.IViewController m_viewController;
        private IPosition m_position;

        #endregion Fields

        #region Ctors

        public LoadClearCommand()
        {
            ViewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
        }

        #endregion Ctors

        #region Properties

        private VALDEZO.Contracts.IViewController ViewController
        {
            get { return m_viewController; }
            set
            {
                // Detaches from a previous controller before attaching to the new one, then
                // re-reads its model as the current position.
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
            // Enabled whenever a position is tracked, even if its point load list is already
            // empty.
            return Position != null;
        }

        public override void Execute(object parameter)
        {
            // Clears the whole point load list in one step; no confirmation is asked.
            Position.Loads.Pointloads.Clear();
        }

        #endregion ICommand members

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "IModel"))
                Position = ViewController.Model as IPosition;
        }
        #endregion Methods

    }
}
