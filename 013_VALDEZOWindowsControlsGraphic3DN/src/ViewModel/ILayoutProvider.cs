/*
 * Exposes an Eyeshot Model as Layout and raises property change notifications.
 */
using devDept.Eyeshot;
using System.ComponentModel;

namespace VALDEZO.Windows.Controls.Graphic3D.New.ViewModel
{
    public interface ILayoutProvider : INotifyPropertyChanged
    {
        Model Layout { get; }
    }
}
