/*
 * Refreshes the attached Eyeshot Model once it has loaded: the Loaded routed event triggers a
 * redraw, then a zoom that fits the scene into view.
 */
using System;
using Microsoft.Xaml.Behaviors;
using devDept.Eyeshot;
using System.Windows;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Behaviors
{
    internal class LoadedBehavior : Behavior<Model>
    {
        public LoadedBehavior()
        {

        }

        #region OnAttached

        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnLoaded));
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnLoaded));
            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject != null)
            {
                // An exception from Invalidate or ZoomFit is written to standard error and
                // swallowed, so it does not propagate out of the Loaded handler.
                try
                {
                    AssociatedObject.Invalidate();
                    AssociatedObject.ZoomFit();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }
        #endregion


    }
}
