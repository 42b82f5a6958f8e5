/*
 * Builds a process-wide registry of services. On first access it reads a list of service
 * references from the application configuration, loads each named assembly and asks the named
 * factory type to create a service. It then also creates every IService type found in its own
 * assembly. Once loading ends, each service collected during loading is told so through a
 * load-finished event, which lets it look up other services, and the subscriptions are then
 * removed. Callers reach services through the static getService methods, which resolve against the
 * lazily created level-0 instance. CreateNewRuntime builds a separate container one runtime level
 * higher.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;


using FentaVan.Extensions;

using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    public class ApplicationServices : Design.IApplicationService
    {
        /// <summary>
        /// Signature of the one-shot notification raised after all services of a container have
        /// been loaded.
        /// </summary>
        private delegate void LoadFinishedEventHandler(Design.IApplicationService sender);

        /// <summary>
        /// Volatile so that the unlocked null check in Instance reads the current reference.
        /// </summary>
        private static volatile ApplicationServices m_singleton = null;
        private static Object m_lock = new Object();
        /// <summary>
        /// Serializes the whole Instance getter, creation and loading included. It is held by the
        /// calling thread until the finally block releases it.
        /// </summary>
        private static Mutex m_mutex = new Mutex();
        /// <summary>
        /// Highest level CreateNewRuntime may create. With the singleton at level 0, only a single
        /// nested level (1) is possible.
        /// </summary>
        private static readonly int m_maxRuntimeLevel = 1;

        /// <summary>
        /// Services in load order. GetService returns the first match, so earlier entries win when
        /// several implement the same type.
        /// </summary>
        private List<Design.IService> m_serviceContainer;
        /// <summary>
        /// When true, LoadAssemblyServices skips references whose Batch flag is false.
        /// </summary>
        private bool isBatchModus;

        /// <summary>
        /// Each service added during loading subscribes here; the event is raised once and then
        /// emptied.
        /// </summary>
        private event LoadFinishedEventHandler m_loadFinishedEvent;

        private ApplicationServices(int runtimeLevel)
        {
            m_serviceContainer = new List<Design.IService>();
            CurrentRuntime = runtimeLevel;

            // Element 0 is the program itself, so arguments[1] is the first real argument. For
            // example "/batch" upper-cases to "/BATCH", which contains "BATCH", so batch mode is
            // on.
            string[] arguments = Environment.GetCommandLineArgs();

            if (arguments.Length > 1 &&
                arguments[1].ToUpper().Contains("BATCH"))
            {
                isBatchModus = true;
            }
            else
            {
                isBatchModus = false;
            }
        }

        #region Public Interface
        #region IApplicationService Members

        /// <summary>
        /// Compared in LoadService against each reference's MaximalRuntimeLevel; references with a
        /// lower limit are skipped.
        /// </summary>
        public int CurrentRuntime { get; private set; }

        protected static Design.IApplicationService Instance
        {
            get
            {
                m_mutex.WaitOne();
                try
                {
                    if (m_singleton == null)
                    {
                        // Second check under the lock guards against another thread having created
                        // the instance in between.
                        lock (m_lock)
                        {
                            if (m_singleton == null)
                            {
                                // The field is assigned before loading. A service that calls
                                // getService from its load-finished handler on the same thread
                                // re-enters the Mutex, which its owner may do, and gets this
                                // partly loaded instance instead of starting a second load.
                                m_singleton = new ApplicationServices(0);
                                m_singleton.LoadAssemblyServices();
                            }
                        }
                    }
                }
                finally
                {
                    m_mutex.ReleaseMutex();
                }
                return m_singleton;
            }
        }

        /// <summary>
        /// Returns the container itself when it implements T. Otherwise it returns the first
        /// registered service assignable to T, or null when none is.
        /// </summary>
        public static T getService<T>() where T : class, Design.IService
        {
            if (Instance is T)
            {
                return Instance as T;
            }
            else
            {
                return Instance.GetService<T>();
            }
        }

        /// <summary>
        /// T must also be an R. The container is returned when it implements both, otherwise the
        /// first T service, viewed as R.
        /// </summary>
        public static R getService<T, R>() where T : class, Design.IService, R where R : class
        {
            if (Instance is T && Instance is R)
            {
                return Instance as R;
            }
            else
            {
                return Instance.GetService<T, R>();
            }
        }

        /// <summary>
        /// Only an ApplicationServices argument is acted on: its services are disposed and its list
        /// is cleared. The static m_singleton is not cleared here, so later Instance calls return
        /// the same, now empty, container.
        /// </summary>
        private static void Destroy(Design.IApplicationService obj)
        {
            ApplicationServices service = obj as ApplicationServices;
            if (service != null)
            {
                service.Dispose();
                service = null;
            }
        }

        #endregion

        /// <summary>
        /// Goes through Instance, so calling it before any service was requested first creates and
        /// loads the container.
        /// </summary>
        public static void Destroy()
        {
            Destroy(Instance);
        }
        #endregion


        #region interne Funktionen

        /// <summary>
        /// MEAS_BATCH mode reads the "MbBatchServices" section, every other mode reads "Services".
        /// The as-cast yields null when the section is absent or is not the List produced by
        /// ServicesConfigHandler.
        /// </summary>
        private IList<ServiceReference> getServiceReferenceList()
        {
            switch (Design.ProgramProperties.ProgramMode)
            {
                case Design.EProgramMode.MEAS_BATCH:
                    {
                        return ConfigurationManager.GetSection("MbBatchServices") as List<ServiceReference>;
                    }
            }

            return ConfigurationManager.GetSection("Services") as List<ServiceReference>;
        }

        /// <summary>
        /// Creates every type in the assembly that implements IService, except ApplicationServices,
        /// through its parameterless constructor. Contains uses the services' Equals, which in the
        /// shown services compares full type names, so a type already loaded from configuration is
        /// not added again.
        /// </summary>
        private void Load(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if ((type != this.GetType()) && (type.GetInterface(typeof(Design.IService).FullName) != null))
                {
                    Design.IService service = Activator.CreateInstance(type) as Design.IService;
                    if ((service != null) && (!m_serviceContainer.Contains(service)))
                    {
                        m_loadFinishedEvent += service.OnApplicationServiceLoadFinished;
                        m_serviceContainer.Add(service);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: configured services first, then local ones, then the single load-finished
        /// raise once the container is complete. A failing reference is written to the console and
        /// skipped. A null reference list returns early, which also skips the local services and
        /// the event.
        /// </summary>
        private void LoadAssemblyServices()
        {
            try
            {
                IList<ServiceReference> serviceReferences = this.getServiceReferenceList();

                if (serviceReferences == null)
                {
                    return;
                }

                for (int i = 0; i < serviceReferences.Count; i++)
                {
                    // Filled by LoadService before it loads anything, so the error message can
                    // name the type. It stays empty when the failure happens earlier.
                    string serviceDataType = string.Empty;
                    try
                    {
                        if (isBatchModus && !serviceReferences[i].Batch)
                        {
                            continue;
                        }

                        LoadService(serviceReferences[i], out serviceDataType);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message + " by Type " + serviceDataType);
                    }
                }

                //Load local services
                Load(typeof(ApplicationServices).Assembly);

                // Raised only after every service is in the container, so each handler can find
                // any other service through GetService.
                if (m_loadFinishedEvent != null)
                {
                    m_loadFinishedEvent(this);
                }

                // Removes each subscription so the event keeps no handlers once loading is done.
                foreach (Design.IService service in m_serviceContainer)
                {
                    m_loadFinishedEvent -= service.OnApplicationServiceLoadFinished;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Loads only when CurrentRuntime &lt;= MaximalRuntimeLevel. For example, a reference
        /// without maxRunTimeLevel has limit 0, so a level-1 runtime skips it. The out parameter is
        /// set before Assembly.Load so the caller can report which type failed.
        /// </summary>
        private void LoadService(ServiceReference reference, out string factoryType)
        {
            factoryType = string.Empty;
            if (reference == null)
            {
                throw new ArgumentNullException("Service reference is null.");
            }

            if (this.CurrentRuntime <= reference.MaximalRuntimeLevel)
            {
                factoryType = reference.ImplementationTypename;

                // GetType returns null for an unknown type name. The next call then throws
                // ArgumentNullException, which the loop in LoadAssemblyServices catches.
                var type = Assembly.Load(reference.AssemblyName).GetType(reference.ImplementationTypename);

                Design.IService service = LoadService(type);

                if (service != null)
                {
                    m_loadFinishedEvent += service.OnApplicationServiceLoadFinished;
                    m_serviceContainer.Add(service);
                }
            }
        }

        /// <summary>
        /// Creates the factory through its parameterless constructor, treats it as
        /// MB.IServiceFactory and asks it for the service. Any exception is written to the console
        /// and null is returned, so that reference adds nothing.
        /// </summary>
        private Design.IService LoadService(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("Type is null.");
            }

            string tempFactoryType = type.FullName;
            try
            {
                tempFactoryType = type.FullName;

                return Activator.CreateInstance(type).With(n => n as MB.IServiceFactory).CreateService() as Design.IService;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " by Type " + tempFactoryType);
                return null;
            }
        }
        #endregion
        #region IApplicationService Members

        /// <summary>
        /// Linear scan in container order; returns null when no service is assignable to T.
        /// </summary>
        public T GetService<T>() where T : class, Design.IService
        {
            foreach (var service in m_serviceContainer)
            {
                if (service is T)
                {
                    return service as T;
                }
            }

            return null;
        }

        public R GetService<T, R>() where T : class, Design.IService, R where R : class
        {
            return this.GetService<T>() as R;
        }


        /// <summary>
        /// Builds and loads a fresh, independent container at CurrentRuntime + 1; it is returned
        /// but not stored here. From level 0 this gives level 1; from level 1 the level would be 2
        /// &gt; 1, so it throws.
        /// </summary>
        public Design.IApplicationService CreateNewRuntime()
        {
            int level = this.CurrentRuntime + 1;

            if (level > m_maxRuntimeLevel)
            {
                throw new InvalidOperationException("Maximum Runtime exceeded.");
            }

            ApplicationServices applicationServices = new ApplicationServices(level);
            applicationServices.LoadAssemblyServices();

            return applicationServices;
        }

        #endregion
        #region IApplicationServices Members

        /// <summary>
        /// Non-IService objects and services equal to one already held are ignored. Services added
        /// here do not subscribe to the load-finished event.
        /// </summary>
        void MB.IApplicationServices.AddService(MB.IService service)
        {
            Design.IService tempService = service as Design.IService;
            if (tempService != null && !m_serviceContainer.Contains(tempService))
            {
                m_serviceContainer.Add(tempService);
            }
        }

        void MB.IApplicationServices.AddService(Type serviceType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Matches either the exact type or an implemented interface whose full name equals
        /// serviceType.FullName, compared ignoring case. The first match in container order wins.
        /// </summary>
        MB.IService MB.IApplicationServices.GetService(Type serviceType)
        {
            foreach (Design.IService service in m_serviceContainer)
            {
                if (service.GetType().Equals(serviceType) ||
                    service.GetType().GetInterface(serviceType.FullName, true) != null)
                {
                    return service;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the exact runtime type only, not interfaces. The i-- re-checks the slot that
        /// RemoveAt just filled by shifting; removed services are not disposed.
        /// </summary>
        void MB.IApplicationServices.RemoveService(Type serviceType)
        {
            for (int i = 0; i < m_serviceContainer.Count; i++)
            {
                if (m_serviceContainer[i].GetType().Equals(serviceType))
                {
                    m_serviceContainer.RemoveAt(i);
                    i--;
                }
            }
        }

        #endregion
        #region IService Members

        public string Name
        {
            get { return this.GetType().FullName; }
        }

        void Design.IService.OnApplicationServiceLoadFinished(Design.IApplicationService sender)
        { }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Disposes each held service and then empties the list; the container itself stays usable.
        /// </summary>
        public void Dispose()
        {
            foreach (Design.IService item in m_serviceContainer)
            {
                item.Dispose();
            }
            m_serviceContainer.Clear();
        }

        #endregion
    }
}
