/*
 * Checks the measurement library the calculation rests on: unit conversion factors, reading and
 * writing one value in several units, arithmetic and comparison, unit lookup by symbol, and
 * formatting and parsing under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SellaVia.Measurement;
using Xunit;

namespace VALDEZO.Tests.Measurement
{
    /// <summary>
    /// The rules of SellaVia.Measurement that the calculation, input and printing rest on.
    /// </summary>
    public class MeasurementTests
    {
        private const double Tolerance = 1e-9;

        [Fact]
        public void ConversionBetweenUnits_UsesExactFactors()
        {
            // The last argument is the number of decimal places compared; 1 inch is exactly 25.4
            // mm.
            Assert.Equal(25.4, Linear.Convert(1, Linear.Inch, Linear.mm), 12);
            Assert.Equal(1.0, Linear.Convert(10, Linear.mm, Linear.cm), 12);
            Assert.Equal(4.4482216152605, Pointload.lbf.Convert(1, Pointload.N), 12);
            Assert.Equal(1000.0, Pointload.kip.Convert(1, Pointload.lbf), 9);
            // 1 psi is 1 lbf per square inch, so 4.4482216152605 N over 645.16 mm², about 0.00689
            // N/mm².
            Assert.Equal(4.4482216152605 / (25.4 * 25.4), Distributedload.psi.Convert(1, Distributedload.N_mm2), 15);
            Assert.Equal(1.0, Distributedload.MPa.Convert(1, Distributedload.N_mm2), 12);
            Assert.Equal(180.0 / Math.PI, Degree.RAD.Convert(1, Degree.DEG), 12);
            Assert.Equal(1000.0, PointMoment.kNm.Convert(1, PointMoment.Nm), 12);
            Assert.Equal(4.4482216152605 * 25.4, PointMoment.lbfin.Convert(1, PointMoment.Nmm), 9);
            Assert.Equal(645.16, Surface.GetUnit("in²").Convert(1, Surface.mm2), 9);
            Assert.Equal(1.0, Lineload.kN_m.Convert(1, Lineload.N_mm), 12);
        }

        [Fact]
        public void ValueSetInOneUnit_ReadsBackInEveryOther()
        {
            // 1500 mm is kept as the SI value 1.5, and every accessor below reads that one value.
            Linear length = Linear.Create(1500, Linear.mm);
            Assert.Equal(1.5, length.ValueSI, 12);
            Assert.Equal(150.0, length[Linear.cm], 12);
            Assert.Equal(1.5, length.Value(Linear.m), 12);
            Assert.Equal(1500.0, length.get_Value("mm"), 9);

            // Writing through any unit replaces the value: 2 in reads back as 50.8 mm, then 3 cm
            // as 30 mm.
            length[Linear.Inch] = 2;
            Assert.Equal(50.8, length.Value_mm, 9);
            length.set_Value(Linear.cm, 3);
            Assert.Equal(30.0, length.getValue(Linear.mm), 9);

            Pointload load = new Pointload(2, Pointload.kN);
            // The two-argument Value writes: 2 kN is 2000 N, adding 500 gives 2500 N, which reads
            // as 2.5 kN.
            load.Value(Pointload.N, load.Value(Pointload.N) + 500);
            Assert.Equal(2.5, load[Pointload.kN], 12);
            Assert.Equal(2500.0, Pointload.kN.Create(2.5).ValueSI, 9);
        }

        [Fact]
        public void Arithmetic_Comparison_AndEquality_WorkOnTheBaseValue()
        {
            Linear a = Linear.Create(10, Linear.mm);
            Linear b = Linear.Create(2, Linear.cm);

            // Units mix freely, so 10 mm + 2 cm = 30 mm; dividing two lengths gives a plain ratio,
            // 10/20 = 0.5.
            Assert.Equal(30.0, (a + b)[Linear.mm], 9);
            Assert.Equal(-10.0, (a - b)[Linear.mm], 9);
            Assert.Equal(40.0, (b * 2)[Linear.mm], 9);
            Assert.Equal(5.0, (a / 2)[Linear.mm], 9);
            Assert.Equal(0.5, a / b, 12);
            Assert.Equal(3.0, (1.5 * Pointload.Create(2, Pointload.kN))[Pointload.kN], 9);

            Assert.True(a < b && b > a && a <= b && b >= a);
            // == compares values rather than units, and comparing with null gives false.
            Assert.True(Linear.Create(1, Linear.cm) == Linear.Create(10, Linear.mm));
            Assert.True(a != b);
            Assert.False(a == null);
            // Contains uses the same equality, so 0.02 m matches b, the 2 cm entry.
            Assert.Contains(Linear.Create(0.02, Linear.m), new List<Linear> { a, b });

            List<Linear> lengths = new List<Linear> { b, a };
            lengths.Sort();
            // Sorting reorders the same instances, which Assert.Same checks.
            Assert.Same(a, lengths[0]);
            Assert.Same(b, lengths.Max());

            Assert.True(Linear.Create(double.NaN).IsNull());
            Assert.False(a.IsNull());
        }

        [Fact]
        public void Units_AreFoundBySymbol_AndCompareByIdentity()
        {
            Assert.Equal(new[] { "mm", "cm", "m", "in." }, Linear.GetUnitSymbols().Take(4));
            // The inherited static GetUnit returns the very instance held in Linear.Inch; an
            // unknown symbol gives null.
            Assert.Same(Linear.Inch, MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnit("in."));
            Assert.Null(Linear.GetUnit("no unit"));
            Assert.Contains(Pointload.kN, Pointload.GetUnits());
            Assert.True(Linear.mm == Linear.GetUnit("mm"));
            Assert.True(Linear.mm != Linear.cm);
            Assert.Equal("N/mm²", MeasurementUnit.Distributedload.N_mm2.Symbol);
        }

        [Fact]
        public void Formatting_AndParsing_FollowTheUnit()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // The invariant culture fixes the decimal point for the strings below; the finally
                // block restores the caller's culture even when an assertion fails.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                Linear length = Linear.Create(12.345, Linear.mm);
                // Without a format the value is shown with two decimals and the unit symbol;
                // passing false drops the symbol, so 1.2345 cm becomes 1.23.
                Assert.Equal("12.35 mm", length.ToString(Linear.mm));
                Assert.Equal("1.23", length.ToString(Linear.cm, false));
                Assert.Equal("12.3", length.ToString(Linear.mm, "0.0"));
                Assert.Equal("0.0123 m", length.ToString(Linear.m, "0.0000", true));

                double value;
                // A bare number is taken in the given unit, and a number with a symbol is
                // converted to it, so 2.5 cm gives 25 mm.
                Assert.True(MeasurementConverter.TryParse("2.5", Linear.mm, out value));
                Assert.Equal(2.5, value, 12);
                Assert.True(MeasurementConverter.TryParse("2.5 cm", Linear.mm, out value));
                Assert.Equal(25.0, value, 9);
                Assert.True(MeasurementConverter.TryParse("1 in.", Linear.mm, out value));
                Assert.Equal(25.4, value, 9);
                Assert.False(MeasurementConverter.TryParse("abc", Linear.mm, out value));

                // The ref overload leaves the variable unchanged on failure and overwrites it on
                // success, so 3 m becomes 3000.
                double kept = 7.0;
                Assert.False(MeasurementConverter.TryParse("x", Linear.mm, ref kept));
                Assert.Equal(7.0, kept);
                Assert.True(MeasurementConverter.TryParse("3 m", Linear.mm, ref kept));
                Assert.Equal(3000.0, kept, 9);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
