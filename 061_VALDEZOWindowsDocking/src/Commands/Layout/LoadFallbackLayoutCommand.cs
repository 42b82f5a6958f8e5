/*
 * Loads the layout embedded in the assembly as the resource
 * VALDEZO.Windows.Docking.Config.Docking.xml. Execute keeps the same order as the saved-layout
 * command: it loads into the RadDocking, runs SetContentForHostWindowsCommand, and then sets pane
 * headers.
 */
using VALDEZO.Windows.Docking.Controllers;
using SellaVia.Common;
using System;
using System.IO;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class LoadFallbackLayoutCommand : AbstractLayoutCommand
    {
        #region fields

        /// <summary>
        /// Protected so subclasses can reuse the same content step.
        /// </summary>
        protected readonly AbstractCommand<RadDocking> m_setContentCommand;

        #endregion

        #region constructors

        public LoadFallbackLayoutCommand(LayoutController layoutController) : base(layoutController)
        {
            m_setContentCommand = new SetContentForHostWindowsCommand(m_layoutController);
        }

        #endregion

        public override bool CanExecute(RadDocking parameter)
        {
            // GetManifestResourceStream returns null when the assembly of the runtime type has no
            // resource with this exact name, and that makes CanExecute false. The name must match
            // the embedded file's full resource name.
            return parameter != null && GetType().Assembly.GetManifestResourceStream("VALDEZO.Windows.Docking.Config.Docking.xml") != null && m_setContentCommand.CanExecute(parameter);
        }

        /// <summary>
        /// Loads the layout from the embedded Docking.xml as it was sent with the VALDEZO software
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            using (Stream embeddedLayoutStream = GetType().Assembly.GetManifestResourceStream("VALDEZO.Windows.Docking.Config.Docking.xml"))
            {
                parameter.LoadLayout(embeddedLayoutStream);
            }
            m_setContentCommand.Execute(parameter);
            var setHeaderCommand = new SetDockPanelHeaderCommand();
            if (setHeaderCommand.CanExecute(parameter))
            {
                setHeaderCommand.Execute(parameter);
            }
        }
    }
}
