using System;
using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Windows.Commands;
using Xunit;
using Fake = VALDEZO.Tests.Services.Fake;

namespace VALDEZO.Tests.Commands
{
    /// <summary>
    /// The custom rail length of the rail input (SetCustomRailLengthCommand): rounded to 5 mm
    /// steps, to whole millimetres under ETA-D, and refused for a position without a rail.
    /// </summary>
    public class CustomRailLengthTests
    {
        /// <summary>The position's parts that the command reads; a Position itself needs WPF here.</summary>
        private static IPosition Position(EDesignCode designCode, IPositionRail rail)
        {
            var common = Fake.Of<ICommon>(new Dictionary<string, object> { { "DesignCode", designCode } });
            return Fake.Of<IPosition>(new Dictionary<string, object> { { "Common", common }, { "Rail", rail } });
        }

        [Theory]
        [InlineData(EDesignCode.EOTA, 1002.4, 1000.0)]
        [InlineData(EDesignCode.ETAD, 1002.4, 1002.0)]
        public void CustomLength_IsRoundedByTheDesignCode_AndMarksTheRailNonStandard(EDesignCode designCode, double requested, double expected)
        {
            var rail = (IPositionRail)Activator.CreateInstance(typeof(VALDEZO.Project.AnchorAdjuster).Assembly.GetType("VALDEZO.Project.PositionRail", true), true);
            rail.IsStandardLength = true;
            var command = new SetCustomRailLengthCommand(Position(designCode, rail));
            var length = new Linear(requested, Linear.mm);

            Assert.True(command.CanExecute(length));
            command.Execute(length);

            Assert.Equal(expected, rail.Length[Linear.mm], 9);
            Assert.False(rail.IsStandardLength);
            Assert.False(new SetCustomRailLengthCommand(Position(designCode, null)).CanExecute(length));
        }
    }
}
