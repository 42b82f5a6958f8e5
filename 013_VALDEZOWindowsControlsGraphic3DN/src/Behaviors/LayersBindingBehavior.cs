/*
 * Mirrors an ObservableCollection<Layer> bound in XAML onto the Layers of the Eyeshot Model this
 * behavior is attached to. Setting the Layers property, or attaching, triggers a Reset that
 * rebuilds the viewer's layers from the collection. Later collection events become matching
 * removes and adds. Every change passes through OnLayersChanged, which moves the work onto the
 * behavior's dispatcher thread before OnLayersChangedCore touches the viewer. The viewer's layers
 * are cleared on detach and when the layout raises its Disposing event. They are rebuilt on
 * Disposed when HandleDisposed was true at attach time.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Xaml.Behaviors;
using devDept.Eyeshot;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using System.Windows;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Behaviors
{
    internal class LayersBindingBehavior : Behavior<Model>
    {
        public LayersBindingBehavior()
        {

        }

        #region Properties

        /// <summary>
        /// Source collection, null by default; a Reset while it is null and no collection is passed
        /// as sender leaves the viewer with no layers.
        /// </summary>
        public static readonly DependencyProperty LayersProperty =
                DependencyProperty.Register("Layers",
                                            typeof(ObservableCollection<Layer>),
                                            typeof(LayersBindingBehavior),
                                            new PropertyMetadata(null));

        public ObservableCollection<Layer> Layers
        {
            get
            {
                return (ObservableCollection<Layer>)GetValue(LayersProperty);
            }
            set
            {
                SetValue(LayersProperty, value);
            }
        }

        /// <summary>
        /// When true, every processed event, Reset included, ends with one Invalidate on the viewer
        /// so the scene redraws; false by default.
        /// </summary>
        public static readonly DependencyProperty AutoInvalidateProperty =
        DependencyProperty.Register("AutoInvalidate",
                                    typeof(bool),
                                    typeof(LayersBindingBehavior),
                                    new PropertyMetadata(false));

        public bool AutoInvalidate
        {
            get
            {
                return (bool)GetValue(AutoInvalidateProperty);
            }
            set
            {
                SetValue(AutoInvalidateProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Plain CLR flag, not a dependency property. It is read in OnAttached and again in
        /// OnDetaching to decide whether the Disposed handler is added and removed, so its value at
        /// attach time decides whether OnDisposed ever runs.
        /// </summary>
        public bool HandleDisposed { get; set; }

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a dependency property changes.
        /// Handles change of Layers property.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == LayersProperty)
            {
                // Unhooking the previous collection stops its later changes from reaching the
                // viewer; removing a handler that was never added does nothing.
                if (e.OldValue != null)
                    
                ((ObservableCollection<Layer>)e.OldValue).CollectionChanged -= OnLayersChanged;

                if (e.NewValue != null)
                {
                    ((ObservableCollection<Layer>)e.NewValue).CollectionChanged += OnLayersChanged;

                    // Rebuilds the viewer from the new collection; before attachment
                    // OnLayersChangedCore returns at once and the Reset in OnAttached does the
                    // work instead.
                    ResetLayersChange();
                }
            }

            base.OnPropertyChanged(e);
        }
        #endregion

        #region OnAttached

        /// <summary>
        /// Called when the specified element attached.
        /// Register/overrides the content of the specified source, and subscribe the Viewer`s events, too.
        /// </summary>
        protected override void OnAttached()
        {
            // The Disposing handler is added on every attach, the Disposed one only when
            // HandleDisposed is set.
            AssociatedObject.AddHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));

            if (HandleDisposed)
                AssociatedObject.AddHandler(View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));

            // Watches the bound collection again after a detach; removing first keeps a collection
            // set before attaching from being watched twice.
            if (Layers != null)
            {
                Layers.CollectionChanged -= OnLayersChanged;
                Layers.CollectionChanged += OnLayersChanged;
            }

            // Runs even when Layers is null, so attaching always starts by clearing whatever
            // layers the viewer already had.
            ResetLayersChange();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (Layers != null)
                Layers.CollectionChanged -= OnLayersChanged;

            // Detaching clears the viewer's layers, not its entities; the bound collection itself
            // is left untouched.
            AssociatedObject.Layers.Clear();
            // A new delegate over the same instance and method compares equal to the one added in
            // OnAttached, so this removes that handler.
            AssociatedObject.RemoveHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));

            if (HandleDisposed)
                AssociatedObject.RemoveHandler(View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));

            base.OnDetaching();
        }

        void OnDisposing(object sender, RoutedEventArgs e)
        {
            // Empties the viewer's layers as the layout is torn down; the bound collection keeps
            // its items for the rebuild in OnDisposed.
            AssociatedObject.Layers.Clear();
        }

        void OnDisposed(object sender, RoutedEventArgs e)
        {
            // Rebuilds the viewer's layers from the bound collection through the same Reset path
            // used on attach.
            ResetLayersChange();
        }

        #endregion


        #region Layers

        /// <summary>
        /// Forces the refreshing the scene.
        /// </summary>
        private void ResetLayersChange()
        {
            // Synthetic Reset that passes the bound collection as sender and takes the same
            // dispatch path as real collection events.
            OnLayersChanged(Layers, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        void OnLayersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnLayersChangedCore);

            // Collection events may be raised on any thread; off the dispatcher thread,
            // Dispatcher.Invoke runs the update there synchronously, so the raising thread waits
            // until the viewer is updated.
            if (CheckAccess())
                action(sender, e);
            else
                Dispatcher.Invoke(action, sender, e);
        }

        /// <summary>
        /// Processes the NotifyCollectionChanged EventArgs, and affects the Viewer`s Layers.
        /// Handles and manages the layers collection changing.
        /// Adds the Layers collection to the Viewer`s Layers collection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnLayersChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Covers a Reset raised before attachment or after detachment, when there is no viewer
            // to update.
            if (AssociatedObject == null)
                return;

            var layersLocal = Layers;

            // When the property reads null, a sender that is an ObservableCollection<Layer>, or
            // derives from it, supplies the items instead.
            if (layersLocal == null && sender != null && typeof(ObservableCollection<Layer>).IsAssignableFrom(sender.GetType()))
                layersLocal = (ObservableCollection<Layer>)sender;

            // ObservableCollection.Clear raises Reset too, which leaves the viewer empty.
            // Otherwise null entries are skipped and a repeated entry is added once, e.g. bound
            // [A, null, A] gives the viewer [A].
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                AssociatedObject.Layers.Clear();

                if (layersLocal != null)
                {
                    foreach (Layer item in layersLocal)
                    {
                        if (item != null && !AssociatedObject.Layers.Contains(item))
                            AssociatedObject.Layers.Add(item);
                    }
                }
            }
            else
            {
                // Removes run before adds, so a Replace swaps old for new, and a Move, whose item
                // is in both OldItems and NewItems, is taken out and added back.
                if (e.OldItems != null)
                {
                    foreach (Layer item in e.OldItems)
                    {
                        if (item != null && AssociatedObject.Layers.Contains(item))
                            AssociatedObject.Layers.Remove(item);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (Layer item in e.NewItems)
                    {
                        if (item != null && !AssociatedObject.Layers.Contains(item))
                            AssociatedObject.Layers.Add(item);
                    }
                }
            }

            if (AutoInvalidate)
                AssociatedObject.Invalidate();
        }
        #endregion
    }
}
