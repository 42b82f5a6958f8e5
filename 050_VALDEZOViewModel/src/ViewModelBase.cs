using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Base view model: raises PropertyChanged for dependency property changes and looks up
    /// application services.
    /// </summary>
    public abstract class ViewModelBase : AHTAObject, IViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Update;

        private Visibility m_visibility;

        private bool m_isDisposed;

        static ViewModelBase()
        {
            // The descriptor's default value is read once in the static constructor, so design
            // mode is fixed for every instance.
            ViewModelBase.IsDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement))
            .Metadata.DefaultValue;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        protected ViewModelBase()
        {        
        }

        #region properties
        /// <summary>
        /// Gives an indication to binding descriptors if they are in design mode 
        /// </summary>
        public static bool IsDesignMode { get; private set; }

        /// <summary>
        /// Gets the <see cref="IViewController"/> insance associated to this view model
        /// </summary>
        public virtual IViewController ViewController
        {
            // Services are fetched on every access rather than cached, and the setters are empty,
            // so subclasses must override them to store a value.
            get { return ApplicationServices.getService<IViewController>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="IMeasurementService"/> instance
        /// </summary>
        public virtual IMeasurementService MeasurementService
        {
            get { return ApplicationServices.getService<IMeasurementService>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="IDesignCodeService"/> instance
        /// </summary>
        public virtual IDesignCodeService DesignCodeService
        {
            get { return ApplicationServices.getService<IDesignCodeService>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="ICalculationService"/> instance
        /// </summary>
        public virtual ICalculationService CalculationService
        {
            get { return ApplicationServices.getService<ICalculationService>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="IFactoryService"/> instance
        /// </summary>
        public virtual IFactoryService FactoryService
        {
            get { return ApplicationServices.getService<IFactoryService>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="IValidationService"/> instance
        /// </summary>
        public virtual IValidationService ValidationService
        {
            get { return ApplicationServices.getService<IValidationService>(); }
            protected set { }
        }

        /// <summary>
        /// Gets a <see cref="IVarNameService"/> instance
        /// </summary>
        public virtual IVarNameService VarNameService
        {
            get { return ApplicationServices.getService<IVarNameService>(); }
            protected set { }
        }

        /// <summary>
        /// Represents the positioon as an <see cref="VALDEZO.Contracts.IPosition"/> wrapped instance
        /// </summary>
        public IPosition Position
        {
            // Null when there is no controller or when its model is not an IPosition.
            get { return (this.ViewController == null) ? null : this.ViewController.Model as IPosition; }
        }

        /// <summary>
        /// Gets/Sets the visibility of the view associated to this view model
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return this.m_visibility;
            }

            set
            {
                // Assigning the current value raises no event.
                if(this.Visibility != value)
                {
                    this.m_visibility = value;
                    this.firePropertyChangedEvent("Visibility");
                }
            }
        }

        public bool IsMBControled
        {
            get { return ProgramProperties.ProgramMode == EProgramMode.MachineBuilder; }
        }
        #endregion

        #region method definition
        /// <summary>
        /// The associated property changed 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        protected static void OnServiceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((ViewModelBase)obj).OnServiceChanged(args);
        }

        /// <summary>
        /// Checks if the value given corresponds to a valid array or <see cref="IList"/> index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected static bool validateIndex(object index)
        {
            // Only a boxed non-negative int passes; any other numeric type fails.
            return (index is int && ((int)index) >= 0);
        }

        /// <summary>
        /// Checks if the given <see cref="Object"/> can be parsed to a <see cref="Double"/> value
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected static bool isDouble(object obj)
        {
            double d;
            // Parsing uses the current culture, so a decimal separator that is valid in one
            // culture can fail in another.
            return (obj != null && Double.TryParse(obj.ToString(), out d));
        }
        #endregion

        #region implement idisposable
        /// <summary>
        /// Clears all shared ressources associated to this instance by checking their existency
        /// </summary>
        public virtual void Dispose()
        {
            Console.WriteLine("Disposing {0} ({1})", this.GetType().Name, this.GetHashCode());
            this.Dispose(true);

            GC.SuppressFinalize(this);
            Console.WriteLine("Disposed {0} ({1})", this.GetType().Name, this.GetHashCode());
        }
        #endregion

        /// <summary>
        /// Raises the inherited propertychanged events
        /// </summary>
        /// <param name="name"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            // Notification is raised only when the value really changed, compared with
            // Object.Equals.
            if (!Object.Equals(args.OldValue, args.NewValue))
                this.firePropertyChangedEvent(args.Property.Name);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event
        /// </summary>
        /// <param name="args"></param>
        protected void firePropertyChangedEvent(string propertyName)
        {
            this.firePropertyChangedEvent(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event
        /// </summary>
        /// <param name="args"></param>
        protected void firePropertyChangedEvent(PropertyChangedEventArgs args)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
                eh(this, args);
        }

        protected virtual void fireUpdateEvent()
        {
            if (this.Update != null)
                this.Update(this, new EventArgs());
        }

        #region IView
        /// <summary>
        /// Notifies a culture change to the attached views
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newCulture"></param>
        public void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            // Both cultures are ignored; subclasses only learn that a change happened.
            this.OnCultureChanged();
        }

        protected internal virtual void OnCultureChanged()
        {
            this.fireUpdateEvent();
        }

        public void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.OnLoaded();
        }

        public void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            this.OnUnLoaded();
        }

        /// <summary>
        /// Called when the implementing view has loaded
        /// </summary>
        protected internal virtual void OnLoaded()
        {
        }
        
        /// <summary>
        /// Called when the implementing view was unloaded,
        /// triggers the dispose of the current instance
        /// </summary>
        protected internal virtual void OnUnLoaded()
        {
           // Unloading disposes by default, so a view that is reloaded later needs a new view
           // model unless a subclass overrides this.
           this.Dispose();
        }
        #endregion

        /// <summary>
        /// Default disposing implementation
        /// </summary>
        /// <param name="disposing">
        /// true if resources should be set to null
        /// false if only the shared ressources should be set to null
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_isDisposed)
            {
                // The flag is only recorded here; subclasses release their own resources before
                // calling this.
                this.m_isDisposed = true;
            }
        }

        /// <summary>
        /// Called when a service property of this instance has changed
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnServiceChanged(DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Check if the given index value is a valid access within the range [0-'<paramref name="max"/>'].
        /// </summary>
        /// <param name="value"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        protected bool isValidIndex(int value, int max)
        {
            // The upper bound is inclusive: max is the last valid index, so for a list of 3 items
            // max is 2.
            return (value >= 0 && value <= max);
        }

        /// <summary>
        /// Check if the given index value is a valid access within the range of the given <see cref="IList"/> instance.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        protected bool isValidIndex(int value, IList list)
        {
            return this.isValidIndex(value, list.Count - 1);
        }

        /// <summary>
        /// Check if the given index value is a valid access within the range of the given <see cref="Array"/> instance.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="array"></param>
        /// <returns></returns>
        protected bool isValidIndex(int value, Array array)
        {
            return this.isValidIndex(value, array.Length - 1);
        }

        protected virtual void setVisibility(bool arg)
        {
            // False collapses the view, so it also stops taking layout space.
            this.Visibility = arg ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Gets a service
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected T getService<T>()
            where T : class, IService
        {
            return ApplicationServices.getService<T>();
        }


        protected string getFormat(IMeasurementProperty<Linear> property)
        {
            if (this.MeasurementService != null)
            {
                // Units are matched by name; a unit not listed here, or a missing service, falls
                // back to "0.00".
                if (this.MeasurementService.MainLinearUnit.Name == Linear.m.Name)
                    return "0.0##";
                else if (this.MeasurementService.MainLinearUnit.Name == Linear.cm.Name)
                    return "0.#";
                else if (this.MeasurementService.MainLinearUnit.Name == Linear.mm.Name)
                    return "0";
                else if (this.MeasurementService.MainLinearUnit.Name == Linear.Inch.Name)
                    return "0.00#";
            }

            return "0.00";
        }

        protected string getFormat(IMeasurementProperty<Pointload> property)
        {
            // Unlike the linear overload, this throws when no measurement service is available.
            return this.MeasurementService.Format(this.MeasurementService.MainPointloadUnit);
        }
    }
}
