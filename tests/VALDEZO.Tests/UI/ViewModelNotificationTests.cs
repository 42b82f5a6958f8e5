using System.Collections.Generic;
using System.ComponentModel;
using FentaVan.WPF.Controls;
using Xunit;

namespace VALDEZO.Tests.UI
{
    /// <summary>
    /// The view models of the parts (AbstractViewModel subclasses, combo box items) notify bindings
    /// through these base members.
    /// </summary>
    public class ViewModelNotificationTests
    {
        private class Sample : AbstractViewModel
        {
            public static readonly PropertyChangedEventArgs IsWorkingArgs = CreatePropertyChangedArgs<Sample>(o => o.IsWorking);
            public static readonly PropertyChangedEventArgs NameArgs = CreatePropertyChangedArgs<Sample>(o => o.Name);

            public bool IsWorking { get; set; }
            public string Name { get; set; }

            public void Fire(PropertyChangedEventArgs args) { firePropertyChangedEvent(args); }
            public void Fire(string name) { firePropertyChangedEvent(name); }
        }

        private class Item : AbstractComboBoxItemViewModel
        {
        }

        [Fact]
        public void PropertyChangedArgs_name_the_property_of_the_lambda_and_reach_subscribers()
        {
            Assert.Equal("IsWorking", Sample.IsWorkingArgs.PropertyName);
            Assert.Equal("Name", Sample.NameArgs.PropertyName);

            var model = new Sample();
            model.Fire("Nobody listens");
            var names = new List<string>();
            model.PropertyChanged += (s, e) => { Assert.Same(model, s); names.Add(e.PropertyName); };
            model.Fire(Sample.IsWorkingArgs);
            model.Fire("Name");
            Assert.Equal(new[] { "IsWorking", "Name" }, names);
        }

        [Fact]
        public void ComboBoxItem_Content_notifies_only_on_change()
        {
            var item = new Item();
            var names = new List<string>();
            item.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            item.Content = 5;
            item.Content = 5;
            item.Content = "x";
            Assert.Equal(new[] { "Content", "Content" }, names);
            Assert.Equal("x", item.Content);
        }
    }
}
