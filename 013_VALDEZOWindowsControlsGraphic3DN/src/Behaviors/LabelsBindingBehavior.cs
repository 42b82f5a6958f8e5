/*
 * Copies a bound ObservableCollection of Eyeshot labels into the model's Labels collection and
 * keeps it current. Collection events and synthetic Reset events all pass through OnLabelsChanged,
 * which runs OnLabelsChangedCore on the behavior's dispatcher thread. The synthetic resets are
 * raised on attach, on assigning a new collection, and after the viewport's Disposed event when
 * enabled. OnLabelsChangedCore does nothing while the model has no viewports; otherwise it
 * rebuilds the labels with AddRange on Reset or removes and adds single labels. The labels are
 * cleared on detaching and on the viewport's Disposing event.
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
    /// Behavior that binds a collection of type <see cref="Eyeshot.Labels.Label"/> to the viewer labels collection.
    /// </summary>
    internal class LabelsBindingBehavior
        : Behavior<devDept.Eyeshot.Model>
    {
        public LabelsBindingBehavior()
        {
        }

        #region dependency properties

        /// <summary>
        /// Null by default. OnPropertyChanged switches the CollectionChanged subscription whenever
        /// this value is replaced.
        /// </summary>
        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register(nameof(Labels), typeof(ObservableCollection<devDept.Eyeshot.Labels.Label>), typeof(LabelsBindingBehavior), new PropertyMetadata(null));

        public ObservableCollection<devDept.Eyeshot.Labels.Label> Labels
        {
            get => (ObservableCollection<devDept.Eyeshot.Labels.Label>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        /// <summary>
        /// True makes OnLabelsChangedCore call Invalidate on the model after applying a change, so
        /// new or removed labels show without a separate redraw.
        /// </summary>
        public static readonly DependencyProperty AutoInvalidateProperty =
            DependencyProperty.Register(nameof(AutoInvalidate), typeof(bool), typeof(LabelsBindingBehavior), new PropertyMetadata(false));

        public bool AutoInvalidate
        {
            get => (bool)GetValue(AutoInvalidateProperty);
            set => SetValue(AutoInvalidateProperty, value);
        }

        /// <summary>
        /// Not a dependency property, so it takes no binding. It must be set before attaching,
        /// because only OnAttached and OnDetaching read it.
        /// </summary>
        public bool HandleDisposed { get; set; } = false;

        #endregion

        #region dependency properties changed

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == LabelsProperty)
            {
                // Clearing the property only drops the subscription; labels already in the model
                // remain.
                if (e.OldValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Labels.Label>)e.OldValue).CollectionChanged -= OnLabelsChanged;
                }

                if (e.NewValue != null)
                {
                    ((ObservableCollection<devDept.Eyeshot.Labels.Label>)e.NewValue).CollectionChanged += OnLabelsChanged;
                    // A reset brings the model's labels in line with the new collection right
                    // away, or is ignored by the core handler if the model is not ready yet.
                    ResetLabelsChange();
                }
            }

            base.OnPropertyChanged(e);
        }

        #endregion

        #region behavior methods

        protected override void OnAttached()
        {
            // OnDisposing is hooked unconditionally; OnDisposed only when HandleDisposed is true
            // at this point.
            AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposingEvent, new RoutedEventHandler(OnDisposing));
            if (this.HandleDisposed)
            {
                AssociatedObject.AddHandler(Controls.View3DViewportLayout.DisposedEvent, new RoutedEventHandler(OnDisposed));
            }

            if (this.Labels != null)
            {
                // The -= before += keeps exactly one subscription even if OnPropertyChanged hooked
                // the collection earlier.
                this.Labels.CollectionChanged -= OnLabelsChanged;
                this.Labels.CollectionChanged += OnLabelsChanged;
            }

            // The initial reset also clears the model's labels when Labels is null, provided the
            // model already has viewports.
            ResetLabelsChange();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (this.Labels != null)
            {
                this.Labels.CollectionChanged -= OnLabelsChanged;
            }

            // After detaching, the model holds none of the labels the behavior was mirroring.
            AssociatedObject.Labels.Clear();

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
            // Clears only the model's labels; Labels keeps its items for a later refill.
            AssociatedObject.Labels.Clear();
        }

        private void OnDisposed(object sender, RoutedEventArgs e)
        {
            // Replays a reset so every label of Labels is added back after OnDisposing cleared
            // them.
            ResetLabelsChange();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Resets the <see cref="Labels"/> change.
        /// </summary>
        private void ResetLabelsChange() => OnLabelsChanged(this.Labels, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

        /// <summary>
        /// The <see cref="Eyeshot.Labels.Label"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// Handles the threading issue for Eyeshot's labels collection.
        /// </remarks>
        private void OnLabelsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // From a thread other than the behavior's, Dispatcher.Invoke runs the core handler
            // there and blocks until it finishes; on that thread it runs directly.
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnLabelsChangedCore);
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
        /// The <see cref="Eyeshot.Labels.Label"/> collection changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLabelsChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The source is chosen before the readiness check: Labels, or, when that is null, a
            // sender that is an ObservableCollection of labels or a subclass.
            var items = Labels;
            if (items == null && sender != null && typeof(ObservableCollection<devDept.Eyeshot.Labels.Label>).IsAssignableFrom(sender.GetType()))
            {
                items = (ObservableCollection<devDept.Eyeshot.Labels.Label>)sender;
            }

            // A model with no viewports gets no updates, and changes made in that state are
            // dropped until the next reset.
            if (AssociatedObject == null || AssociatedObject.Viewports.Count == 0)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Unlike the one-by-one removals and additions below, a reset adds the whole
                // source in one AddRange call after clearing.
                AssociatedObject.Labels.Clear();

                if (items != null)
                {
                    AssociatedObject.Labels.AddRange(items);
                }
            }
            else
            {
                // Null entries are skipped. Labels are matched by instance, so adding a label
                // already in the model is ignored. A Replace removes the old label before adding
                // the new one.
                if (e.OldItems != null)
                {
                    foreach (devDept.Eyeshot.Labels.Label item in e.OldItems)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        if (AssociatedObject.Labels.Contains(item))
                        {
                            AssociatedObject.Labels.Remove(item);
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (devDept.Eyeshot.Labels.Label item in e.NewItems)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        if (!AssociatedObject.Labels.Contains(item))
                        {
                            AssociatedObject.Labels.Add(item);
                        }
                    }
                }
            }

            // Invalidation follows every handled change, including a reset that left the model
            // empty.
            if (AutoInvalidate)
            {
                AssociatedObject.Invalidate();
            }
        }

        #endregion
    }
}
