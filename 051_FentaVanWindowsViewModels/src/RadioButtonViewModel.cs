/*
 * Radio button view model that adds a group name to the toggle state, plus a generic form exposing
 * content under a given type. The group name raises a change notification only when it actually
 * changes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;


namespace FentaVan.Windows.ViewModels {
    /// <summary>
    /// 라디오 버튼(RadioButton)의 View Model을 나타냅니다.
    /// </summary>
    public class RadioButtonViewModel : ToggleButtonViewModel {

        #region Radio 그룹

        /// <summary>
        /// Starts empty rather than null; assigning null afterwards counts as a change, since
        /// Equals treats null and empty as different.
        /// </summary>
        private string m_groupName = string.Empty;


        public string GroupName {
            get { return m_groupName; }
            set {
                if (!Equals(m_groupName, value)) {
                    m_groupName = value;
                    this.firePropertyChangedEvent(m_groupNameArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_groupNameArgs = ((Expression<Func<RadioButtonViewModel, object>>)(o => o.GroupName)).CreatePropertyChangedArgs();


        #endregion
    }


    /// <summary>
    /// 라디오 버튼(RadioButton)의 View Model을 나타냅니다.
    /// </summary>
    public class RadioButtonViewModel<ContentType> : RadioButtonViewModel {

        /// <summary>
        /// Stores a typed default so the cast in the Content getter works for value types before
        /// any content is set.
        /// </summary>
        public RadioButtonViewModel() {
            Content = default(ContentType);
        }

        public new ContentType Content {
            get { return (ContentType)base.Content; }
            set { base.Content = value; }
        }
    }


}
