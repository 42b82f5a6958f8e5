/*
 * Drives the input tab control. It keeps the selected tab index and the workplace manager's
 * current workplace in step in both directions, and it moves the selection off the custom-rail tab
 * when that tab becomes hidden. Tab indexes map to the fixed names in m_workPlaces. Culture
 * changes and custom-rail visibility changes arrive through weak property-changed listeners, and
 * ReceiveWeakEvent dispatches them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Contracts;
using SellaVia.Common;
using FentaVan.Extensions;
using VALDEZO.Windows.Commands;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Provides data and functionality of <see cref="VALDEZO.View.TabInputControl"/>.
    /// </summary>
    public class TabInputControlViewModel : AbstractInputViewModel, System.Windows.IWeakEventListener
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TabInputControlViewModel"/> class.
        /// </summary>
        public TabInputControlViewModel()
        {
            // The culture command is listened to through the weak event manager only if it is a
            // NotifyPropertyChanged; ReceiveWeakEvent then handles its CurrentUICulture
            // notifications.
            if (CommandProvider.cmdCultureChange is NotifyPropertyChanged)
            {
                PropertyChangedEventManager.AddListener(CommandProvider.cmdCultureChange as NotifyPropertyChanged,
                    this, "CurrentUICulture");
            }

        }

        #endregion

        #region public properties


        /// <summary>
        /// Gets or sets the <see cref="IWorkPlace"/> object that are used for handling around the organization of the geometry, the being presiding of the load, and the being presiding of the assignment of various cross-section elements.
        /// </summary>
        public IWorkPlace WorkPlaceManager
        {
            get { return m_workPlaceManager; }
            set
            {
                // Moves the WorkPlaceChanged subscription from the old manager to the new one,
                // then pushes the selected tab's workplace into the new manager; with the default
                // index 0 that is "General". Assigning null only unsubscribes.
                if (value != WorkPlaceManager)
                {
                    if (WorkPlaceManager != null)
                    {
                        WorkPlaceManager.WorkPlaceChanged -= OnWorkPlaceChanged;
                    }

                    m_workPlaceManager = value;

                    if (WorkPlaceManager != null)
                    {
                        WorkPlaceManager.WorkPlaceChanged += OnWorkPlaceChanged;
                        setWorkPlace();
                    }
                }
            }
        }

        public int TabControlSelectedIndex
        {
            get => m_WorkPlaceIndex;
            set
            {
                // The inequality check also ends a round trip: setWorkPlace changes the manager's
                // workplace, and if the manager raises WorkPlaceChanged, OnWorkPlaceChanged sets
                // this same index again.
                if (value != m_WorkPlaceIndex && isValidIndex(value, m_workPlaces))
                {
                    m_WorkPlaceIndex = value;

                    setWorkPlace();

                    firePropertyChangedEvent(nameof(TabControlSelectedIndex));
                }
                    
            }
        }

        public Visibility GeneralVisibility => Visibility.Visible;
        public Visibility GeometryVisibility => Visibility.Visible;
        public Visibility MaterialVisibility => Visibility.Visible;

        public Visibility LoadVisibility
        {
            get => m_loadVisibility;
            set
            {
                if (!object.Equals(m_loadVisibility, value))
                {
                    m_loadVisibility = value;
                    firePropertyChangedEvent(m_loadVisibilityArgs);
                }
            }
        }
        public Visibility RailVisibility => Visibility.Visible;

        public new CustomRailInputViewModel CustomRailInput
        {
            get => (CustomRailInputViewModel)base.CustomRailInput;
            // Moves the weak Visibility listener from the previous custom-rail view model to the
            // new one, so visibility changes keep reaching ReceiveWeakEvent. The getter casts the
            // base value, so the base must hold a CustomRailInputViewModel or null.
            set
            {
                if (CustomRailInput != null)
                {
                    PropertyChangedEventManager.RemoveListener(CustomRailInput, this, "Visibility");
                }
                base.CustomRailInput = value;
                if (CustomRailInput != null)
                {
                    PropertyChangedEventManager.AddListener(CustomRailInput, this, "Visibility");
                }
            }
        }
        public string[] ItemHeader => new string[] { GeneralResource.GeneralHeader,GeneralResource.ChannelBoltHeader,GeneralResource.LoadsHeader,GeneralResource.GeometryHeader,RailResource.CustomRail };
        public string[] ButtonContent => new string[] { GeneralResource.Back, GeneralResource.Calculation, GeneralResource.Apply, GeneralResource.Forward };

        public string[] WorkPlaces => m_workPlaces;

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                PropertyChangedEventArgs args = (PropertyChangedEventArgs)e;
                // An empty property name means that all properties changed, so it is treated like
                // a Visibility change.
                if (sender == CustomRailInput)
                {
                    switch (args.PropertyName)
                    {
                        case "":
                        case "Visibility":
                            checkCustomRailTabSelection();
                            return true;
                    }
                }

                if (sender == CommandProvider.cmdCultureChange)
                {
                    OnCultureChanged();
                    return true;
                }
            }
            // False reports that this listener did not handle the event.
            return false;
        }

        #endregion
        protected internal override void OnCultureChanged()
        {
            // An empty property name tells WPF bindings that every property changed, so the
            // translated headers and button texts are read again.
            this.firePropertyChangedEvent(string.Empty);
        }

        protected internal override void OnUnLoaded()
        {
            CustomRailInput.MeasurementService = null;
        }

        private void OnWorkPlaceChanged(object sender, EventArgs e)
        {
            // An unknown workplace name maps to -1; whether the setter accepts that index depends
            // on isValidIndex.
            this.TabControlSelectedIndex = getIndexOfWorkPlace(WorkPlaceManager.WorkPlace);
        }

        private void setWorkPlace()
        {
            WorkPlaceManager.WorkPlace = m_workPlaces[m_WorkPlaceIndex];
        }

        private int getIndexOfWorkPlace(string workPlace)
        {
            // Linear ordinal search over the names. For example, "Geometry" gives 3, while
            // "geometry" gives -1.
            const int notFound = -1;
            for (int i = 0; i < m_workPlaces.Length; i++)
            {
                if (String.Equals(m_workPlaces[i], workPlace))
                {
                    return i;
                }
            }
            return notFound;
        }

        private void checkCustomRailTabSelection()
        {
            // If the custom-rail tab (index 4) is selected while it is not visible, the selection
            // falls back to "General" (index 0).
            if (CustomRailInput.Visibility != Visibility.Visible)
            {
                if (TabControlSelectedIndex == getIndexOfWorkPlace("CustomRail"))
                {
                    TabControlSelectedIndex = getIndexOfWorkPlace("General");
                }
            }
        }

        #region field

        /// <summary>
        /// The array order sets each workplace's tab index: General 0, Rail 1, Loads 2, Geometry 3,
        /// CustomRail 4, Bracket 5.
        /// </summary>
        private static readonly string[] m_workPlaces = new[]
        {
            "General",
            "Rail",
            "Loads",
            "Geometry",
            "CustomRail",
            "Bracket"
        };

        private static readonly PropertyChangedEventArgs m_loadVisibilityArgs = EventExtensions.CreatePropertyChangedArgs<TabInputControlViewModel>(o => o.LoadVisibility);

        private IWorkPlace m_workPlaceManager;

        private int m_WorkPlaceIndex;
        /// <summary>
        /// Starts at the enum default, Visibility.Visible.
        /// </summary>
        private Visibility m_loadVisibility;
        #endregion
    }
}
