/*
 * View models for an input control that pairs a header with content. The non-generic type stores
 * both as objects and raises a change notification only when a value differs; the generic subclass
 * puts typed accessors over the same storage, and the Create factories build a typed instance from
 * two creator delegates.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;


namespace FentaVan.Windows.ViewModels {


    /// <summary>
    /// DataInput 컨트롤의 View Model을 나타냅니다.
    /// </summary>
    public class InputViewModel : AbstractControlViewModel, IContentViewModel {

        #region Content

        private object m_content;


        public object Content {
            get { return this.m_content; }
            set {
                if (!Equals(this.m_content, value)) {
                    this.m_content = value;
                    this.firePropertyChangedEvent(m_contentArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_contentArgs = ((Expression<Func<InputViewModel, object>>)(o => o.Content)).CreatePropertyChangedArgs();


        #endregion

        #region Header

        private object m_header;


        public object Header {
            get { return this.m_header; }
            set {
                if (!Equals(this.m_header, value)) {
                    this.m_header = value;
                    this.firePropertyChangedEvent(m_headerArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs m_headerArgs = ((Expression<Func<InputViewModel, object>>)(o => o.Header)).CreatePropertyChangedArgs();


        /// <summary>
        /// Both creators are checked before either runs; the object initializer runs after the
        /// constructor has stored the defaults, then calls headerCreator before contentCreator.
        /// Example: Create&lt;string, int&gt;(() =&gt; "Age", () =&gt; 30) yields Header "Age" and
        /// Content 30.
        /// </summary>
        public static InputViewModel<HeaderType, ContentType> Create<HeaderType, ContentType>(Func<HeaderType> headerCreator, Func<ContentType> contentCreator) {

            GuardExtensions.ThrowIfNull(() => headerCreator);
            GuardExtensions.ThrowIfNull(() => contentCreator);

            return new InputViewModel<HeaderType, ContentType>() {
                Header = headerCreator(),
                Content = contentCreator(),
            };
        }
        #endregion

    }


    /// <summary>
    /// DataInput 컨트롤의 View Model을 나타냅니다.
    /// </summary>
    /// <typeparam name="HeaderType">Header의 Data Type</typeparam>
    /// <typeparam name="ContentType">Content의 Data Type</typeparam>
    public class InputViewModel<HeaderType, ContentType> : InputViewModel, IContentViewModel<ContentType> {


        /// <summary>
        /// Seeding both with default values lets the typed getters unbox value types; without it,
        /// reading Content on an InputViewModel&lt;string, int&gt; before any assignment would
        /// unbox null and throw.
        /// </summary>
        public InputViewModel() {
            Header = default(HeaderType);
            Content = default(ContentType);
        }

        /// <summary>
        /// Hides the object Content and also serves as
        /// IContentViewModel&lt;ContentType&gt;.Content; the cast throws if the base property holds
        /// some other type.
        /// </summary>
        public new ContentType Content {
            get { return (ContentType)base.Content; }
            set { base.Content = value; }
        }

        public new HeaderType Header {
            get { return (HeaderType)base.Header; }
            set { base.Header = value; }
        }



        /// <summary>
        /// Same construction as the generic factory on the base class, with the type arguments
        /// fixed by this class.
        /// </summary>
        public new static InputViewModel<HeaderType, ContentType> Create(Func<HeaderType> headerCreator, Func<ContentType> contentCreator) {

            GuardExtensions.ThrowIfNull(() => headerCreator);
            GuardExtensions.ThrowIfNull(() => contentCreator);

            return new InputViewModel<HeaderType, ContentType>() {
                Header = headerCreator(),
                Content = contentCreator(),
            };
        }

    }


}
