/*
 * Describes a menu entry by header text and click command, with property-change notifications.
 */
using System;
using SellaVia.Common;
using System.ComponentModel;

namespace VALDEZO.Windows.Docking.Controls
{
    public interface IMenuItem
        : INotifyPropertyChanged
    {
        String Header { get; }
        ICommand ClickCommand { get; }
    }
}
