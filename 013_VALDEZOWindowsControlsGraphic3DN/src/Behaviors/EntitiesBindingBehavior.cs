/*
 * Mirrors a bound ObservableCollection of Eyeshot entities into the model's Entities collection.
 * OnEntitiesChanged receives real collection events as well as synthetic Reset events, and runs
 * OnEntitiesChangedCore on the behavior's dispatcher thread, waiting for it when called from
 * another thread. The synthetic resets come from attaching, from assigning a new collection, and
 * from the viewport's Disposed event when HandleDisposed is set. OnEntitiesChangedCore skips all
 * work until the model has a render context. It then rebuilds the model's entities on Reset, or
 * removes and adds individual non-null entities. Detaching and the viewport's Disposing event
 * empty the model's Entities.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Behaviors
{
    /// <summary>
    /// Behavior that binds a collection of type <see cref="Eyeshot.Entities.Entity"/> to the viewer entities collection.
    /// </summary>
    internal class EntitiesBindingBehavior
        : Behavior<devDept.Eyeshot.Model>
    {
        public EntitiesBindingBehavior()
        {
        }

        #region dependency properties

        /// <summary>
        /// Bound source, null unless set. Every assignment passes through OnPropertyChanged, which
        /// unhooks the previous collection and hooks the new one.
        /// </summary>
        public static readonly DependencyProperty EntitiesProperty =
            DependencyProperty.Register(nameof(Entities), typeof(ObservableCollection<devDept.Eyeshot.Entities.Entity>), typeof(EntitiesBindingBehavior), new PropertyMetadata(null));

        public ObservableCollection<devDept.Eyeshot.Entities.Entity> Entities
        {
            get => (ObservableCollection<devDept.Eyeshot.Entities.Entity>)GetValue(EntitiesProperty);
            set => SetValue(EntitiesProperty, value);
        }

        /// <summary>
        /// If true, the model is invalidated after each change applied by OnEntitiesChangedCore, so
        /// the view redraws without the caller asking.
        /// </summary>
        public static readonly DependencyProperty AutoInvalidateProperty =
            DependencyProperty.Register(nameof(AutoInvalidate), typeof(bool), typeof(EntitiesBindingBehavior), new PropertyMetadata(false));

        public bool AutoInvalidate
        {
            get => (bool)GetValue(AutoInvalidateProperty);
            set => SetValue(AutoInvalidateProperty, value);
        }

        /// <summary>
        /// Ordinary property, not a dependency property, so it cannot be bound. It is read only in
        /// OnAttached and OnDetaching and must be set before attaching.
        /// </summary>
        public bool HandleDisposed { get; set; } = false;

        #endregion

        #region dependency properties changed

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == EntitiesProperty)
            {
                // Assigning null only unhooks; the entities already in the model stay there.
                if (e.OldValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Entities.Entity>)e.OldValue).CollectionChanged -= OnEntitiesChanged;
                }

                if (e.NewValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Entities.Entity>)e.NewValue).CollectionChanged += OnEntitiesChanged;
                    // Resynchronizes at once. Before attaching, or while the model has no render
                    // context, the core handler ignores this reset, and the reset in OnAttached
                    // takes over.
                    ResetEntitiesChange();
                }
            }

            base.OnPropertyChanged(e);
        }

        #endregion

        #region behavior methods

        protected override void OnAttached()
        {
            // Disposing is always handled to empty the model. Disposed is handled only if
            // HandleDisposed was true here, and then it refills the model.
            AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));
            if (this.HandleDisposed)
            {
                AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));
            }

            if (this.Entities != null)
            {
                // Removing before adding avoids a second subscription when Entities was assigned
                // before attaching and OnPropertyChanged already hooked it.
                this.Entities.CollectionChanged -= OnEntitiesChanged;
                this.Entities.CollectionChanged += OnEntitiesChanged;
            }

            // With Entities null this reset still clears the model's entities, as long as the
            // model has a render context.
            ResetEntitiesChange();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (this.Entities != null)
            {
                this.Entities.CollectionChanged -= OnEntitiesChanged;
            }

            // The model is emptied on detaching, so it keeps no entities from a collection it no
            // longer follows.
            AssociatedObject.Entities.Clear();

            AssociatedObject.RemoveHandler(Controls.View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));
            if (this.HandleDisposed)
            {
                AssociatedObject.RemoveHandler(Controls.View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));
            }

            base.OnDetaching();
        }

        /// <summary>
        /// Called when disposing the Eyeshot's viewport.
        /// </summary>
        /// <remarks>
        ///  Handle Disposing instead of Disposed event due to dispatcher issue.
        /// </remarks>
        private void OnDisposing(object sender, RoutedEventArgs e)
        {
            // The bound collection keeps its items, and only the model's copy is cleared.
            AssociatedObject.Entities.Clear();
        }

        private void OnDisposed(object sender, RoutedEventArgs e)
        {
            // A synthetic reset adds every entity of Entities back after OnDisposing emptied the
            // model.
            ResetEntitiesChange();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Resets the <see cref="Entities"/> change.
        /// </summary>
        private void ResetEntitiesChange() => OnEntitiesChanged(this.Entities, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

        /// <summary>
        /// The <see cref="Eyeshot.Entities.Entity"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// Handles the threading issue for Eyeshot's entities collection.
        /// </remarks>
        private void OnEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On the dispatcher thread the core handler runs inline. From any other thread
            // Dispatcher.Invoke blocks the caller until the change is applied.
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnEntitiesChangedCore);
            if (CheckAccess())
            {
                action(sender, e);
            }
            else
            {
                Dispatcher.Invoke(action, sender, e);
            }
        }

        /// <summary>
        /// The <see cref="Eyeshot.Entities.Entity"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEntitiesChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Without a render context nothing is synchronized, and changes made meanwhile are not
            // queued. A later reset (attach, a new collection, or Disposed) is what brings the
            // model up to date.
            if (AssociatedObject == null || AssociatedObject.renderContext == null)
            {
                return;
            }

            var items = Entities;
            // Fallback source: with Entities null, the sender is used if it is an
            // ObservableCollection of entities or a subclass of it.
            if (items == null && sender != null && typeof(ObservableCollection<devDept.Eyeshot.Entities.Entity>).IsAssignableFrom(sender.GetType()))
            {
                items = (ObservableCollection<devDept.Eyeshot.Entities.Entity>)sender;
            }

            // Reset clears the model and adds every source entity in order. A null source leaves
            // the model empty.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                AssociatedObject.Entities.Clear();

                if (items != null)
                {
                    foreach (var entity in items)
                    {
                        AssociatedObject.Entities.Add(entity);
                    }
                }
            }
            else
            {
                // Matching here is by the entity itself, not by a name. Null entries are skipped
                // in both loops. Example: an Add of an entity already in the model is ignored, so
                // no duplicate appears. A Move removes the entity and adds it back.
                if (e.OldItems != null)
                {
                    foreach (devDept.Eyeshot.Entities.Entity item in e.OldItems)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        if (AssociatedObject.Entities.Contains(item))
                        {
                            AssociatedObject.Entities.Remove(item);
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (devDept.Eyeshot.Entities.Entity item in e.NewItems)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        if (!AssociatedObject.Entities.Contains(item))
                        {
                            AssociatedObject.Entities.Add(item);
                        }
                    }
                }
            }

            // Runs once per handled change, after the whole batch of removals and additions.
            if (AutoInvalidate)
            {
                AssociatedObject.Invalidate();
            }
        }

        #endregion
    }
}
