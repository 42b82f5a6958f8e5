using System.Collections.Generic;
using System.Windows.Input;
using Xunit;

namespace VALDEZO.Tests.UI
{
    /// <summary>
    /// The buttons of the view models (wizard next/previous, bracket copy/remove, recent list)
    /// run through DelegateCommand; both homes of it behave alike.
    /// </summary>
    public class DelegateCommandTests
    {
        [Fact]
        public void Command_runs_its_action_with_the_parameter_and_asks_its_predicate()
        {
            var executed = new List<object>();
            ICommand[] always =
            {
                new FentaVan.WPF.Controls.DelegateCommand(p => executed.Add(p)),
                new SellaVia.WPF.Controlls.DelegateCommand(p => executed.Add(p))
            };
            ICommand[] onlyStrings =
            {
                new FentaVan.WPF.Controls.DelegateCommand(p => executed.Add(p), p => p is string),
                new SellaVia.WPF.Controlls.DelegateCommand(p => executed.Add(p), p => p is string)
            };

            foreach (var command in always)
            {
                Assert.True(command.CanExecute(null));
                command.Execute(1);
            }
            foreach (var command in onlyStrings)
            {
                Assert.True(command.CanExecute("a"));
                Assert.False(command.CanExecute(2));
                command.Execute("b");
            }

            Assert.Equal(new object[] { 1, 1, "b", "b" }, executed);
        }
    }
}
