/*
 * Base for layout commands that act on a RadDocking and need the shared LayoutController holding
 * the page controls. The constructor rejects a null controller, so subclasses can use
 * m_layoutController without checking it.
 */
using VALDEZO.Windows.Docking.Controllers;
using SellaVia.Common;
using System;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal abstract class AbstractLayoutCommand : AbstractCommand<RadDocking>
    {
        #region fields

        protected readonly LayoutController m_layoutController;

        #endregion

        #region constructors

        public AbstractLayoutCommand(LayoutController layoutController)
        {
            if (layoutController == null)
            {
                throw new ArgumentNullException("layoutController");
            }

            m_layoutController = layoutController;
        }

        #endregion
    }
}
