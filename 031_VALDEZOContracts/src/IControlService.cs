/*
 * Service contract that hands out three get-only WPF UserControls: a result control, a 3D view and
 * a 2D view.
 */
using SellaVia.Common;
using System.Windows.Controls;

namespace VALDEZO.Contracts
{
    public interface IControlService : IService
    {
        UserControl ResultControl { get; }
        UserControl View3D { get; }
        UserControl View2D { get; }
    }
}
