/*
 * Exposes the currently selected bolt, and its INotifyPropertyChanged base lets implementers
 * notify listeners of property changes.
 */
using System.ComponentModel;

namespace VALDEZO.Project.Bolt.Selection
{
    public interface ISelectionProvider : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// 取得目前選擇的螺栓。
        /// </summary>
        /// <value>
        /// 目前選擇的螺栓。
        /// </value>
        VALDEZO.Contracts.IBolt SelectedItem { get; }

        #endregion
    }
}
