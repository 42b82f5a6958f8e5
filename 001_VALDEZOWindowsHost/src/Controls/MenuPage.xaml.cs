/*
 * Code-behind for the ribbon menu control that builds its drop-down menus and connects them to the
 * docking service, theme service, plug-in service and view model. OnLoaded takes the MenuViewModel
 * from DataContext and its docking service, then builds the layout, language, theme, plug-in and
 * view menus and wires the Project and Position buttons. Later, a culture change or the view
 * model's Update event runs DoUpdate, which rebinds the DataContext, reloads the docking layout
 * and rebuilds only the view and layout menus. menuPage_Loaded and menuPage_Unloaded attach and
 * detach those subscriptions. While the ribbon backstage is open, the 2D, 3D and results panes are
 * hidden through HostingCommands and shown again afterwards.
 */
using SellaVia.Common;
using SellaVia.Contact;
using SellaVia.Design.Images.Media;
using SellaVia.SoftReg;
using SellaVia.SoftReg.Auto;
using SellaVia.SoftReg.Internet;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.Windows.Commands;
using VALDEZO.Windows.Controls;
using VALDEZO.Windows.Docking.Controls;
using VALDEZO.Windows.Host.ViewModels;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using VALDEZO.Windows.Host.Commands;
using System.Windows.Controls.Primitives;
using Image = System.Windows.Controls.Image;

namespace VALDEZO.Windows.Host.Controls
{
    /// <summary>
    /// Interaktionslogik für MenuPage.xaml
    /// </summary>
    public partial class MenuPage : UserControl
    {
        /// <summary>
        /// Taken from DataContext in OnLoaded; attach and detach do nothing while it is still null.
        /// </summary>
        private MenuViewModel _viewModel;
        private VALDEZO.Contracts.IViewController viewController;
        /// <summary>
        /// Set in OnLoaded to OnLanguageChanged and shared by OnLoaded, attach and detach, which
        /// subscribe it to cmdCultureChange.CanExecuteChanged and unsubscribe it.
        /// </summary>
        private EventHandler m_languageChangedEventListener;
        /// <summary>
        /// Gates the builds of the language menu and the plug-in menu; they are built only while
        /// this is true.
        /// </summary>
        private bool isStart = true;
        /// <summary>
        /// Record which of the 2D, 3D and results panes were visible when the backstage opened, so
        /// that only those are shown again when it closes.
        /// </summary>
        private bool is2DPaneActive = true;
        private bool is3DPaneActive = true;
        private bool isPrintingPaneActive = true;
        private bool isLayoutClickAttached = false;

        public MenuPage()
        {
            InitializeComponent();
            // Theme menu items use this control as their CommandTarget, so this binding is what
            // routes a theme choice to OnThemeExecuted.
            CommandBindings.Add(new CommandBinding(HostingCommands.Theme, OnThemeExecuted));
        }

        /// <summary>
        /// Assigned in OnLoaded from the view model's DockingService; the layout menu, view menu,
        /// backstage handler and Project/Position buttons all call into it, so none of them may run
        /// before OnLoaded.
        /// </summary>
        public Docking.DockingService DockinService
        {
            get;
            set;
        }

        private void radButtonElementRegistration_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the registration window is closed.
            RegistrationWindow regwindow = new RegistrationWindow(SRFactory.SoftReg(), false, false, true, false, "");
            regwindow.ShowDialog();
        }

