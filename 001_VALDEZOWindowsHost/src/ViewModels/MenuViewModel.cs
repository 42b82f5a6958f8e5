/*
 * Backs the host window's menu and ribbon. It exposes localized captions, the window title, undo
 * and redo commands, the language list, the design code list, the fixture selector and the rail
 * profile list. The constructor fetches the application services, builds the profile filter
 * controllers and subscribes to the load/save, Plus, culture and rail profile events. It then
 * attaches itself to the view controller, which reports model changes through
 * ModelPropertyChanged. That handler refreshes the cached position, applies the design code rules
 * to fixtures and bracket loads, and rebuilds the brackets when the bracket type changes. The Plus
 * service's Enabled flag drives which design codes are listed and whether the custom rail profile
 * is offered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Threading;
using System.Reflection;
using System.Windows.Input;
using System.Windows;
using System.IO;
using FentaVan.IO;
using FentaVan.DataModel;
using FentaVan.WPF.Controls;
using SellaVia.Data;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.Windows.Commands;
using SellaVia.WPF.Controlls;
using SellaVia.Globalization;
using SellaVia.Design;
using VALDEZO.ViewModel;
using VALDEZO.ViewModel.Host;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.ViewModel.Resources;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Linq;
using FentaVan.Windows.ViewModels;
using FentaVan.Extensions;
using FentaVan;
using DelegateCommand = FentaVan.WPF.Controls.DelegateCommand;

namespace VALDEZO.Windows.Host.ViewModels
{
    /// <summary>
    /// Implements IView so the view controller it attaches to in the constructor can call
    /// ModelPropertyChanged with model property names such as "IModel", "Common.DesignCode" and
    /// "Common.BracketType".
    /// </summary>
    class MenuViewModel : ViewModelBase, IView
    {
        /// <summary>
        /// These argument objects are built once per type and reused by the Concrete,
        /// DockingService and FixturesHeader setters, so raising those notifications allocates
        /// nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_concreteViewModelArgs = EventExtensions.CreatePropertyChangedArgs<MenuViewModel>( o => o.Concrete);
        private static readonly PropertyChangedEventArgs m_dockingServiceArgs = EventExtensions.CreatePropertyChangedArgs<MenuViewModel>( o => o.DockingService );
        private static readonly PropertyChangedEventArgs m_fixturesHeaderArgs = EventExtensions.CreatePropertyChangedArgs<MenuViewModel>( o => o.FixturesHeader );

        public CommandBindingCollection CommandBindings {get;private set;}

        private ILanguageChangeCommand m_languageChangeCommand;

        /// <summary>
        /// Filled once by InitializeCountries in the constructor; CountryList hands out this same
        /// list instance.
        /// </summary>
        IList<Country> m_countries = new List<Country>();
        public IList<Country> CountryList
        {
            get { return m_countries; }
        }
        public ILanguageChangeCommand LanguageChangeCommand
        {
            get { return m_languageChangeCommand; }
            // The old command's Executed handler is detached before the new one is attached, so
            // OnLanguageChanged is subscribed at most once and reassigning the same command
            // changes nothing.
            protected set
            {
                if ( value != m_languageChangeCommand )
                {
                    if(m_languageChangeCommand != null)
                    {
                        m_languageChangeCommand.Executed -= OnLanguageChanged;
                    }
                    m_languageChangeCommand = value;
                    if(m_languageChangeCommand != null)
                    {
                        m_languageChangeCommand.Executed += OnLanguageChanged;
                    }
                }
            }
        }

        public string CurrentCulture { get { return Thread.CurrentThread.CurrentUICulture.Name; } }

        #region Texte

        /// <summary>
        /// Each caption is read from the resource class on every get, so a notification with an
        /// empty property name, as OnLanguageChanged raises, makes bindings re-read them in the new
        /// language.
        /// </summary>
        public string File_Description { get { return Text.File; } }
        public string Open_Description { get { return Text.Open; } }
        public string Save_Description { get { return Text.Save; } }
        public string SaveAs_Description { get { return Text.SaveAs; } }
        public string Print_Description { get { return Text.Print; } }
        public string PrintExport_Description { get { return Text.PrintExport; } }
        /// <summary>
        /// Fixed text that does not change with the culture.
        /// </summary>
        public string SinglePdf_Description { get { return "PDF"; } }
        public string MultiplePdf_Description { get { return Properties.Resources.MultiPdf; } }
        public string Undo_Description { get { return Text.Undo; } }
        public string Redo_Description { get { return Text.Redo; } }
        public string Preview_Description { get { return Text.Preview; } }
        public string Recent_Description { get { return Text.Recent; } }
        public string New_Description { get { return Text.New; } }
        public string Help_Description { get { return Text.Help; } }
        public string Exit_Description { get { return Text.Exit; } }
        public string Project_Description { get { return Text.Project; } }
        public string Output_Description { get { return Text.Output; } }
        public string MergePrint_Description { get { return Text.MergePrint; } }
        public string MergePreview_Description { get { return Text.MergePreview; } }
        public string PageSettings_Description { get { return Text.PageSettings; } }
        public string PartsList_Description { get { return Text.PartsList; } }
        public string OrderList_Description { get { return Text.OrderList; } }
        public string TenderSpecification_Description { get { return Text.TenderSpecification; } }
        public string Input_Description { get { return Text.Input; } }
        public string Position_Description { get { return Text.Position; } }
        public string Design_Description { get { return Text.Design; } }
        public string Language_Description { get { return Text.Language; } }
        public string Themes_Description { get { return Text.Themes; } }
        public string View_Description { get { return Text.View; } }
        public string Layout_Description { get { return Text.Layout; } }
        public string Tools_Description { get { return Text.Tools; } }
        public string ToolsTab_Description { get { return Text.Tools; } }
        public string Registration_Description { get { return Text.Registration; } }
        public string Options_Description { get { return Text.Options; } }
        public string PlugIns_Description { get { return Text.PlugIns; } }
        public string Search_Description { get { return Text.Search; } }
        public string Index_Description { get { return Text.Index; } }
        public string Content_Description { get { return Text.Content; } }
        public string Contact_Description { get { return Text.Contact; } }
        public string Update_Description { get { return Text.Update; } }
        public string Info_Description { get { return Text.Info; } }
        /// <summary>
        /// The product name is inserted into the format placeholder of the localized log caption on
        /// each read.
        /// </summary>
        public string Application1Log_Description { get { return string.Format(Text.Application1Log, "VALDEZO"); } }
        public string Plus_Description { get { return Text.Plus; } }
        public string PlusVersion_Description { get { return Text.PlusVersion; } }
        public string Edit_Description { get { return Text.Edit; } }
        public string CalculationBase_Description { get { return MenuResource.DesignCode; } }
        public string Calculation_Description { get { return Text.Calculation; } }
        public string System_Description { get { return Text.System; } }
        public string NewCalculation_Description { get { return Text.NewCalculation; } }
        public string DeleteResults_Description { get { return Text.DeleteResults; } }
        public string ApplyPosition_Description { get { return Text.ApplyPosition; } }
        public string CADExport_Description { get { return Text.CADExport; } }
        public string DefaultLayout_Description { get { return Text.DefaultLayout; } }
        public string OldLayout_Description { get { return Text.OldLayout; } }
        public string LoadLayout_Description { get { return Text.LoadLayout; } }
        public string SaveLayout_Description { get { return Text.SaveLayout; } }
        public string ChannelProfile_Description { get { return RailResource.ChannelProfileDescription; } }
        public ProfileFilterModel ChannelProfileModel { get; private set; }

        /// <summary>
        /// These four captions are fixed English strings and stay the same after a language switch.
        /// </summary>
        public string CEPlusHints_Description { get { return "CE Plus Info"; } }
        public string CENHints_Description { get { return "CEN/TS 1992-4 Info"; } }
        public string NewPosition_Description { get { return GeneralResource.NewPosition; } }
        public string LoadWizard_Description { get { return "Load wizard"; } }

        public string PARTcommunityExport_Description { get { return Text.PARTcommunityExport; } }


        public bool PLUSVERSION_Visibility
        {
            // Without a Plus service the Plus menu entry stays hidden.
            get { return ( m_PlusService == null ? false : m_PlusService.IsUnlock ); }
        }
        public bool PLUSVERSION_IsChecked
        {
            get { return ( m_PlusService == null ? false : m_PlusService.Enabled ); }
            // Without a Plus service the assignment is dropped. Otherwise every binding is
            // refreshed, because DesignCodes and PrintExport_Visibility also read this flag.
            set
            {
                if(m_PlusService != null)
                {
                    m_PlusService.Enabled = value;
                    OnPropertyChangedAll();
                }
            }
        }


        public IEnumerable<IDesignCode> DesignCodes
        {
            // Builds a new list on each read: enabled codes only, or every code when Plus is
            // checked. The DiBt entry, if present, is moved to the front. Example: [ETAD, DiBt,
            // ICC] becomes [DiBt, ETAD, ICC]. SingleOrDefault expects at most one DiBt entry.
            get
            {
                var source = m_DesignCodeService.Where(n => n.Enabled || PLUSVERSION_IsChecked).ToList();
                var germanCode = source.SingleOrDefault(dc => dc.ID == EDesignCode.DiBt);
                if(germanCode != null)
                {
                    source.Remove(germanCode);
                    source.Insert(0, germanCode);
                }

                return source;
            }
        }

        public IDesignCode SelectedDesignCode
        {
            get
            {
                // Searches the full service list, not the filtered DesignCodes, so a code disabled
                // for the current licence can still be reported as selected. Yields null when no
                // code matches the position's ID.
                return m_DesignCodeService.Where(n => n.ID == m_Position.Common.DesignCode).FirstOrDefault();
            }
            set
            {
                // The incoming value is dereferenced, so it must not be null. The model is written
                // only when the ID actually differs.
                if(m_Position.Common.DesignCode != value.ID)
                {
                    m_Position.Common.DesignCode = value.ID;
                }
            }
        }
        #region FixturesHeader-Property

        public string FixturesHeader
        {
            get
            {
                return m_fixturesHeader;
            }
            set
            {
                // Uses ordinal string comparison, so a header differing only in case still raises
                // a change notification.
                if ( !string.Equals( m_fixturesHeader, value ) )
                {
                    m_fixturesHeader = value;
                    firePropertyChangedEvent( m_fixturesHeaderArgs );
                }
            }
        }
        private string m_fixturesHeader;
        #endregion
        #region Property Fixtures
        /// <summary>
        /// Offers TOS, FOS and None. The items and the initial selection are set in the
        /// constructor, and visibility is set by setDesignCode.
        /// </summary>
        public ModelSelector<EFixture> Fixtures
        {
            get
            {
                return m_fixtures;
            }
        }
        #endregion
        #region TenderSpecification_Visibility-Property

        public Visibility TenderSpecification_Visibility
        {
            get
            {
                // Looks at the formatting culture, not the UI culture. The length check keeps
                // Substring from running on the invariant culture's empty name, which therefore
                // yields Collapsed. Example: "de-AT" yields Visible, "en-US" yields Collapsed.
                if(Thread.CurrentThread.CurrentCulture.Name.Length > 0 && Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2).Equals("de"))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
        #endregion
         #region PrintExport_Visibility-Property

        public Visibility PrintExport_Visibility
        {
            get
            {
                // Collapses only when all three conditions hold. Example: at 120 DPI with Plus off
                // and the option false, the entry is hidden. Turning Plus on, allowing the option,
                // or running at 96 DPI shows it again.
                if(m_isHighDPI && !PLUSVERSION_IsChecked && !m_optionService.PrintexportAllowedWhenHighDPI.Value)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        #endregion
        #region ToolTips
        public string New_ToolTip { get { return MenuResource.ToolTipNew; } }
        public string Open_ToolTip { get { return MenuResource.ToolTipOpen; } }
        public string Save_ToolTip { get { return MenuResource.ToolTipSave; } }
        public string Print_ToolTip { get { return MenuResource.ToolTipPrint; } }
        public string Preview_ToolTip { get { return MenuResource.ToolTipPrintPreview; } }
        public string Partslist_ToolTip { get { return MenuResource.ToolTipShowPartslist; } }
        public string TenderSpecification_ToolTip { get { return MenuResource.ToolTipShowTender; } }
        public string MergePrint_ToolTip { get { return string.Empty; } }
        public string MergePreview_ToolTip { get { return string.Empty; } }
        public string PrintExport_ToolTip { get { return MenuResource.ToolTipPrintExport; } }
        #endregion
        #endregion

        /// <summary>
        /// Both are built in the constructor with Undo/CanUndo and Redo/CanRedo as their delegates.
        /// </summary>
        public System.Windows.Input.ICommand UndoCommand { get; private set; }
        public System.Windows.Input.ICommand RedoCommand { get; private set; }

        public DelegateCommand PARTcommunityCommand { get; private set; }
 
        /// <summary>
        /// The ribbon index is set before the design mode check, so the designer also opens on tab
        /// 1; every service lookup and subscription below runs only at run time.
        /// </summary>
        public MenuViewModel()
        {
            radRibbonViewSelectedIndex = 1;

            if ( IsDesignMode )
            {
                return;
            }

            #region Window - Text
            // Runs before m_loadSaveService is assigned, so the first title holds only the
            // assembly title and description. The file name is added later when the service
            // reports a FileName change.
            SetWindowText();
            #endregion

            LanguageChangeCommand = CommandProvider.cmdCultureChange;

            #region Countries
            InitializeCountries();
            #endregion

            #region Dateioperationen

            // From here on, a completed file load resets the ribbon tab and a new file name
            // rebuilds the title, both through loadSaveService_PropertyChanged.
            m_loadSaveService = Factory.GetLoadSaveService();
            m_loadSaveService.PropertyChanged += loadSaveService_PropertyChanged;

            #endregion

            #region m_ViewController

            m_viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            DockingService = ApplicationServices.getService<IDockingService>();
            m_DesignCodeService = ApplicationServices.getService<IDesignCodeService>();
            // The cast yields null when the model is not an IPosition. ModelPropertyChanged
            // replaces this reference whenever the model changes.
            m_Position = m_viewController.Model as IPosition;

            m_htadata = ApplicationServices.getService<IDataElementService>().Root;
            if(m_htadata != null)
            {
                m_htadata.PropertyChanged += htadata_PropertyChanged;
            }

            m_PlusService = ApplicationServices.getService<IPlusService>();
            if(m_PlusService != null)
            {
                m_PlusService.PropertyChanged += plusService_PropertyChanged;
            }

            m_optionService = ApplicationServices.getService<IOptionService>();
            
            // CanUndo and CanRedo check the view controller for null, so the commands report not
            // executable until a controller is present.
            UndoCommand = new ActionCommand(Undo, CanUndo);
            RedoCommand = new ActionCommand(Redo, CanRedo);

            m_viewController.CanUndoChanged += OnCanUndoChanged;
            m_viewController.CanRedoChanged += OnCanRedoChanged;

            // One filter model is wrapped in a single provider and shared by both controllers,
            // which also share one position provider. The profile filter and the position
            // therefore work on the same objects.
            ChannelProfileModel = new ProfileFilterModel();
            PositionProvider positionProvider = new PositionProvider( ViewController );
            m_profileFilter = new SimpleModelProvider<ProfileFilterModel> { Model = ChannelProfileModel };
            m_positionProfileFilterController = new PositionProfileFilterController( positionProvider, m_profileFilter );
            
            m_profileFilterPositionController = new ProfileFilterPositionController(m_profileFilter, positionProvider);
            // Without a factory service, OnRailProfilesChanged is never subscribed and the profile
            // list is never rebuilt.
            if(FactoryService != null)
            {
                FactoryService.RailProfilesChanged += OnRailProfilesChanged;
            }

            // A temporary WinForms control supplies a Graphics object only to read the horizontal
            // DPI. Both are disposed at once. The 96.1 threshold treats a standard 96 DPI screen
            // as normal and, for example, 120 DPI (125 %) as high.
            using(System.Windows.Forms.Control c = new System.Windows.Forms.Control())
            {
                using(Graphics g = c.CreateGraphics())
                {
                    m_isHighDPI = g.DpiX > 96.1f;
                }
            }

            BoltInputControlViewModel = new BoltInputControlViewModel();

            #region bolt synchronization

            // Must run after both the profile filter and the bolt view model exist, since it links
            // the rail material input to the bolt materials. The field keeps the synchronizer
            // referenced for the object's lifetime.
            m_materialSynchronizer = new RailMaterialBoltMaterialSynchronizer( m_profileFilter.Model.Material.Input, BoltInputControlViewModel.Materials);

            #endregion

            // Ensure that we are called when the ViewController has changed its model.
            m_viewController.Attach( this );

            FixturesHeader = BracketResource.Bracket;
            // The initial selection comes from the position before PropertyChanged is subscribed,
            // so this assignment does not write back into the model through OnFixturesChanged.
            m_fixtures = new ModelSelector<EFixture>() { Items = new EFixture[] { EFixture.TOS, EFixture.FOS, EFixture.None }, SelectedItem = Position.Common.BracketType };
            m_fixtures.PropertyChanged += OnFixturesChanged;

            // Receives this view model's measurement service so both present values in the same
            // units.
            Concrete = new LegacyConcreteViewModel() { MeasurementService = MeasurementService };
            #endregion

            // Calls OnCultureChanged on a culture change and is started right away, so
            // culture-dependent stored values such as FixturesHeader follow the language.
            m_cultureChangeController = new CultureChangeController( OnCultureChanged );
            m_cultureChangeController.Start();


            #region ApplicationViewModel

            #region CommandBindings

            // The export service is looked up on every execution; if it is not registered, the
            // null-conditional call makes the command do nothing.
            PARTcommunityCommand = new DelegateCommand( o => ApplicationServices.getService<IPARTcommunityExportService>()?.Show( null ) );

            #endregion

            #endregion
        }
        private void InitializeCountries()
        {
            // Keeps a language only when its culture name is "ko" or contains a hyphen, and it is
            // listed in ProgramProperties.UI_Languages. Example: "de-DE" in that list is added;
            // neutral "de" is skipped. A flag that cannot be loaded is replaced by a blank 16×16
            // white image.
            LanguageCollector lng = new LanguageCollector();
            int count;
            CultureInfoDisplayItem[] items = lng.GetLanguages(
                LanguageCollector.LanguageNameDisplay.NativeDisplayName,
                out count );

            System.Windows.Media.Imaging.BitmapSource bitmapSourceOriginFlag = null;

            for(int i = 0; i <= items.Length - 1; i++)
            {
                if(items[i].CultureInfo.Name.Equals("ko") || items[i].CultureInfo.Name.IndexOf("-") > -1)
                {
                    // The flag is converted before the UI_Languages check, so it is built even for
                    // languages that are then skipped.
                    bitmapSourceOriginFlag = loadBitmap( (Bitmap)lng.GetNationalFlag( items[i].CultureInfo ) );

                    if(bitmapSourceOriginFlag == null)
                    {
                        Bitmap bitmap = new Bitmap(16, 16);
                        Graphics g = Graphics.FromImage(bitmap);
                        g.Clear(Color.White);
                        bitmapSourceOriginFlag = loadBitmap( bitmap );
                    }

                    if(ProgramProperties.UI_Languages.Contains( items[i].CultureInfo.Name ))
                    {
                        m_countries.Add( new Country( items[i].CultureInfo, items[i].DisplayName, bitmapSourceOriginFlag ) );
                    }
                }
            }
        }

        /// <summary>
        /// Loads the bitmap.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private static System.Windows.Media.Imaging.BitmapSource loadBitmap(Bitmap source)
        {
            if(source != null)
            {
                // Converts a GDI+ bitmap to a WPF BitmapSource through an HBITMAP handle, which is
                // deleted afterwards; a null bitmap yields null, which the caller replaces with a
                // blank flag.
                IntPtr hBitmap = source.GetHbitmap();
                try
                {
                    // IntPtr.Zero means no palette, and Int32Rect.Empty converts the whole bitmap
                    // rather than a region.
                    return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions() );
                }
                finally
                {
                    // GetHbitmap creates a GDI handle that garbage collection does not release;
                    // the finally block frees it even when the conversion throws.
                    DeleteObject(hBitmap);
                }
            }
            return null;
        }

        /// <summary>
        /// Native GDI call used only to release the handle created by GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        void OnLanguageChanged( object sender, CultureInfo newCulture, CultureInfo oldCulture )
        {
            // An empty property name tells WPF bindings that every property changed. The four
            // layout captions are then raised again by name.
            firePropertyChangedEvent( "" );
            firePropertyChangedEvent( "DefaultLayout_Description" );
            firePropertyChangedEvent( "OldLayout_Description" );
            firePropertyChangedEvent( "LoadLayout_Description" );
            firePropertyChangedEvent( "SaveLayout_Description" );
        }

        protected override void OnCultureChanged()
        {
            // FixturesHeader is a stored field rather than a computed caption, so it must be
            // reassigned explicitly to pick up the new language.
            FixturesHeader = BracketResource.Bracket;
            base.OnCultureChanged();
        }

        void OnPropertyChangedAll()
        {
            // An empty property name refreshes every binding on this view model at once.
            firePropertyChangedEvent( string.Empty );
        }

        void setDesignCode()
        {
            // The fixture selector is shown only for ETACN, ETAD, EOTA, ICC and EOTAAUS. Any other
            // code, such as DiBt, hides it and resets the bracket type to None. Among the visible
            // codes, ETAD, ICC and EOTAAUS also set every bracket's Fx load to zero, while ETACN
            // and EOTA keep it.
            m_fixtures.IsVisible =
                Position.Common.DesignCode == EDesignCode.ETACN ||
                Position.Common.DesignCode == EDesignCode.ETAD ||
                Position.Common.DesignCode == EDesignCode.EOTA ||
                Position.Common.DesignCode == EDesignCode.ICC
                || Position.Common.DesignCode == EDesignCode.EOTAAUS;

            if(!m_fixtures.IsVisible)
            {
                Position.Common.BracketType = EFixture.None;
            }
            else if(Position.Common.DesignCode != EDesignCode.ETACN
                     && Position.Common.DesignCode != EDesignCode.DiBt && Position.Common.DesignCode != EDesignCode.EOTA)
            {
                foreach(IBracket bracket in Position.Brackets)
                {
                    bracket.Load.Fx.ValueSI = 0;
                }
            }

            // The setting defaults to "true" when absent, so CEN hints appear for ETAD until the
            // user turns them off.
            if(SellaVia.Setting.GetValue<bool>( "UserSettings", "ShowCENHints", "true" ) && Position.Common.DesignCode == EDesignCode.ETAD)
            {
                CommandProvider.cmdShowCENHints.Execute( null, null );
            }
        }
        /// <summary>
        /// Builds "title description" from the entry assembly's attributes. It appends ", name"
        /// only when the load/save service has a non-empty file name that exists on disk. Example:
        /// a loaded file at C:\data\a.xyz adds ", a.xyz"; a deleted file adds nothing.
        /// </summary>
        void SetWindowText()
        {
            // Title
            string strAssemblyTitle = ( (AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(
                typeof( AssemblyTitleAttribute ), false )[0] ).Title;

            string strAssemblyDescription = ( (AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(
                    typeof( AssemblyDescriptionAttribute ), false )[0] ).Description;

            Title = strAssemblyTitle + " " + strAssemblyDescription;

            if(m_loadSaveService != null)
            {
                if(m_loadSaveService.FileName.Length > 0)
                {
                    FileInfo fi = new FileInfo( m_loadSaveService.FileName );
                    if(fi.Exists)
                        Title += ", " + fi.Name;
                }
            }
        }

        #region bolt

        public BoltInputControlViewModel BoltInputControlViewModel { get; private set; }

        #endregion


        #region ApplicationViewModel

        #region Title-Property

        public string Title
        {
            get { return title; }
            set
            {
                // Notifies only on a real change, so rebuilding the same title raises no event.
                if(title != value)
                {
                    title = value;
                    firePropertyChangedEvent( "Title" );
                }
            }
        }
        string title;

        #endregion

        #region MenuDefaultControl-Property

        public FentaVan.WPF.Controls.IViewModel Concrete
        {
            get
            {
                return m_concreteViewModel;
            }
            set
            {
                if ( m_concreteViewModel != value )
                {
                    m_concreteViewModel = value;
                    firePropertyChangedEvent( m_concreteViewModelArgs );
                }
            }
        }
        FentaVan.WPF.Controls.IViewModel m_concreteViewModel;
        #endregion

        #region DockingService-Property

        /// <summary>
        /// Gets or sets the service object for docking.
        /// </summary>
        /// <value>
        /// The object that describes the current status of the docking content.
        /// </value>
        public IDockingService DockingService
        {
            get
            {
                return m_dockingService;
            }
            set
            {
                if ( m_dockingService != value )
                {
                    m_dockingService = value;
                    firePropertyChangedEvent( m_dockingServiceArgs );
                }
            }
        }
        IDockingService m_dockingService;
        #endregion

        #region RadRibbonViewSelectedIndex-Property

        public int RadRibbonViewSelectedIndex
        {
            get
            {
                return radRibbonViewSelectedIndex;
            }
            set
            {
                // Set to 1 in the constructor and again whenever the load/save service reports
                // IsFileLoad.
                if( radRibbonViewSelectedIndex != value)
                {
                    radRibbonViewSelectedIndex = value;
                    firePropertyChangedEvent( "RadRibbonViewSelectedIndex" );
                }
            }
        }
        private int radRibbonViewSelectedIndex;
        #endregion

        #endregion

        #region Controller

        ILoadSaveService m_loadSaveService;
        VALDEZO.Contracts.IViewController m_viewController;
        IPosition m_Position;
        StructureData m_htadata;
        IOptionService m_optionService;
        readonly SimpleModelProvider<ProfileFilterModel> m_profileFilter;
        readonly ProfileFilterPositionController m_profileFilterPositionController;
        readonly PositionProfileFilterController m_positionProfileFilterController;
        bool m_isHighDPI;

        /// <summary>
        /// Shared by every instance. The custom profile is one static object, so the same instance
        /// added by plusService_PropertyChanged is the one Remove later takes out.
        /// </summary>
        protected static readonly IEqualityComparer<IRailProfile> m_railProfileComparer = new RailProfileEqualityComparer();
        protected static readonly IRailProfile m_autoProfile = new AutoRailProfileViewModel();
        protected static readonly IRailProfile m_customProfile = new CustomRailProfileViewModel();

        IPlusService m_PlusService;
        IDesignCodeService m_DesignCodeService;

        readonly IBackgroundController m_cultureChangeController;
        private readonly RailMaterialBoltMaterialSynchronizer m_materialSynchronizer;

        private readonly ModelSelector<EFixture> m_fixtures;
        #endregion

        #region Commands
        protected bool CanUndo( object parameter )
        {
            // Returns false while no view controller is available, keeping the undo command
            // disabled.
            return ( ViewController != null && ViewController.CanUndo() );
        }
        protected bool CanRedo( object parameter )
        {
            return ( ViewController != null && ViewController.CanRedo() );
        }

        protected void Undo( object parameter )
        {
            // A null parameter undoes through the parameterless call; any other value is passed on
            // to the overload that takes it.
            if(parameter == null)
            {
                ViewController.Undo();
            }
            else
            {
                ViewController.Undo( parameter );
            }
        }
        protected void Redo( object parameter )
        {
            // Same split as Undo: null uses the parameterless call, otherwise the parameter is
            // forwarded.
            if(parameter == null)
            {
                ViewController.Redo();
            }
            else
            {
                ViewController.Redo( parameter );
            }
        }

        void OnCanUndoChanged( object sender, EventArgs e )
        {
            UndoCommand.CanExecute( null );
        }

        void OnCanRedoChanged( object sender, EventArgs e )
        {
            RedoCommand.CanExecute( null );
        }
        #endregion

        void loadSaveService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsFileLoad and FileName are handled; other property names are ignored.
            switch(e.PropertyName)
            {
                case "IsFileLoad":
                    RadRibbonViewSelectedIndex = 1;
                    break;
                case "FileName":
                    SetWindowText();
                    break;
            }
        }

        void htadata_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        void plusService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsUnlock only changes the Plus entry's visibility. Enabled also changes the design
            // code list and the custom rail profile.
            switch( e.PropertyName )
            {
                case nameof(IPlusService.IsUnlock):
                    firePropertyChangedEvent( "PLUSVERSION_Visibility" );
                    break;
                case nameof(IPlusService.Enabled):
                    firePropertyChangedEvent( "PLUSVERSION_IsChecked" );
                    firePropertyChangedEvent( "DesignCodes" );


                    // The profile selection's source collection must support the non-generic IList
                    // for this cast. Disabling Plus also resets the design code to the first of
                    // the now-filtered list, which is DiBt when that code is enabled.
                    if(m_PlusService.Enabled)
                    {
                        ((System.Collections.IList)m_profileFilter.Model.ProfileSelection.Input.SourceCollection).Add( m_customProfile );
                    }
                    else
                    {
                        ((System.Collections.IList)m_profileFilter.Model.ProfileSelection.Input.SourceCollection).Remove( m_customProfile );
                        SelectedDesignCode = DesignCodes.First();
                    }
                    break;
            }
        }

        void OnFixturesChanged( object sender, PropertyChangedEventArgs e )
        {
            // Only a change of SelectedItem is written to the model; other selector notifications,
            // such as IsVisible, are ignored.
            if(e.PropertyName == nameof(ModelSelector<EFixture>.SelectedItem))
            {
                Position.Common.BracketType = Fixtures.SelectedItem;
            }
        }

        #region IView Member
        /// <summary>
        /// The view controller calls this with model property names; names other than the three
        /// handled below are ignored.
        /// </summary>
        public void ModelPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // If the model changed fetch the new model.
            switch( e.PropertyName )
            {
                case "IModel":
                    {
                        #region m_Position
                        // A new model replaces the position, so the cached reference is refreshed
                        // before setDesignCode and the fixture selector read it.
                        m_Position = m_viewController.Model as IPosition;
                        #endregion

                        setDesignCode();
                        // Brackets force design loads, since a position with a bracket type
                        // other than undefined is not kept on any other load type.
                        m_fixtures.SelectedItem = m_Position.Common.BracketType;

                        if(m_Position.Common.BracketType != EFixture.None)
                        {
                            m_Position.Loads.LoadType = ELoadType.design;
                        }
                        // The design code is raised by name, and then every property is refreshed,
                        // because most captions and visibilities depend on the new position.
                        firePropertyChangedEvent( nameof(SelectedDesignCode) );
                        OnPropertyChangedAll();
                        break;
                    }
                case "Common.DesignCode":
                    {
                        // Applies the fixture visibility and bracket load rules for the new code
                        // and tells the design code combo to re-read its selection.
                        setDesignCode();
                        firePropertyChangedEvent( nameof(SelectedDesignCode) );
                        break;
                    }
                case "Common.BracketType":
                    #region m_Position
                    m_Position = m_viewController.Model as IPosition;
                    #endregion

                    m_fixtures.SelectedItem = m_Position.Common.BracketType;
                    // The brackets are rebuilt from scratch. Any type other than None forces
                    // design loads and adds one new bracket of that type in the main linear unit;
                    // None leaves the list empty.
                    m_Position.Brackets.Clear();

                    if (m_Position.Common.BracketType != EFixture.None)
                    {
                        m_Position.Loads.LoadType = ELoadType.design;
                        m_Position.Brackets.AddNew(m_Position.Common.BracketType, this.MeasurementService.MainLinearUnit);
                    }

                    
                    break;
            }
        }

        #endregion

        void OnRailProfilesChanged( object sender, EventArgs e )
        {
            // Builds the list in a fixed order: the auto profile first, then the factory's
            // profiles deduplicated and sorted by name. The custom profile is added last only when
            // Plus is enabled and the design code is one of the six listed. Example: factory
            // profiles B, A and A give [auto, A, B], plus custom when applicable.
            List<IRailProfile> viewProfilesOfProfilefilter = new List<IRailProfile>();

            viewProfilesOfProfilefilter.Add( m_autoProfile );

            if(FactoryService != null)
            {
                // Distinct drops a profile only when name, figure, profile type and rolled type
                // all match. Two profiles named "A" with different figures both remain.
                viewProfilesOfProfilefilter.AddRange( FactoryService.createRailProfiles().Distinct( m_railProfileComparer ).OrderBy( railProfile => railProfile.Name ) );
            }

            if(m_PlusService != null && m_PlusService.Enabled)
            {
                if(Position.Common.DesignCode == EDesignCode.ETAD
                   || Position.Common.DesignCode == EDesignCode.ICC
                   || Position.Common.DesignCode == EDesignCode.EOTAAUS
                   || Position.Common.DesignCode == EDesignCode.EOTA
                   || Position.Common.DesignCode == EDesignCode.DiBt
                   || Position.Common.DesignCode == EDesignCode.ETACN   )
                {
                    viewProfilesOfProfilefilter.Add( m_customProfile );
                }
            }

            // A new collection and view are built on every change. The current item is set from
            // the position's profile name before the view is handed to the controller.
            ICollectionView profilefilterview = CollectionViewSource.GetDefaultView( new ObservableCollection<IRailProfile>( viewProfilesOfProfilefilter ) );
            updateRailProfile( profilefilterview, Position.Rail.Profil );
            m_positionProfileFilterController.ProfileSelectionView = profilefilterview;
        }

        protected void updateRailProfile(ICollectionView view, string profileName)
        {
            // Matches names ordinally and takes the first hit. When nothing matches,
            // MoveCurrentTo(null) leaves the view without a current item.
            IRailProfile profile = view.SourceCollection.Cast<IRailProfile>().Where( p => string.Equals( p.Name, profileName ) ).FirstOrDefault();
            view.MoveCurrentTo( profile );
        }

        /// <summary>
        /// Defines equality for Distinct in OnRailProfilesChanged. Equal profiles always share a
        /// name, so hashing on the name alone stays consistent with Equals.
        /// </summary>
        class RailProfileEqualityComparer : IEqualityComparer<IRailProfile>
        {
            public bool Equals( IRailProfile x, IRailProfile y )
            {
                return
                    string.Equals( x.Name, y.Name )
                  && x.Figure == y.Figure
                  && x.ProfileType == y.ProfileType
                  && x.RolledType == y.RolledType;
            }

            public int GetHashCode( IRailProfile obj )
            {
                return obj.Name.GetHashCode(); // as we don't want duplicate Names
            }
        }
    }
}
