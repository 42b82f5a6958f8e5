/*
 * Lets ToolBarCommand forward CanExecute and Execute to a view model.
 */
namespace VALDEZO.Windows.Controls.Graphic2D
{
    internal interface ICommandViewModel
    {
        bool CanExecute(object parameter);
        void Execute(object parameter);
    }
}
