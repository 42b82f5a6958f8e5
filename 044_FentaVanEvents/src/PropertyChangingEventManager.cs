/*
 * Routes PropertyChanging events from INotifyPropertyChanging sources to listeners through WPF's
 * WeakEventManager, which holds listeners weakly. One manager instance is created lazily and
 * registered under this type; AddListener and RemoveListener go through it, and the base class
 * calls StartListening and StopListening.
 */
using System.Windows;
using System.ComponentModel;

namespace FentaVan.Events
{
    public class PropertyChangingEventManager : WeakEventManager
    {
        public static PropertyChangingEventManager CurrentManager
        {
            get {
                var managerType = typeof(PropertyChangingEventManager);
                var manager = GetCurrentManager(managerType) as PropertyChangingEventManager;

                // The first access creates and registers the manager so that later calls reuse the
                // same instance.
                if (manager == null)
                {
                    manager = new PropertyChangingEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        public static void AddListener(INotifyPropertyChanging source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(INotifyPropertyChanging source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
        /// <summary>
        /// Subscribing DeliverEvent lets the base class forward each event to the listeners
        /// registered for this source.
        /// </summary>
        protected override void StartListening(object source)
        {
            (source as INotifyPropertyChanging).PropertyChanging += DeliverEvent;
        }

        protected override void StopListening(object source)
        {
            (source as INotifyPropertyChanging).PropertyChanging -= DeliverEvent;
        }
    }
}
