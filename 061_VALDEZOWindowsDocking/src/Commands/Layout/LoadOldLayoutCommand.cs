/*
 * Restores the layout embedded in the assembly as a manifest resource, fills its panes with the
 * layout controller's controls and then sets their headers. CanExecute succeeds only when the
 * docking is non-null, the resource is present and the content command accepts the docking.
 */
using System;
using System.IO;
using SellaVia.Common;
using VALDEZO.Windows.Docking.Controllers;
using Microsoft.Win32;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class LoadOldLayoutCommand
        : AbstractLayoutCommand
    {
        protected readonly AbstractCommand<RadDocking> m_setContentCommand;

        public LoadOldLayoutCommand(LayoutController layoutController) : base(layoutController)
        {
            m_setContentCommand = new SetContentForHostWindowsCommand(m_layoutController);
        }

        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null &&
                   GetType().Assembly.GetManifestResourceStream("VALDEZO.Windows.Docking.Config.Old.Layout.xml") != null &&
                   m_setContentCommand.CanExecute(parameter);
        }

        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            // The resource stream is disposed once loading finishes. The content step has to
            // follow LoadLayout because it fills the panes that the layout creates.
            using (Stream defaultStream = GetType().Assembly.GetManifestResourceStream("VALDEZO.Windows.Docking.Config.Old.Layout.xml"))
            {
                parameter.LoadLayout(defaultStream);
            }

            m_setContentCommand.Execute(parameter);

            var command = new SetDockPanelHeaderCommand();
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
