/*
 * Lets the user pick an XML layout file and loads it into the given docking. It then fills the
 * panes with the layout controller's controls and sets their headers. Cancelling the dialog leaves
 * the current layout unchanged.
 */
using System;
using SellaVia.Common;
using VALDEZO.Windows.Docking.Controllers;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using System.IO;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class LoadUserLayoutCommand
        : AbstractLayoutCommand
    {
        protected readonly AbstractCommand<RadDocking> m_setContentCommand;

        public LoadUserLayoutCommand(LayoutController layoutController) : base(layoutController)
        {
            m_setContentCommand = new SetContentForHostWindowsCommand(m_layoutController);
        }

        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null;
        }

        public override void Execute(RadDocking parameter)
        {

            if (parameter == null)
                throw new ArgumentNullException("parameter");

            // Personal resolves to the user's documents folder, and the filter offers only .xml
            // files.
            var pOpenDlg = new OpenFileDialog { Filter = "XML (*.xml)|*.xml", InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) };

            // ShowDialog returns a nullable bool, and GetValueOrDefault treats null the same as
            // cancel.
            if (pOpenDlg.ShowDialog().GetValueOrDefault())
            {
                using (FileStream pStream = File.Open(pOpenDlg.FileName, FileMode.Open, FileAccess.Read))
                {
                    parameter.LoadLayout(pStream);
                    pStream.Close();
                }

                m_setContentCommand.Execute(parameter);

                var command = new SetDockPanelHeaderCommand();
                if (command.CanExecute(parameter))
                    command.Execute(parameter);
            }
        }
    }
}
