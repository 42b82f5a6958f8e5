/*
 * Gates an extension feature behind a per-user unlock code, keeps the unlock state in settings,
 * composes MEF parts from its own assembly and passes option changes on as its own property-change
 * events. The constructor restores the unlock state from the stored key, and WillUnlock and DoLock
 * change it and write it back. Compose must run before the option and view-model properties are
 * set, and it normally runs from OnApplicationServiceLoadFinished. OnImportsSatisfied then
 * subscribes to every option so that OnOptionChanged can forward their changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Security.Principal;
using System.Reflection;
using System.Windows;
using SellaVia;
using SellaVia.Common;
using SellaVia.ExcelReport.Contracts;
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.Extended
{
    class PlusService : IPlusService, INotifyPropertyChanged, IPartImportsSatisfiedNotification
    {

        /// <summary>
        /// The user's choice, which is kept apart from the unlock state and counts only while
        /// unlocked.
        /// </summary>
        private bool enabled;
        private bool isUnlock;

        CompositionContainer m_container;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Added to the hash of the user name to form both the password sum that is expected and
        /// the stored unlock key.
        /// </summary>
        readonly int passwortHashCode = -1922984840; // CurrentUser-PasswortHashCode

        #region Constructors

        public PlusService()
        {
            LoadSettings();
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// While the service is locked, the getter reports false and the setter ignores every
        /// value. The change notification uses the name "IsActive".
        /// </summary>
        public bool Enabled
        {
            get { return isUnlock && enabled; }
            set
            {
                if (isUnlock && (enabled != value))
                {
                    enabled = value;
                    firePropertyChanged("IsActive");
                }
            }
        }

        public bool IsUnlock
        {
            get { return isUnlock; }
            // Each real change is saved right away, so the unlock state persists between runs.
            private set
            {
                if (isUnlock != value)
                {
                    isUnlock = value;
                    firePropertyChanged(nameof(IsUnlock));
                    SaveSettings();
                }
            }
        }

        [Import(CompositionPoints.CompositionPoints.ShowInternalRails)]
        public IOption<bool> ShowInternalRailsOption { get; set; }


        [ImportMany(ExtensionPoints.ExtensionPoints.Options, typeof(IOption))]
        public IEnumerable<IOption> Options { get; set; }

        [Import(CompositionPoints.CompositionPoints.ViewModel)]
        public IViewModel DialogViewModel { get; set; }

        #endregion Public Properties

        #region Private Properties

        private string UserName
        {
            get
            {
                string name = WindowsIdentity.GetCurrent().Name;
                return name.Substring(name.IndexOf("\\")+1);
            }
        }

        #endregion Private Properties

        #region Public methods

        /// <summary>
        /// Instances are equal when the other object is a service with the same Name, which here is
        /// the runtime type name.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is VALDEZO.Contracts.IService && string.Equals(this.Name,((SellaVia.Common.IService)obj).Name);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool CheckPasswort(string passwort)
        {
            string [] parts = passwort.Split('-');

            // The code needs exactly one '-' splitting it into two parts. The two part hashes must
            // add up, with int wraparound, to the user-name hash plus the constant. A null
            // argument throws on Split.
            return parts.Length == 2 && (StableHash(parts[0]) + StableHash(parts[1]) == StableHash(UserName) + passwortHashCode);
        }

        public bool WillUnlock(string passwort)
        {
            if (CheckPasswort(passwort)) {
                // Setting IsUnlock also saves the new key.
                IsUnlock = true;
                return true;
            }

            return false;
        }

        public void DoLock()
        {
            IsUnlock = false;
            // IsUnlock is already false here, so the Enabled setter's guard ignores this
            // assignment. The enabled field keeps its value for a later unlock. The explicit
            // SaveSettings writes the empty key even when IsUnlock did not change and therefore
            // did not save.
            Enabled = false;
            SaveSettings();
        }
        
        public void ShowOptionsDialogWindow()
        {
            // DialogViewModel stays null until Compose succeeds. In that case the window gets no
            // DataContext, and its OK button applies nothing.
            PlusOptionsWindow window = new PlusOptionsWindow() { DataContext = DialogViewModel };
            window.ShowDialog();
        }

        #endregion Public methods

        #region IApplicationServiceListener Implementations
        
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // The view model is built during composition. Composing only here means its
            // constructor looks up the CSV reporting service after the application services have
            // finished loading.
            Compose();
        }

        #endregion IApplicationServiceListener Implementations

        #region IDisposable Implementations

        public void Dispose()
        {
            if (m_container != null)
            {
                // Disposing the container also releases the parts it created. Setting the field to
                // null makes a second Dispose do nothing.
                m_container.Dispose();
                m_container = null;
            }
        }

        #endregion IDisposable Implementations

        #region IPartImportsSatisfiedNotification Implementations
        public void OnImportsSatisfied()
        {
            foreach (IOption option in Options)
            {
                // Each option must implement INotifyPropertyChanged or the cast throws. Removing
                // the handler before adding it keeps it from being attached twice if imports are
                // satisfied again.
                INotifyPropertyChanged notify = (INotifyPropertyChanged)option;
                notify.PropertyChanged -= OnOptionChanged;
                notify.PropertyChanged += OnOptionChanged;
            }
        }

        #endregion IPartImportsSatisfiedNotification Implementations

        public bool Compose()
        {
            var catalog = new AggregateCatalog();

            // typeof here names the option class, so the catalog scans only this assembly.
            catalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetAssembly(typeof(ShowInternalRailsOption))));

            m_container = new CompositionContainer(catalog);

            try
            {
                // Fills every import on this object and calls OnImportsSatisfied when it succeeds.
                m_container.ComposeParts(this);
            }
            catch (CompositionException compositionException)
            {
                // On failure, the imports can stay unset. Callers get false, and only the message
                // goes to the error stream.
                Console.Error.WriteLine(compositionException.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Informiert die Benutzeroberfläche bei Änderungen
        /// </summary>
        protected void firePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        private void LoadSettings()
        {
            isUnlock = false;

            int lastHashKey;
            // The default is 0, and a saved empty string fails to parse, so in both cases the
            // service stays locked unless the parsed number matches.
            if (int.TryParse(Setting.GetValue("Plus", "Extended", 0).ToString(), out lastHashKey))
            {
                // The key depends on the user name, so a key stored for one user does not unlock
                // the service for another.
                isUnlock = (lastHashKey == StableHash(UserName) + passwortHashCode);
            }
        }

        private void SaveSettings()
        {
            // Stores the expected key while unlocked and an empty string while locked.
            Setting.SetValue("Plus", "Extended", isUnlock ? (StableHash(UserName) + passwortHashCode).ToString() : string.Empty);
        }

        private void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            string name = "Unknown";
            // Finds this object's property whose value is the sender, compared by reference. A
            // change to the instance held by ShowInternalRailsOption is raised as
            // "ShowInternalRailsOption.Value", and a sender with no matching property gives
            // "Unknown.Value".
            var descriptor = TypeDescriptor.GetProperties(this).OfType<PropertyDescriptor>()
                                .Where(p => p.GetValue(this) == sender).FirstOrDefault();
            if (descriptor != null)
                name = descriptor.Name;

            firePropertyChanged(name + "." + e.PropertyName);
        }

        static int StableHash(string text)
        {
            int hash = unchecked((int)2166136261);
            foreach (char c in text)
            {
                // XORs in each UTF-16 char and then multiplies, wrapping at 32 bits. The same text
                // therefore always gives the same hash in every process, which keeps stored keys
                // comparable between runs.
                hash = unchecked((hash ^ c) * 16777619);
            }
            return hash;
        }
       
    }
}
