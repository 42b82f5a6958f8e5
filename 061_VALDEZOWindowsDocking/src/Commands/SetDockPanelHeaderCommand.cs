/*
 * Sets the visible header of known docking panes after a layout is loaded. Each pane is found by
 * its RadDocking serialization tag and given a localized resource string. Tags with no matching
 * pane are skipped, so a layout that lacks some panes still gets headers on the rest.
 */
using VALDEZO.Windows.Docking.Properties;
using SellaVia.Common;
using System;
using System.Linq;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands
{
    internal class SetDockPanelHeaderCommand : AbstractCommand<RadDocking>
    {
        #region constructors

        public SetDockPanelHeaderCommand()
        {
        }

        #endregion

        #region ICommand implementation

        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null;
        }

        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            setHeader(parameter, "VIEW2D", Resources.VIEW_2D_HEADER);
            setHeader(parameter, "VIEW3D", Resources.VIEW_3D_HEADER);
            setHeader(parameter, "VIEWRESULTS", Resources.VIEW_PRINTING_HEADER);
            setHeader(parameter, "VIEWRESULTS", Resources.VIEW_PRINTING_HEADER);
            setHeader(parameter, "INPUT", Resources.VIEW_INPUT_HEADER);
            setHeader(parameter, "PROJECTEXPLORER", Resources.VIEW_PROJECTEXPLORER_HEADER);
            // The project pane takes its text from the view model's GeneralResource rather than
            // from this assembly's Resources.
            setHeader(parameter, "PROJECT", VALDEZO.ViewModel.Resources.GeneralResource.Project);
            setHeader(parameter, "VIEWRESULTEXPLORER", Resources.VIEW_RESULTEXPLORER_HEADER);
        }

        #endregion

        #region private methods

        private void setHeader(RadDocking dock, string controlName, string header)
        {
            if (dock == null)
            {
                throw new ArgumentNullException("dock");
            }

            // Only the first pane with the tag gets the header, and the comparison is ordinal and
            // case-sensitive. Equals is called on each pane's tag, so every pane is expected to
            // carry one.
            RadPane pane = dock.Panes.FirstOrDefault(p => RadDocking.GetSerializationTag(p).Equals(controlName));
            if (pane != null)
            {
                pane.Header = header;
            }
        }

        #endregion
    }
}
