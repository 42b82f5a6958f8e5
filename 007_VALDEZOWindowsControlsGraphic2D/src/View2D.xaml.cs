/*
 * Hosts the WinForms graphic form inside a WPF user control and keeps its bound texts in step with
 * the language. The constructor embeds the form through a WindowsFormsHost and sets a
 * Graphic2DViewModel as DataContext, and ToolBarCommand routes toolbar clicks to that view model.
 * When the control loads, it takes the shared culture-change command. The dependency-property
 * callback subscribes to that command's Executed event, and each change re-applies the
 * DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using SellaVia.WPF.Controlls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;

namespace VALDEZO.Windows.Controls.Graphic2D
{
    #region ToolBarCommand
    /// <summary>
    /// WPF command whose target view model is assigned from outside; without a target it reports
    /// executable but does nothing on Execute.
    /// </summary>
    internal class ToolBarCommand : ICommand
    {
        #region Properties
        ICommandViewModel vm;
        public ICommandViewModel ViewModel
        {
            get { return vm; }
            set
            {
                if (vm != value)
                {
                    vm = value;
                }
            }
        }
        #endregion

        #region canExecute
        public bool CanExecute(object parameter)
        {
            if (vm == null)
                return true;

            return vm.CanExecute(parameter);
        }
        #endregion

        #region CanExecuteChanged

        public event EventHandler CanExecuteChanged;
        #endregion

        #region Execute
        public void Execute(object parameter)
        {
            if (vm != null)
                vm.Execute(parameter);
        }
        #endregion

        #region OnCanExecuteChanged

        protected void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// View2D.xaml 的互動邏輯
    /// </summary>
    public partial class View2D : System.Windows.Controls.UserControl
    {
        #region Constructor
        public View2D()
        {
            InitializeComponent();

            InitWinForms();



            // Created before Loaded, so the handler exists by the time OnLoaded sets
            // LanguageChangeCommand and the callback subscribes it. Keeping this single instance
            // lets -= remove the same delegate that += added.
            m_languageChangedEventHandler = new LanguageChangeEventHandler(OnLanguageChanged);
        }
        LanguageChangeEventHandler m_languageChangedEventHandler;
        #endregion

        #region InitWinForms
        void InitWinForms()
        {
            WindowsFormsHost host = new WindowsFormsHost();
            // A Form can only sit inside another control when TopLevel is false; no border and
            // Fill docking make it cover the host.
            VALDEZO.Windows.Controls.Graphic2D.Forms.frmVALDEZOViewEdit2D ctrl = new VALDEZO.Windows.Controls.Graphic2D.Forms.frmVALDEZOViewEdit2D() { ShowCoverOnly = true, AutoFocus =false, FormBorderStyle = FormBorderStyle.None, TopLevel = false, Dock = DockStyle.Fill };

            // Picture is assigned only when the service is registered; otherwise it keeps the
            // form's default.
            var service = VALDEZO.Services.ApplicationServices.getService<VALDEZO.Contracts.IGraphic2DService>();
            if (service != null)
                ctrl.Picture = service.Picture;

            // A non-top-level form stays hidden until shown, so without this call the host would
            // display nothing.
            ctrl.Show();

            host.Child = ctrl;

            Grid grid = new Grid();
            grid.Children.Add(host);

            GraphicAreaBorder.Child = grid;

            // Passing the form as controller lets the view model reach both its tooltip getters
            // and its command handling.
            DataContext = new Graphic2DViewModel(ctrl);
        }
        #endregion

        #region OnLoaded
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Assigning the property runs the LanguageCommand callback, which subscribes to
            // Executed.
            this.LanguageChangeCommand = VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange;
            //第一次時要強制更新
            this.OnLanguageChanged(this, VALDEZO.Windows.Commands.CommandProvider.cmdCultureChange.CurrentCulture, null);
        }
        #endregion

        #region LanguageChangeCommand

        public static readonly DependencyProperty LanguageChangeCommandProperty =
DependencyProperty.Register("LanguageChangeCommand", typeof(ILanguageChangeCommand), typeof(View2D), new PropertyMetadata(null, LanguageCommand));
        /// <summary>
        /// Moves the Executed subscription from the old command to the new one whenever the
        /// property changes, also when it is set by binding or styling.
        /// </summary>
        static void LanguageCommand(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            View2D v = d as View2D;
            if (v != null)
            {
                if (e.OldValue is ILanguageChangeCommand oldCommand)
                {
                    oldCommand.Executed -= v.m_languageChangedEventHandler;
                }
                if (e.NewValue is ILanguageChangeCommand newCommand)
                {
                    newCommand.Executed += v.m_languageChangedEventHandler;
                }
            }
        }

        public ILanguageChangeCommand LanguageChangeCommand
        {
            get { return GetValue(LanguageChangeCommandProperty) as ILanguageChangeCommand; }
            set
            {
                // The property changed callback moves the Executed subscription.
                SetValue(LanguageChangeCommandProperty, value);
            }
        }
        #endregion

        #region OnLanguageChanged
        void OnLanguageChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            //透過更改DataContext 來強制使所有的Binding 都重新更新
            object dataContext = DataContext;
            // Assigning the same object would not count as a change, so clearing DataContext first
            // makes WPF re-evaluate every binding, and the tooltip getters read the resources
            // again.
            DataContext = null;
            DataContext = dataContext;//rebind
        }
        #endregion
    }
}
