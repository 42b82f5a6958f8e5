/*
 * Restores the saved docking layout from the file that an IConfigFilePathProvider names.
 * CanExecute requires a non-null RadDocking, an existing file, and a passing check from the nested
 * SetContentForHostWindowsCommand. Execute loads the layout XML into the control, runs that nested
 * command, and then applies pane header texts. The path is read from the provider on every call,
 * so the provider alone decides where the layout lives.
 */
using VALDEZO.Windows.Docking.Controllers;
using VALDEZO.Windows.Docking.Config;
using SellaVia.Common;
using System;
using System.IO;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class LoadCurrentLayoutCommand : AbstractLayoutCommand
    {
        #region fields

        private readonly IConfigFilePathProvider m_configFilePathProvider;
        private readonly AbstractCommand<RadDocking> m_setContentCommand;

        #endregion

        #region constructors

        public LoadCurrentLayoutCommand(LayoutController layoutController, IConfigFilePathProvider configFilePathProvider) : base(layoutController)
        {
            if (configFilePathProvider == null)
            {
                throw new ArgumentNullException("configFilePathProvider");
            }

            m_configFilePathProvider = configFilePathProvider;

            // Built once from the shared controller and reused by both CanExecute and Execute.
            m_setContentCommand = new SetContentForHostWindowsCommand(m_layoutController);
        }

        #endregion

        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null && File.Exists(m_configFilePathProvider.ConfigFilePath) && m_setContentCommand.CanExecute(parameter);
        }

        /// <summary>
        /// Loads the current configuration from the appdata dir.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            // Execute does not repeat the File.Exists test, so it relies on CanExecute having
            // passed. The file is opened read-only and released before the follow-up commands run.
            using (FileStream stream = File.Open(m_configFilePathProvider.ConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                parameter.LoadLayout(stream);
                stream.Close();
            }

            // Runs only after LoadLayout, so it works on the panes the loaded layout produced;
            // header setting comes last for the same reason.
            m_setContentCommand.Execute(parameter);

            var setHeaderCommand = new SetDockPanelHeaderCommand();
            if (setHeaderCommand.CanExecute(parameter))
            {
                setHeaderCommand.Execute(parameter);
            }
        }
    }
}
