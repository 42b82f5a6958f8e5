/*
 * Runs the application's main window: it merges the host view model's command bindings with its
 * own, handles the file, print and tool commands, and follows the calculation service to know
 * whether results exist. OnLoaded must run before most handlers, since it fetches the view
 * controller, option and calculation services and creates m_loadSave, passing this window, which
 * implements ILoadSave through DataChanged, LoadFile and SaveFile. m_calculationServiceIsCleared
 * is shared state: OnCleared sets it, OnCalculated resets it, and the delete and print handlers
 * read it. Closing is refused while startup runs; afterwards it asks about a changed position and
 * unsaved data, then tears down plug-ins and services and saves settings.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using SellaVia.WPF;
using SellaVia;

namespace VALDEZO.Windows
{
    ///<summary>
    /// Interaction logic for MainWindow.xaml
    ///</summary>
    public partial class MainWindow : Window, ILoadSave, ICalculationCalculatedListener, ICalculationServiceListener, ICalculationClearedListener
    {
      #region private fields

      private Host.ViewModels.MainViewModel m_host;
      /// <summary>
      /// Created in OnLoaded only when a menu exists and ProgramMode is not EProgramMode.MB;
      /// otherwise it stays null, which is why the file commands test IsMBControled before using
      /// it.
      /// </summary>
      private SellaVia.LoadSave m_loadSave;
      /// <summary>
      /// Set in OnLoaded and read later by ViewController_PropertyChanged and Window_Closing.
      /// </summary>
      private IViewController ViewController;
      private IMeasurementService m_measurementService;
      private bool isLoading = false;
      /// <summary>
      /// Fetched once in OnLoaded, which also passes this window to it as listener; the print
      /// handlers use this field, while LoadFile, DeleteCmd_Executed and Window_Closing fetch the
      /// service again.
      /// </summary>
      private Contracts.ICalculationService calculationService;
      /// <summary>
      /// Starts true because nothing has been calculated yet; it is true after OnCleared and false
      /// after OnCalculated, and gates DeleteCmd_CanExecute and the automatic calculation before
      /// printing.
      /// </summary>
      private bool m_calculationServiceIsCleared = true;
      /// <summary>
      /// Fetched in OnLoaded; NewCmd_Executed, OnLoaded and ViewController_PropertyChanged read
      /// CreatePositions and SetMeasurementsOnDesignCodeChange from it.
      /// </summary>
      private Contracts.IOptionService m_optionsService;
      
      #endregion private fields

      #region constructor

      public MainWindow()
      {
         InitializeComponent();
         // The host's view model drives the ribbon and the docking area; its commands join the window's.
         // The window's own New, Open, Save and Save As bindings come first and handle these commands.
         m_host = new Host.ViewModels.MainViewModel();
         DataContext = m_host;
         CommandBindings.AddRange(m_host.CommandBindings);
      }

      #endregion constructor

      #region protected properties

      /// <summary>
      /// True when the global ProgramMode is EProgramMode.MB; then New, Open, Save and Save As do
      /// nothing, and data at start and close goes through ImbAECService instead of m_loadSave.
      /// </summary>
      protected bool IsMBControled
      {
         get { return ProgramProperties.ProgramMode == EProgramMode.MB; }
      }

      #endregion protected properties

      #region public methods

      ///<summary>
      /// Data changed ?
      ///</summary>
      ///<returns>Data changed ?</returns>
      ///<date>20.06.2011</date>
      public bool DataChanged()
      {
         // Reports the Changed flag of the data root, which LoadFile, SaveFile and OnLoaded reset
         // to false once their work is done.
         return ApplicationServices.getService<IDataElementService>().Root.Changed;
      }

      ///<summary>
      /// Loads a file
      ///</summary>
      ///<returns>Succeeded ?</returns>
      ///<date>19.06.2011</date>
      public bool LoadFile()
      {
         // An empty restoration name makes the private overload load the regular file named by
         // m_loadSave.FileName.
         return LoadFile(string.Empty);
      }

      ///<summary>
      /// Loads a file
      ///</summary>
      ///<param name="restorationFileName">
      /// Restoration file name. If "" the eigwnetliche data form m_loadSave.FileName
      /// is loaded.
      ///</param>
      ///<returns>Succeeded ?</returns>
      ///<date>19.06.2011</date>
      private bool LoadFile(string restorationFileName) 
      {
         // The arrow cursor is put back on both the success and the exception path below.
         Cursor = Cursors.Wait;
         // The current model is kept so it can be reinstated if the load leaves no model set.
         IViewController viewController = ApplicationServices.getService<IViewController>();
         SellaVia.Common.IModel model = viewController.Model;
         try
         {
            // The view controller stays disabled while the data root is replaced and is enabled
            // again on both paths.
            viewController.Enabled = false;
            // This local shadows the calculationService field; the service is fetched afresh,
            // results are cleared before loading, and a missing service is tolerated.
            Contracts.ICalculationService calculationService = ApplicationServices.getService<Contracts.ICalculationService>();
            if (calculationService != null)
               calculationService.Clear();

            // Null here lets the load install its own model; if none is set, or the load fails, the
            // previous model is restored.
            viewController.Model = null;
            // After a restoration load FileName is emptied, so SetWindowText below shows no file
            // name in the title; a regular load keeps the name and shows it.
            if(restorationFileName.Length>0)
            {
                ApplicationServices.getService<IDataElementService>().Root.LoadRestoration(restorationFileName);
                m_loadSave.FileName = string.Empty;
            }
            else
            {
                ApplicationServices.getService<IDataElementService>().Root.Load(m_loadSave.FileName);
            }
            if (viewController.Model == null)
               viewController.Model = model;
            viewController.Enabled = true;
            viewController.Refresh();

            Contracts.IOptionService optionService = ApplicationServices.getService<Contracts.IOptionService>();
            // Calculation restarts only when all hold: the selected element is an IPosition, both
            // services exist, and CalculateAutomaticallyAfterPositionChange is on.
            if (ApplicationServices.getService<IDataElementService>().Root.SelectedElement is Contracts.IPosition &&
                calculationService != null &&
                optionService != null && optionService.OptionsCalculation.CalculateAutomaticallyAfterPositionChange.Value)
            {
                calculationService.Start();
            }
            SetWindowText();

            Cursor = Cursors.Arrow;
            // Resetting the flag last makes DataChanged report false for freshly loaded data.
            VALDEZO.Services.ApplicationServices.getService<IDataElementService>().Root.Changed = false;
            return true;
         }
         catch (System.Exception)
         {
            // Any exception lands here: the previous model is reinstated if none is set, the view
            // re-enabled, and false returned so the caller knows the load failed.
            if (viewController.Model == null)
               viewController.Model = model;
            viewController.Enabled = true;
            Cursor = Cursors.Arrow;
            return false;
         }
      }

      ///<summary>
      /// Saves the data to m_loadSave.FileName
      ///</summary>
      ///<returns>Succeeded ?</returns>
      ///<date>20.06.2011</date>
      public bool SaveFile()
      {
         // Saves to whatever m_loadSave.FileName holds; on success the title shows the file name
         // and Changed is reset, on any exception only the cursor is restored and false returned.
         Cursor = Cursors.Wait;
         try
         {
            ApplicationServices.getService<IDataElementService>().Root.Save(m_loadSave.FileName);
            SetWindowText();
            Cursor = Cursors.Arrow;
            VALDEZO.Services.ApplicationServices.getService<IDataElementService>().Root.Changed = false;
            return true;
         }
         catch (System.Exception)
         {
            Cursor = Cursors.Arrow;
         }
         return false;
      }
      #endregion public methods

      #region ICalculationCleared

      public void OnCleared(object sender, EventArgs e)
        {
            m_calculationServiceIsCleared = true;
        }
      #endregion ICalculationCleared

        #region ICalculationCalculatedListener Members

        public void OnCalculated(object sender, IResults result)
        {
            m_calculationServiceIsCleared = false;
        }

      #endregion ICalculationCalculatedListener Members

      #region private methods

      #region commands

      private void NewCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         // The && short-circuits, so SecurityQuestion is asked only outside MB mode, and New
         // proceeds only when it returns true.
         if (!IsMBControled && m_loadSave.SecurityQuestion())
         {
             // FileName is emptied before SetWindowText so the title loses the old file name; the
             // view is cleared after the data.
             ApplicationServices.getService<IDataElementService>().Root.Clear();
             m_loadSave.FileName = "";
            SetWindowText();
             ApplicationServices.getService<IViewController>().Clear();
             // With the separate New button the new project starts with the working position.
             if (m_optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
                 ApplicationServices.getService<IDataElementService>().Add(ApplicationServices.getService<IViewController>().Model as SellaVia.Data.StructureElement);
         }
      }

      private void OpenCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         if(!IsMBControled)
            m_loadSave.Load();
      }

      private void CloseCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         Close();
      }

      private void SaveCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         // An empty project is saved only after the user confirms.
         if (!IsMBControled && m_host.IsCheckNullDataOK())
            m_loadSave.Save();
      }

      private void SaveAsCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         if (!IsMBControled && m_host.IsCheckNullDataOK())
            m_loadSave.SaveAs();
      }

      private void PrintCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         // A calculation is started when nothing has been calculated and none is running, or
         // whenever a TextBox has keyboard focus, even if results exist. For example, results
         // present and focus on a button means no new calculation and the existing results are
         // printed.
         if ((m_calculationServiceIsCleared && !calculationService.IsBusy) ||
            Keyboard.FocusedElement as UIElement is TextBox)
         {
            Commands.CommandProvider.cmdCalculation.Execute(null);
         }
         if (calculationService.IsBusy)
         {
            // DoEvents keeps pumping messages until the service is no longer busy, so printing
            // starts only after the running or just started calculation ends; the field must have
            // been set in OnLoaded.
            while (calculationService.IsBusy)
               System.Windows.Forms.Application.DoEvents();
         }
         ApplicationServices.getService<IPrintingService>().print(EPrintSubject.Result);
      }

        private void PrintPreviewCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same sequence as PrintCmd_Executed, ending in a preview instead of printing.
            if ((m_calculationServiceIsCleared && !calculationService.IsBusy) ||
               Keyboard.FocusedElement as UIElement is TextBox)
            {
                Commands.CommandProvider.cmdCalculation.Execute(null);
            }
            if (calculationService.IsBusy)
            {
                while (calculationService.IsBusy)
                    System.Windows.Forms.Application.DoEvents();
            }
            ApplicationServices.getService<IPrintingService>().preview(EPrintSubject.Result);
        }

      private void PrintCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
          // Printing is enabled whenever a printing service is registered; results are not checked
          // because the execute handlers calculate first when needed.
          e.CanExecute = ApplicationServices.getService<Contracts.IPrintingService>() != null;
      }

      private void DeleteCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         ApplicationServices.getService<Contracts.ICalculationService>().Clear();
      }

      private void DeleteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         // Deleting results is offered only when a calculation service exists and a calculation
         // has completed since the last clear.
         e.CanExecute = (ApplicationServices.getService<Contracts.ICalculationService>() != null) && !m_calculationServiceIsCleared;
      }

      private void About_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         AboutWindow dlg = new AboutWindow();
         dlg.ShowDialog();
      }

      private void Contacts_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         SellaVia.Contact.DalnonoContact.Show();
      }

      private void LogCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
            new SellaVia.WPF.Controlls.LogDialog.LogDialog().DisplayRelative(@"VALDEZO.log");
      }

      private void Registration_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         SellaVia.SoftRegAuto.frmRegistration reg = new SellaVia.SoftRegAuto.frmRegistration(SellaVia.SoftReg.SRFactory.SoftReg(), false, false, true, false, "");
         reg.ShowDialog();
      }

      private void PartsListCmd_Executed(object sender, ExecutedRoutedEventArgs e)
      {
            IPartsListService partsListService = ApplicationServices.getService<IPartsListService>();
            if (partsListService != null)
            {
                // The command parameter is handed on unchanged; nothing happens when no parts list
                // service is registered.
                partsListService.Show(e.Parameter);
            }
      }

        private void LoadWizardCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LoadWizard dlg = new LoadWizard();

            // When the parameter is a list of design loads, the default view model set in the
            // LoadWizard constructor is replaced by one over that list; is already returns false
            // for null.
            if (e.Parameter != null && e.Parameter  is INotifyPropertyChangedList<IDesignLoad>)
            {
                dlg.DataContext = new VALDEZO.ViewModel.LoadWizardViewModel(e.Parameter as INotifyPropertyChangedList<IDesignLoad>);
            }
            dlg.ShowInTaskbar = false;
            dlg.SizeToContent = SizeToContent.WidthAndHeight;
            dlg.ResizeMode = System.Windows.ResizeMode.NoResize;
            // With this window as Owner the dialog opens modal over it; the ShowDialog result is
            // not used, so OK and closing end the same way here.
            dlg.Owner = this;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlg.ShowDialog();

        }
        
        #endregion commands

        /// <summary>
        /// isLoading stays true for the whole startup so that Window_Closing refuses to close
        /// while loading is still running.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            isLoading = true;

            // Controls
            ViewController = ApplicationServices.getService<IViewController>();
            // Disabled during setup and enabled again only in the non-MB branch below.
            ViewController.Enabled = false;

            // Options
            m_optionsService = ApplicationServices.getService<IOptionService>();

            // Calculation
            calculationService = ApplicationServices.getService<Contracts.ICalculationService>();
            if (calculationService != null)
            {
                // The window implements the calculation listener interfaces, whose OnCleared and
                // OnCalculated keep m_calculationServiceIsCleared current.
                calculationService.attach(this);
            }

            // Measurements
            m_measurementService = ApplicationServices.getService<IMeasurementService>();

             System.Windows.Forms.Application.EnableVisualStyles();

            if (menu != null && !IsMBControled)
            {
               // The recent-file list is built on the File and Print menus of the menu control.
               m_loadSave = new SellaVia.LoadSave(this, new SellaVia.WPF.WPFRecentFileList(menu.FileMenu, menu.PrintMenu));
               m_loadSave.Filter = "VALDEZO (*.htace)|*.htace|VALDEZO (*.valdezo)|*.valdezo";
            }

            // No file is known yet, so the title holds only the program title and description.
            SetWindowText();

            loadSettings(ViewController.Model as Contracts.IPosition);

            // Subscribed after setup, so model and design code changes from now on update the
            // measurement units.
            ViewController.PropertyChanged += new PropertyChangedEventHandler(ViewController_PropertyChanged);

            // In MB mode the data comes through ImbAECService, and neither a restoration file nor
            // the command line is consulted.
            if (IsMBControled)
            {
                ApplicationServices.getService<ImbAECService>().Load();
            }
            else
            {
                // With the separate New button the working position is added before a start file replaces the data.
                if (m_optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
                    ApplicationServices.getService<IDataElementService>().Add(ViewController.Model as SellaVia.Data.StructureElement);
                ViewController.Enabled = true;
                ViewController.Refresh();
                // A restoration file found among the root's RestorationFiles takes precedence over
                // a file named on the command line.
                System.IO.FileInfo fileInfo = new SellaVia.Data.WPF.Restoration.Restoration().GetRestorationFileInfo(ApplicationServices.getService<Contracts.IDataElementService>().Root.RestorationFiles);

                if (fileInfo != null)
                {
                    LoadFile(fileInfo.FullName);
                }
                else if (Environment.GetCommandLineArgs().GetUpperBound(0) > 0)
                {
                   // GetCommandLineArgs puts the executable at index 0, so an upper bound above 0
                   // means at least one argument; only index 1 is used, and only if that file
                   // exists. For example, the executable, a.valdezo and b load a.valdezo and
                   // ignore b.
                   string[] toLoad = Environment.GetCommandLineArgs();
                   if (System.IO.File.Exists(toLoad[1]))
                   {
                     // The command-line file goes through m_loadSave.Load, whereas the restoration
                     // file goes straight to LoadFile.
                     m_loadSave.Load(toLoad[1]);
                   }
                }
            }
            // at least if the program window contains the a file name the Changed property is set to true
            // by this statement the change will be removed.
            ApplicationServices.getService<IDataElementService>().Root.Changed = false;
            isLoading = false;
        }

        private void ViewController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A model change and a design code change both reselect the main linear and point-load
            // units from the current position's design code, but only when
            // SetMeasurementsOnDesignCodeChange is on.
            switch (e.PropertyName)
            {
                case "IModel":
                case "Common.DesignCode":
                    {
                        if (m_measurementService != null &&
                            ViewController != null &&
                            m_optionsService != null && m_optionsService.SetMeasurementsOnDesignCodeChange.Value)
                        {
                            // Assumes the model is an IPosition and the design code service has an
                            // entry for its design code; the as-cast gives null otherwise.
                            Contracts.IDesignCode designCode = Services.ApplicationServices.getService<IDesignCodeService>()[(ViewController.Model as Contracts.IPosition).Common.DesignCode];
                            m_measurementService.MainLinearUnit = designCode.MainLinearUnit;
                            m_measurementService.MainPointloadUnit = designCode.MainPointloadUnit;
                        }
                        break;
                    }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing during OnLoaded is cancelled outright, before any question is asked.
            if (isLoading)
            {
                e.Cancel = true;
                return;
            }
           // A changed working position gives a Yes/No/Cancel choice: Cancel stops closing, Yes
           // applies the position through cmdApply, No drops it and closing continues.
           if (ViewController.HasPositionChanged())
           {
              System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(ViewModel.Resources.DialogResource.WorkingPositionHasChangedDialog, ViewModel.Resources.DialogResource.WorkingPositionHasChangedHeader, MessageBoxButton.YesNoCancel);
              e.Cancel = result == MessageBoxResult.Cancel;
              if (result == MessageBoxResult.Yes)
                 Commands.CommandProvider.cmdApply.Execute(ViewController.Model);
           }

            if (!e.Cancel)
            {
                // Moving focus off a focused TextBox triggers the lost-focus update that WPF
                // TextBox bindings use by default, so a value still being edited reaches its
                // source before saving.
                UIElement focusedUIElement = Keyboard.FocusedElement as UIElement;
                if ((focusedUIElement != null) && focusedUIElement is TextBox)
                {
                    System.Windows.Input.TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);

                    focusedUIElement.MoveFocus(tRequest);
                }
                // In MB mode the data is saved through ImbAECService without asking; otherwise a
                // false answer from SecurityQuestion cancels closing.
                if (IsMBControled)
                {
                    ApplicationServices.getService<ImbAECService>().Save();
                }
                else
                {
                    e.Cancel = !m_loadSave.SecurityQuestion();
                }

                // From here closing is committed; teardown runs in order: position settings,
                // plug-in deactivation, cancelling the calculation, destroying services, then
                // recent files and settings.
                if (!e.Cancel)
                {
                    // Stores the current position's design code; nothing is stored when the model
                    // is not an IPosition.
                    saveSettings(ApplicationServices.getService<IViewController>().Model as IPosition);
                    IPlugInService plugInService = Services.ApplicationServices.getService<IPlugInService>();
                    // Each registered plug-in is deactivated in list order; a missing or empty
                    // list skips the loop.
                    if( plugInService != null && plugInService.List != null && plugInService.List.Count > 0 )
                    {
                        for( int i = 0; i < plugInService.List.Count; i++)
                        {
                            plugInService.List[i].PlugIn.DeActivate();
                        }
                    }

                    // Cancel calculation.
                    Contracts.ICalculationService calculationService = Services.ApplicationServices.getService<Contracts.ICalculationService>();
                    if (calculationService != null)
                        calculationService.Cancel();

                    // The recent-file list and settings are saved after the services are
                    // destroyed, since they use only m_loadSave and SellaVia.Setting.
                    ApplicationServices.Destroy();

                    // m_loadSave is null when there was no menu or the program ran in MB mode, so
                    // its settings are skipped then.
                    if (m_loadSave != null)
                        m_loadSave.SaveSettings();

                    // Maybe in the future during Closed event.
                    SellaVia.Setting.Save();
                }
            }
        }

        private void SetWindowText()
        {
            // The program's project (016) gives the entry assembly its title and description.
            string programName = (Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]as AssemblyTitleAttribute).Title;
            // Both lookups index [0], so the entry assembly must carry an AssemblyTitle and an
            // AssemblyDescription attribute. With title X, description Y and a saved file
            // a.valdezo the title becomes "X Y, a.valdezo".
            string programOption = (Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]as AssemblyDescriptionAttribute).Description;
            Title = programName + " " + programOption;
            // A stored name whose file no longer exists on disk leaves the file name out of the
            // title.
            if (m_loadSave != null && m_loadSave.FileName.Length > 0)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_loadSave.FileName);
                if (fileInfo.Exists)
                    Title += ", " + fileInfo.Name ;
            }
        }

        private void saveSettings(Contracts.IPosition position)
        {
            if (position != null)
            {
               // Only the design code is stored, as text under the keys Position, Common and
               // DesignCode; a null position stores nothing.
               SellaVia.Setting.SetValue("Position", "Common", "DesignCode", position.Common.DesignCode.ToString());
            }
        }

        private void loadSettings(Contracts.IPosition position)
        {
        }

        private void PageSettingsCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // These tool handlers do nothing when their service is not registered.
            IPrintingService printingService = ApplicationServices.getService<IPrintingService>();
            if (printingService != null)
                printingService.showPageSettingsDialog();
        }

        private void Options_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IOptionService optionService = ApplicationServices.getService<IOptionService>();
            if (optionService != null)
               optionService.ShowDialogWindow();
        }

        private void PlusOptions_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IPlusService plusService = ApplicationServices.getService<IPlusService>();
            if (plusService != null)
               plusService.ShowOptionsDialogWindow();
        }

        private void PlusOptions_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IPlusService plusService = ApplicationServices.getService<IPlusService>();
            // Plus options are available only when the plus service exists and reports IsUnlock.
            e.CanExecute = plusService != null && plusService.IsUnlock;
        }

        private void UpdateCheckcmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The entry assembly's version is handed to the update dialog.
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            new SellaVia.Update.WpfDialog.UpdateWindow().ShowDialog(version);
        }

        #endregion private methods
    }
}
