/*
 * Observable list of image/text providers that can also be searched by their wrapped object.
 */
using System;
using System.Collections.ObjectModel;

namespace VALDEZO.ViewModel
{
    public class ImageTextObjectProviderCollection<T> : ObservableCollection<ImageTextObjectProvider<T>>
    {
        public ImageTextObjectProviderCollection()
        {
        }

        /// <summary>
        /// Object.Equals copes with null on either side, so a null obj matches an entry whose
        /// Object is null.
        /// </summary>
        public bool Constains(T obj)
        {
            foreach(var itemViewModel in this)
            {
                if(Object.Equals(itemViewModel.Object, obj))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching index, or -1 when none match.
        /// </summary>
        public int IndexOf(T obj)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if(Object.Equals(this[i].Object, obj))
                    return i;
            }

            return -1;
        }
    }
}
