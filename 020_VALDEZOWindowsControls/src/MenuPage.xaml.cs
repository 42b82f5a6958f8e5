namespace VALDEZO.Windows.Controls
{
    using FentaVan.WPF.Controls;
    using SellaVia.Common;
    using SellaVia.WPF.Controlls;
    using VALDEZO.Contracts;
    using VALDEZO.Services;
    using VALDEZO.ViewModel;
    using VALDEZO.Windows.Commands;
    using VALDEZO.Windows.Controls.Properties;
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Image = System.Windows.Controls.Image;

    /// <summary>
    /// Interaktionslogik für MenuPage.xaml
    /// </summary>
    public partial class MenuPage : InputControlBase<MenuPageViewModel>
    {
        /// <summary>
        /// Starting was provided at executing
        /// </summary>
        private bool isStart = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuPage"/> class.
        /// </summary>
        public MenuPage()
        {
            // InitializeComponent must run first so that MnuThemes exists before theme items are
            // added to it.
            InitializeComponent();
            if (this.ViewModel != null)
            {
                // Page_Loaded calls CreateThemeMenuItems again; it clears MnuThemes first, so each
                // theme still appears once in the menu.
                this.CreateThemeMenuItems();
            }
        }

        /// <summary>
        /// Handles the Loaded event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Each call runs before isStart is cleared below, so the language and plug-in menus
            // are filled only on the first Loaded event and are not duplicated when the page is
            // loaded again.
            this.CreateLanguageMenu();
            this.CreateThemeMenuItems();
            this.CreatePlugInMenuItems();
            // Cleared last so that every builder above still sees the first-load state during this
            // call.
            this.isStart = false;
        }

        /// <summary>
        /// Gets the file menu.
        /// </summary>
        public MenuItem FileMenu
        {
            get
            {
                return this.MnuFile;
            }
        }

        /// <summary>
        /// Gets the print menu.
        /// </summary>
        public MenuItem PrintMenu
        {
            get
            {
                return this.PrintMenuItem;
            }
        }

        #region MenuPageView

        /// <summary>
        /// Creates the plug in menu items.
        /// </summary>
        private void CreatePlugInMenuItems()
        {
            // A missing service, an empty plug-in list or a repeated load all leave the Tools menu
            // unchanged.
            IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();

            // Die Service für das Laden der Plug-ins besteht noch nicht, bzw. habe noch keine Plug-ins gefunden.
            if (plugInService != null && plugInService.List.Count > 0 && this.isStart)
            {
                // Trennlinie für die Plug-ins
                this.MnuTools.Items.Insert(0, new Separator());
                // Iterates backwards and inserts each item at index 0, so the final order matches
                // the list order, with the separator after the last plug-in.
                for (int i = plugInService.List.Count - 1; i >= 0; i--)
                {
                    var item = new MenuItem();
                    item.Header = plugInService.List[i].Name;
                    item.Click += plugInMenuItem_Click;
                    // The list index is stored as text and parsed on click, so the Tag stays valid
                    // only while the plug-in list keeps its order and length.
                    item.Tag = i.ToString();
                    // The cast assumes each plug-in image is a System.Drawing.Bitmap; any other
                    // image type throws here.
                    item.Icon = MenuPage.getImage((Bitmap)plugInService.List[i].Image);

                    this.MnuTools.Items.Insert(0, item);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the plugInMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void plugInMenuItem_Click(object sender, RoutedEventArgs e)
        {
            int index;
            // Tag holds the index written by CreatePlugInMenuItems; a Tag that does not parse is
            // ignored.
            if (int.TryParse((sender as MenuItem).Tag.ToString(), out index))
            {
                IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();
                if (plugInService != null)
                {
                    // Only the entry at the stored index is activated, and it receives the
                    // application service cast to IApplicationServices.
                    plugInService.List[index].PlugIn.Activate((IApplicationServices)ApplicationServices.getService<IApplicationService>());
                }
            }
        }

        /// <summary>
        /// Gets an Image.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static Image getImage(Bitmap source)
        {
            var image = new Image();
            image.Source = loadBitmap(source);
            return image;
        }

        /// <summary>
        /// Loads the bitmap.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            // GetHbitmap creates a GDI bitmap handle, which is deleted once it is copied.
            var hBitmap = source.GetHbitmap();
            BitmapSource bs;
            // Copies the GDI bitmap into a WPF BitmapSource at full size with default options.
            try
            {
                bs = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            return bs;
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Inits the theme.
        /// </summary>
        private void CreateThemeMenuItems()
        {
            // With no ViewModel no theme items are created.
            if (this.ViewModel != null)
            {
                this.MnuThemes.Items.Clear();
                foreach (var theme in this.ViewModel.Themes)
                {
                    var item = new MenuItem();
                    item.Header = this.GetThemeName(theme);
                    item.Click += themeMenuItem_Click;
                    item.Tag = theme;
                    // Only themes the ViewModel reports as selected start checked.
                    item.IsChecked = this.ViewModel.IsSelectedTheme(theme);
                    this.MnuThemes.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Geting the theme name
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <returns></returns>
        private string GetThemeName(string theme)
        {
            // Known theme keys map to localized resource text; any other key is shown unchanged.
            switch (theme)
            {
                case "Dalnono":
                    return Properties.Resources.ThemeDalnono;
                case "Classic":
                    return Properties.Resources.ThemeClassic;
                case "Default":
                    return Properties.Resources.ThemeDefault;
                case "Black":
                    return Properties.Resources.ThemeBlack;
                case "Luna":
                    return Properties.Resources.ThemeLuna;
                case "Luna Metallic":
                    return Properties.Resources.ThemeLunaMetallic;
                case "Luna homestead":
                    return Properties.Resources.ThemeLunaHomestead;
                case "Aero":
                    return Properties.Resources.ThemeAero;
                case "Royale":
                    return Properties.Resources.ThemeRoyale;
                default: return theme;
            }
        }

        /// <summary>
        /// Handles the Click event of the themeMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void themeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var themeItem = sender as MenuItem;
            if (this.ViewModel != null)
            {
                // The Tag holds the raw theme key, not the localized header.
                this.ViewModel.SelectTheme(themeItem.Tag.ToString());

                // Every item is rechecked against the ViewModel so that the selection behaves like
                // a radio group.
                foreach (MenuItem item in this.MnuThemes.Items)
                {
                    item.IsChecked = this.ViewModel.IsSelectedTheme(item.Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Creates the language menu.
        /// </summary>
        private void CreateLanguageMenu()
        {
            // Only on the first load, which keeps the language entries from being added twice.
            if (this.isStart)
            {
                foreach (var country in this.ViewModel.CountryList)
                {
                    var languageItem = new MenuItem();
                    var image = new Image();
                    image.Margin = new System.Windows.Thickness(2);
                    // The binding paths resolve against the country item because it becomes the
                    // DataContext below.
                    image.SetBinding(Image.SourceProperty, new Binding("ImageSource"));
                    languageItem.Icon = image;
                    languageItem.SetBinding(MenuItem.HeaderProperty, new Binding("Text"));
                    languageItem.Click += languageMenu_Click;
                    languageItem.DataContext = country;
                    // The culture change itself is carried out by cmdCultureChange with this
                    // culture; the Click handler does nothing.
                    languageItem.CommandParameter = country.CultureInfo;
                    languageItem.Command = CommandProvider.cmdCultureChange;
                    this.MnuLanguage.Items.Add(languageItem);
                }
            }
        }

        /// <summary>
        /// Handles the click event of the menu item for the language.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void languageMenu_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion
    }
}
