/*
 * Supplies an already opened stream holding a layout.
 */
using System.IO;

namespace VALDEZO.Windows.Docking.Config
{
    public interface ILayoutStreamProvider
    {
        Stream LayoutStream { get; }
    }
}
