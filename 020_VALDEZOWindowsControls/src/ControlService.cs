/*
 * Creates and holds the application's content controls. OnApplicationServiceLoadFinished first
 * adds a one-way binding that copies View3D from the 3D graphics service. It then reads the
 * "Controls" configuration section and creates each listed control by reflection into a name-keyed
 * dictionary. Finally it takes the view controller and data element services. The
 * "PositionChangeRequestDialog" entry is kept aside; a new dialog instance is built from it each
 * time the view controller raises a position change request. Dispose unsubscribes from the view
 * controller and disposes the bindings.
 */
namespace VALDEZO.Windows.Controls
{
    using FentaVan.Bindings;
    using FentaVan.Bindings.Storage;
    using SellaVia.Common;
    using VALDEZO.Contracts;
    using VALDEZO.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    class ControlService : IControlService
    {
        /// <summary>
        /// The setter on ViewController moves the PositionChangeDialogRequested subscription from
        /// the old value to the new one.
        /// </summary>
        VALDEZO.Contracts.IViewController m_viewController;
        /// <summary>
        /// Set in loadControls from the configured dialog entry; while it is null, position change
        /// requests are ignored.
        /// </summary>
        ControlReference m_positionChangeControlReference;

        /// <summary>
        /// Owns the bindings created in OnApplicationServiceLoadFinished; Dispose disposes them and
        /// sets the field to null.
        /// </summary>
        BindingCollection m_bindings;

        public ControlService()
        {
            m_bindings = new BindingCollection();
            Values = new Dictionary<string, ContentControl>();
        }
        public string Name
        {
            // Yields the type's full name, "VALDEZO.Windows.Controls.ControlService".
            get { return this.GetType().FullName; }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when the configuration had no
        /// "ResultControl" entry; View2D behaves the same way.
        /// </summary>
        public UserControl ResultControl => (UserControl)Values["ResultControl"];

        public UserControl View2D => (UserControl)Values["View2D"];

        public UserControl View3D
        {
            get
            {
                // Unlike the two properties above, a missing entry yields null instead of
                // throwing.
                Values.TryGetValue("View3D", out var view);
                return (UserControl)view;
            }
            set
            {
                if (this.View3D != value)
                {
                    // Goes through SetValue, so assigning null removes the entry instead of
                    // storing null.
                    this.SetValue("View3D", value);
                }
            }
        }

        Dictionary<string, ContentControl> Values { get; set; }

        public VALDEZO.Contracts.IViewController ViewController
        {
            [DebuggerStepThrough]
            get
            {
                return m_viewController;
            }
            set
            {
                // The old controller must be unsubscribed before replacement; otherwise it would
                // keep raising requests into this service. Both values must implement
                // INotifyPositionDialogRequest, or the cast throws.
                if (value != ViewController)
                {
                    if (ViewController != null)
                    {
                        ((INotifyPositionDialogRequest)ViewController).PositionChangeDialogRequested -= OnPositionChangeDialogRequested;
                    }
                    m_viewController = value;
                    if (ViewController != null)
                    {
                        ((INotifyPositionDialogRequest)ViewController).PositionChangeDialogRequested += OnPositionChangeDialogRequested;
                    }
                }
            }
        }

        public IDataElementService DataElementService { get; set; }

        public void Dispose()
        {
            // Assigning null runs the setter, which unsubscribes from the current controller.
            this.ViewController = null;

            foreach (IDisposable disposable in m_bindings.OfType<IDisposable>())
            {
                disposable.Dispose();
            }
            m_bindings.Clear();
            m_bindings = null;
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            var graphic3D = sender.GetService<IGraphic3DService>();
            if (graphic3D != null)
            {
                // ForceTargetUpdate copies the current value into View3D at once, so the 3D view
                // is present even before its first change notification.
                m_bindings.AddOneWay<UserControl>(() => graphic3D.View3D, () => View3D, null).ForceTargetUpdate();
            }

            // Runs before ViewController is assigned, so the dialog reference is already known
            // when requests can first arrive.
            loadControls(System.Configuration.ConfigurationManager.GetSection("Controls") as IEnumerable<ControlReference>);
            ViewController = sender.GetService<VALDEZO.Contracts.IViewController>();
            this.DataElementService = sender.GetService<IDataElementService>();
        }

        private void loadControls(IEnumerable<ControlReference> controls)
        {
            if (controls != null)
            {
                foreach (var item in controls)
                {
                    if (string.Equals(item.Key, "PositionChangeRequestDialog"))
                    {
                        m_positionChangeControlReference = item;
                    }
                    else
                    {
                        // Values.Add throws ArgumentException if two entries share a key. A
                        // control that failed to load is stored as null.
                        Values.Add(item.Key, loadControl(item.ClassName, item.AssemblyName));
                    }
                }
            }
        }

        private ContentControl loadControl(string className, string assemblyName)
        {
            // Assembly.Load failures are outside the try block and propagate. A class name that is
            // not found gives a null type, which fails inside the try.
            var type = Assembly.Load(assemblyName).GetType(className);
            var name = String.Empty;
            ContentControl content = null;

            // Any failure here, including a type that is not a ContentControl (the as-cast yields
            // null), is written to the console and returns null; the type name is empty if the
            // type was not found.
            try
            {
                name = type.FullName;
                content = Activator.CreateInstance(type) as ContentControl;
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message + " by Type " + name);
            }
            return content;
        }

        private void OnPositionChangeDialogRequested(object sender, PositionChangeEventArgs e)
        {
            if (m_positionChangeControlReference != null)
            {
                // A new window is created for each request, so no state carries over between
                // dialogs. The view model gets the event arguments, the controller's model as a
                // StructurePosition (null for any other type) and the data element service.
                var content = (Window)loadControl(m_positionChangeControlReference.ClassName , m_positionChangeControlReference.AssemblyName);
                content.DataContext = new PositionChangeRequestDialogViewModel
                {
                    Arguments = e,
                    StructurePosition = ViewController.Model as SellaVia.Data.StructurePosition,
                    DataElementService = this.DataElementService
                };
                // Owning the dialog by the main window keeps it on top of that window and centres
                // it there.
                content.Owner = Application.Current.MainWindow;
                content.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // ShowDialog is modal, so the request event does not return until the dialog
                // closes.
                content.ShowDialog();
            }
        }

        /// <summary>
        /// Null removes the key, if present; any other value adds or replaces. For example, setting
        /// "View3D" twice keeps only the second control.
        /// </summary>
        void SetValue(string key, ContentControl value)
        {
            if (value == null)
            {
                if (Values.ContainsKey(key))
                {
                    Values.Remove(key);
                }
            }
            else
            {
                if (Values.ContainsKey(key))
                {
                    Values[key] = value;
                }
                else
                {
                    Values.Add(key, value);
                }
            }
        }
    }
}
