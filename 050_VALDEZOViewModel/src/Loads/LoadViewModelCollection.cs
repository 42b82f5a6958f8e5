/*
 * Wraps each IDesignLoad in a LoadViewModel and numbers the rows from 1 in the order they are
 * added. LoadListControlViewModel builds a new collection for each source change instead of
 * editing an existing one.
 */
using VALDEZO.Contracts;
using System;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.Loads
{
    class LoadViewModelCollection : ViewModelCollection<LoadViewModel>
    {
        #region Constructors

        public LoadViewModelCollection() { }
        public LoadViewModelCollection(IEnumerable<IDesignLoad> loads)
        {
            this.AddRange(loads);
        }

        #endregion Constructors

        #region Public Methods

        public void Add(IDesignLoad load)
        {
            // Count is read before base.Add, so the first load gets 1 and the third gets 3.
            base.Add(new LoadViewModel(load)
            {
                VisualIndex = this.Count + 1,
            });
        }

        public void AddRange(IEnumerable<IDesignLoad> loads)
        {
            if (loads == null)
                throw new ArgumentNullException("loads");

            foreach (var item in loads)
                this.Add(item);
        }

        #endregion
    }
}
