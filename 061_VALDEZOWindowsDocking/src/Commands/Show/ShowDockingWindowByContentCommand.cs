/*
 * Un-hides docking panes chosen by the control they display. CanExecute is true when at least one
 * pane's Content equals the given control. Execute sets IsHidden to false on every matching pane,
 * so several panes holding the same control are all shown. An InputControl is the exception: it is
 * resolved by the pane tagged INPUT instead.
 */
using VALDEZO.Windows.Docking.Controllers;
using SellaVia.Common;
using System;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using VALDEZO.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Show
{
    /// <summary>
    /// Tries to restore RadPane object based on the given parameter of the command.
    /// </summary>
    internal sealed class ShowDockingWindowByContentCommand : AbstractCommand<Control>
    {
        #region fields

        private readonly RadDocking m_RadDocking;

        #endregion

        #region constructors

        public ShowDockingWindowByContentCommand(RadDocking RadDocking)
        {
            if (RadDocking == null)
            {
                throw new ArgumentNullException("RadDocking");
            }

            m_RadDocking = RadDocking;
        }

        #endregion

        #region ICommand implementation

        public override bool CanExecute(Control parameter)
        {
            var targetPane = m_RadDocking.Panes.Where(w => Equals(w.Content, parameter));
            return targetPane != null && targetPane.Count() > 0;
        }

        public override void Execute(Control parameter)
        {
            // This is an exact type test, so a subclass of InputControl takes the content path
            // below. CanExecute still checks by content, even for an InputControl.
            if (parameter.GetType() == typeof(InputControl))
            {
                var paneInput = m_RadDocking.Panes.Where(p => RadDocking.GetSerializationTag(p).Equals("INPUT")).FirstOrDefault();
                show(paneInput);
            }
            else
            {
                var targetPanes = m_RadDocking.Panes.Where(w => Equals(w.Content, parameter)).ToList();
                targetPanes.ForEach(show);
            }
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
