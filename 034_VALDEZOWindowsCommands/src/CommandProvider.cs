using VALDEZO.Contracts;
using VALDEZO.Services;
using System.Windows;
using System.Windows.Input;
using SellaVia.WPF.Controlls;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// Holds the application-wide command instances. Static fields initialise in textual order on
    /// first access, and several constructors below resolve services through ApplicationServices at
    /// that moment, so those services must be registered before this class is first touched.
    /// </summary>
    public static class CommandProvider
    {
        #region Commands

        /// <summary>
        /// A RoutedUICommand carries no handler of its own; it routes to a CommandBinding in the
        /// element tree, so these only act where a window binds them.
        /// </summary>
        public static readonly RoutedUICommand cmdShowProjectExplorer = new RoutedUICommand("ProjectExplorer", "cmdShowProjectExplorer", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdShowProject = new RoutedUICommand("Project", "cmdShowProject", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdPartsList = new RoutedUICommand("PartsList", "cmdPartsList", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdContacts = new RoutedUICommand("Contacts", "cmdContacts", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdLog = new RoutedUICommand("Log", "Log", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdAbout = new RoutedUICommand("About", "cmdAbout", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdRegistration = new RoutedUICommand("Registration", "cmdRegistration", typeof(CommandProvider));
        
        public static readonly RoutedUICommand cmdOptions = new RoutedUICommand("Options", "cmdOptions", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdPlusOptions = new RoutedUICommand("PlusOptions", "cmdPlusOptions", typeof(CommandProvider));

        public static readonly ILanguageChangeCommand cmdCultureChange = new LanguageChangeCommand();

        /// <summary>
        /// Back and forward share one class; the flag picks the step direction.
        /// </summary>
        public static readonly ICommand cmdInputBack = new MoveCommand(false);

        public static readonly ICommand cmdCalculation = new CalculationCommand();

        public static readonly ICommand cmdApply = new PositionApplyCommand();

        public static readonly ICommand cmdInputForward = new MoveCommand(true);

        public static readonly ICommand cmdAddLoad = new LoadAddCommand();

        public static readonly ICommand cmdClearLoad = new LoadClearCommand();

        public static readonly RoutedUICommand cmdShowLoadWizard = new RoutedUICommand();

        /// <summary>
        /// The printing service is resolved once here; if it is not registered yet, CanExecute
        /// returns false until one is assigned.
        /// </summary>
        public static readonly ICommand cmdMergePrint = new MergePrintCommand(ApplicationServices.getService<IMergedPrintingService>());

        public static readonly ICommand cmdMergePreview = new MergePreviewCommand(ApplicationServices.getService<IMergedPrintingService>());

        public static readonly ICommand cmdPrintExport = new PrintExportCommand();

        public static readonly ICommand cmdSinglePdfPrint = new SinglePdfPrintCommand();

        public static readonly ICommand cmdMultiplePdfPrint = new MultiplePdfPrintCommand();

        public static readonly RoutedUICommand cmdpageSettings = new RoutedUICommand("PageSettings", "cmdpageSettings", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdUpdateCheck = new RoutedUICommand("UpdateCheck", "cmdUpdateCheck", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdShowCEPlusHints = new RoutedUICommand("CEPlusHints", "cmdShowCEPlusHints", typeof(CommandProvider));

        public static readonly RoutedUICommand cmdShowCENHints = new RoutedUICommand("CENHints", "cmdShowCENHints", typeof(CommandProvider));

        /// <summary>
        /// Opens the tender texts; the host's view model handles it for German cultures.
        /// </summary>
        public static readonly RoutedUICommand cmdTenderSpecification = new RoutedUICommand("TenderSpecification", "cmdTenderSpecification", typeof(CommandProvider));

        /// <summary>
        /// The file, print, delete and help commands are the framework's application commands, the
        /// ones the host's view model binds for the same jobs, so their key gestures apply too. The
        /// main window handles them; help reaches the class binding of the help file.
        /// </summary>
        public static readonly RoutedUICommand cmdNew = ApplicationCommands.New;

        public static readonly RoutedUICommand cmdOpen = ApplicationCommands.Open;

        public static readonly RoutedUICommand cmdSave = ApplicationCommands.Save;

        public static readonly RoutedUICommand cmdSaveAs = ApplicationCommands.SaveAs;

        public static readonly RoutedUICommand cmdClose = ApplicationCommands.Close;

        public static readonly RoutedUICommand cmdPrint = ApplicationCommands.Print;

        public static readonly RoutedUICommand cmdPrintPreview = ApplicationCommands.PrintPreview;

        /// <summary>
        /// Deletes the calculation results.
        /// </summary>
        public static readonly RoutedUICommand cmdDelete = ApplicationCommands.Delete;

        public static readonly RoutedUICommand cmdIntegratedHelp = ApplicationCommands.Help;

        /// <summary>
        /// The main window names these commands differently from the host; both names are the same
        /// instance, so one binding serves either.
        /// </summary>
        public static readonly RoutedUICommand cmdContact = cmdContacts;

        public static readonly RoutedUICommand cmdControlLog = cmdLog;

        public static readonly RoutedUICommand cmdPageSettings = cmdpageSettings;

        public static readonly RoutedUICommand cmdLoadWizard = cmdShowLoadWizard;

        #endregion Commands

        #region Ctors

        /// <summary>
        /// Dialogs bind cmdClose to Escape without a binding of their own, so any window closes
        /// itself on it.
        /// </summary>
        static CommandProvider()
        {
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(cmdClose, (sender, e) => ((Window)sender).Close()));
        }

        #endregion Ctors
    }
}
