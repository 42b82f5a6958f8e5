/*
 * View models for buttons and check boxes. ButtonViewModel holds content, a command with its
 * parameter, and the default and cancel flags; each one raises a change notification through the
 * inherited firePropertyChangedEvent only when the new value differs from the stored one.
 * CheckBoxViewModel adds nothing to ToggleButtonViewModel, and its generic form layers a typed
 * Content over the object-typed one it inherits.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using FentaVan.Extensions;


namespace FentaVan.Windows.ViewModels {


    /// <summary>
    /// Button(버튼)의 View Model을 나타냅니다.
    /// </summary>
    public class ButtonViewModel : AbstractControlViewModel, IContentViewModel {


        #region IContentViewModel

        private object m_content;


        public object Content {
            get { return this.m_content; }
            set {
                // Object.Equals compares through the value's own Equals override, so an equal but
                // distinct instance is treated as unchanged and raises nothing.
                if (!Equals(this.m_content, value)) {
                    this.m_content = value;
                    this.firePropertyChangedEvent(m_contentArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_contentArgs = ((Expression<Func<ButtonViewModel, object>>)(o => o.Content)).CreatePropertyChangedArgs();


        #endregion

        #region Command

        private ICommand m_command;


        public ICommand Command {
            get { return this.m_command; }
            set {
                // Reassigning the command instance already stored raises no notification.
                if (!Equals(this.m_command, value)) {
                    this.m_command = value;
                    this.firePropertyChangedEvent(m_commandArgs);

                }
            }
        }


        private static readonly PropertyChangedEventArgs m_commandArgs = ((Expression<Func<ButtonViewModel, object>>)(o => o.Command)).CreatePropertyChangedArgs();


        private object m_commandParameter;


        public object CommandParameter {
            get { return m_commandParameter; }
            set {
                if (!Equals(m_commandParameter, value)) {
                    m_commandParameter = value;
                    this.firePropertyChangedEvent(m_commandParameterArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_commandParameterArgs = ((Expression<Func<ButtonViewModel, object>>)(o => o.CommandParameter)).CreatePropertyChangedArgs();


        #endregion

        #region Button Default

        private bool m_isDefault;


        public bool IsDefault
        {
            get { return m_isDefault; }
            set
            {
                // Equals(object, object) boxes both bools and compares their values, so only a
                // real true/false flip notifies.
                if (!Equals(m_isDefault, value))
                {
                    m_isDefault = value;
                    this.firePropertyChangedEvent(m_isDefaultArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_isDefaultArgs = ((Expression<Func<ButtonViewModel, object>>)(o => o.IsDefault)).CreatePropertyChangedArgs();


        #endregion

        #region CancelButton

        private bool m_isCancel;


        public bool IsCancel
        {
            get { return m_isCancel; }
            set
            {
                if (!Equals(m_isCancel, value))
                {
                    m_isCancel = value;
                    this.firePropertyChangedEvent(m_isCancelArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_isCancelArgs = ((Expression<Func<ButtonViewModel, object>>)(o => o.IsCancel)).CreatePropertyChangedArgs();


        #endregion
    }


    /// <summary>
    /// 체크박스(Checkbox)의 View Model을 나타냅니다.
    /// </summary>
    public class CheckBoxViewModel : ToggleButtonViewModel {}


    /// <summary>
    /// 체크박스(Checkbox)의 View Model을 나타냅니다.
    /// </summary>
    public class CheckBoxViewModel<ContentType> : CheckBoxViewModel {

        /// <summary>
        /// Storing default(ContentType) means value-type content holds a boxed default instead of
        /// null, so the typed getter can unbox it; with int the getter returns 0 rather than
        /// failing on null. For reference types the default is null, equal to the initial value, so
        /// no notification fires.
        /// </summary>
        public CheckBoxViewModel() {
            Content = default(ContentType);
        }

        public new ContentType Content {
            // The cast throws if base.Content was set, through the base type, to a value that is
            // not a ContentType.
            get { return (ContentType)base.Content; }
            set { base.Content = value; }
        }
    }


}
