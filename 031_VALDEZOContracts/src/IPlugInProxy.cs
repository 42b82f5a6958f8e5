/*
 * Describes a plug-in by id, name and image, and gives access to the IPlugIn itself.
 */
using SellaVia.Common;
using System.Drawing;

namespace VALDEZO.Contracts
{
    public interface IPlugInProxy
    {
        string Id { get; }
        Image Image { get; }
        string Name { get; }
        IPlugIn PlugIn { get; }
    }
}
