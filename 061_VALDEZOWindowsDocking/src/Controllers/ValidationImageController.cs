/*
 * Keeps the header of the validation docking pane in step with an IValidationService, showing a
 * localized title with an error or success icon. The header is set once at construction; Start
 * then subscribes to MessageListChanged and refreshes it, and Stop unsubscribes. Each change
 * builds a new ValidationHeader rather than editing the existing one.
 */
using VALDEZO.Contracts;
using VALDEZO.Windows.Docking.Controls;
using VALDEZO.Windows.Docking.Properties;
using System;
using System.Linq;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Controllers
{
    internal sealed class ValidationImageController : IController
    {
        #region fields

        private IValidationService m_validationService;
        private readonly RadPane m_panel;
        private string m_errorIcon;
        private string m_successIcon;

        #endregion

        /// <summary>
        /// The icons are pack URIs into this assembly's Images folder. The public constructor
        /// chains here, so both are set before the first header update.
        /// </summary>
        private ValidationImageController()
        {
            m_errorIcon = string.Format(@"/VALDEZO.Windows.Docking;Component/Images/Error.png");
            m_successIcon = string.Format(@"/VALDEZO.Windows.Docking;Component/Images/Ok.png");
        }

        public ValidationImageController(IValidationService validationService, RadPane panel) : this()
        {
            if (validationService == null)
            {
                throw new ArgumentNullException("validationService");
            }
            if (panel == null)
            {
                throw new ArgumentNullException("panel");
            }

            m_validationService = validationService;
            m_panel = panel;
            SetValidationHeader();
        }

        #region IController implementation

        public void Start()
        {
            // Each Start adds another subscription, so pair Start with Stop to keep the handler
            // from running more than once per change.
            m_validationService.MessageListChanged += OnMessageChanged;
            SetValidationHeader();
        }

        public void Stop()
        {
            m_validationService.MessageListChanged -= OnMessageChanged;
        }

        #endregion

        #region OnMessageChanged

        public void OnMessageChanged(object sender, EventArgs args)
        {
            SetValidationHeader();
        }

        /// <summary>
        /// Changes if validation Ok or not
        /// </summary>
        private void SetValidationHeader()
        {
            // A null list shows success. A list with messages shows the error icon, but the
            // IsSuccess check runs after it and replaces that with the success icon when true. An
            // empty list with IsSuccess false leaves the previous header in place.
            if(m_validationService.MessageList != null)
            {
                if (m_validationService.MessageList.Count() > 0)
                {
                    m_panel.Header = new ValidationHeader
                    {
                        Text = Resources.VIEW_VALIDATION_HEADER,
                        Icon = m_errorIcon
                    };
                }
                if (m_validationService.IsSuccess)
                {
                    m_panel.Header = new ValidationHeader
                    {
                        Text = Resources.VIEW_VALIDATION_HEADER,
                        Icon = m_successIcon
                    };
                }
            }
            else
            {
                m_panel.Header = new ValidationHeader
                {
                    Text = Resources.VIEW_VALIDATION_HEADER,
                    Icon = m_successIcon
                };
            }
        }

        #endregion
    }
}
