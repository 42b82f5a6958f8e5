/*
 * Adds lookup by the wrapped concrete's Name to the generic provider collection, alongside the
 * base lookup by object.
 */
using System;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    internal class ImageTextConcreteProviderCollection : ImageTextObjectProviderCollection<IConcrete>
    {
        public ImageTextConcreteProviderCollection()
        {
        }

        /// <summary>
        /// Name.Equals is case-sensitive; an entry whose Object or Name is null throws.
        /// </summary>
        public new bool Constains(string name)
        {
            foreach(var itemViewModel in this)
            {
                if(itemViewModel.Object.Name.Equals(name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The first match wins when names repeat; returns -1 when none match.
        /// </summary>
        public new int IndexOf(string name)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if(this[i].Object.Name.Equals(name))
                    return i;
            }

            return -1;
        }
    }
}
