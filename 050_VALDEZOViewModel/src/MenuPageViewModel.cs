/*
 * Backs the main menu and toolbar. Menu captions and tooltips come straight from resource strings.
 * The flag, theme, plus-version and CSV-protocol state is read from application services and kept
 * current by re-raising their change notifications under this model's own property names. The
 * constructor fills the country list and subscribes to the plus and CSV services once; OnLoaded
 * attaches the model to the view controller and copies the theme names, and Dispose detaches it.
 * Each country entry pairs a supported UI culture with a flag image, which loadBitmap converts
 * from a GDI+ bitmap to a WPF BitmapSource; the splash screen model reuses that helper.
 */
using SellaVia;
using SellaVia.Common;
using SellaVia.Globalization;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using VALDEZO.Windows.Commands;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
namespace VALDEZO.ViewModel
{
    public class MenuPageViewModel : ViewModelBase, IView
    {
        #region initiation

        /// <summary>
        /// Countries are built first, so CountryList is complete before any binding reads it.
        /// Either service may be absent; a missing one is not subscribed, and the getters below
        /// fall back to false or to the disabled image.
        /// </summary>
        public MenuPageViewModel()
        {
            this.InitializeCountries();

            this.plusService = ApplicationServices.getService<IPlusService>();
            if (this.plusService != null)
                this.plusService.PropertyChanged += new PropertyChangedEventHandler(plusService_PropertyChanged);

            this.csvReportingService = ApplicationServices.getService<ICSVReportingService>();
            if (this.csvReportingService != null)
                this.csvReportingService.PropertyChanged += new PropertyChangedEventHandler(csvReportingService_PropertyChanged);

            // The command is created whatever the CSV service lookup returned; when run, it
            // toggles the service's Enabled flag.
            this.CSVProtocolEnabledCommand = new ActionCommand(this.executeCSVProtocolEnabled);
        }
        #endregion

        #region menu items

