/*
 * Wraps a sequence in a CollectionViewSource and makes the selected element the view's current
 * item, or the first element when the selection is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace VALDEZO.ViewModel
{
	public static class CollectionViewExtension
	{
		public static CollectionViewSource CreateCollectionViewSource<T>(this IEnumerable<T> source, T selected)
		{
			CollectionViewSource viewSource = new CollectionViewSource { Source = source };

			if (viewSource.View != null)
			{
				if (source.Contains(selected))
				{
					viewSource.View.MoveCurrentTo(selected);
				}
				else if (source.Count() > 0)
				{
					viewSource.View.MoveCurrentToFirst();
				}
			}

			return viewSource;
		}
	}
}
