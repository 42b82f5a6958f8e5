/*
 * Connects the WPF toolbar to the hosted WinForms graphic form. A single static ToolBarCommand is
 * shared by every instance; each new view model makes itself that command's target. The command
 * forwards CanExecute and Execute here, and they are passed on to the controller given to the
 * constructor. Tooltip properties read through to the form's resource-backed getters on each
 * access.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using SellaVia.Common;
using System.Windows.Forms;
namespace VALDEZO.Windows.Controls.Graphic2D
{
    public class Graphic2DViewModel : ICommandViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances, so only the most recently constructed view model receives
        /// toolbar commands.
        /// </summary>
        static ToolBarCommand toolBarCommand;
        static Graphic2DViewModel()
        {
            toolBarCommand = new ToolBarCommand();
        }
        public Graphic2DViewModel(SellaVia.Common.ICommand controller)
        {
            toolBarCommand.ViewModel = this;
            graphic2DController = controller;
            // wForm is set only when the controller is a frmVALDEZOViewEdit2D; the tooltip
            // properties below dereference it, so they need such a controller.
            wForm = controller as VALDEZO.Windows.Controls.Graphic2D.Forms.frmVALDEZOViewEdit2D;
        }

        SellaVia.Common.ICommand graphic2DController;
        VALDEZO.Windows.Controls.Graphic2D.Forms.frmVALDEZOViewEdit2D wForm;

        /// <summary>
        /// Exposes the shared instance through the WPF ICommand interface.
        /// </summary>
        public static System.Windows.Input.ICommand ToolBarCommand { get { return toolBarCommand; } }
        #region implement ICommandViewModel
        public string ZoomAll_ToolTip  {  get { return wForm.ZoomAll_ToolTip; } }
        public string ZoomPlus_ToolTip   {  get { return wForm.ZoomPlus_ToolTip; } }
        public string ZoomMinus_ToolTip  {  get { return wForm.ZoomMinus_ToolTip; } }
        public string Zoom_ToolTip  {  get { return wForm.Zoom_ToolTip; } }
        public string MeasureDistance_ToolTip   {  get { return wForm.MeasureDistance_ToolTip; } }
        public string Copy_ToolTip   {  get { return wForm.Copy_ToolTip; } }
        public string Preview_ToolTip   {  get { return wForm.Preview_ToolTip; } }
        public string Print_ToolTip   {  get { return wForm.Print_ToolTip; } }
        public string DXF_ToolTip   {  get { return wForm.DXF_ToolTip; } }
        public string Font_ToolTip   {  get { return wForm.Font_ToolTip; } }
        public string FontBiggerSize_ToolTip  {  get { return wForm.FontBiggerSize_ToolTip; } }
        public string FontDefaultSize_ToolTip   {  get { return wForm.FontDefaultSize_ToolTip; } }
        public string FontLesserSize_ToolTip   {  get { return wForm.FontLesserSize_ToolTip; } }
        public string Plan_ToolTip   {  get { return wForm.Plan_ToolTip; } }
        public string Section_ToolTip   {  get { return wForm.Section_ToolTip; } }

        public bool CanExecute(object parameter)
        {
            // With no controller the command is reported as unavailable, whereas ToolBarCommand
            // reports available when it has no view model.
            if (graphic2DController == null) return false;
            return graphic2DController.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // Execution is ignored when there is no controller.
            if (graphic2DController != null)
                graphic2DController.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        #endregion


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property only if there are subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }
        #endregion
        protected void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
