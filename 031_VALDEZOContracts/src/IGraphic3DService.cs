/*
 * 3D graphics service offering the WPF view and a factory for image providers. These providers
 * render the whole graphic, the slab and rail, or one bracket as a System.Drawing image at a
 * requested size.
 */
using SellaVia.Common;
using System.ComponentModel;
using System.Windows.Controls;

namespace VALDEZO.Contracts
{
    public interface IGraphic3DService : INotifyPropertyChanged, IService
    {
        UserControl View3D { get; }
        IImageProvider3D CreateImageProvider();
    }

    /// <summary>
    /// IDisposable, so each provider from CreateImageProvider is disposed by its caller once its
    /// images are taken.
    /// </summary>
    public interface IImageProvider3D : System.IDisposable
    {
        System.Drawing.Image GetGraphicAsImage(System.Drawing.Size size);
        System.Drawing.Image GetGraphicFromSlabAndRailAsImage(System.Drawing.Size size);
        System.Drawing.Image GetGraphicFromBracketAsImage(System.Drawing.Size size, int bracketNumber);
    }
}
