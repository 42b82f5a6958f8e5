using System.Collections.Generic;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using Xunit;

namespace VALDEZO.Tests.Contracts
{
    /// <summary>
    /// The jobs read and write geometry and loads through IMeasurementProperty in named units
    /// (hef.mm, Load.Fx.kN, Length[unit.Symbol]); MeasurementProperty converts them over one SI value.
    /// </summary>
    public class MeasurementPropertyUnitsTests
    {
        [Fact]
        public void UnitMembers_ReadAndWriteTheSameSiValue()
        {
            IMeasurementProperty<Linear> length = new MeasurementProperty<Linear>("ValueSI");
            length.mm = 1500;
            Assert.Equal(1.5, length.ValueSI, 9);
            Assert.Equal(1.5, length.m, 9);
            Assert.Equal(1.5, length.Value_m, 9);
            Assert.Equal(150, length["cm"], 9);
            Assert.Equal(1500, length.Value(Linear.mm), 9);
            length[Linear.cm.Symbol] = 20;
            Assert.Equal(200, length.Value_mm, 9);

            IMeasurementProperty<Pointload> load = new MeasurementProperty<Pointload>("ValueSI");
            load.kN = 2.5;
            Assert.Equal(2500, load.N, 9);
            Assert.Equal(2.5, load.Value_kN, 9);

            IMeasurementProperty<PointMoment> moment = new MeasurementProperty<PointMoment>("ValueSI");
            moment.kNm = 3;
            Assert.Equal(3000, moment.ValueSI, 9);
        }

        [Fact]
        public void WritingInAUnit_RaisesChangedOnlyWhenTheValueChanges()
        {
            var hef = new MeasurementProperty<Linear>("hef");
            var changed = new List<string>();
            hef.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            hef["mm"] = 100;
            hef.m = 0.1;

            Assert.Equal(new[] { "hef" }, changed);
        }
    }
}
