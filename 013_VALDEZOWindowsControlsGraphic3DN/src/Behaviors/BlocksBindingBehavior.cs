/*
 * Keeps the Eyeshot model's Blocks collection in step with a bound ObservableCollection of blocks.
 * Changes reach OnBlocksChanged in two ways: from the collection's CollectionChanged event, or
 * from a synthetic Reset raised on attach, when a new collection is assigned, and optionally after
 * the viewport's Disposed event. OnBlocksChanged moves each change onto the behavior's dispatcher
 * thread. OnBlocksChangedCore then applies it, rebuilding the model's blocks on Reset and
 * otherwise removing and adding blocks by name. The viewport's Disposing event and detaching both
 * clear the model's blocks.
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
    /// Behavior that binds a collection of type <see cref="Eyeshot.Block"/> to the viewer blocks collection.
    /// </summary>
    internal class BlocksBindingBehavior
        : Behavior<devDept.Eyeshot.Model>
    {
        public BlocksBindingBehavior()
        {
        }

        #region dependency properties

        /// <summary>
        /// Source collection, null by default. Assigning it, before or after attaching, goes
        /// through OnPropertyChanged, which moves the CollectionChanged subscription from the old
        /// collection to the new one.
        /// </summary>
        public static readonly DependencyProperty BlocksProperty =
            DependencyProperty.Register(nameof(Blocks), typeof(ObservableCollection<devDept.Eyeshot.Block>), typeof(BlocksBindingBehavior), new PropertyMetadata(null));

        public ObservableCollection<devDept.Eyeshot.Block> Blocks
        {
            get => (ObservableCollection<devDept.Eyeshot.Block>)GetValue(BlocksProperty);
            set => SetValue(BlocksProperty, value);
        }

        /// <summary>
        /// When true, every applied change, resets included, ends with Invalidate on the model so
        /// it redraws. When false, nothing here asks for a redraw.
        /// </summary>
        public static readonly DependencyProperty AutoInvalidateProperty =
            DependencyProperty.Register(nameof(AutoInvalidate), typeof(bool), typeof(BlocksBindingBehavior), new PropertyMetadata(false));

        public bool AutoInvalidate
        {
            get => (bool)GetValue(AutoInvalidateProperty);
            set => SetValue(AutoInvalidateProperty, value);
        }

        /// <summary>
        /// Plain CLR property read only in OnAttached and OnDetaching, so it has to be set before
        /// attaching. OnDetaching removes the Disposed handler only if the property is true at that
        /// moment.
        /// </summary>
        public bool HandleDisposed { get; set; } = false;

        #endregion

        #region dependency properties changed

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == BlocksProperty)
            {
                // Setting the property to null only unsubscribes the old collection. The model's
                // blocks are left as they are until the next reset.
                if (e.OldValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Block>)e.OldValue).CollectionChanged -= OnBlocksChanged;
                }

                if (e.NewValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Block>)e.NewValue).CollectionChanged += OnBlocksChanged;
                    // Rebuilds the model's blocks from the new collection. If the behavior is not
                    // attached yet, OnBlocksChangedCore returns at once and the reset in
                    // OnAttached does the rebuild instead.
                    ResetBlocksChange();
                }
            }

            base.OnPropertyChanged(e);
        }

        #endregion

        #region behavior methods

        protected override void OnAttached()
        {
            // The Disposing handler is always registered. The Disposed one is registered only when
            // HandleDisposed is true, so a disposed viewport is refilled from Blocks only on
            // request.
            AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));
            if (this.HandleDisposed)
            {
                AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));
            }

            if (this.Blocks != null)
            {
                // Unsubscribing first keeps a single subscription when OnPropertyChanged already
                // subscribed because Blocks was bound before attaching.
                this.Blocks.CollectionChanged -= OnBlocksChanged;
                this.Blocks.CollectionChanged += OnBlocksChanged;
            }

            // Runs even when Blocks is null. A Reset with no source clears the model's blocks, so
            // the model starts without leftovers.
            ResetBlocksChange();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (this.Blocks != null)
            {
                this.Blocks.CollectionChanged -= OnBlocksChanged;
            }

            // Detaching leaves the model with no blocks rather than a stale copy of the bound
            // collection.
            AssociatedObject.Blocks.Clear();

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
            // Only the model is cleared; Blocks itself is untouched, so OnDisposed (when enabled)
            // or a later reset can refill it.
            AssociatedObject.Blocks.Clear();
        }

        private void OnDisposed(object sender, RoutedEventArgs e)
        {
            // Replays a reset so the model gets back every block in Blocks after the clear done in
            // OnDisposing.
            ResetBlocksChange();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Resets the <see cref="Blocks"/> change.
        /// </summary>
        private void ResetBlocksChange() => OnBlocksChanged(this.Blocks, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

        /// <summary>
        /// The <see cref="Eyeshot.Block"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// Handles the threading issue for Eyeshot's blocks collection.
        /// </remarks>
        private void OnBlocksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // CheckAccess tests the behavior's own dispatcher thread. Off that thread,
            // Dispatcher.Invoke is synchronous, so the thread that changed the collection waits
            // until the model is updated.
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnBlocksChangedCore);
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
        /// The <see cref="Eyeshot.Block"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBlocksChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Returns when the behavior is not attached. Changes made in that window are caught up
            // by the reset in OnAttached.
            if (AssociatedObject == null)
            {
                return;
            }

            // When Blocks is null, a sender that is an ObservableCollection of blocks (or a
            // subclass) becomes the source. Otherwise the reset below only clears.
            var items = Blocks;
            if (items == null && sender != null && typeof(ObservableCollection<devDept.Eyeshot.Block>).IsAssignableFrom(sender.GetType()))
            {
                items = (ObservableCollection<devDept.Eyeshot.Block>)sender;
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                AssociatedObject.Blocks.Clear();

                if (items != null)
                {
                    foreach (var entity in items)
                    {
                        AssociatedObject.Blocks.Add(entity);
                    }
                }
            }
            else
            {
                // Other actions remove old items before adding new ones, matching by Name rather
                // than by instance. Example: a Replace of block A by another block also named A
                // first removes A by name, then adds the new one. A plain Add of a second block
                // named A is skipped because the name is already present. A Move lists the same
                // block in both lists, so it is removed and added again.
                if (e.OldItems != null)
                {
                    foreach (devDept.Eyeshot.Block item in e.OldItems)
                    {
                        if (AssociatedObject.Blocks.Contains(item.Name))
                        {
                            AssociatedObject.Blocks.Remove(item.Name);
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (devDept.Eyeshot.Block item in e.NewItems)
                    {
                        if (!AssociatedObject.Blocks.Contains(item.Name))
                        {
                            AssociatedObject.Blocks.Add(item);
                        }
                    }
                }
            }

            // Also runs after a reset, including one that only cleared.
            if (AutoInvalidate)
            {
                AssociatedObject.Invalidate();
            }
        }

        #endregion
    }
}
