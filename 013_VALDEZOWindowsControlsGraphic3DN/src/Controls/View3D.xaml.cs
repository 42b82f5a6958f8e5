/*
 * Hosts a single View3DViewportLayout inside ViewPortPlaceHolder and exposes it both as a
 * dependency property and as ILayoutProvider.Layout. When Layout changes, the old viewport is
 * taken out of the panel and unhooked from its Disposing event. The new one is bound to its
 * RequestSource, reset to its initial view, added to the panel and hooked, and then
 * PropertyChanged is raised for Layout. If a viewport disposes while the main window still exists,
 * a fresh viewport replaces it and a ZoomFit is queued on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Integration;
using devDept.Eyeshot;

using System.Drawing.Drawing2D;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using FentaVan.Extensions;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controls
{
    /// <summary>
    /// Interaction logic for View3D.xaml
    /// </summary>
    public partial class View3D : UserControl, ILayoutProvider, INotifyPropertyChanged
    {
        /// <summary>Defines the Layout dependency property.</summary>
        public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register("Layout", typeof(View3DViewportLayout), typeof(View3D), new PropertyMetadata(null));

        /// <summary>Contains the PropertyChangedEventArgs for the Layout property.</summary>
        private static readonly PropertyChangedEventArgs m_layoutArgs = EventExtensions.CreatePropertyChangedArgs<ILayoutProvider>(o => o.Layout);


        public View3D()
        {
            this.InitializeComponent();

            // Setting Layout goes through OnPropertyChanged, which puts the viewport into the
            // panel. The storyboard is then taken from this control's resources and handed to the
            // viewport, which starts and stops it around file exports.
            Layout = new View3DViewportLayout();

            Layout.SaveStoryboard = (System.Windows.Media.Animation.Storyboard)FindResource("SaveStoryboard");
        }

        #region ILayoutProvider Members

        Model ILayoutProvider.Layout
        {
            get { return Layout; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>Occurs when a property of the View has changed its value.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>Gets or sets the 3DViewport.</summary>
        public View3DViewportLayout Layout
        {
            get { return (View3DViewportLayout)GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }

        #endregion

        /// <summary>Handles changes of dependency properties.</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (ReferenceEquals(e.Property, LayoutProperty))
                this.OnViewportChanged((View3DViewportLayout)e.OldValue, (View3DViewportLayout)e.NewValue);

            base.OnPropertyChanged(e);
        }

        private void OnViewportChanged(View3DViewportLayout oldValue, View3DViewportLayout newValue)
        {

            if (oldValue != null)
            {
                this.ViewPortPlaceHolder.Children.Remove(oldValue);
                oldValue.RemoveHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(this.OnViewportDisposing));
            }

            if (newValue != null)
            {
                // An empty Binding binds RequestSource to the viewport's DataContext object
                // itself. A DataContext that implements IRequestSource therefore has its
                // Invalidate and ZoomFit events wired up.
                newValue.SetBinding(View3DViewportLayout.RequestSourceProperty, new Binding());
                newValue.SetView(newValue.InitialView);
                this.ViewPortPlaceHolder.Children.Add(newValue);
                // Layout already returns newValue here, because the dependency property value is
                // stored before OnPropertyChanged runs.
                Layout.AddHandler(View3DViewportLayout.DisposingEvent, new RoutedEventHandler(this.OnViewportDisposing));
            }

            this.firePropertyChangedEvent(View3D.m_layoutArgs);
        }

        private void OnViewportDisposing(object sender, RoutedEventArgs e)
        {
            
            // Once the main window is gone, no replacement viewport is created.
            if (Application.Current.MainWindow == null)
                return;


            // Assigning a new viewport runs OnViewportChanged, which removes the disposing one
            // from the panel and detaches this handler from it.
            this.Layout = new View3DViewportLayout();
            // ZoomFit is deferred to the dispatcher so it runs after the new viewport has been
            // added. The main window is checked again because it may close in between.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (Application.Current.MainWindow != null)
                        {
                            try
                            {
                                this.Layout.ZoomFit();
                            }
                            catch
                            {
                                // 3d engine is not ready but for new open jobs it is possible to reset the image
                            }
                        }
                       
                }));
        }

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot lead to invoking null.
        /// </summary>
        protected void firePropertyChangedEvent(PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
                eh(this, args);
        }

    }
}