        /// <summary>
        /// Each menu array is rebuilt on every read, so its captions follow the current resource
        /// culture; the first entry is the menu's own title and the rest are its items in display
        /// order.
        /// </summary>
        public string[] FileMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.FileMenuFile,
                    MenuResource.FileMenuNew,
                    MenuResource.FileMenuOpen,
                    MenuResource.FileMenuSave,
                    MenuResource.FileMenuSaveAs,
                    MenuResource.FileMenuPreview,
                    MenuResource.FileMenuPrint,
                    MenuResource.FileMenuClose,
                    MenuResource.FileMenuPageSettings
                };
            }
        }

        public string[] ViewMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.ViewMenuView,
                    MenuResource.ViewMenuProductExplorer,
                    MenuResource.ViewMenuProjectExplorer,
                    MenuResource.ViewMenuProject,
                    MenuResource.ViewMenuPartlist,
                    MenuResource.ViewMenuLanguage
                };
            }
        }

        public string[] ResultsMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.ResultsMenuResults,
                    MenuResource.ResultsMenuResultsClear
                };
            }
        }

        public string[] ThemesMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.ThemesMenuThemes
                };
            }
        }

        public string[] ToolsMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.ToolsMenuTools,
                    MenuResource.ToolsMenuRegistration,
                    MenuResource.ToolsMenuOptions
                };
            }
        }

        public string[] HelpMenu_Array
        {
            get
            {
                return new []
                {
                    MenuResource.HelpMenuHelp,
					MenuResource.HelpMenuSearch,
                    MenuResource.HelpMenuIndex,
                    MenuResource.HelpMenuContent,
                    MenuResource.HelpMenuContacts,
                    MenuResource.HelpMenuAboutVALDEZO,
                    MenuResource.HelpMenuLog,
					MenuResource.HelpMenuUpdate
                };
            }
        }
        #endregion

        #region theme

        /// <summary>
        /// Holds the theme names offered by the theme service. The setter copies the incoming
        /// sequence into a new ObservableCollection, so later changes to the source are not seen
        /// here. The check is by reference: passing the same instance again raises nothing, while
        /// an equal but different sequence still replaces the list.
        /// </summary>
        public IEnumerable<string> Themes
        {
            get { return this.m_themes; }
            set
            {
                if (this.Themes != value)
                {
                    this.m_themes = new ObservableCollection<string>(value);
                    this.firePropertyChangedEvent("Themes");
                }
            }
        }

        /// <summary>
        /// Builds a pack URI to a bitmap named after the country code of the current design code;
        /// for example, a code of DE gives a path ending in DesignCodes/DE.bmp. Without a design
        /// code service it yields an empty string. ModelPropertyChanged re-raises this name when
        /// the model or the design code changes.
        /// </summary>
        public string Flag_ImageSource
        {
            get
            {

                if (this.DesignCodeService != null)
                {
                    return "pack://application:,,,/VALDEZO.Windows.Commands;component/Images/DesignCodes/"
                        + this.DesignCodeService[Position.Common.DesignCode].CountryCode + ".bmp";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region PlusVersion

        /// <summary>
        /// The plus-version menu entry is shown only when a plus service exists and reports
        /// IsUnlock; the change notification comes from plusService_PropertyChanged.
        /// </summary>
        public bool PLUSVERSION_Visibility
        {
            get
            {
                if (this.plusService == null)
                {
                    return false;
                }
                else
                {
                    return this.plusService.IsUnlock;
                }
            }
        }

        /// <summary>
        /// Reads and writes the plus service's Enabled flag; with no service the getter returns
        /// false and the setter does nothing.
        /// </summary>
        public bool PLUSVERSION_IsChecked
        {
            get
            {
                if (this.plusService == null)
                {
                    return false;
                }
                else
                {
                    return this.plusService.Enabled;
                }
            }
            set
            {
                if (this.plusService != null)
                {
                    this.plusService.Enabled = value;
                }
            }
        }
        #endregion

        #region ToolTips

        public string New_ToolTip
        {
            get
            {
                return MenuResource.ToolTipNew;
            }
        }

        public string Open_ToolTip
        {
            get
            {
                return MenuResource.ToolTipOpen;
            }
        }

        public string Save_ToolTip
        {
            get
            {
                return MenuResource.ToolTipSave;
            }
        }

        public string Print_ToolTip
        {
            get
            {
                return MenuResource.ToolTipPrint;
            }
        }

        public string MergePrint_ToolTip
        {
            get
            {
                return MenuResource.PrintAllPositions;
            }
        }

        public string PrintExport_ToolTip
        {
            get
            {
                return MenuResource.ToolTipPrintExport;
            }
        }

        public string Preview_ToolTip
        {
            get
            {
                return MenuResource.ToolTipPrintPreview;
            }
        }

        public string MergePreview_ToolTip
        {
            get
            {
                return string.Format("{0} - {1}",
                    MenuResource.PrintAllPositions,
                    MenuResource.FileMenuPreview);
            }
        }

        public string PartsList_ToolTip
        {
            get
            {
                return MenuResource.ToolTipShowPartslist;
            }
        }

        public string Tender_ToolTip
        {
            get
            {
                return MenuResource.ToolTipShowTender;
            }
        }
        #endregion

        #region CSV Protocol
        /// <summary>
        /// Starts false and is set only by csvReportingService_PropertyChanged, which switches it
        /// on once the service reports Enabled; nothing in this class switches it off again. The
        /// equality check stops repeated true values from raising notifications.
        /// </summary>
        public bool CSVProtocol_Visibility
        {
            get
            {
                return this.csvProtocol_Visibility;
            }
            private set
            {
                if (this.csvProtocol_Visibility != value)
                {
                    this.csvProtocol_Visibility = value;
                    firePropertyChangedEvent("CSVProtocol_Visibility");
                }
            }
        }
        /// <summary>
        /// Picks the lit logo while a CSV service exists and is enabled, and the OFF logo
        /// otherwise, including when the service is missing.
        /// </summary>
        public string CSVProtocol_ImageSource
        {
            get
            {
                if(this.csvReportingService !=null
                    && this.csvReportingService.Enabled)
                {
                    return "/VALDEZO.Windows.Commands;component/Images/CSV-Logo.png";
                }
                return "/VALDEZO.Windows.Commands;component/Images/CSV-Logo OFF.png";
            }
        }
        #endregion

        #region registration
        /// <summary>
        /// Registration is offered only when IsMBControled is false and the runtime environment
        /// reports exactly "Local".
        /// </summary>
        public Boolean IsRegistrationEnabled
        {
            get
            {
                return (!this.IsMBControled && SellaVia.Environments.GetTypeOfRuntimeEnvironment().Equals("Local"));
            }
        }
        #endregion

        #region IView Member

        /// <summary>
        /// Called by the view controller that OnLoaded attaches to. A model swap ("IModel") or a
        /// design code change both alter the flag path, so only Flag_ImageSource is re-raised;
        /// other names are ignored.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IModel":
                case "Common.DesignCode":
                    firePropertyChangedEvent("Flag_ImageSource");
                    break;
            }
        }
        #endregion

        #region countries
        public ObservableCollection<Country> CountryList
        {
            get
            {
                return this.m_countries;
            }
        }
        #endregion

        #region CSv Protocol Commands
        public System.Windows.Input.ICommand CSVProtocolEnabledCommand { get; protected set; }
        #endregion

        #region methods

        /// <summary>
        /// Attaching makes ModelPropertyChanged start receiving model changes. The theme names are
        /// then copied once, so a later change to the service's list is not picked up until the
        /// next load.
        /// </summary>
        protected internal override void OnLoaded()
        {
            if (this.ViewController != null)
            {
                this.ViewController.Attach(this);
            }

            IThemeService service = this.getService<IThemeService>();
            if (service != null)
            {
                this.Themes = service.Themes;
            }
        }

        #region IDisposable Member

        /// <summary>
        /// Detaching happens here and not in OnUnLoaded, which is empty, so the model keeps
        /// receiving model notifications while unloaded until it is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (this.ViewController != null)
            {
                this.ViewController.Detach(this);
            }
        }
        #endregion

        protected internal override void OnUnLoaded()
        {
        }

        #region private overrides

        /// <summary>
        /// Adds one Country per language from the collector whose culture name is two word
        /// characters, a hyphen and two upper-case letters, and which
        /// ProgramProperties.UI_Languages lists. For example, "de-DE" passes the pattern, while the
        /// neutral "de" or "zh-Hans" do not. Entries keep the collector's order.
        /// </summary>
        private void InitializeCountries()
        {
            LanguageCollector collector = new LanguageCollector();
            Int32 minLength = 0;

            CultureInfoDisplayItem[] languages = collector.GetLanguages(LanguageCollector.LanguageNameDisplay.EnglishName, out minLength);

            String regularExpression = @"^\w\w-\p{Lu}\p{Lu}$";

            ImageSource imageSource = null;

            for (Int32 i = 0; i <= languages.Length - 1; i++)
            {
                if (Regex.IsMatch(languages[i].CultureInfo.Name, regularExpression))
                {
                    // The flag is cast to Bitmap before conversion; when loadBitmap yields null, a
                    // plain white 16 by 16 bitmap stands in so every entry still has an image.
                    imageSource = loadBitmap((Bitmap)collector.GetNationalFlag(languages[i].CultureInfo));

                    if (imageSource == null)
                    {
                        Bitmap image = new Bitmap(16, 16);
                        Graphics.FromImage(image).Clear(System.Drawing.Color.White);

                        imageSource = loadBitmap(image);
                    }

                    if (ProgramProperties.UI_Languages.Contains(languages[i].CultureInfo.Name))
                        this.m_countries.Add(new Country(languages[i].CultureInfo, languages[i].DisplayName, imageSource));
                    
                }
            }
        }

        /// <summary>
        /// Returns null for null input, so callers can test the result and supply their own
        /// fallback image.
        /// </summary>
        internal static BitmapSource loadBitmap(Bitmap source)
        {
           if (source == null)
               return null;
           // CreateBitmapSourceFromHBitmap copies the pixels into a WPF BitmapSource, so the
           // result does not depend on the GDI+ Bitmap or the HBITMAP afterwards.
           IntPtr hBitmap = source.GetHbitmap();
           try
           {
               return Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
           }
           finally
           {
               // GetHbitmap creates a GDI bitmap handle that the garbage collector does not track;
               // releasing it in finally frees it even when the conversion throws.
               DeleteObject(hBitmap);
           }
        }

        /// <summary>
        /// Win32 GDI call that releases the handle created by GetHbitmap; it returns false if the
        /// handle could not be freed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// string.Equals compares ordinally and case-sensitively; the theme service is looked up on
        /// every call.
        /// </summary>
        public Boolean IsSelectedTheme(string theme)
        {
            return string.Equals(this.getService<IThemeService>().Theme, theme);
        }

        /// <summary>
        /// Writes the chosen name to the theme service, looked up on every call; IsSelectedTheme
        /// then reports true for exactly this string.
        /// </summary>
        public void SelectTheme(string theme)
        {
                this.getService<IThemeService>().Theme = theme;            
        }

        #endregion
        #endregion

        #region PlusVersion
        /// <summary>
        /// Translates the plus service's property names into this model's: "IsUnlock" refreshes the
        /// menu entry's visibility and "IsActive" refreshes its checked state; other names are
        /// ignored.
        /// </summary>
        private void plusService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsUnlock":
                    this.firePropertyChangedEvent("PLUSVERSION_Visibility");
                    break;
                case "IsActive":
                    this.firePropertyChangedEvent("PLUSVERSION_IsChecked");
                    break;
                default:
                    break;
            }
           
        }
        #endregion

        #region CSV Protocol
        /// <summary>
        /// Only the "Enabled" change matters. Becoming enabled reveals the CSV protocol button
        /// permanently, and in either direction the logo path is re-raised so the image switches
        /// between on and off.
        /// </summary>
        private void csvReportingService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Enabled":
                    if (this.csvReportingService.Enabled)
                    {
                        this.CSVProtocol_Visibility = true;
                    }
                    this.firePropertyChangedEvent("CSVProtocol_ImageSource");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Flips the service flag; the visible update follows through
        /// csvReportingService_PropertyChanged once the service reports the change.
        /// </summary>
        private void executeCSVProtocolEnabled(object parameter)
        {
            this.csvReportingService.Enabled = !this.csvReportingService.Enabled;
        }
        #endregion

        /// <summary>
        /// Looked up once in the constructor; each may stay null when the service is not
        /// registered.
        /// </summary>
        private IPlusService plusService;
        private ICSVReportingService csvReportingService;

        private Boolean csvProtocol_Visibility;

        #region countries
        /// <summary>
        /// Filled once by InitializeCountries during construction and exposed as CountryList.
        /// </summary>
        private ObservableCollection<Country> m_countries = new ObservableCollection<Country>();
        #endregion

        #region themes

        /// <summary>
        /// Replaced as a whole, never modified in place, by the Themes setter.
        /// </summary>
        private ObservableCollection<string> m_themes = new ObservableCollection<string>();
        #endregion
    }
}
