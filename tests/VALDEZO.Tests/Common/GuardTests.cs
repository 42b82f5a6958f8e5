using System;
using System.ComponentModel;
using FentaVan.DataModel;
using FentaVan.Extensions;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// The argument guards the constructors and forwarders rely on: the checked value comes back,
    /// and a null names the offending parameter.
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

        [Fact]
        public void ThrowIfNull_ReturnsValueForAssignment_OrThrowsWithGivenName()
        {
            var service = new object();
            Assert.Same(service, service.ThrowIfNull(nameof(service)));

            object missing = null;
            var e = Assert.Throws<ArgumentNullException>(() => missing.ThrowIfNull("serviceContainer"));
            Assert.Equal("serviceContainer", e.ParamName);
        }
    }
}
