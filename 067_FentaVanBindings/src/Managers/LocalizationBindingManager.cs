namespace FentaVan.Bindings.Managers
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq.Expressions;

    using FentaVan.Bindings.Storage;
    using FentaVan.Extensions;



    /// <summary>
    /// A manager class that provides localisation suuport for the entire application.
    /// If requested it gives the option to dynamically switch the culture.
    /// </summary>
    public sealed class LocalizationBindingManager : BindingCollection
    {
        #region fields
        /// <summary>
        /// Created once and shared by all instances, because the arguments only carry the property
        /// name.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_currentCultureArgs =
            EventExtensions.CreatePropertyChangedArgs<LocalizationBindingManager>(o => o.CurrentCulture);

        private CultureInfo m_currentCulture;

        #endregion fields


        #region .ctor

        public LocalizationBindingManager()
        {
        }


        #endregion .ctor


        #region public properties
        public CultureInfo CurrentCulture
        {
            get
            {
                return this.m_currentCulture;
            }
            set
            {
                // Setting an equal culture raises no event, so the bindings are not refreshed.
                // Null is accepted as a value.
                if (!Equals(this.m_currentCulture, value))
                {
                    this.m_currentCulture = value;
                    // Culture bindings use CurrentCulture as their source, so this notification is
                    // what prompts them to refresh.
                    this.firePropertyChangedEvent(m_currentCultureArgs);
                }
            }
        }


        #endregion public properties


        #region public methods
        /// <summary>
        /// Adds the caconical binding that provides localisation.
        /// </summary>
        /// <typeparam name="T">The type of the localized Value.</typeparam>
        /// <param name="updateTarget">The expression pointing to the target value. 
        /// Calling the setter of the property to which the <paramref name="updateTarget"/> 
        /// expression points to is an implementation defined behavion. 
        /// (Normaly did the Controls will be rebuild completly so the 
        /// setter has no mean then.)
        /// but may overloaded by classes inherit from this classes to do more.
        /// </param>
        /// <param name="valueProvider">The function that provides localized values.</param>
        /// <param name="initialUpdate">Determins whever or not to do a initial update.</param>
        public void AddCultureBinding<T>(Expression<Func<T>> updateTarget, Func<T> valueProvider, bool initialUpdate = true)
        {
            // The culture value passed to the converter is discarded. The provider has to choose
            // the localized value on its own. default(T) is what gets written when the target
            // chain is broken and skipping is turned off.
            var node =
                base.AddOneWay(
                    () => this.CurrentCulture,
                    updateTarget,
                    ci => valueProvider(),
                    default(T)
                    );

            // The node's mode comes from NewBindingMode. If that is Deactivated, this call throws
            // InvalidOperationException.
            if (initialUpdate)
            {
                node.ForceTargetUpdate();
            }
        }

        private void firePropertyChangedEvent(PropertyChangedEventArgs args)
        {
            // The event is null while nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, args);
            }
        }


        #endregion public methods


        /// <summary>
        /// The event is overridden so this class can raise it directly, since an event can only be
        /// invoked inside the class that declares it.
        /// </summary>
        protected override event PropertyChangedEventHandler PropertyChanged;
    }
}
