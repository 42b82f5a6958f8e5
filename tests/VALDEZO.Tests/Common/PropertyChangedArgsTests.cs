using System;
using System.Linq.Expressions;
using FentaVan.Extensions;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// View models fire cached args made from a lambda; handlers compare their PropertyName with
    /// the property's name, so it must be the plain member name for every kind of property.
    /// </summary>
    public class PropertyChangedArgsTests
    {
        private class ButtonViewModel
        {
            public bool IsDefault { get; set; }
            public string Caption { get; set; }
        }

        [Fact]
        public void ArgsCarryPropertyName_ForValueAndReferenceProperties_InEveryCallForm()
        {
            Assert.Equal("IsDefault", EventExtensions.CreatePropertyChangedArgs<ButtonViewModel>(o => o.IsDefault).PropertyName);
            Assert.Equal("Caption", EventExtensions.CreatePropertyChangingArgs((ButtonViewModel o) => o.Caption).PropertyName);
            Assert.Equal("Caption", ((Expression<Func<ButtonViewModel, object>>)(o => o.Caption)).CreatePropertyChangedArgs().PropertyName);
        }

        [Fact]
        public void MemberName_OfSelector_IsTheLookupKey()
        {
            Expression<Func<ButtonViewModel, bool>> selector = o => o.IsDefault;
            Assert.Equal("IsDefault", selector.GetMemberName());
        }
    }
}
