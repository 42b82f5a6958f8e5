/*
 * Main window view model that wires application and program commands into command bindings, routes
 * loading and saving through a load-save service created with this instance as its document, and
 * follows calculation state through listener callbacks. The constructor fetches services, builds
 * the bindings and hooks the main window's Loaded and Closing events, so
 * Application.Current.MainWindow must already exist. The deferred Loaded work restores window
 * placement, attaches this instance to the calculation service and may start a background update
 * check; Closing writes placement back. OnCalculated and OnCleared flip two flags that the print,
 * export and delete commands read.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.IO;
using FentaVan.Extensions;
using FentaVan.IO;
using SellaVia;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Log;
using SellaVia.WPF.Controlls.LogDialog;
using SellaVia.Update;
using SellaVia.Update.WpfDialog;
using VALDEZO.Services;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using VALDEZO.Windows.Dialogs;
using Application = System.Windows.Application;
using Window = System.Windows.Window;

namespace VALDEZO.Windows.Host.ViewModels
{
  /// <summary>
  /// Main window view model: binds the application and VALDEZO commands, drives load/save through
  /// ILoadSaveService, tracks calculation state via listener callbacks, and persists window
  /// placement.
  /// </summary>
  class MainViewModel : VALDEZO.ViewModel.ViewModelBase, INotifyPropertyChanged, ILoadSaveDocument, ICalculationCalculatedListener, ICalculationServiceListener
  {
    #region Fields

    /// <summary>
    /// Created in the constructor with this instance as document; its FileName is read by LoadFile
    /// and SaveFile and cleared on New and after a restoration load.
    /// </summary>
    private ILoadSaveService loadSaveService;
    /// <summary>
    /// Root of the data tree; its Changed flag backs DataChanged and is reset after each successful
    /// load or save.
    /// </summary>
    StructureData AppData;
    private VALDEZO.Contracts.IViewController viewController;
    private IPrintingService Printing;
    /// <summary>
    /// Set true by OnCalculated and false by OnCleared; while false, print, preview and image
    /// export start a calculation first.
    /// </summary>
    private bool PrintCanExecute;
    private ICalculationService Calculation;
    private IMeasurementService m_measurementService;
    private IOptionService m_optionsService;
    /// <summary>
    /// Starts true, so Delete stays disabled until the first OnCalculated; OnCleared sets it back.
    /// </summary>
    private bool isCleared = true;

    #endregion Fields

    #region Constructor

    public MainViewModel()
    {
      // Services are fetched once here; Printing and Calculation are checked for null by the
      // command handlers before each use.
      AppData = ApplicationServices.getService<IDataElementService>().Root;
      viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
      Printing = ApplicationServices.getService<IPrintingService>();
      Calculation = ApplicationServices.getService<ICalculationService>();
      m_measurementService = ApplicationServices.getService<IMeasurementService>();
      m_optionsService = ApplicationServices.getService<IOptionService>();
      // Passing this instance hands the service access to DataChanged, LoadFile and SaveFile.
      loadSaveService = Factory.GetLoadSaveService(this);
      // The first filter entry, .htace, is the default choice in file dialogs; .valdezo files remain
      // openable.
      loadSaveService.Filter = "VALDEZO (*.htace)|*.htace|VALDEZO (*.valdezo)|*.valdezo";
      // Bindings given a third handler decide their enabled state there; the rest have no
      // CanExecute handler of their own.
      CommandBindings = new CommandBindingCollection() 
        {
          new CommandBinding(ApplicationCommands.New, ApplicationCommandsNew_Executed),
          new CommandBinding(ApplicationCommands.Open, ApplicationCommandsOpen_Executed),
          new CommandBinding(ApplicationCommands.Save, ApplicationCommandsSave_Executed),
          new CommandBinding(ApplicationCommands.SaveAs, ApplicationCommandsSaveAs_Executed),
          new CommandBinding(ApplicationCommands.Close, ApplicationCommandsClose_Executed),

          new CommandBinding(ApplicationCommands.Print, ApplicationCommandsPrint_Executed, ApplicationCommandsPrint_CanExecute),
          new CommandBinding(ApplicationCommands.PrintPreview, ApplicationCommandsPreview_Executed),

          new CommandBinding(CommandProvider.cmdPrintExport, VALDEZOCommandsPrintExport_Executed),
          new CommandBinding(CommandProvider.cmdpageSettings, VALDEZOCommandsPageSettings_Executed),
          new CommandBinding(CommandProvider.cmdPartsList, VALDEZOCommandsPartsList_Executed),
          new CommandBinding(CommandProvider.cmdTenderSpecification, VALDEZOCommandsTenderSpecification_Executed, VALDEZOCommandsTenderSpecification_CanExecute),

          new CommandBinding(CommandProvider.cmdCalculation, VALDEZOCommandsCalculation_Executed, VALDEZOCommandsCalculation_CanExecute),
          new CommandBinding(ApplicationCommands.Delete, VALDEZOCommandsDeleteCalculation_Executed, VALDEZOCommandsDeleteCalculation_CanExecute),

          new CommandBinding(CommandProvider.cmdOptions, VALDEZOCommandsOptions_Executed),

          new CommandBinding(CommandProvider.cmdContacts, VALDEZOCommandsContact_Executed),
          new CommandBinding(CommandProvider.cmdUpdateCheck, VALDEZOCommandsUpdateCheck_Executed),
          new CommandBinding(CommandProvider.cmdAbout, VALDEZOCommandsAbout_Executed),
          new CommandBinding(CommandProvider.cmdLog, VALDEZOCommandsLog_Executed),
          new CommandBinding(CommandProvider.cmdPlusOptions, VALDEZOCommandsPlusOptions_Executed, VALDEZOCommandsPlusOptions_CanExecute),
          new CommandBinding(CommandProvider.cmdShowCEPlusHints, VALDEZOCommandsCEPlusHints_Executed),
          new CommandBinding(CommandProvider.cmdShowLoadWizard, VALDEZOCommandsShowLoadWizard_Executed),
          new CommandBinding(CommandProvider.cmdShowCENHints, VALDEZOCommandsCENHints_Executed)
          };

      foreach (CommandBinding b in CommandBindings)
      {
        // The same binding objects exposed through CommandBindings are also registered with
        // CommandManager for the MainViewModel type.
        CommandManager.RegisterClassCommandBinding(typeof(MainViewModel), b);
      }

      // The main window (038) loads the start file and shuts the services down; these handlers do
      // only the jobs it lacks.
      Application.Current.MainWindow.Closing += new CancelEventHandler(Window_Closing);
      Application.Current.MainWindow.Loaded += new RoutedEventHandler(Window_Loaded);
      ((INotifyPropertyChanged)ViewController).PropertyChanged += new PropertyChangedEventHandler(ModelPropertyChanged);
      // Assigned through the setter, so a PropertyChanged notification for Menu is raised.
      this.Menu = new MenuViewModel();
    }

    #endregion Constructor

    #region Properties
    /// <summary>
    /// Built once from the property expression and reused for every Menu change notification.
    /// </summary>
    private static readonly PropertyChangedEventArgs m_menuArgs = FentaVan.Extensions.EventExtensions.CreatePropertyChangedArgs<MainViewModel>(o => o.Menu);

    public CommandBindingCollection CommandBindings { get; private set; }
    private MenuViewModel m_menu;
    public MenuViewModel Menu
    {
      get { return m_menu; }
      set
      {
        // Assigning the same instance again raises no notification.
        if (m_menu != value)
        {
          m_menu = value;
          firePropertyChangedEvent(m_menuArgs);
        }
      }
    }
    #endregion Properties

    #region ILoadSaveDocument Members

    /// <summary>
    /// Reads the data root's flag, which LoadFile and SaveFile clear on success.
    /// </summary>
    public bool DataChanged()
    {
      return AppData.Changed;
    }

    /// <summary>
    /// Loads the last or named document file.
    /// Cannot show MsgBox from here, wrong thread!
    /// </summary>
    public bool LoadFile()
    {
      // The load is queued on the UI dispatcher and true is returned at once, so the outcome of
      // the real load, including an error message box, is not reported to the caller.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        // An empty name makes the private overload load loadSaveService.FileName rather than a
        // restoration file.
        this.LoadFile(String.Empty);
      }));
      return true;
    }

    /// <summary>
    /// Takes the controller out of the way while data loads: remembers its model, clears and
    /// disables it and detaches the model, then after loading re-enables and refreshes it. Returns
    /// true on success; an exception is shown in a message box and gives false.
    /// </summary>
    private bool LoadFile(string restorationFileName)
    {
      Application.Current.MainWindow.Cursor = Cursors.Wait;
      try
      {
        IModel model = ((IController)viewController).Model;

        viewController.Clear();
        ((IController)viewController).Enabled = false;
        ((IController)viewController).Model = null;
        // A non-empty name loads restoration data and then clears FileName, leaving the restored
        // project without a target file.
        if (restorationFileName.Length > 0)
        {
          AppData.LoadRestoration(restorationFileName);
          loadSaveService.FileName = String.Empty;
        }
        else
          AppData.Load(loadSaveService.FileName);

        // Loading may set its own model on the controller; the remembered model is put back only
        // when none was set.
        if (((IController)viewController).Model == null)
          ((IController)viewController).Model = model;
        ((IController)viewController).Enabled = true;
        ((IController)viewController).Refresh();

        // Reset after the refresh, so changes raised by loading and refreshing do not count as
        // unsaved.
        AppData.Changed = false;
        // A calculation starts straight away only when the loaded selection is a position.
        if (AppData.SelectedElement is IPosition)
          viewController.StartCalculation();

        Application.Current.MainWindow.Cursor = Cursors.Arrow;
        return true;
      }
      catch (Exception ex) 
      {
        // The cursor is reset here too because the exception skips the reset inside the try block.
        Application.Current.MainWindow.Cursor = Cursors.Arrow;
        MessageBox.Show(ex.Message, ex.Source, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }
    }

    /// <summary> Saves the document to the file. </summary>
    public bool SaveFile()
    {
      // Writes to loadSaveService.FileName; Changed is cleared only when Save returns without
      // throwing, and any exception becomes a message box and false.
      Application.Current.MainWindow.Cursor = Cursors.Wait;
      try
      {
        AppData.Save(loadSaveService.FileName);
        Application.Current.MainWindow.Cursor = Cursors.Arrow;
        AppData.Changed = false;
        return true;
      }
      catch (Exception ex)
      {
        Application.Current.MainWindow.Cursor = Cursors.Arrow;
        MessageBox.Show(ex.Message, ex.Source, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }
    }

    #endregion ILoadSaveDocument Members

    #region ApplicationCommand
    /// <summary>
    /// Returns true at once when the root component has entries; for an empty project it asks the
    /// user, with No as the default button, and returns true only on Yes.
    /// </summary>
    internal bool IsCheckNullDataOK()
    {
      if (AppData.RootComponent.List.Count == 0)
      {
        // The program's project (016) gives the entry assembly its title and description.
        var titleAttribute = (AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
        var descriptionAttribute = (AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0];

        // E.g. title "A" and description "B" give the caption "A B".
        string caption = titleAttribute.Title + " " + descriptionAttribute.Description;

        var result = MessageBox.Show(ViewModel.Resources.GeneralResource.TheCurrentProjectContainsNoDataShouldItBeSavedAnyway, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
        if (result != MessageBoxResult.Yes)
          return false;
      }

      return true;
    }

    private void ApplicationCommandsNew_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Klicken Sie auf Neu
      if (loadSaveService.SecurityQuestion())
      {
        // The file name is cleared with the data, so the new project is not tied to the previous
        // file.
        loadSaveService.FileName = string.Empty;
        AppData.Clear();
        viewController.Clear();
        // With the separate New button the current controller model is re-added so the new project
        // starts with the working position.
        if (m_optionsService.CreatePositions.Value == ECreatePositionsWith.SeperateButton)
          ApplicationServices.getService<IDataElementService>().Add(((IController)ViewController).Model as StructureElement);
      }
    }

    private void ApplicationCommandsOpen_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      loadSaveService.Load();
    }

    private void ApplicationCommandsSave_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Save and Save As both pass the empty-project question first; answering No writes nothing.
      if (this.IsCheckNullDataOK())
        loadSaveService.Save();
    }

    private void ApplicationCommandsSaveAs_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (this.IsCheckNullDataOK())
        loadSaveService.SaveAs();
    }

    private void ApplicationCommandsClose_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Application.Current.MainWindow.Close();
    }

    private void ApplicationCommandsPreview_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (Printing != null)
      {
        // When no result is marked, e.g. after OnCleared set PrintCanExecute false, a calculation
        // is started before the preview.
        if (!PrintCanExecute && Calculation != null)
          Calculation.Start();
        Printing.preview(EPrintSubject.Result);
      }
    }

    private void ApplicationCommandsPrint_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (Printing != null)
      {
        // Same rule as preview: a calculation is started first when no result is marked.
        if (!PrintCanExecute && Calculation != null)
          Calculation.Start();
        Printing.print(EPrintSubject.Result);
      }
    }

    private void ApplicationCommandsPrint_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Depends only on a printing service being present; a missing result is handled inside the
      // handlers by starting a calculation.
      e.CanExecute = Printing != null;
    }

    #endregion ApplicationCommand

    #region Command

    #region VALDEZOCommand

    /// <summary>
    /// Opens a web page through the shell only when the current culture name starts with "de"; for
    /// other cultures nothing happens.
    /// </summary>
    private void VALDEZOCommandsTenderSpecification_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Ausschreibung TG-plus
      if (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2) == "de")
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.ausschreiben.de/online/katalog/dalnono/dalnono.php") { UseShellExecute = true });
    }

    private void VALDEZOCommandsTenderSpecification_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The length check keeps Substring from throwing on a short name such as the invariant
      // culture's empty one; enabled only for "de" cultures.
      e.CanExecute = Thread.CurrentThread.CurrentCulture.Name.Length >= 2 && Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2).Equals("de");
    }

    private void VALDEZOCommandsPartsList_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Stückliste öffnen
      var service = ApplicationServices.getService<IPartsListService>();
      // The command parameter is passed unchanged to the parts list service.
      if (service != null)
        service.Show(e.Parameter);
    }

    private void VALDEZOCommandsPageSettings_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Seiteneinstellungen
      if (Printing != null)
        Printing.showPageSettingsDialog();
    }

    private void VALDEZOCommandsPrintExport_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Grafik Export
      var service = ApplicationServices.getService<IPrintingService>();
      // Looks the printing service up again instead of using Printing; starts a calculation when
      // no result is marked, then writes the result image to the chosen file only if the dialog
      // returns OK.
      if (service != null)
      {
        if (!PrintCanExecute && Calculation != null)
          Calculation.Start();

        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Filter = "PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|GIF files (*.gif)|*.gif|EMF files (*.emf)|*.emf";
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          service.PrintImage(EPrintSubject.Result, saveFileDialog.FileName);
      }
    }

    private void VALDEZOCommandsOptions_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //VALDEZO Optionen
      var service = ApplicationServices.getService<IOptionService>();
      if (service != null)
        service.ShowDialogWindow();
    }

    private void VALDEZOCommandsLog_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //VALDEZO Log
      var logWindow = new LogDialog();
      logWindow.DisplayRelative("VALDEZO.log");
    }

    private void VALDEZOCommandsCEPlusHints_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Hint windows are modeless and owned by the main window, so they stay above it and close
      // with it.
      var w = new HTACEPlusHints();
      w.Owner = Application.Current.MainWindow;
      w.Show();
    }

    //Info
    private void VALDEZOCommandsAbout_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var w = new AboutWindow();
      w.ShowDialog();
    }

    private void VALDEZOCommandsUpdateCheck_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Updatecheck ausführen
      var version = Assembly.GetEntryAssembly().GetName().Version;
      var dialogWindow = new UpdateWindow();
      // The update dialog gets the entry assembly version; the US variant also passes its own
      // identifying string.
      if (ProgramProperties.IsVALDEZO_US)
        dialogWindow.ShowDialog("VALDEZO-US", version);
      else
        dialogWindow.ShowDialog(version);
    }

    private void VALDEZOCommandsContact_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Kontaktinformationen öffnen
      SellaVia.Contact.DalnonoContact.Show();
    }

    private void VALDEZOCommandsPlusOptions_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var service = ApplicationServices.getService<IPlusService>();
      if (service != null)
        service.ShowOptionsDialogWindow();
    }

    private void VALDEZOCommandsPlusOptions_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      var service = ApplicationServices.getService<IPlusService>();
      // Enabled only when the plus service exists and reports itself unlocked.
      e.CanExecute = service != null && service.IsUnlock;
    }

    private void VALDEZOCommandsCalculation_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      //Neukalkulation des Bauteils
      if (Calculation != null)
        Calculation.Start();
    }

    private void VALDEZOCommandsCalculation_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Always enabled; the handler itself skips the call when no calculation service exists.
      e.CanExecute = true;
    }

    private void VALDEZOCommandsDeleteCalculation_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Enabled only between a calculation result and its clearing, as tracked by isCleared.
      e.CanExecute = !isCleared;
    }

    private void VALDEZOCommandsDeleteCalculation_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Bound to the standard Delete command, so Delete clears the calculation rather than a data
      // element.
      if (Calculation != null)
        Calculation.Clear();
    }
    private void VALDEZOCommandsShowLoadWizard_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var wizard = new LoadWizard();

      // Only a list of design loads becomes the wizard's view model; any other or null parameter
      // leaves DataContext unset by this handler.
      if (e.Parameter != null && e.Parameter is INotifyPropertyChangedList<IDesignLoad>)
      {
        wizard.DataContext = new VALDEZO.ViewModel.LoadWizardViewModel(e.Parameter as INotifyPropertyChangedList<IDesignLoad>);
      }

      // A fixed-size, content-sized modal dialog centered on the screen and kept out of the
      // taskbar.
      wizard.ShowInTaskbar = false;
      wizard.SizeToContent = SizeToContent.WidthAndHeight;
      wizard.ResizeMode = ResizeMode.NoResize;
      wizard.Owner = Application.Current.MainWindow;
      wizard.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      wizard.ShowDialog();
    }

    private void VALDEZOCommandsCENHints_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var w = new HTACENHints();
      w.Owner = Application.Current.MainWindow;
      w.Show();
    }
    #endregion VALDEZOCommand

    #endregion Command

    #region Window

    /// <summary>
    /// Um frühzeitig das Einrichten des Fensters zu ermöglichen ist ein Dummy-Fenster erforderlich.
    /// </summary>
    private void FastUpdateLayout()
    {
      // A 10 by 10 topmost window placed at Top -2000, off the visible screen, is shown and closed
      // at once.
      Window dummyWindow = new Window() { Width = 10, Height = 10, Top = -2000, Topmost = true, ShowInTaskbar = false };
      dummyWindow.Show();
      dummyWindow.Close();
    }

    /// <summary>
    /// Window1. - HinterGrund.Loaded
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e) 
    {
      // Deferred so the main window (038) finishes loading, with the start file, before these
      // steps run.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        //// 'Das Erstellen des MainWindow dauert gefühlte Jahrzehnte. Also Window mit wenig Elementen aufbauen und zeigen.
        //// 'Das tut richtig gut. Und im Hintergrund wird das MainWindow meist schon fertige gezeichnet bzw. ist das im Cache.
        //// 'Dann haben wir auf jeden Fall einen guten Eindruck und die ganze Zeit Ruhe für viele schöne MsgBox-Spiele.
        FastUpdateLayout();

        // InitSettings()  neu erst hier, da menu noch nicht erstellt ist wenn MainViewModel New() ausgeführt wird.
        InitSettings();

        // This local hides the field of the same name; it is read again at the end for the
        // new-position template.
        VALDEZO.Contracts.IViewController viewController = ApplicationServices.getService<VALDEZO.Contracts.IViewController>();
        ICalculationService CalculationService = ApplicationServices.getService<ICalculationService>();
        // Attaching makes this instance receive OnCalculated and OnCleared.
        if (CalculationService != null)
          CalculationService.attach(this);

        // Under MB control update checks are skipped.
        if (!IsMBControled)
        {
          // The background check runs only when the program allows it at start and the user option
          // is on.
          if (ProgramProperties.StartWithUpdateCheck)
          {
            var service = ApplicationServices.getService<IOptionService>();
            if (service != null && service.IsSearchForProgramUpdates.Value)
            {
              var bgc = new BackgroundUpdateCheck();
              if (ProgramProperties.IsVALDEZO_US)
                bgc.Start("VALDEZO-US");
              else
                bgc.Start();
            }
          }
        }
        // If the controller's model is a StructurePosition it becomes the template for new
        // positions; otherwise the as-cast stores null.
        StructureComponent.SpecificationForNewPosition = ((IController)viewController).Model as StructurePosition;
      }));
    }

    /// <summary>
    /// Saves the window placement once the main window has agreed to close.
    /// </summary>
    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // The main window (038) has asked, saved and shut the services down before this handler
      // runs; only the window placement is left.
      if (!e.Cancel)
        SaveSettings();
    }

    #region ICalculationServiceListener Members

    /// <summary>
    /// Marks a result as present: enables Delete and lets print, preview and export skip the extra
    /// calculation.
    /// </summary>
    public void OnCalculated(object sender, IResults result)
    {
      PrintCanExecute = true;

      isCleared = false;
    }

    /// <summary>
    /// Reverses OnCalculated: the print paths will recalculate first and Delete is disabled.
    /// </summary>
    public void OnCleared(object sender, EventArgs e)
    {
      PrintCanExecute = false;

      isCleared = true;
    }

    #endregion

    /// <summary>
    /// Subscribed to the controller's PropertyChanged in the constructor; the empty body gives
    /// those notifications no effect.
    /// </summary>
    public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    #endregion Window

    #region Settings eigentlich Einstellungen
    /// <summary>
    /// Restores the main window from the MainForm settings section. With no stored WindowState the
    /// window is maximized and nothing else is read; otherwise the state is applied with Minimized
    /// mapped to Normal, and position and size are then applied even for a maximized window.
    /// </summary>
    private void InitSettings()
    {
      var window = Application.Current.MainWindow;
      if (Setting.GetValue("MainForm", "WindowState", null) == null)
      {
        window.WindowState = System.Windows.WindowState.Maximized;
        return;
      }
      switch (Setting.GetValue<WindowState>("MainForm", "WindowState", System.Windows.WindowState.Normal))
      {
        // Wenn 'minimiert' geladen wurde, den 'Window1.Max.Height'-Wert holen, 'Normal'-Zustand wiederherstellen,
        // 'Normal'-Zustand aktivieren und  die Höhe setzen, ansonsten den 'Normal'-Zustand wiederherstellen
        case System.Windows.WindowState.Minimized:
        case System.Windows.WindowState.Normal:
          // Minimized and Normal both open as Normal, so the window never starts minimized.
          window.WindowState = System.Windows.WindowState.Normal;
          break;
        case System.Windows.WindowState.Maximized:
          window.WindowState = System.Windows.WindowState.Maximized;
          break;
      }

      // Locale des Threads speichern
      CultureInfo originalLocale = System.Threading.Thread.CurrentThread.CurrentCulture;

      // Locale für den Thread auf Invariant umstellen 
      // (an diesem Punkt braucht / nutzt kein Steuerlement den CurrentThread, also können wir bedenkenlos temporär umstellen und arbeiten)
      System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

      try
      {
        // Testweise die Einstellungen lesen (wenn eine Einstellung existiert, dann müssen alle entsprechenden Einsteillungen vorhanden sein)
        // Ist das nicht der Fall, dann lieber die 'prozessfähigen' Standardwerte laden ...
        double left = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Left", "0"));
        // Missing keys fall back to 0, 0, 768 and 1024, e.g. settings holding only WindowState
        // give a 1024 by 768 window at the top-left corner.
        double top = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Top", "0"));
        double height = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Height", "768"));
        double width = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Width", "1024"));


        // Ohne Not machen wir nur etwas kaputt.
        if (left > Int32.MaxValue || top > Int32.MaxValue || height > Int32.MaxValue || width > Int32.MaxValue)
        {
          // Values above Int32.MaxValue are read a second time under the user's culture and
          // applied directly.
          Thread.CurrentThread.CurrentCulture = originalLocale;

          window.Left = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Left", "0"));
          window.Top = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Top", "0"));
          window.Height = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Height", "768"));
          window.Width = Convert.ToDouble(Setting.GetValue<string>("MainForm", "Width", "1024"));
          return;
        }

        // The parsed values are applied; a parse exception above skips this and goes to the catch,
        // which applies the same defaults.
        window.Left = left;
        window.Top = top;
        window.Height = height;
        window.Width = width;

        Thread.CurrentThread.CurrentCulture = originalLocale;
      }
      catch (Exception)
      {
        // Defaultwerte 
        window.Left = (double)0;
        window.Top = (double)0;
        window.Height = (double)768;
        window.Width = (double)1024;

        // Every exit path after the switch restores the thread culture, so the invariant setting
        // does not outlive this method.
        Thread.CurrentThread.CurrentCulture = originalLocale;
      }
    }

    /// <summary>
    /// Writes window placement only in EPlus program mode; other modes return without saving. In
    /// that mode position and size are stored only for a Normal window, so closing maximized keeps
    /// the last normal bounds, while WindowState is written every time and then persisted by
    /// Setting.Save.
    /// </summary>
    private void SaveSettings()
    {
      if (ProgramProperties.ProgramMode != EProgramMode.EPlus)
        return;

      // normaler Modus braucht keine Einstellungen
      var window = Application.Current.MainWindow;
      // Values are stored as whole numbers with the "0" format under invariant culture, e.g. a
      // Left of 12.6 is saved as "13".
      if (window.WindowState == WindowState.Normal)
      {
        // Locale des Threads speichern
        var originalLocale = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Locale für den Thread auf Invariant umstellen 
        // (an diesem Punkt braucht / nutzt kein Steuerlement den CurrentThread, also können wir bedenkenlos temporär umstellen und arbeiten)
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        // Sichern des Fensters
        Setting.SetValue("MainForm", "Left", window.Left.ToString("0"));
        Setting.SetValue("MainForm", "Top", window.Top.ToString("0"));
        Setting.SetValue("MainForm", "Height", window.Height.ToString("0"));
        Setting.SetValue("MainForm", "Width", window.Width.ToString("0"));

        Thread.CurrentThread.CurrentCulture = originalLocale;
      }

      // ungeachtet der Defaultwerte immer den WindowState speichern
      Setting.SetValue("MainForm", "WindowState", window.WindowState.ToString());
      // WindowState is stored as its enum name, which InitSettings reads back through
      // GetValue<WindowState>.
      Setting.Save();
    }


    #endregion Settings
  }
}