        private void InitLayoutDropDownList()
        {
            // Local factory for one menu item with header, icon loaded from a relative URI, and
            // enabled flag; a null action gives an item with no Click handler.
            Func<string, Action, string, bool, RadMenuItem> NewRadMenuItem = (text, action, image, enabled) =>
            {
                RadMenuItem mniCascades = new RadMenuItem();
                mniCascades.Header = text;
                mniCascades.IsEnabled = enabled;
                Image icon = new Image() { Source = new BitmapImage(new Uri(image, UriKind.Relative)) };
                mniCascades.Icon = icon;
                if (action != null)
                    mniCascades.Click += delegate { action(); };

                return mniCascades;
            };

            // This method runs again from DoUpdate, so the previous menu is detached before a new
            // one with current texts is built.
            radSplitButtonElementDefaultLayout.DropDownContent = null;
            RadContextMenu contextMenuView = new RadContextMenu();
            contextMenuView.Items.Add(NewRadMenuItem(_viewModel.DefaultLayout_Description, () => DockinService.ResetLayout(), Images_16x16.DefaultLayout, true));
            // The old-layout entry is disabled when the program mode is CL.
            contextMenuView.Items.Add(NewRadMenuItem(_viewModel.OldLayout_Description, () => DockinService.OldLayout(), Images_16x16.OldLayout, !ProgramProperties.ProgramMode.Equals(EProgramMode.CL)));
            contextMenuView.Items.Add(NewRadMenuItem(_viewModel.LoadLayout_Description, () => DockinService.LoadUserLayout(), Images_16x16.Open, true));
            contextMenuView.Items.Add(NewRadMenuItem(_viewModel.SaveLayout_Description, () => DockinService.SaveUserLayout(), Images_16x16.Save, true));

            // The Click handler is added only on the first build, so one click resets the layout once.
            if (!isLayoutClickAttached)
            {
                radSplitButtonElementDefaultLayout.Click += delegate { DockinService.ResetLayout(); };
                isLayoutClickAttached = true;
            }
            radSplitButtonElementDefaultLayout.DropDownContent = contextMenuView;

        }
        /// <summary>
        /// This method sets up the delegates for all RadMenuItem for the Graphic view
        /// </summary>
        public void InitViewsDropDownList()
        {
            // Each item mirrors an IMenuItem: a click runs its ClickCommand with a null parameter.
            // IsEnabled is read once from CanExecute(null) when the item is built, so it stays as
            // it is until the menu is rebuilt.
            Func<IMenuItem, RadMenuItem> NewViewRadMenuItem = menuItem =>
            {
                RadMenuItem mniCascades = new RadMenuItem { Header = menuItem.Header };
                mniCascades.Click += (s, e) => menuItem.ClickCommand.Execute(null);
                mniCascades.IsEnabled = menuItem.ClickCommand.CanExecute(null);
                return mniCascades;
            };

            radDropDownButtonElementView.DropDownContent = null;
            var contextMenu = new RadContextMenu();

            // One item per entry of DockinService.ViewMenuItems, in the same order.
            DockinService.ViewMenuItems.ToList().ForEach(n => contextMenu.Items.Add(NewViewRadMenuItem(n)));

            radDropDownButtonElementView.DropDownContent = contextMenu;
        }

        /// <summary>
        /// One item per theme of the theme service; its CommandParameter is the theme name, which
        /// the menu's Opening handler compares with the current theme. The drop-down is not part of
        /// this control's tree, so the command is sent to this control.
        /// </summary>
        private void CreateThemeMenu()
        {
            IThemeService themeService = ApplicationServices.getService<IThemeService>();
            // Items are cleared first so a rebuild does not duplicate them; without a theme
            // service the menu stays empty.
            ThemeRadContextMenu.Items.Clear();
            if (themeService != null)
            {
                foreach (string theme in themeService.Themes)
                {
                    ThemeRadContextMenu.Items.Add(new RadMenuItem { Header = theme, Command = HostingCommands.Theme, CommandParameter = theme, CommandTarget = this });
                }
            }
        }

