/*
 * Supplies a fixed set of ShowControlCommand objects, one per page control held by a
 * LayoutController, all bound to the same RadDocking. The list is built on the first read of
 * Commands, and that same instance is returned on every later read. Both constructor arguments are
 * checked immediately, so a null fails at construction rather than at first use.
 */
using VALDEZO.Windows.Docking.Commands.Show;
using VALDEZO.Windows.Docking.Controllers;
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands
{
    public sealed class ShowControlCommandProvider
    {
        #region fields

        private readonly Lazy<IEnumerable<ShowControlCommand>> m_commands;

        #endregion

        #region constructors

        public ShowControlCommandProvider(RadDocking RadDocking, LayoutController layoutController)
        {
            if (RadDocking == null)
            {
                throw new ArgumentNullException("RadDocking");
            }
            if (layoutController == null)
            {
                throw new ArgumentNullException("layoutController");
            }

            // The lambda captures the constructor arguments, so the controller's page properties
            // are read when Commands is first accessed, not now. Lazy's default mode also lets
            // only one thread build the list.
            m_commands = new Lazy<IEnumerable<ShowControlCommand>>(
                () => { return createCommands(RadDocking, layoutController); }
            );
        }

        #endregion

        #region properties

        public IEnumerable<ShowControlCommand> Commands
        {
            get
            {
                return m_commands.Value;
            }
        }

        #endregion

        #region private methods

        private IEnumerable<ShowControlCommand> createCommands(RadDocking RadDocking, LayoutController layoutControllers)
        {
            // Eight commands in this order: input, project, 2D view, 3D view, project explorer,
            // printing, validation list, result explorer.
            return new List<ShowControlCommand>
            {
                new ShowControlCommand(RadDocking, layoutControllers.InputPage),
                new ShowControlCommand(RadDocking, layoutControllers.ProjectPage),
                new ShowControlCommand(RadDocking, layoutControllers.View2DPage),
                new ShowControlCommand(RadDocking, layoutControllers.View3DPage),
                new ShowControlCommand(RadDocking, layoutControllers.ProjectExplorer),
                new ShowControlCommand(RadDocking, layoutControllers.PrintingPage),
                new ShowControlCommand(RadDocking, layoutControllers.InfoAreaValidation),
                new ShowControlCommand(RadDocking, layoutControllers.ResultExplorerPage)
            };
        }

        #endregion
    }
}
