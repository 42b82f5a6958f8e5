/*
 * Opens the merged printing service with true as its first argument, after moving keyboard focus
 * off a focused text box. MergePrintCommand passes false in the same place. This command is
 * enabled exactly while a merged printing service is set.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    internal class MergePreviewCommand : ICommand
    {
        #region Fields

        private IMergedPrintingService m_mergedPrintingService;

        #endregion

        #region Ctors

        /// <summary>
        /// Leaves the service null, so CanExecute stays false until MergedPrintingService is
        /// assigned.
        /// </summary>
        public MergePreviewCommand()
        {
        }

        public MergePreviewCommand(IMergedPrintingService mergedPrintingService)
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
                // CanExecuteChanged fires only on an actual change of the service reference.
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

        #region ICommand members

        public bool CanExecute(object parameter)
        {
            return MergedPrintingService != null;
        }

        public void Execute(object parameter)
        {
            // move focus to the next textbox
            System.Windows.UIElement uie = System.Windows.Input.Keyboard.FocusedElement as System.Windows.UIElement;
            // Focus moves on to the next element before the service is shown, so the focused text
            // box loses focus first.
            if (uie != null && uie is System.Windows.Controls.TextBox)
            {
                // MoveFocus takes a TraversalRequest as its argument.
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);

                uie.MoveFocus(request);
            }

            // The command parameter is passed to the service unchanged.
            MergedPrintingService.Show(true, parameter);
        }

        #endregion

        #region Helper

        private void fireCanExecuteChanged()
        {
            if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty);
        }
        #endregion

        #endregion
    }
}
