/*
 * Binds print options to the shared MergedPrintingService taken from ApplicationServices. Most
 * setters write straight through to the service's PrintOption and raise PropertyChanged only when
 * the value really changes, so the view model keeps almost no state of its own. The constructor
 * looks up the service, creates the page-numbering view model, and then fills the country list.
 * Filling the country list preselects the country matching the configured culture, or the first
 * one, and stores its text as the print address. Flag images are converted from GDI bitmaps, and
 * each native handle is released after conversion.
 */
using SellaVia;
using SellaVia.Contact;
using SellaVia.Globalization;
using SellaVia.Log;
using VALDEZO.Contracts;
using VALDEZO.MergedPrinting.Ressources;
using VALDEZO.MergedPrinting.Services;
using VALDEZO.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VALDEZO.MergedPrinting
{
    internal class PrintOptionControlViewModel : INotifyPropertyChanged
    {
        #region private Fields

        private PrintSideNotationViewModel m_printSideNotationViewModel;

        #endregion

        #region IPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ICountryComboBox

        private ObservableCollection<Country> countries = new ObservableCollection<Country>();
        public ObservableCollection<Country> Countries { get { return countries; } }

        /// <summary>
        /// -1 means no country is selected; it stays -1 only when the country list is empty.
        /// </summary>
        private int addressIndex = -1;
        public string AddressDescription
        {
            get { return PrintOptionRessource.MeldatorAddress; }
        }
        public int AddressIndex
        {
            get { return addressIndex; }
            set
            {
                // Out-of-range or unchanged indexes are ignored silently, so no event fires and
                // the print address keeps its old value.
                if (isValidIndex(value, countries.Count) && value != addressIndex)
                {
                    addressIndex = value;
                    MergedPrintingService.PrintOption.Address = countries[addressIndex].Text;
                    firePropertyChangedEvent("AddressIndex");
                }
            }
        }

        /// <summary>
        /// Half-open range check: with max = 3, the values 0, 1 and 2 pass, while -1 and 3 fail.
        /// </summary>
        protected bool isValidIndex(int value, int max)
        {
            return (value >= 0 && value < max);
        }

        #endregion

        #region IPrintSideNotation

        public object PrintSideNotationViewModel
        {
            get { return m_printSideNotationViewModel; }
            set
            {
                // Only PrintSideNotationViewModel instances are accepted; null or any other type
                // leaves the field unchanged without raising an event.
                if (value != m_printSideNotationViewModel && value is PrintSideNotationViewModel)
                {
                    m_printSideNotationViewModel = (PrintSideNotationViewModel)value;
                    firePropertyChangedEvent("PrintSideNotationViewModel");
                }
            }
        }

        #endregion

        #region Init and Constructor

        public PrintOptionControlViewModel()
        {
            MergedPrintingService = ApplicationServices.getService<MergedPrintingService>();
            if (MergedPrintingService != null)
            {
                // If the service is missing, the page-numbering view model stays null.
                PrintSideNotationViewModel = new PrintSideNotationViewModel(MergedPrintingService);
            }
            InitializeCountries();
        }

        #endregion
        
        #region IPrintOptionControl

        public string Option_Header
        {
            get { return "Print Options"; }
        }

        public string IsShortPrinting_Description
        {
            get { return PrintOptionRessource.ShortPrinting; }
        }

        public string IsLongPrinting_Description
        {
            get { return PrintOptionRessource.LongPrinting; }
        }

        /// <summary>
        /// Short and long printing share the single LongPrinting flag. Setting
        /// IsShortPrinting_Value to true while LongPrinting is true stores false, then raises both
        /// property names so that both bound controls refresh.
        /// </summary>
        public bool IsShortPrinting_Value
        {
            get { return !MergedPrintingService.PrintOption.LongPrinting; }
            set
            {
                if (value != IsShortPrinting_Value)
                {
                    MergedPrintingService.PrintOption.LongPrinting = !value;
                    firePropertyChangedEvent("IsShortPrinting_Value");
                    firePropertyChangedEvent("IsLongPrinting_Value");
                }
            }
        }

        public bool IsLongPrinting_Value
        {
            get { return MergedPrintingService.PrintOption.LongPrinting; }
            set
            {
                // This mirrors the short-printing setter, so the two values always stay opposite
                // to each other.
                if (value != IsLongPrinting_Value)
                {
                    MergedPrintingService.PrintOption.LongPrinting = value;
                    firePropertyChangedEvent("IsShortPrinting_Value");
                    firePropertyChangedEvent("IsLongPrinting_Value");
                }
            }
        }

        public string IsInputPrint_Description
        {
            get { return PrintOptionRessource.Input; }
        }

        public string IsCalculationPrint_Description
        {
            get { return PrintOptionRessource.Static; }
        }

        public string IsGraphicPrint_Description
        {
            get { return PrintOptionRessource.Graphic; }
        }

        public string IsFaxOptimizedPrint_Description
        {
            get { return PrintOptionRessource.FaxOptimize; }
        }

        public string IsBlackWhitePrint_Description
        {
            get { return PrintOptionRessource.BlackAndWhiteOutput; }
        }

        public bool IsFaxOptimizedPrint_Value
        {
            get { return MergedPrintingService.PrintOption.OptimizedForFax; }
            set
            {
                if (value != IsFaxOptimizedPrint_Value)
                {
                    MergedPrintingService.PrintOption.OptimizedForFax = value;
                    firePropertyChangedEvent("IsFaxOptimizedPrint_Value");
                }
            }
        }

        public bool IsBlackWhitePrint_Value
        {
            get { return MergedPrintingService.PrintOption.ColorBlackWhite; }
            set
            {
                if (value != IsBlackWhitePrint_Value)
                {
                    MergedPrintingService.PrintOption.ColorBlackWhite = value;
                    firePropertyChangedEvent("IsBlackWhitePrint_Value");
                }
            }
        }

        #endregion

        #region private Properties

        private MergedPrintingService MergedPrintingService { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Nothing is raised while no binding has subscribed to PropertyChanged.
        /// </summary>
        private void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private void InitializeCountries()
        {
            List<IContactData> contacts = DalnonoContact.CountryContacts.Countries;
            LanguageCollector lc = new LanguageCollector();
            // The fallback passed to the setting lookup is the current culture name from the
            // fourth character on. For example, "de-CH" gives "CH", which is then compared with
            // each CountryID. Culture names of three characters or fewer give an empty string.
            String cultureName = Thread.CurrentThread.CurrentCulture.Name;
            String culture = Setting.GetValue<String>("Culture", "Address", cultureName.Length > 3 ? cultureName.Substring(3) : String.Empty);

            int findSelectedCountryAsFallback = -1;
            ImageSource iSource = null;
            // A flag whose conversion yields null is replaced by a blank 16×16 white image, so
            // every country entry still gets an image.
            for (int i = 0; i <= contacts.Count - 1; i++)
            {
                iSource = loadBitmap(contacts[i].Flag);
                if (iSource == null)
                {
                    System.Drawing.Bitmap source = new System.Drawing.Bitmap(16, 16);
                    System.Drawing.Graphics.FromImage(source).Clear(System.Drawing.Color.White);
                    iSource = loadBitmap(source);
                }
                countries.Add(new Country(null, contacts[i].CountryID, iSource));
                // The loop does not stop at a match, so if several contacts share the culture's
                // CountryID, the last one wins.
                if (culture == contacts[i].CountryID)
                {
                    findSelectedCountryAsFallback = i;
                }
            }
            // Selection goes through the AddressIndex setter, so the address is stored and the
            // change is announced; with no match, the first country is used instead.
            if (findSelectedCountryAsFallback > -1)
            {
                AddressIndex = findSelectedCountryAsFallback;
            }
            else if (countries.Count > 0)
            {
                AddressIndex = 0;
            }
            // With an empty contact list, AddressIndex stays -1 and no address is written.
            if (AddressIndex > -1)
            {
                MergedPrintingService.PrintOption.Address = countries[AddressIndex].Text;
            }
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF BitmapSource and returns null for null input.
        /// </summary>
        private static BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            if (source != null)
            {
                // GetHbitmap creates a native GDI handle that the garbage collector does not
                // release.
                IntPtr hBitmap = source.GetHbitmap();
                try
                {
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                    hBitmap,
                                    IntPtr.Zero,
                                     System.Windows.Int32Rect.Empty,
                                    BitmapSizeOptions.FromEmptyOptions()
                                    );
                }
                finally
                {
                    // The finally block frees the handle even when the conversion throws, so no
                    // GDI handle leaks for each flag.
                    DeleteObject(hBitmap);
                }
            }
            return null;
        }

        /// <summary>
        /// The gdi32 import used to release the handles created by GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion
    }
}
