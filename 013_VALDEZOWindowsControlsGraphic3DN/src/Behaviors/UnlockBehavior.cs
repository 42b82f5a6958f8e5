using Microsoft.Xaml.Behaviors;
using devDept.Eyeshot;
using System.Windows;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Behaviors
{
    internal class UnlockBehavior : Behavior<Model>
    {
        public UnlockBehavior()
        {

        }

        #region Properties
        public static readonly DependencyProperty SerialNumberProperty =
                DependencyProperty.Register("SerialNumber",
                                            typeof(string),
                                            typeof(UnlockBehavior),
                                            new PropertyMetadata(null));

        public string SerialNumber
        {
            get
            {
                return (string)GetValue(SerialNumberProperty);
            }
            set
            {
                SetValue(SerialNumberProperty, value);
            }
        }
        #endregion

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a dependency property changes.
        /// Handles change of SerialNumber property.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Every change of SerialNumber retries the unlock, including a change to null.
            if (e.Property == SerialNumberProperty)
            {
                TryUnlock();
            }

            base.OnPropertyChanged(e);
        }
        #endregion

        #region OnAttached

        /// <summary>
        /// Called when the specified element attached.
        /// Tries to unlock the Viewer with the serial number.
        /// </summary>
        protected override void OnAttached()
        {
            // Unlocks at attach as well, because a SerialNumber set before attach finds no viewer
            // to unlock.
            TryUnlock();

            base.OnAttached();
        }

        private void TryUnlock()
        {
            // Before attach there is no viewer, so the call is skipped and OnAttached repeats it.
            if (AssociatedObject != null)
            {
                AssociatedObject.Unlock(SerialNumber);
            }
        }
        #endregion


    }
}
