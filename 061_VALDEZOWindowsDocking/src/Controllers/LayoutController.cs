/*
 * Creates and holds the page controls that docking panes display. The constructor fills the pages
 * through the virtual InitializeComponent, and after that the protected setters are the only way
 * to replace one. The show commands and the view menu compare pane Content with these exact
 * instances, so panes have to hold these same objects for those lookups to succeed.
 */
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls;
using VALDEZO.Services;
using System.Windows.Controls;
using VALDEZO.Windows.Docking.Config;

namespace VALDEZO.Windows.Docking.Controllers
{
    public class LayoutController
    {
        #region fields

        private UserControl m_ProjectPage;
        private UserControl m_InputPage;
        private UserControl m_InputComponent;
        private UserControl m_View3DPage;
        private UserControl m_View2DPage;
        private UserControl m_ProjectExplorer;
        private UserControl m_InfoArea;
        private UserControl m_InfoAreaValidation;
        private UserControl m_PrintingPage;
        private UserControl m_ResultExplorerPage;

        #endregion

        #region constructors

        public LayoutController()
        {
            // Calling a virtual method from the constructor means a subclass override runs before
            // the subclass's own constructor body, so that override cannot rely on fields the body
            // sets.
            InitializeComponent();
        }

        #endregion

        #region prperties

        public UserControl ProjectExplorer
        {
            get { return m_ProjectExplorer; }
            // The setters assign only when the reference changes and raise no notification, so
            // bindings are not told of a replacement.
            protected set
            {
                if (m_ProjectExplorer != value)
                {
                    m_ProjectExplorer = value;
                }
            }
        }

        public UserControl ProjectPage
        {
            get { return m_ProjectPage; }
            protected set
            {
                if (m_ProjectPage != value)
                {
                    m_ProjectPage = value;
                }
            }
        }

        public UserControl InputPage
        {
            get { return m_InputPage; }
            protected set
            {
                if (m_InputPage != value)
                {
                    m_InputPage = value;
                }
            }
        }

        public UserControl InputComponent
        {
            get { return m_InputComponent; }
            protected set
            {
                if (m_InputComponent != value)
                {
                    m_InputComponent = value;
                }
            }
        }

        public UserControl View3DPage
        {
            get { return m_View3DPage; }
            protected set
            {
                if (m_View3DPage != value)
                {
                    m_View3DPage = value;
                }
            }
        }

        public UserControl View2DPage
        {
            get { return m_View2DPage; }
            protected set
            {
                if (m_View2DPage != value)
                {
                    m_View2DPage = value;
                }
            }
        }

        public UserControl InfoArea
        {
            get { return m_InfoArea; }
            protected set
            {
                if (m_InfoArea != value)
                {
                    m_InfoArea = value;
                }
            }
        }

        public UserControl InfoAreaValidation
        {
            get { return m_InfoAreaValidation; }
            protected set
            {
                if (m_InfoAreaValidation != value)
                {
                    m_InfoAreaValidation = value;
                }
            }
        }

        public UserControl PrintingPage
        {
            get { return m_PrintingPage; }
            protected set
            {
                if (m_PrintingPage != value)
                {
                    m_PrintingPage = value;
                }
            }
        }

        public UserControl ResultExplorerPage
        {
            get { return m_ResultExplorerPage; }
            protected set
            {
                if (m_ResultExplorerPage != value)
                {
                    m_ResultExplorerPage = value;
                }
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// The 3D, 2D and result explorer pages are empty UserControl wrappers. Their Content is
        /// taken from IControlService only when ApplicationServices returns that service; otherwise
        /// they stay empty. Because panes are matched by the wrapper, a service control placed
        /// directly in a pane would not be found by the content lookups.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            ProjectExplorer = new ProjectExplorerPage();
            InputPage = new InputControl();
            ProjectPage = new ProjectControl();
            InputComponent = new ComponentPage();

            View3DPage = new UserControl();
            IControlService ControlService = ApplicationServices.getService<IControlService>();
            if (ControlService != null)
            {
                View3DPage.Content = ControlService.View3D;
            }

            View2DPage = new UserControl();
            if (ControlService != null && ControlService != null)
            {
                View2DPage.Content = ControlService.View2D;
            }

            ResultExplorerPage = new UserControl();
            if (ControlService != null && ControlService != null)
            {
                ResultExplorerPage.Content = ControlService.ResultControl;
            }

            InfoAreaValidation = new ValidationListControl();
            PrintingPage = new ResultPreviewControl();
        }

        #endregion
    }
}
