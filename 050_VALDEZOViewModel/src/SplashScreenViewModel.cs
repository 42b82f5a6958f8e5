/*
 * Drives the start-up language choice. The constructor builds the list of selectable countries
 * with flag images and preselects one from the stored culture setting or the current thread
 * culture. Start reports whether a usable selection exists. SelectedCountryIndex is the only way
 * the choice changes, and each change also refreshes IsRalVisible. OnLanguageChanged realigns the
 * selection with the thread's current UI culture.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;

using VALDEZO.ViewModel.Resources;

using SellaVia;
using SellaVia.Globalization;
using SellaVia.SoftRegAuto;
using System.Text.RegularExpressions;
using VALDEZO.Contracts;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Resources;

namespace VALDEZO.ViewModel
{
    public class SplashScreenViewModel : ViewModelBase
    {
        #region fields
        private ObservableCollection<Country> countries = new ObservableCollection<Country>();

        /// <summary>
        /// -1 means no selection; the constructor replaces it whenever at least one country is
        /// added.
        /// </summary>
        private int selectedCountryIndex = -1;
        #endregion

        #region initialization

        public SplashScreenViewModel()
        {
            InitializeCountries();
        }
        #endregion

        #region presentation of the dialog
        public ObservableCollection<Country> Countries
        {
            get
            {
                return countries;
            }
        }

        public string Window_Header
        {
            get { return VALDEZO.ViewModel.Resources.SplashScreenResource.DalnonoChannelVALDEZO; }
        }

        public string Start_Description
        {
            get { return VALDEZO.ViewModel.Resources.SplashScreenResource.Start; }
        }

        public int SelectedCountryIndex
        {
            get { return this.selectedCountryIndex; }
            set
            {
                // Indexes that isValidIndex rejects are ignored silently, and setting the current
                // index again raises nothing.
                if (isValidIndex(value, this.countries))
                {
                    if (value != this.selectedCountryIndex)
                    {
                        this.selectedCountryIndex = value;

                        this.firePropertyChangedEvent("SelectedCountryIndex");
                        this.firePropertyChangedEvent("IsRalVisible");
                    }
                }
            }
        }

        /// <summary>
        /// Collapsed when the selected culture's LCID is 1033 and visible for every other culture;
        /// reads the entry at the current index.
        /// </summary>
        public Visibility IsRalVisible
        {
            get 
            {
                if (Countries[selectedCountryIndex].CultureInfo.LCID == 1033)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        private void InitializeCountries()
        {
            LanguageCollector collector = new LanguageCollector();
            Int32 minLength = 0;

            CultureInfoDisplayItem[] languages = collector.GetLanguages(LanguageCollector.LanguageNameDisplay.EnglishName, out minLength);

            string name = Thread.CurrentThread.CurrentCulture.Name;
            ImageSource imageSource = null;
            int defaultIndex = -1;

            // Stored culture from section "Culture", key "CurrentCulture", falling back to the
            // current thread culture name when nothing is stored.
            string default_lang = Setting.GetValue<string>("Culture", "CurrentCulture", name);

            if (languages.Length > 0)
            {
                for (Int32 i = 0; i <= languages.Length - 1; i++)
                {
                    // Besides names such as "de-DE" that match the pattern, the neutral name "ko"
                    // is accepted explicitly.
                    if (languages[i].CultureInfo.Name.Equals("ko") || Regex.IsMatch(languages[i].CultureInfo.Name, @"^\w\w-\p{Lu}\p{Lu}$"))
                    {
                        imageSource = MenuPageViewModel.loadBitmap((Bitmap)collector.GetNationalFlag(languages[i].CultureInfo));

                        if (imageSource == null)
                        {
                            Bitmap image = new Bitmap(16, 16);
                            System.Drawing.Graphics.FromImage(image).Clear(System.Drawing.Color.White);

                            imageSource = MenuPageViewModel.loadBitmap(image);
                        }

                        if (ProgramProperties.UI_Languages.Contains(languages[i].CultureInfo.Name))
                        {
                            countries.Add(new Country(languages[i].CultureInfo, languages[i].DisplayName, imageSource));

                            // A non-empty stored culture decides the preselection; the thread
                            // culture name decides only when the stored value is empty. For
                            // example, with "fr-FR" stored and a thread culture of "de-DE", the
                            // fr-FR entry is preselected.
                            if (default_lang.Length > 0)
                            {
                                if (languages[i].CultureInfo.Name == default_lang) 
                                    defaultIndex = countries.Count - 1;
                            }
                            else if (languages[i].CultureInfo.Name == name)
                                defaultIndex = countries.Count - 1;
                        }
                    }
                }
            }
            else
            {
                // With no languages from the collector, only the current culture is offered, shown
                // by its native name, and it is preselected.
                imageSource = MenuPageViewModel.loadBitmap((Bitmap)collector.GetNationalFlag(Thread.CurrentThread.CurrentCulture));

                if (imageSource == null)
                {
                    Bitmap image = new Bitmap(16, 16);
                    Graphics.FromImage(image).Clear(System.Drawing.Color.White);

                    imageSource = MenuPageViewModel.loadBitmap(image);
                }

                countries.Add(new Country(Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentCulture.NativeName, imageSource));
                defaultIndex = 0;
            }

            // When neither name matched a listed entry the first country is chosen; with an empty
            // list the selection stays -1.
            if (defaultIndex > -1)
                this.SelectedCountryIndex = defaultIndex;
            else if (countries.Count > 0)
                this.SelectedCountryIndex = 0;
        }

        /// <summary>
        /// True only for a valid selection whose culture is set.
        /// </summary>
        public Boolean Start()
        {
            if (isValidIndex(this.SelectedCountryIndex, this.countries)
              && this.countries[this.selectedCountryIndex].CultureInfo != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the first entry whose Culture equals the thread's current UI culture name;
        /// without a match the selection is unchanged.
        /// </summary>
        public void OnLanguageChanged(EventArgs_String e)
        {
            string current = Thread.CurrentThread.CurrentUICulture.Name;

            for(int i= 0; i <= this.countries.Count - 1; i++)
            {
                if (countries[i].Culture == current)
                {
                    this.SelectedCountryIndex = i;
                    break;
                }
            }
        }
        #endregion
    }
}
