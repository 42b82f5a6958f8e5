using System;
using System.ComponentModel;
using FentaVan.DataModel;
using FentaVan.Extensions;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// The nested change forwarder the view models rely on: a change of a part is reported under
    /// the enclosing property, and a null argument is named.
    /// </summary>
    public class GuardTests
    {
        private class Address : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
        }

        private class Customer
        {
            public Address Home { get; } = new Address();
        }

        [Fact]
        public void NestedChange_IsForwardedUnderEnclosingProperty_AndNullArgumentsAreNamed()
        {
            var customer = new Customer();
            PropertyChangedEventArgs forwarded = null;

            NestedPropertyChangedForwarder.ConcatPropertyChanged(customer, a => forwarded = a, customer.Home, new PropertyChangedEventArgs("Street"));
            Assert.Equal("Home.Street", forwarded.PropertyName);

            var e = Assert.Throws<ArgumentNullException>(() =>
                NestedPropertyChangedForwarder.ConcatPropertyChanged(customer, a => { }, null, new PropertyChangedEventArgs("Street")));
            Assert.Equal("sender", e.ParamName);
            e = Assert.Throws<ArgumentNullException>(() =>
                NestedPropertyChangedForwarder.ConcatPropertyChanging(customer, a => { }, customer.Home, null));
            Assert.Equal("args", e.ParamName);
        }
    }
}
