/*
 * Layout command on a RadDocking whose CanExecute reports true for every argument, null included.
 * Execute rejects a null control with ArgumentNullException, so a null still passes CanExecute but
 * fails in Execute.
 */
using VALDEZO.Windows.Docking.Controllers;
using System;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class CreateNewLayoutCommand : AbstractLayoutCommand
    {
        #region constructors

        public CreateNewLayoutCommand(LayoutController layoutController) : base(layoutController)
        {
        }

        #endregion

        public override bool CanExecute(RadDocking parameter)
        {
            return true;
        }

        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
        }
    }
}
