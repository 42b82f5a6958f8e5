using VALDEZO.Contracts;
using VALDEZO.Services;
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

        #endregion Commands
    }
}
