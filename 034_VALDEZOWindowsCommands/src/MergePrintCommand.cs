/*
 * Shows the merged printing service with false as its first argument, where MergePreviewCommand
 * passes true. It first moves keyboard focus away from a focused text box. The command is enabled
 * as long as a merged printing service is assigned, and it raises CanExecuteChanged when that
 * assignment changes.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    internal class MergePrintCommand : ICommand
    {
        #region Fields

        private IMergedPrintingService m_mergedPrintingService;

        #endregion

        #region Ctors

        /// <summary>
        /// Protected, so code outside the class hierarchy always builds instances with a service
        /// argument, which may still be null.
        /// </summary>
        protected MergePrintCommand()
        {
        }

        public MergePrintCommand(IMergedPrintingService mergedPrintingService)
            : this()
        {
            MergedPrintingService = mergedPrintingService;
        }

        #endregion

        #region Properties

        public IMergedPrintingService MergedPrintingService
        {
            get { return m_mergedPrintingService; }
            set
            {
                if (value != MergedPrintingService)
                {
                    m_mergedPrintingService = value;
                    fireCanExecuteChanged();
                }
            }
        }

        #endregion

        #region ICommand members

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return MergedPrintingService != null;
        }

        public void Execute(object parameter)
        {
            // move focus to the next textbox
            System.Windows.UIElement uie = System.Windows.Input.Keyboard.FocusedElement as System.Windows.UIElement;
            // Only a TextBox holding keyboard focus is moved on to the next element; other focused
            // elements keep focus.
            if (uie != null && uie is System.Windows.Controls.TextBox)
            {
                // MoveFocus takes a TraversalRequest as its argument.
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);

                uie.MoveFocus(request);
            }

            // The command parameter goes to the service as is.
            MergedPrintingService.Show(false, parameter);
        }

        private void fireCanExecuteChanged()
        {
            if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
