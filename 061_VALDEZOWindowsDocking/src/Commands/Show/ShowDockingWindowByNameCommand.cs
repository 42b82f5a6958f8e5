/*
 * Un-hides the docking pane whose RadDocking serialization tag equals a given string. CanExecute
 * reports whether such a pane exists. Execute shows the first match and relies on that check
 * having passed, because show sets IsHidden directly on the pane it receives.
 */
using VALDEZO.Windows.Docking.Controllers;
using SellaVia.Common;
using System;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Show
{
    /// <summary>
    /// Tries to restore RadPane object based on the given parameter of the command.
    /// </summary>
    internal sealed class ShowDockingWindowByNameCommand : AbstractCommand<string>
    {
        #region fields

        private readonly RadDocking m_RadDocking;

        #endregion

        #region constructors

        public ShowDockingWindowByNameCommand(RadDocking RadDocking)
        {
            if (RadDocking == null)
            {
                throw new ArgumentNullException("RadDocking");
            }

            m_RadDocking = RadDocking;
        }

        #endregion

        #region ICommand implementation

        public override bool CanExecute(string parameter)
        {
            // The tag comparison is ordinal and case-sensitive, so "input" does not find a pane
            // tagged INPUT.
            return m_RadDocking.Panes.FirstOrDefault(p => RadDocking.GetSerializationTag(p).Equals(parameter)) != null;
        }

        public override void Execute(string parameter)
        {
            var targetPane = m_RadDocking.Panes.FirstOrDefault(p => RadDocking.GetSerializationTag(p).Equals(parameter));
            show(targetPane);
        }

        #endregion

        #region private methods

        private void show(RadPane pane)
        {
            pane.IsHidden = false;
        }

        #endregion
    }
}
