/*
 * Keeps an observable list, a selected index and a selected item consistent as WPF dependency
 * properties. Every change of List, Index or SelectedItem passes through OnPropertyChanged, which
 * derives the other two values and raises IndexChanged, SelectedItemChanged and PropertyChanged.
 * Edits inside the list reach the same logic through CollectionChanged. DefaultIndex is the
 * fallback position when the selected item is not in the list. Reads and writes from another
 * thread are run on the object's dispatcher, and the caller waits for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace VALDEZO.ViewModel
{
    public class SelectableCollection<ItemType> : DependencyObject, INotifyPropertyChanged
    {
        #region Dependency properties
        public static readonly DependencyProperty ListProperty = DependencyProperty.Register("List"
            , typeof(ObservableCollection<ItemType>), typeof(SelectableCollection<ItemType>)
            , new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));
        /// <summary>
        /// validateIndex rejects negative values, so assigning -1 to Index throws an
        /// ArgumentException instead of storing it. All three properties share the one change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index"
            , typeof(int), typeof(SelectableCollection<ItemType>)
            , new PropertyMetadata(0, new PropertyChangedCallback(OnPropertyChanged)), validateIndex);
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem"
            , typeof(ItemType), typeof(SelectableCollection<ItemType>)
            , new PropertyMetadata(default(ItemType), new PropertyChangedCallback(OnPropertyChanged)));
        #endregion
        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        public event EventHandler<EventArgs<int>>? IndexChanged;
        public event EventHandler<EventArgs<ItemType>>? SelectedItemChanged;
        #endregion
        #region Ctors
        public SelectableCollection()
            : this(0) { }

        /// <summary>
        /// DefaultIndex is set before List because assigning List runs the change callback, which
        /// already falls back to DefaultIndex. With an empty list and DefaultIndex 0, Index stays 0
        /// and nothing is selected.
        /// </summary>
        public SelectableCollection(int defaultIndex)
        {
            DefaultIndex = defaultIndex;
            List = new ObservableCollection<ItemType>();
        }

        public SelectableCollection(int defaultIndex, IEnumerable<ItemType> collection)
        {
            DefaultIndex = defaultIndex;
            List = new ObservableCollection<ItemType>(collection);
        }

        public SelectableCollection(int defaultIndex, List<ItemType> list)
        {
            DefaultIndex = defaultIndex;
            List = new ObservableCollection<ItemType>(list);
        }

        /// <summary>
        /// The other constructors copy the items into a new ObservableCollection. This one keeps
        /// the caller's collection, so the caller's later edits move the selection.
        /// </summary>
        public SelectableCollection(int defaultIndex, ObservableCollection<ItemType> collection)
        {
            DefaultIndex = defaultIndex;
            List = collection;
        }
        #endregion
        #region Inner classes
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter",
    Justification = "Reviewed. Suppression is OK here.")]
        private delegate T GetValueDelegate<T>(DependencyObject obj, DependencyProperty dp);
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter",
    Justification = "Reviewed. Suppression is OK here.")]
        private delegate void SetValueDelegate<T>(DependencyObject obj, DependencyProperty dp, T value);

        public class EventArgs<T> : EventArgs
        {
            public EventArgs(T obj)
            {
                Object = obj;
            }

            public T Object { get; private set; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// A negative value makes the fallback assignments to Index throw, because validateIndex
        /// rejects it. A value at or beyond the list count moves Index there but leaves
        /// SelectedItem as it was.
        /// </summary>
        protected int DefaultIndex { get; private set; }
        public ObservableCollection<ItemType>? List
        {
            [DebuggerStepThrough]
            get { return GetValue<ObservableCollection<ItemType>?>(this, SelectableCollection<ItemType>.ListProperty); }
            [DebuggerStepThrough]
            set { SetValue<ObservableCollection<ItemType>?>(this, SelectableCollection<ItemType>.ListProperty, value); }
        }
        public int Index
        {
            [DebuggerStepThrough]
            get { return GetValue<int>(this, SelectableCollection<ItemType>.IndexProperty); }
            [DebuggerStepThrough]
            set { SetValue<int>(this, SelectableCollection<ItemType>.IndexProperty, value); }
        }
        public ItemType? SelectedItem
        {
            [DebuggerStepThrough]
            get { return GetValue<ItemType?>(this, SelectableCollection<ItemType>.SelectedItemProperty); }
            [DebuggerStepThrough]
            set { SetValue<ItemType?>(this, SelectableCollection<ItemType>.SelectedItemProperty, value); }
        }
        #endregion
        [DebuggerStepThrough]
        protected static void OnPropertyChanged(DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            ((SelectableCollection<ItemType>)obj).OnPropertyChanged(args);
        }

        [DebuggerStepThrough]
        protected static T GetValue<T>(DependencyObject obj, DependencyProperty dp)
        {
            // Off the object's thread, the same method is re-entered on its dispatcher through a
            // synchronous Invoke, where CheckAccess then passes. The caller blocks until that
            // thread has read the value.
            if (obj.CheckAccess())
                return (T)obj.GetValue(dp);
            else
                return (T)obj.Dispatcher.Invoke(DispatcherPriority.Normal, new GetValueDelegate<T>(GetValue<T>), obj, [dp]);
        }

        [DebuggerStepThrough]
        protected static void SetValue<T>(DependencyObject obj, DependencyProperty dp, T value)
        {
            if (obj.CheckAccess())
                obj.SetValue(dp, value);
            else
                _ = obj.Dispatcher.Invoke(DispatcherPriority.Normal, new SetValueDelegate<T>(SetValue), obj, [dp, value]);
        }

        [DebuggerStepThrough]
        protected static void SetValue<T>(DependencyObject obj, DependencyPropertyKey dpk, T value)
        {
            if (obj.CheckAccess())
                obj.SetValue(dpk, value);
            else
                _ = obj.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<DependencyObject, DependencyPropertyKey, T>(SetValue), obj, [dpk, value]);
        }

        [DebuggerStepThrough]
        protected static bool validateIndex(object? index)
        {
            return index is int && (int)index >= 0;
        }

        protected void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == ListProperty)
            {
                // Unhooking the old list stops its later edits from moving this selection.
                if (args.OldValue != null)
                {
                    ((ObservableCollection<ItemType>)args.OldValue).CollectionChanged -= OnCollectionChanged;
                }

                if (args.NewValue != null)
                {
                    ObservableCollection<ItemType> newCollection = (ObservableCollection<ItemType>)args.NewValue;
                    newCollection.CollectionChanged += OnCollectionChanged;

                    // Keep the current item selected if the new list contains it, otherwise fall
                    // back to DefaultIndex. For example, if SelectedItem sits at position 2 of the
                    // new list, Index becomes 2. The fallback item is selected directly, because
                    // an Index already at DefaultIndex raises no change to select it.
                    int index = newCollection.IndexOf(this.SelectedItem);
                    if (validateIndex(index))
                        this.Index = index;
                    else if (this.DefaultIndex < newCollection.Count)
                        this.SelectedItem = newCollection[this.DefaultIndex];
                    else
                        this.Index = this.DefaultIndex;
                }
            }
            else if (args.Property == IndexProperty)
            {
                // In range, the item at the new index becomes selected, and the SelectedItem
                // callback re-derives Index with IndexOf. Duplicates therefore settle on the first
                // occurrence: with [A, B, A] and B selected, setting Index to 2 selects A, and
                // Index ends at 0. Out of range, SelectedItem keeps its value.
                if ( validateIndex(args.NewValue) && List != null && (int)args.NewValue! < List.Count)
                {
                    SelectedItem = List[(int)args.NewValue!];
                }

                // The event carries the current Index rather than args.NewValue, so after a nested
                // update like the one above it reports the settled value.
                fireIndexChangedEvent();
            }
            else if (args.Property == SelectedItemProperty)
            {
                if (List != null)
                {
                    // An item absent from the list sends Index to DefaultIndex, and the Index
                    // callback then replaces the item with the one there. With [A, B, C],
                    // DefaultIndex 0 and B selected, assigning X ends with A selected. If Index
                    // already equals DefaultIndex, no change is raised and X stays.
                    int index = List.IndexOf(SelectedItem);
                    if (validateIndex(index))
                        this.Index = index;
                    else
                        this.Index = this.DefaultIndex;
                }

                if(!object.Equals(args.OldValue, args.NewValue))
                {
                    fireSelectedItemChangedEvent();
                }
            }

            if (!object.Equals(args.OldValue, args.NewValue))
            {
                // The event uses the registered property name, so listeners see List, Index or
                // SelectedItem.
                firePropertyChangedEvent(args.Property.Name);
            }
        }

        private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // List is non-null here because this handler is only attached to a non-null list.
            // Inserting an item before the selection moves Index from 1 to 2 while SelectedItem
            // stays. Removing the selected item falls back to DefaultIndex.
            int index = List!.IndexOf(SelectedItem);
            if (validateIndex(index))
                Index = index;
            else
                Index = DefaultIndex;
        }

        protected void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void fireIndexChangedEvent()
        {
            if (IndexChanged != null)
            {
                IndexChanged(this, new EventArgs<int>(Index));
            }
        }

        /// <summary>
        /// Handlers receive the current SelectedItem, which after nested updates may differ from
        /// the value that started the change.
        /// </summary>
        protected void fireSelectedItemChangedEvent()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, new EventArgs<ItemType>(SelectedItem!));
            }
        }
    }
}
