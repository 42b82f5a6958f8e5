/*
 * Keeps the TextStyles of the attached Eyeshot Model in step with an
 * ObservableCollection<TextStyle>, matching viewer entries by style Name. Attaching, or setting
 * the property while attached, subscribes to the collection and runs a Reset that rebuilds the
 * viewer's styles. Later events remove and add by name, optionally followed by Invalidate. Work
 * goes through OnTextStylesChanged, which moves it onto the dispatcher thread. Detaching removes
 * only the styles named in the bound collection. The layout's Disposing event clears all styles,
 * and Disposed rebuilds them when HandleDisposed was set at attach time.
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
    internal class TextStylesBindingBehavior : Behavior<Model>
    {
        public TextStylesBindingBehavior()
        {
            HandleDisposed = false;
        }

        #region Properties

        /// <summary>
        /// Source collection, null by default; a Reset while it is null and no collection is passed
        /// as sender leaves the viewer with no text styles.
        /// </summary>
        public static readonly DependencyProperty TextStylesProperty =
                DependencyProperty.Register("TextStyles",
                                            typeof(ObservableCollection<TextStyle>),
                                            typeof(TextStylesBindingBehavior),
                                            new PropertyMetadata(null));

        public ObservableCollection<TextStyle> TextStyles
        {
            get
            {
                return (ObservableCollection<TextStyle>)GetValue(TextStylesProperty);
            }
            set
            {
                SetValue(TextStylesProperty, value);
            }
        }

        /// <summary>
        /// When true, each processed event, Reset included, ends with one Invalidate on the viewer;
        /// false by default.
        /// </summary>
        public static readonly DependencyProperty AutoInvalidateProperty =
        DependencyProperty.Register("AutoInvalidate",
                                    typeof(bool),
                                    typeof(TextStylesBindingBehavior),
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
        /// Plain CLR flag set false by the constructor, read in OnAttached and OnDetaching to
        /// choose whether OnDisposed is hooked, so its value at attach time is what counts.
        /// </summary>
        public bool HandleDisposed { get; set; }

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a dependency property changes.
        /// Handles change of TextStyles property.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == TextStylesProperty)
            {
                // Removing a handler that was never added, as for a collection set before
                // attachment, does nothing.
                if (e.OldValue != null)

                    ((ObservableCollection<TextStyle>)e.OldValue).CollectionChanged -= OnTextStylesChanged;

                // Before attachment the new collection is neither watched nor applied; OnAttached
                // subscribes and resets it, so it ends up watched once.
                if (e.NewValue != null && AssociatedObject != null)
                {
                    ((ObservableCollection<TextStyle>)e.NewValue).CollectionChanged += OnTextStylesChanged;

                    ResetTextStylesChange();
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

            if (TextStyles != null)
                TextStyles.CollectionChanged += OnTextStylesChanged;
            // Runs even when TextStyles is null, which clears every text style the viewer held.
            ResetTextStylesChange();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (TextStyles != null)
            {
                TextStyles.CollectionChanged -= OnTextStylesChanged;
                // Only styles whose names appear in the bound collection are removed from the
                // viewer; other viewer styles stay.
                foreach (TextStyle item in TextStyles)
                    if (AssociatedObject.TextStyles.Contains(item.Name))
                        AssociatedObject.TextStyles.Remove(item.Name);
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
            // Clears all viewer text styles, not only the bound ones, as the layout begins
            // disposing.
            AssociatedObject.TextStyles.Clear();
        }

        void OnDisposed(object sender, RoutedEventArgs e)
        {
            // Rebuilds the viewer's styles from the bound collection through the same Reset path
            // used on attach.
            ResetTextStylesChange();
        }

        #endregion

        #region TextStyles

        /// <summary>
        /// Forces the refreshing the scene.
        /// </summary>
        private void ResetTextStylesChange()
        {
            // Synthetic Reset passing the bound collection as sender, dispatched like a real
            // collection event.
            OnTextStylesChanged(TextStyles, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        void OnTextStylesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var action = new EventHandler<NotifyCollectionChangedEventArgs>(OnTextStylesChangedCore);

            // Off the dispatcher thread, Dispatcher.Invoke runs the update there synchronously, so
            // the raising thread blocks until it finishes.
            if (CheckAccess())
                action(sender, e);
            else
                Dispatcher.Invoke(action, sender, e);
        }

        /// <summary>
        /// Processes the NotifyCollectionChanged EventArgs, and affects the Viewer`s TextStyles.
        /// Handles and manages the TextStyles collection changing.
        /// Adds the TextStyles collection to the Viewer`s TextStyles collection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnTextStylesChangedCore(object sender, NotifyCollectionChangedEventArgs e)
        {
            var TextStylesLocal = TextStyles;

            // When the property reads null, a sender that is an ObservableCollection<TextStyle>,
            // or derives from it, supplies the items instead.
            if (TextStylesLocal == null && sender != null && typeof(ObservableCollection<TextStyle>).IsAssignableFrom(sender.GetType()))
                TextStylesLocal = (ObservableCollection<TextStyle>)sender;

            // A Reset, also raised by ObservableCollection.Clear, rebuilds from scratch and keeps
            // the first style of each name, e.g. bound Standard, Bold, Standard gives the viewer
            // Standard and Bold.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                AssociatedObject.TextStyles.Clear();
                if (TextStylesLocal != null)
                {
                    foreach (TextStyle item in TextStylesLocal)
                    {
                        if (!AssociatedObject.TextStyles.Contains(item.Name))
                            AssociatedObject.TextStyles.Add(item);
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (TextStyle item in e.OldItems)
                    {
                        // Removal is by name, so the viewer entry carrying the old item's name
                        // goes even if it is a different TextStyle object.
                        if (AssociatedObject.TextStyles.Contains(item.Name))
                            AssociatedObject.TextStyles.Remove(item.Name);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (TextStyle item in e.NewItems)
                    {
                        // A style whose name is already present is skipped; a Replace removes the
                        // old name first, so its new item is added.
                        if (!AssociatedObject.TextStyles.Contains(item.Name))
                            AssociatedObject.TextStyles.Add(item);
                    }
                }
            }

            // One Invalidate per event, after all of that event's removes and adds.
            if (AutoInvalidate)
                AssociatedObject.Invalidate();
        }
        #endregion
    }
}
