/*
 * Exposes the currently selected rail, with change notification through INotifyPropertyChanged.
 */
using System.ComponentModel;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Selection
{
    public interface ISelectionProvider : INotifyPropertyChanged
    {
        #region Properties

        IRail SelectedItem { get; }

        #endregion Properties
    }
}
