/*
 * Base for view models that keep their view controller in a read-only dependency property and stay
 * attached to it: every change of that property detaches this instance from the old controller and
 * attaches it to the new one. The constructor loads the service-located controller outside design
 * mode, and Dispose clears it, which detaches. Model property changes reach the abstract handler
 * only while the controller is enabled. Unloading does not dispose, because OnUnLoaded is
 * overridden empty.
 */
using System.ComponentModel;
using System.Windows;
using VALDEZO.Contracts;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    public abstract class ViewControllerAttachedViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// Only code in this class hierarchy holds the key needed to set the value; everyone else
        /// reads it through ViewControllerProperty.
        /// </summary>
        protected static readonly DependencyPropertyKey ViewControllerKey
            = AHTAObject.RegisterReadOnly<VALDEZO.Contracts.IViewController, ViewControllerAttachedViewModel>("ViewController", null, OnPropertyChanged);

        public static readonly DependencyProperty ViewControllerProperty
            = ViewControllerKey.DependencyProperty;

        private bool m_isDisposed = false;

        protected ViewControllerAttachedViewModel()
        {
            // base.ViewController reads the service locator. In design mode nothing is stored, so
            // nothing attaches.
            if(!IsDesignMode)
                this.ViewController = base.ViewController;
        }

        public override VALDEZO.Contracts.IViewController ViewController
        {
            get { return GetValue<VALDEZO.Contracts.IViewController>(ViewControllerProperty); }
            protected set { SetValue<VALDEZO.Contracts.IViewController>(ViewControllerKey, value); }
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes arriving while the controller is disabled are dropped, not queued.
            if (this.ViewController.Enabled)
                this.OnPropertyChanged(sender, e);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if(args.Property == ViewControllerProperty)
            {
                // Detaching the old controller before attaching the new one means this instance is
                // never attached to both at once.
                if ((VALDEZO.Contracts.IViewController)args.OldValue != null)
                    ((VALDEZO.Contracts.IViewController)args.OldValue).Detach(this);

                if ((VALDEZO.Contracts.IViewController)args.NewValue != null)
                    ((VALDEZO.Contracts.IViewController)args.NewValue).Attach(this);
            }

            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// This empty override replaces the base behaviour of disposing on unload, so an instance
        /// stays attached until Dispose is called.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
        }

        protected abstract void OnPropertyChanged(object sender, PropertyChangedEventArgs e);

        protected override void Dispose(bool disposing)
        {
            if(!this.m_isDisposed)
            {
                if(disposing)
                {
                    // Setting null runs the change callback, which detaches from the current
                    // controller; m_isDisposed stops a second Dispose from running this again.
                    this.ViewController = null;
                }

                this.m_isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
