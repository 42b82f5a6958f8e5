/*
 * Adds lookup by design code ID to the generic provider collection, alongside the base lookup by
 * object.
 */
using System;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    internal class ImageTextDesignCodeProviderCollection : ImageTextObjectProviderCollection<IDesignCode>
    {
        public ImageTextDesignCodeProviderCollection()
            : base()
        {
        }

        /// <summary>
        /// An entry whose Object is null throws here.
        /// </summary>
        public bool Constains(EDesignCode id)
        {
            foreach(var itemViewModel in this)
            {
                if(itemViewModel.Object.ID.Equals(id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The first match wins when IDs repeat; returns -1 when none match.
        /// </summary>
        public int IndexOf(EDesignCode id)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if(this[i].Object.ID.Equals(id))
                    return i;
            }

            return -1;
        }
    }
}
