/*
 * Lets selectors register with and leave a shared-selection collection view.
 */
using System.Windows.Controls.Primitives;

namespace FentaVan.WPF.Controls.MultiSelect
{
    public interface IMultiSelectCollectionView
    {
        void AddControl(Selector selector);

        void RemoveControl(Selector selector);
    }
}
