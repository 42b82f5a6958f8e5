/*
 * Builds the items of the view menu. Each item pairs a localized pane title with a command that
 * un-hides the docking pane whose content is one of the LayoutController's pages. The items live
 * in a Lazy that Start creates and Stop drops, so they are built on the first read of Items after
 * Start. After a Stop and a new Start they are rebuilt with new commands.
 */
using VALDEZO.Windows.Docking.Commands;
using VALDEZO.Windows.Docking.Commands.Show;
using VALDEZO.Windows.Docking.Controls;
using VALDEZO.Windows.Docking.Properties;
using SellaVia.Common;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Controllers
{
    /// <summary>
    /// Generates the items for the view menus
    /// </summary>
    internal class ViewMenuItemController : IController
    {
        #region fields

        private Lazy<IEnumerable<SimpleMenuItem>> m_menuItems;
        private RadDocking m_radDocking;
        private LayoutController m_layoutController;

        #endregion

        #region constructors

        public ViewMenuItemController(RadDocking RadDocking, LayoutController layoutController)
        {
            if (RadDocking == null)
            {
                throw new ArgumentNullException("RadDocking");
            }
            if (layoutController == null)
            {
                throw new ArgumentNullException("layoutController");
            }

            m_radDocking = RadDocking;
            m_layoutController = layoutController;
        }

        #endregion

        #region properties

        /// <summary>
        /// Start must run before Items is read, because m_menuItems is null until then and null
        /// again after Stop. The List of SimpleMenuItem is returned as IEnumerable&lt;IMenuItem&gt;
        /// through interface covariance.
        /// </summary>
        public IEnumerable<IMenuItem> Items
        {
            get
            {
                return m_menuItems.Value;
            }
        }

        #endregion

        #region IController implementation

        public void Start()
        {
            m_menuItems = new Lazy<IEnumerable<SimpleMenuItem>>(
                () => { return createMenuItems(m_radDocking, m_layoutController); }
            );
        }

        public void Stop()
        {
            m_menuItems = null;
        }

        #endregion

        #region private methods

        private IEnumerable<SimpleMenuItem> createMenuItems(RadDocking RadDocking, LayoutController layoutControllers)
        {
            // Seven items in this order: input, project explorer, 2D view, 3D view, printing,
            // validation, result explorer; the project page gets no menu entry here.
            return new List<SimpleMenuItem>
            {
                new SimpleMenuItem(Resources.VIEW_INPUT_HEADER, createShowControlCommand(RadDocking, layoutControllers.InputPage)),
                new SimpleMenuItem(Resources.VIEW_PROJECTEXPLORER_HEADER, createShowControlCommand(RadDocking, layoutControllers.ProjectExplorer)),
                new SimpleMenuItem(Resources.VIEW_2D_HEADER, createShowControlCommand(RadDocking, layoutControllers.View2DPage)),
                new SimpleMenuItem(Resources.VIEW_3D_HEADER, createShowControlCommand(RadDocking, layoutControllers.View3DPage)),
                new SimpleMenuItem(Resources.VIEW_PRINTING_HEADER, createShowControlCommand(RadDocking, layoutControllers.PrintingPage)),
                new SimpleMenuItem(Resources.VIEW_VALIDATION_HEADER, createShowControlCommand(RadDocking, layoutControllers.InfoAreaValidation)),
                new SimpleMenuItem(Resources.VIEW_RESULTEXPLORER_HEADER, createShowControlCommand(RadDocking, layoutControllers.ResultExplorerPage)),
            };
        }

        private ICommand createShowControlCommand(RadDocking RadDocking, Control control)
        {
            // Parameter is set in the initializer, so the CanExecuteChanged it raises has no
            // subscribers yet. The wrapped command looks up panes by content on each CanExecute.
            return new ParameterCommand<Control>(new ShowDockingWindowByContentCommand(RadDocking))
            {
                Parameter = control,
            };
        }

        private ICommand createShowControlCommand(RadDocking RadDocking, string name)
        {
            // Variant that targets a pane by serialization tag, passing the tag as the stored
            // parameter.
            return new ParameterCommand<string>(new ShowDockingWindowByNameCommand(RadDocking))
            {
                Parameter = name,
            };
        }

        #endregion
    }
}
