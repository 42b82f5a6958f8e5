/*
 * Keeps the Materials of the attached Eyeshot Model in step with an
 * ObservableCollection<Material>, matching viewer entries by material Name. Attaching, or setting
 * the property while attached, subscribes to the collection and performs a Reset that clears the
 * viewer's materials and adds every bound one. Later events remove and add by name. Updates go
 * through OnMaterialsChanged, which moves them onto the dispatcher thread. Detaching removes only
 * the materials named in the bound collection. The layout's Disposing event clears all of them,
 * and Disposed rebuilds them when HandleDisposed was set at attach time.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Xaml.Behaviors;
using devDept.Eyeshot;
using VALDEZO.Windows.Controls.Graphic3D.New.Controls;
using System.Windows;
using devDept.Graphics;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Behaviors
{
    internal class MaterialsBindingBehavior : Behavior<Model>
    {
        public MaterialsBindingBehavior()
        {
            HandleDisposed = false;
        }

        #region Properties

        public static readonly DependencyProperty MaterialsProperty =
                DependencyProperty.Register("Materials",
                                            typeof(ObservableCollection<Material>),
                                            typeof(MaterialsBindingBehavior),
                                            new PropertyMetadata(null));

        public ObservableCollection<Material> Materials
        {
            get
            {
                return (ObservableCollection<Material>)GetValue(MaterialsProperty);
            }
            set
            {
                SetValue(MaterialsProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Set false by the constructor; read in OnAttached and OnDetaching to decide whether
        /// OnDisposed is hooked, so it must be set before attaching to take effect.
        /// </summary>
        public bool HandleDisposed { get; set; }

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a dependency property changes.
        /// Handles change of Materials property.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == MaterialsProperty)
            {
                // Removing a handler that was never added, as for a collection set before
                // attachment, does nothing.
                if (e.OldValue != null)

                    ((ObservableCollection<Material>)e.OldValue).CollectionChanged -= OnMaterialsChanged; ;

                // Before attachment the new collection is neither watched nor applied; OnAttached
                // subscribes and resets it then, so it is watched once.
                if (e.NewValue != null && AssociatedObject != null)
                {
                    ((ObservableCollection<Material>)e.NewValue).CollectionChanged += OnMaterialsChanged;

                    ResetMaterialChange();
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
            AssociatedObject.AddHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));

            if (HandleDisposed)
                AssociatedObject.AddHandler(View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));
            if (Materials != null)
                Materials.CollectionChanged += OnMaterialsChanged;
            // Runs even when Materials is null, which clears every material the viewer held.
            ResetMaterialChange();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (Materials != null)
            {
                Materials.CollectionChanged -= OnMaterialsChanged;
                // Only materials whose names appear in the bound collection are removed from the
                // viewer; any other viewer materials stay.
                foreach (Material item in Materials)
                    if (AssociatedObject.Materials.Contains(item.Name))
                        AssociatedObject.Materials.Remove(item.Name);
            }
            // A new delegate over the same instance and method compares equal to the one added in
            // OnAttached, so this removes it.
            AssociatedObject.RemoveHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));

            if (HandleDisposed)
                AssociatedObject.RemoveHandler(View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));

            base.OnDetaching();
        }

        void OnDisposing(object sender, RoutedEventArgs e)
        {            
            // Clears all viewer materials, not only the bound ones, as the layout begins
            // disposing.
            AssociatedObject.Materials.Clear();
        }

        void OnDisposed(object sender, RoutedEventArgs e)
        {
            ResetMaterialChange();
        }

        #endregion

        #region Materials

        /// <summary>
        /// Forces the refreshing the scene.
        /// </summary>
        private void ResetMaterialChange()
        {
            // Synthetic Reset passing the bound collection as sender, dispatched like a real
            // collection event.
            OnMaterialsChanged(Materials, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        void OnMaterialsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnMaterialsChangedCore);

            // Off the dispatcher thread, Dispatcher.Invoke runs the update there synchronously, so
            // the raising thread blocks until the viewer is updated.
            if (CheckAccess())
                action(sender, e);
            else
                Dispatcher.Invoke(action, sender, e);
        }

        /// <summary>
        /// Processes the NotifyCollectionChanged EventArgs, and affects the Viewer`s Materials.
        /// Handles and manages the materials collection changing.
        /// Adds the Materials collection to the Viewer`s Materials collection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnMaterialsChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            var MaterialsLocal = Materials;

            // When the property reads null, a sender that is an ObservableCollection<Material>, or
            // derives from it, supplies the items instead.
            if (MaterialsLocal == null && sender != null && typeof(ObservableCollection<Material>).IsAssignableFrom(sender.GetType()))
                MaterialsLocal = (ObservableCollection<Material>)sender;
            // A Reset, also raised by ObservableCollection.Clear, empties the viewer's materials
            // and adds each bound material in collection order.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                AssociatedObject.Materials.Clear();               
                if (MaterialsLocal != null)
                {
                    foreach (Material item in MaterialsLocal)
                    {
                        AssociatedObject.Materials.Add(item);
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (Material item in e.OldItems)
                    {
                        // Removal is by name: removing a material named Steel drops whatever
                        // viewer entry carries that name, even if it is a different Material
                        // object.
                        if (AssociatedObject.Materials.Contains(item.Name))
                            AssociatedObject.Materials.Remove(item.Name);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (Material item in e.NewItems)
                    {
                        // An incoming material whose name is already present is skipped, so adding
                        // a second Steel keeps the first; a Replace removes the old name first, so
                        // its new item is added.
                        if (!AssociatedObject.Materials.Contains(item.Name))
                            AssociatedObject.Materials.Add(item);
                    }
                }
            }
        }
        #endregion
    }
}
