using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SellaVia;
using Telerik.Windows.Controls;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using VALDEZO.Windows.Docking.Commands.Layout;
using VALDEZO.Windows.Docking.Commands.Show;
using VALDEZO.Windows.Docking.Config;
using VALDEZO.Windows.Docking.Controllers;
using VALDEZO.Windows.Docking.Controls;

namespace VALDEZO.Windows.Docking
{
    /// <summary>
    /// Owns the docking area of the main window: its panes hold the layout controller's controls,
    /// the layout is the user's last one (else the default) and is saved again when the program ends.
    /// </summary>
    public class DockingService : IDockingService
    {
        #region fields

        private RadDocking m_dock;
        private LayoutController m_layoutController;
        private ViewMenuItemController m_viewMenuItemController;
        private ValidationImageController m_validationImageController;
        private IValidationService m_validationService;
        private IConfigFilePathProvider m_configFilePathProvider;

        #endregion

        #region properties

        public string Name
        {
            get { return GetType().FullName; }
        }

        public RadDocking Dock
        {
            get { return m_dock; }
        }

        public LayoutController LayoutController
        {
            get { return m_layoutController; }
        }

        /// <summary>
        /// One entry per pane; each shows its pane again.
        /// </summary>
        public IEnumerable<IMenuItem> ViewMenuItems
        {
            get { return m_viewMenuItemController.Items; }
        }

        #endregion

        #region IService implementation

        /// <summary>
        /// The panes are built once all services exist, as the controls take their views from them.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            m_validationService = sender.GetService<IValidationService>();
            m_configFilePathProvider = CreateConfigFilePathProvider(ProgramProperties.ProgramMode, Environments.GetTypeOfRuntimeEnvironment());
            m_dock = new RadDocking();
            m_layoutController = new LayoutController();
            m_viewMenuItemController = new ViewMenuItemController(m_dock, m_layoutController);
            // The menu's view commands show the project explorer and the project pane again.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CommandProvider.cmdShowProjectExplorer, (s, e) => new ShowControlCommand(m_dock, m_layoutController.ProjectExplorer).Execute()));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CommandProvider.cmdShowProject, (s, e) => new ShowControlCommand(m_dock, m_layoutController.ProjectPage).Execute()));

            // The "-l" start option skips the saved layout.
            var command = createLoadLayoutCommand();
            if (command.CanExecute(m_configFilePathProvider))
            {
                command.Execute(m_configFilePathProvider);
                restartControllers();
            }
            else
            {
                ResetLayout();
            }
        }

        /// <summary>
        /// The current layout is kept for the next start.
        /// </summary>
        public void Dispose()
        {
            if (m_dock != null)
            {
                saveCurrentLayout();
                m_viewMenuItemController.Stop();
                if (m_validationImageController != null)
                {
                    m_validationImageController.Stop();
                }
            }
        }

        #endregion

        #region IDockingService implementation

        public bool IsPaneVisible(string paneName)
        {
            return m_dock.Panes.Any(p => string.Equals(RadDocking.GetSerializationTag(p), paneName) && !p.IsHidden);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Loads the layout shipped with the program (its own one in MB mode).
        /// </summary>
        public void ResetLayout()
        {
            if (ProgramProperties.ProgramMode == EProgramMode.MB)
            {
                createLoadLayoutCommand().Execute(new MbLayoutResourceStreamProvider());
            }
            else
            {
                execute(new LoadFallbackLayoutCommand(m_layoutController));
            }
            restartControllers();
        }

        public void OldLayout()
        {
            execute(new LoadOldLayoutCommand(m_layoutController));
            restartControllers();
        }

        public void LoadUserLayout()
        {
            execute(new LoadUserLayoutCommand(m_layoutController));
            restartControllers();
        }

        public void SaveUserLayout()
        {
            execute(new SaveUserLayoutCommand());
        }

        /// <summary>
        /// Loads the current layout again, so that the panes get the headers of the current language.
        /// </summary>
        public void ReloadLayout()
        {
            saveCurrentLayout();
            execute(new LoadCurrentLayoutCommand(m_layoutController, m_configFilePathProvider));
            restartControllers();
        }

        /// <summary>
        /// Where the current layout is kept: the MB layout file in MB mode, the user folder of the
        /// terminal server configuration on a terminal server, else the local application data.
        /// </summary>
        public static IConfigFilePathProvider CreateConfigFilePathProvider(EProgramMode programMode, string runtimeEnvironment)
        {
            if (programMode == EProgramMode.MB)
            {
                return new MbLayoutFileProvider();
            }
            if (runtimeEnvironment.Equals("Local"))
            {
                return new LocalAppDataConfigFileProvider();
            }
            return new CitrixLayoutFileProvider();
        }

        #endregion

        #region private methods

        private LoadLayoutCommand createLoadLayoutCommand()
        {
            return new LoadLayoutCommand(m_dock) { SetContentCommand = new SetContentForHostWindowsCommand(m_layoutController) };
        }

        private void execute(SellaVia.Common.AbstractCommand<RadDocking> command)
        {
            if (command.CanExecute(m_dock))
            {
                command.Execute(m_dock);
            }
        }

        private void saveCurrentLayout()
        {
            string fileName = m_configFilePathProvider.ConfigFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (FileStream stream = File.Create(fileName))
            {
                m_dock.SaveLayout(stream);
            }
        }

        /// <summary>
        /// A loaded layout has new panes: the view menu and the validation icon follow them.
        /// </summary>
        private void restartControllers()
        {
            m_viewMenuItemController.Stop();
            m_viewMenuItemController.Start();

            if (m_validationImageController != null)
            {
                m_validationImageController.Stop();
                m_validationImageController = null;
            }
            RadPane pane = m_dock.Panes.FirstOrDefault(p => string.Equals(RadDocking.GetSerializationTag(p), "INFOAREAVALIDATION"));
            if (pane != null && m_validationService != null)
            {
                m_validationImageController = new ValidationImageController(m_validationService, pane);
                m_validationImageController.Start();
            }
        }

        #endregion
    }
}