        /// <summary>
        /// e.Parameter is the theme name set as CommandParameter in CreateThemeMenu; the same name
        /// is given to both TelerikTheme and Theme. Without a theme service nothing changes.
        /// </summary>
        private void OnThemeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IThemeService themeService = ApplicationServices.getService<IThemeService>();
            if (themeService != null)
            {
                themeService.TelerikTheme = (string)e.Parameter;
                themeService.Theme = (string)e.Parameter;
            }
        }

        private void CreateLanguageMenu()
        {
            if (isStart)
            {
                //RadContextMenu is initilized with all items for the Localization
                RadContextMenu contextMenu = new RadContextMenu();
                // Each country becomes an item that runs LanguageChangeCommand with the country's
                // CultureInfo. Because every item is inserted at index 0, the menu shows
                // CountryList in reverse: countries A, B, C appear as C, B, A.
                foreach (Country country in _viewModel.CountryList)
                {
                    RadMenuItem radMenuItem = new RadMenuItem();
                    radMenuItem.Header = country.Text;
                    radMenuItem.CommandParameter = country.CultureInfo;
                    radMenuItem.Command = _viewModel.LanguageChangeCommand;
                    Image menuIcon = new Image();
                    menuIcon.Source = country.ImageSource;
                    radMenuItem.Icon = menuIcon;
                    //The object is inserted into the ContextMenu list
                    contextMenu.Items.Insert(0, radMenuItem);
                }
                LanguageRadRibbonSplitButton.DropDownContent = contextMenu;
            }
        }

        //This methode gets the services of the plugins and hangs them into the PlugIN-Menue
        private void CreatePlugInMenuItems()
        {
            var services = ApplicationServices.getService<IPlugInService>();
            // The plug-in menu is built only at start and only when the service returns a
            // non-empty list; otherwise, at start, the Tools button is collapsed instead.
            if (services != null && services.List != null && services.List.Count > 0 && isStart)
            {
                var contextMenu = new RadContextMenu();
                // Going from the last index down while inserting each item at position 0 keeps the
                // list's order: for three plug-ins, item 2 is inserted first, then 1 before it,
                // then 0, giving 0, 1, 2.
                for (var i = services.List.Count - 1; i >= 0; i--)
                {
                    RadMenuItem menuItem = new RadMenuItem();
                    // The plug-in's Name serves as a resource key, and the raw Name is the header
                    // when no localized string exists for it.
                    string localizedHeader = Properties.Resources.ResourceManager.GetString(services.List[i].Name);
                    if (localizedHeader != null)
                    {
                        menuItem.Header = localizedHeader;
                    }
                    else
                    {
                        menuItem.Header = services.List[i].Name;
                    }
                    menuItem.Click += new RadRoutedEventHandler(plugInMenuItem_Click);
                    // The list index, stored as text, is how plugInMenuItem_Click finds the
                    // plug-in again, so the service list must keep the same order between building
                    // and clicking.
                    menuItem.Tag = i.ToString();
                    // The plug-in image is cast to a GDI+ Bitmap and turned into a WPF Image for
                    // the menu icon.
                    menuItem.Icon = getImage((Bitmap)services.List[i].Image);
                    contextMenu.Items.Insert(0, menuItem);
                }
                ToolsRadRibbonSplitButton.DropDownContent = contextMenu;
            }
            else
            {
                if (isStart)
                    ToolsRadRibbonSplitButton.Visibility = Visibility.Collapsed;
            }
        }

        //This methode executes the selected plugin
        private void plugInMenuItem_Click(object sender, RadRoutedEventArgs e)
        {
            int pluginIndex;
            // The index is parsed back from the Tag set in CreatePlugInMenuItems; a Tag that is
            // not a number leads to no action.
            if (int.TryParse(((sender as RadMenuItem).Tag.ToString()), out pluginIndex))
            {
                var services = ApplicationServices.getService<IPlugInService>();
                if (services != null)
                {
                    // The chosen plug-in is activated with the application service from the
                    // service registry.
                    services.List[pluginIndex].PlugIn.Activate(VALDEZO.Services.ApplicationServices.getService<IApplicationService>());
                }
            }
        }

        //creates image of a bitmap
        private static Image getImage(Bitmap source)
        {
            // A new Image element is made on every call, so each menu item gets its own icon
            // element.
            return new Image()
            {
                Source = loadBitmap(source)
            };
        }

        //loads an bitmap image

        private static BitmapSource loadBitmap(Bitmap source)
        {
            // GetHbitmap creates a GDI handle, which is deleted once it is copied.
            IntPtr hBitmap = source.GetHbitmap();
            try
            {
                // With no palette, an empty rectangle (the whole bitmap) and default size options,
                // the GDI bitmap's pixels are copied into a WPF BitmapSource, which stays valid
                // after the handle is deleted.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                                                                                    IntPtr.Zero,
                                                                                    Int32Rect.Empty,
                                                                                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// GDI DeleteObject, used to free the HBITMAP made by GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        // <summary>
        // Thie methode sets the Checked-status of the Project und Position Tabs to True or False depending on the sender
        // </summary>

        private void InitButtonEvents()
        {
            // Project and Position act as a pair: each click checks its own button, unchecks the
            // other, and moves the project explorer's selection to the matching node.
            radSplitButtonProject.Click += (sender, e) =>
            {
                radButtonElementPosition.IsChecked = false;
                radSplitButtonProject.IsChecked = true;
                (DockinService.LayoutController.ProjectExplorer as VALDEZO.Windows.Controls.ProjectExplorerPage).SetSelectedNode_Project();
            };

            // Position starts out as the checked button.
            radButtonElementPosition.IsChecked = true;
            radButtonElementPosition.Click += (sender, e) =>
            {
                radSplitButtonProject.IsChecked = false;
                radButtonElementPosition.IsChecked = false;
                radButtonElementPosition.IsChecked = true;

                (DockinService.LayoutController.ProjectExplorer as VALDEZO.Windows.Controls.ProjectExplorerPage).SetSelectedNode_Position();
            };
        }

        /// <summary>
        /// This function forces the tool tips to close if the theme is changed, without this hack, the tool tips would pop up on top left and say "test me"
        /// </summary>
        private void RadRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            UIElement current = Keyboard.FocusedElement as UIElement;
            if(current != null )
            {
                current.MoveFocus(new System.Windows.Input.TraversalRequest(FocusNavigationDirection.Next));
                current.MoveFocus(new System.Windows.Input.TraversalRequest(FocusNavigationDirection.Previous));
            }
            
        }

        private void RadRibbonBackstage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is true when the backstage becomes visible and false when it is hidden.
            if((bool)e.NewValue)
            {
                // Panes are found by their serialization tags VIEW2D, VIEW3D and VIEWRESULTS;
                // their visibility is saved before all three are hidden by executing the commands
                // with false.
                RadPane pane2D = DockinService.Dock.Panes.Where(p => RadDocking.GetSerializationTag(p).Equals("VIEW2D")).FirstOrDefault();
                is2DPaneActive = !pane2D.IsHidden;
                RadPane pane3D = DockinService.Dock.Panes.Where(p => RadDocking.GetSerializationTag(p).Equals("VIEW3D")).FirstOrDefault();
                is3DPaneActive = !pane3D.IsHidden;
                RadPane panePrint = DockinService.Dock.Panes.Where(p => RadDocking.GetSerializationTag(p).Equals("VIEWRESULTS")).FirstOrDefault();
                isPrintingPaneActive = !panePrint.IsHidden;

                HostingCommands.Graphic2DVisibility.Execute(false);
                HostingCommands.Graphic3DVisibility.Execute(false);
                HostingCommands.ResultsVisibility.Execute(false);
            }else
            {
                // Only panes that were visible before the backstage opened are shown again, so a
                // pane the user had hidden stays hidden.
                if (is2DPaneActive) HostingCommands.Graphic2DVisibility.Execute(true);
                if (is3DPaneActive)HostingCommands.Graphic3DVisibility.Execute(true);
                if (isPrintingPaneActive) HostingCommands.ResultsVisibility.Execute(true);
            }
        }

        /// <summary>
        /// On opening, every item whose CommandParameter equals the current TelerikTheme is checked
        /// and every other item is unchecked.
        /// </summary>
        private void RadContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            
            RadContextMenu menu = sender as RadContextMenu;
            IThemeService ts = ApplicationServices.getService<IThemeService>();
            var radMenuItem = menu.ChildrenOfType<RadMenuItem>().ToList();
            radMenuItem.ForEach(n => n.IsChecked = n.CommandParameter.ToString().Equals(ts.TelerikTheme));
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            DoUpdate();
        }

        /// <summary>
        /// Setting DataContext to null and back makes every binding read the view model again,
        /// which refreshes localized texts. Then the docking layout is reloaded and the view and
        /// layout menus are rebuilt; the language, theme and plug-in menus are not rebuilt here.
        /// </summary>
        protected void DoUpdate()
        {
            // Update Resources
            object ctx = this.DataContext;
            this.DataContext = null;
            this.DataContext = ctx;

            DockinService.ReloadLayout();
            InitViewsDropDownList();
            InitLayoutDropDownList();
        }

        /// <summary>
        /// DoUpdate and attach both use DockinService and _viewModel, which are set in OnLoaded.
        /// </summary>
        private void menuPage_Loaded(object sender, RoutedEventArgs e)
        {
            DoUpdate();
            attach();
        }

        private void menuPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the culture-change and Update subscriptions made by attach.
            detach();
        }

        protected void attach()
        {
            if (_viewModel != null)
            {
                // The same listener is also added in OnLoaded, so it is removed first to keep a
                // single subscription.
                VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CanExecuteChanged -= m_languageChangedEventListener;
                VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CanExecuteChanged += m_languageChangedEventListener;
                _viewModel.Update += OnViewModelUpdate;
            }
        }

        protected void detach()
        {
            if (_viewModel != null)
            {
                VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CanExecuteChanged -= m_languageChangedEventListener;
                _viewModel.Update -= OnViewModelUpdate;
            }
        }

        // Since the VM is not refreshing by itself on CaptionChanged, it has to be notified. So now its the mutual thing, that 
        // the VM is creating the menu items and an event is thrown after the CaptionChange has happened. And therefore the MenuPage
        // only has to reload the menu on this event.
        private void OnViewModelUpdate(object sender, EventArgs e)
        {
            DoUpdate();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // DataContext must be a MenuViewModel; the cast throws for any other type.
            _viewModel = (MenuViewModel)this.DataContext;
            DockinService = (Docking.DockingService)_viewModel.DockingService;
            viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
            
            //Init Methodes in OnLoaded()
            InitLayoutDropDownList();
            CreateLanguageMenu();
            CreateThemeMenu();
            //This Method sets the status of the RadiobuttonTab
            InitButtonEvents();
            CreatePlugInMenuItems();
            InitViewsDropDownList();

            // Stored in the field so that attach and detach subscribe and remove this same
            // handler.
            m_languageChangedEventListener = this.OnLanguageChanged;
            VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CanExecuteChanged -= m_languageChangedEventListener;
            VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CanExecuteChanged += m_languageChangedEventListener;

            // Removing the handler means later Loaded events, such as after the control is added
            // to a tree again, do not repeat this one-time setup.
            this.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnLoaded));
            return;
        }
    }
}
