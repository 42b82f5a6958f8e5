/*
 * Edits the project header: three description rows, two author rows and the project number, read
 * from and written to the project at the data element service's root. The author rows are also
 * stored in the settings under section "Project". Each getter looks the project up again and
 * returns an empty string when there is none. The nested AuthorSaveController listens to this
 * model's own change notifications; while author saving is enabled it writes each author row
 * change to the settings, and IsAuthorSavingEnabled switches it on and off. Loading, unloading and
 * a model swap re-raise every field name, so bindings pick up a newly loaded project.
 */
using System;
using System.ComponentModel;

using VALDEZO.ViewModel.Resources;

using SellaVia;
using SellaVia.Common;
using SellaVia.Data;

using VALDEZO.Contracts;
using VALDEZO.BusinessModel;

namespace VALDEZO.ViewModel
{
    public sealed class ProjectControlViewModel : ViewModelBase, IView
    {
        #region initialization
        
        /// <summary>
        /// The saved author rows (empty string when absent) are pushed into the project before
        /// Start registers the row listeners, so this initial load is not written straight back to
        /// the settings. At this point only the listener for IsAuthorSavingEnabled exists, set up
        /// by the controller's constructor.
        /// </summary>
        public ProjectControlViewModel()
        {
            this.m_authorSaveController = new AuthorSaveController(this);

            this.AuthorRow1_Value = Setting.GetValue<string>(
                this.m_authorSaveController.Section,
                this.m_authorSaveController.Row1Key,
                string.Empty);
            this.AuthorRow2_Value = Setting.GetValue<string>(
                this.m_authorSaveController.Section,
                this.m_authorSaveController.Row2Key,
                string.Empty);
            
            this.m_authorSaveController.Start();
        }
        #endregion

        #region project control ressources

        public String Project_Description
        {
            get
            {
                return GeneralResource.Project;
            }
        }

