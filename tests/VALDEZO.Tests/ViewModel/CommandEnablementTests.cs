namespace VALDEZO.Tests.ViewModel
{
    using System;
    using VALDEZO.Windows.Commands;
    using Xunit;

    /// <summary>
    /// The view models' buttons (050 PositionChangeRequestDialogViewModel's Apply guarded by
    /// CanApply; Discard, Cancel and the focus commands without a guard) are 034 ActionCommands:
    /// a guard's result is cached and CanExecuteChanged is raised only when it flips; an unguarded
    /// command reports Enabled, and setting Enabled always raises CanExecuteChanged.
    /// </summary>
    public class CommandEnablementTests
    {
        [Fact]
        public void GuardedCommand_FollowsGuard_AndRaisesOnlyOnFlip()
        {
            var nameSet = false;
            var executed = 0;
            var command = new ActionCommand(p => executed++, p => nameSet);
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            Assert.False(command.CanExecute(null));
            Assert.Equal(1, raised);
            Assert.False(command.CanExecute(null));
            Assert.Equal(1, raised);

            nameSet = true;
            Assert.True(command.CanExecute(null));
            Assert.Equal(2, raised);
            Assert.True(command.Enabled);

            command.Execute(null);
            Assert.Equal(1, executed);
        }

        [Fact]
        public void UnguardedCommand_ReportsEnabled_AndEverySetRaises()
        {
            var command = new ActionCommand(null);
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            Assert.True(command.CanExecute(null));
            command.Enabled = false;
            Assert.False(command.CanExecute(null));
            command.Enabled = false;
            Assert.Equal(2, raised);

            command.Execute(null);
        }
    }
}
