/*
 * Reports whether the docking pane with the given name is visible.
 */
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IDockingService:IService
    {
        bool IsPaneVisible(string paneName);
    }
}
