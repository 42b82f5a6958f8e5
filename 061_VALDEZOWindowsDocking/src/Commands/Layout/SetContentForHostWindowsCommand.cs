/*
 * Puts the layout controller's controls into the panes of a loaded layout, matching each pane by
 * its serialization tag, and then sets the pane headers. The tag names are fixed strings and must
 * equal the tags stored in the loaded layout. A name with no matching pane is ignored. A matching
 * pane whose controller control is null is hidden instead of filled.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using SellaVia.Common;
using VALDEZO.Windows.Docking.Controllers;
using VALDEZO.Windows.Docking.Controls;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal sealed class SetContentForHostWindowsCommand : AbstractLayoutCommand
    {
        public SetContentForHostWindowsCommand(LayoutController layoutController)
            : base(layoutController)
        { }


        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null;
        }

        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            DockControl(parameter, "INPUT", m_layoutController.InputPage);
            DockControl(parameter, "PROJECTEXPLORER", m_layoutController.ProjectExplorer);
            DockControl(parameter, "PROJECT", m_layoutController.ProjectPage);
            DockControl(parameter, "VIEW2D", m_layoutController.View2DPage);
            DockControl(parameter, "VIEW3D", m_layoutController.View3DPage);
            DockControl(parameter, "INFOAREAVALIDATION", m_layoutController.InfoAreaValidation);
            DockControl(parameter, "VIEWRESULTS", m_layoutController.PrintingPage);
            DockControl(parameter, "VIEWRESULTEXPLORER", m_layoutController.ResultExplorerPage);

            var command = new SetDockPanelHeaderCommand();
            if (command.CanExecute(parameter))
                command.Execute(parameter);

        }

        private void DockControl(RadDocking dock, string dockPanelName, Control control)
        {
            // Only the first pane with a matching tag is used, and any later pane with the same
            // tag stays untouched.
            var newDockPane = dock.Panes.Where(p => RadDocking.GetSerializationTag(p).Equals(dockPanelName)).FirstOrDefault();

            if (newDockPane != null)
            {
                if (control != null)
                {
                    newDockPane.Content = control;
                }
                else
                {
                    // The pane stays in the layout but is hidden from view, so it is not shown
                    // empty.
                    newDockPane.IsHidden = true;
                    dock.Panes.ToList().Remove(newDockPane);
                }
            }
        }
    }
}
