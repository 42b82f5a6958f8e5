/*
 * Holds child IComposite entries, which may themselves be composites, forming a tree.
 */
using System.Collections.Generic;
using FentaVan.Documents;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class Composite : VALDEZO.Contracts.IComposite
    {
        private List<VALDEZO.Contracts.IComposite> items = new List<VALDEZO.Contracts.IComposite>();
        public Composite()
        {
            
        }

        public List<VALDEZO.Contracts.IComposite> Items
        {
            get
            {
                // Returns the live list, so callers change the children directly.
                return items;
            }
        }
    }
}
