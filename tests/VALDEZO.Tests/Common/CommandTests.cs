using SellaVia.Common;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// Bound controls call a typed command through the untyped WPF command interface; the
    /// parameter must reach the typed overrides.
    /// </summary>
    public class CommandTests
    {
        private class SetHeaderCommand : AbstractCommand<string>
        {
            public string Header;

            public override bool CanExecute(string parameter) => !string.IsNullOrEmpty(parameter);

            public override void Execute(string parameter) => Header = parameter;
        }

        [Fact]
        public void UntypedCall_ReachesTypedCommand()
        {
            var command = new SetHeaderCommand();
            System.Windows.Input.ICommand bound = command;

            Assert.False(bound.CanExecute(""));
            Assert.True(bound.CanExecute("Results"));
            bound.Execute("Results");
            Assert.Equal("Results", command.Header);
        }
    }
}
