/*
 * Observable list that owns its view models: Dispose disposes every item and then empties the
 * list.
 */
using System;
using System.Collections.ObjectModel;
using VALDEZO.Contracts;


namespace VALDEZO.ViewModel
{
    internal class ViewModelCollection<ViewModelType> : ObservableCollection<ViewModelType>, IDisposable
        where ViewModelType : IViewModel
    {
        public ViewModelCollection()
        {
        }

        public void Dispose()
        {
            using(var enumrator = this.GetEnumerator())
            {
                while(enumrator.MoveNext())
                    enumrator.Current.Dispose();
            }
            // Clearing comes after the loop because changing the collection during enumeration
            // would invalidate the enumerator.
            this.Clear();
        }
    }
}
