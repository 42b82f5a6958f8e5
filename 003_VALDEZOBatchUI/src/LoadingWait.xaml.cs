using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace VALDEZO.Batch.UI
{
    /// <summary>
    /// Interaction logic for LoadingWait.xaml
    /// </summary>
    public partial class LoadingWait : UserControl
    {
        /// <summary>
        /// Drives the spin by stepping a rotation angle in discrete jumps rather than using a
        /// storyboard, so each tick moves to the next fixed frame.
        /// </summary>
        private readonly DispatcherTimer animationTimer; 
        
        public LoadingWait()
        {
            InitializeComponent();
            // Create a timer that will allow the animation to be frame specific.
            animationTimer = new DispatcherTimer(DispatcherPriority.ContextIdle, this.Dispatcher);
            // 75 ms per tick with 36-degree steps gives one full turn every 10 ticks, i.e. 750 ms.
            animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 75);
        }

        /// <summary>
        /// Subscribe to the tick event on the timer and start the animation.
        /// </summary>
        private void Start()
        {
            // The wait cursor is global to the application, so every Start must be paired with a
            // Stop or the cursor stays stuck.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Subscribing here and unsubscribing in Stop keeps exactly one handler attached as
            // long as Start and Stop alternate; two Starts in a row would double the step per
            // tick.
            animationTimer.Tick += HandleAnimationTick;
            animationTimer.Start();
        }

        /// <summary>
        /// Stop the timer and unsubscibe to the tick event.
        /// </summary>
        private void Stop()
        {
            animationTimer.Stop();
            // Clearing OverrideCursor restores normal cursors for the whole application, not only
            // over this control.
            System.Windows.Input.Mouse.OverrideCursor = null;
            animationTimer.Tick -= HandleAnimationTick;
        }

        /// <summary>
        /// Step the angle of rotation every time the clock forces a re-paint.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void HandleAnimationTick(object sender, EventArgs e)
        {
            // The modulo keeps the angle in 0..324; 324 + 36 wraps to 0.
            this.SpinnerRotate.Angle = (this.SpinnerRotate.Angle + 36) % 360;            
        }

        /// <summary>
        /// When the control has been successfully loaded reposition all the elipses
        /// around the center of the canvas.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // An offset of pi makes posOffSet 0 give sin = 0 and cos = -1, so C0 sits at the top
            // centre (50, 0).
            const double OffsetToCenter = Math.PI;
            // The circle is split into ten slots but only nine ellipses are placed, leaving one
            // slot empty as the tail of the fading trail.
            const double StepSize = Math.PI*2/10;
            SetPosition(C0, OffsetToCenter, 0, StepSize);
            SetPosition(C1, OffsetToCenter, 1, StepSize);
            SetPosition(C2, OffsetToCenter, 2, StepSize);
            SetPosition(C3, OffsetToCenter, 3, StepSize);
            SetPosition(C4, OffsetToCenter, 4, StepSize);
            SetPosition(C5, OffsetToCenter, 5, StepSize);
            SetPosition(C6, OffsetToCenter, 6, StepSize);
            SetPosition(C7, OffsetToCenter, 7, StepSize);
            SetPosition(C8, OffsetToCenter, 8, StepSize);
        }
               
        /// <summary>
        /// Set the given elipse to a specific point on the circle that surrounds the 
        /// center of the canvas.
        /// </summary>
        private void SetPosition(Ellipse ellipse,  double offset, double posOffSet, double step)
        {
            // Position the points around the center of the canvas
            ellipse.SetValue(Canvas.LeftProperty, 50 + Math.Sin(offset + posOffSet * step) * 50);
            // Radius 50 around (50, 50) plus a 20-pixel ellipse keeps every ellipse inside the
            // 120x120 canvas, e.g. the bottom slot lands at top = 100, ending at 120.
            ellipse.SetValue(Canvas.TopProperty, 50 + Math.Cos(offset + posOffSet * step) * 50);
        }

        /// <summary>
        /// When the control has been unloaded stop the animation.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            // Unloading can happen while still visible, so the timer and cursor must be released
            // here as well as on visibility change.
            Stop();
        }
        /// <summary>
        /// When the visibility property of this control changes to true or false either start
        /// or stop the animation.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event argument</param>
        private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue==true)
            {
                Start();
            }
            else
            {
                Stop();                
            }
        }
    }
}