        /// <summary>
        /// Rows 1 to 3 map to BP indexes 0 to 2. Each setter writes into the project and raises its
        /// own name only when the text actually changes.
        /// </summary>
        public String ProjectRow1_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.BP[0];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.BP[0] != value)
                {
                    this.Project.BP[0] = value;
                    this.firePropertyChangedEvent("ProjectRow1_Value");
                }
            }
        }

        public String ProjectRow2_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.BP[1];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.BP[1] != value)
                {
                    this.Project.BP[1] = value;
                    this.firePropertyChangedEvent("ProjectRow2_Value");
                }
            }
        }

        public String ProjectRow3_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.BP[2];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.BP[2] != value)
                {
                    this.Project.BP[2] = value;
                    this.firePropertyChangedEvent("ProjectRow3_Value");
                }
            }
        }

        public String Author_Description
        {
            get
            { 
                return GeneralResource.Author; 
            }
        }

        /// <summary>
        /// Starts true. When switched on, the status notification goes out first so the
        /// controller's callback registers the row listeners, and the two author rows are then
        /// re-raised so the current author text reaches the settings. Switching off raises only the
        /// status and stops saving.
        /// </summary>
        public Boolean IsAuthorSavingEnabled
        {
            get { return this.m_isAuthorSavingEnabled; }
            set
            {
                if (this.m_isAuthorSavingEnabled != value)
                {
                    this.m_isAuthorSavingEnabled = value;
                    this.firePropertyChangedEvent("IsAuthorSavingEnabled");
                    if (value)
                    {
                        this.firePropertyChangedEvent("AuthorRow1_Value");
                        this.firePropertyChangedEvent("AuthorRow2_Value");
                    }
                }
            }
        }

        /// <summary>
        /// Author rows map to Adr indexes 0 and 1. A change raises AuthorRow1_Value or
        /// AuthorRow2_Value, which the author save controller persists while saving is enabled.
        /// </summary>
        public String AuthorRow1_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.Adr[0];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.Adr[0] != value)
                {
                    this.Project.Adr[0] = value;
                    this.firePropertyChangedEvent("AuthorRow1_Value");
                }
            }
        }

        public String AuthorRow2_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.Adr[1];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.Adr[1] != value)
                {
                    this.Project.Adr[1] = value;
                    this.firePropertyChangedEvent("AuthorRow2_Value");
                }
            }
        }

        public String ProjectNumber_Description
        {
            get
            {
                return GeneralResource.ProjectNumber;
            }
        }

        /// <summary>
        /// Bound to the project's PrNr, with the same change-only notification as the rows.
        /// </summary>
        public String ProjectNumber_Value
        {
            get
            {
                if (this.Project != null)
                {
                    return this.Project.PrNr;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.Project.PrNr != value)
                {
                    this.Project.PrNr = value;
                    this.firePropertyChangedEvent("ProjectNumber_Value");
                }
            }
        }

        /// <summary>
        /// Resolved on every access, so a project replaced at the root is seen at once; null when
        /// the service or its root is missing.
        /// </summary>
        private StructureProject Project
        {
            get
            {
                IDataElementService service = this.getService<IDataElementService>();
                if (service != null && service.Root != null)
                {
                    return service.Root.Project;
                }
                return null;
            }
        }
        #endregion

        #region IView member
        /// <summary>
        /// "IModel" signals that the underlying data changed wholesale, so every field is
        /// re-raised; other names are ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                    this.RefreshAllValues();
                    break;
            }
        }
        #endregion

        #region presentation

        /// <summary>
        /// Values are refreshed before attaching, so the view shows the current project even before
        /// the first model notification.
        /// </summary>
        protected internal override void OnLoaded()
        {
            this.RefreshAllValues();
            if (this.ViewController != null)
            {
                this.ViewController.Attach(this);
            }
        }

        /// <summary>
        /// Refreshes once more, then detaches; model swaps no longer reach this model until it is
        /// loaded again.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            this.RefreshAllValues();

            if (this.ViewController != null)
            {
                this.ViewController.Detach(this);
            }
        }
        #endregion

        #region private implementation

        /// <summary>
        /// Does nothing without a project; otherwise it raises each editable value's name. Raising
        /// the author names also passes through the save controller while saving is enabled.
        /// </summary>
        private void RefreshAllValues()
        {
            if (this.Project != null)
            {
                this.firePropertyChangedEvent("ProjectRow1_Value");
                this.firePropertyChangedEvent("ProjectRow2_Value");
                this.firePropertyChangedEvent("ProjectRow3_Value");
                this.firePropertyChangedEvent("AuthorRow1_Value");
                this.firePropertyChangedEvent("AuthorRow2_Value");
                this.firePropertyChangedEvent("ProjectNumber_Value");
            }
        }
        #endregion

        #region author setting

        /// <summary>
        /// Persists the author rows to the settings by reacting to the view model's change
        /// notifications through a PropertyChangedListener. The status callback stays registered
        /// for the controller's whole life. The two row callbacks exist only between Start and
        /// Stop, which OnStatusChanged calls when IsAuthorSavingEnabled changes.
        /// </summary>
        private sealed class AuthorSaveController : IBackgroundController
        {
            #region property names
            /// <summary>
            /// These are the exact names the view model raises, and each callback checks that it
            /// received its own name.
            /// </summary>
            private const String m_savingEnabledProperty = "IsAuthorSavingEnabled";
            private const String m_authorRow1Property = "AuthorRow1_Value";
            private const String m_authorRow2Property = "AuthorRow2_Value";
            #endregion

            private readonly PropertyChangedListener<ProjectControlViewModel> m_modelListener;

            #region initialization
            /// <summary>
            /// The settings location is section "Project" with keys "Adr_1" and "Adr_2"; the view
            /// model's constructor reads its initial author rows from these same entries.
            /// </summary>
            private AuthorSaveController()
            {
                this.Section = "Project";
                this.Row1Key = "Adr_1";
                this.Row2Key = "Adr_2";
            }

            public AuthorSaveController(ProjectControlViewModel model) : this()
            {
                this.m_modelListener = new PropertyChangedListener<ProjectControlViewModel>(model, true);
                this.m_modelListener.RegisterCallback(
                    AuthorSaveController.m_savingEnabledProperty,
                    this.OnStatusChanged);
            }

            #endregion

            #region IBackgroundController member
            public String Section
            {
                get;
                private set;
            }

            public String Row1Key
            {
                get;
                private set;
            }

            public String Row2Key
            {
                get;
                private set;
            }

            public void Start()
            {
                this.m_modelListener.RegisterCallback(
                    AuthorSaveController.m_authorRow1Property,
                    this.OnAutorRow1Changed);
                this.m_modelListener.RegisterCallback(
                    AuthorSaveController.m_authorRow2Property,
                    this.OnAutorRow2Changed);
            }

            public void Stop()
            {
                this.m_modelListener.DeregisterCallback(AuthorSaveController.m_authorRow1Property);
                this.m_modelListener.DeregisterCallback(AuthorSaveController.m_authorRow2Property);
            }
            #endregion

            #region private implementation
            /// <summary>
            /// Each callback here rejects a notification for any other property name with
            /// ArgumentException. This one reads the new state from the sender and starts or stops
            /// row saving to match.
            /// </summary>
            private void OnStatusChanged(
                ProjectControlViewModel sender,
                PropertyChangedEventArgs args)
            {
                if (!String.Equals(args.PropertyName, m_savingEnabledProperty))
                {
                    throw new ArgumentException();
                }
                if (sender.IsAuthorSavingEnabled)
                {
                    this.Start();
                }
                else
                {
                    this.Stop();
                }
            }

            private void OnAutorRow1Changed(
                ProjectControlViewModel sender,
                PropertyChangedEventArgs args)
            {
                if (!String.Equals(args.PropertyName, m_authorRow1Property))
                {
                    throw new ArgumentException();
                }
                // Stores the row's current value, read back through the getter, so an empty string
                // is written when there is no project.
                Setting.SetValue(this.Section, this.Row1Key, sender.AuthorRow1_Value);
            }

            private void OnAutorRow2Changed(
                ProjectControlViewModel sender,
                PropertyChangedEventArgs args)
            {
                if (!String.Equals(args.PropertyName, m_authorRow2Property))
                {
                    throw new ArgumentException();
                }
                Setting.SetValue(this.Section, this.Row2Key, sender.AuthorRow2_Value);
            }
            #endregion
        }
        #endregion

        #region fields

        /// <summary>
        /// Created in the constructor and kept for the model's lifetime; saving is stopped and
        /// restarted only through IsAuthorSavingEnabled.
        /// </summary>
        private readonly AuthorSaveController m_authorSaveController;

        private Boolean m_isAuthorSavingEnabled = true;
        #endregion
    }
}
