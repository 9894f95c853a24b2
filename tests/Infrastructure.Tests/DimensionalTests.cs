using System.Globalization;
using Melnotro.Data.Dimensional;
using Xunit;

namespace Infrastructure.Tests
{
    public class DimensionalTests
    {
        [Fact]
        public void LengthConvertsBetweenMilAndMicrometre()
        {
            var oneMil = new LengthValue(1, LengthUnit.Mil);
            Assert.Equal(25.4, oneMil.ConvertTo(LengthUnit.MicroMeter).Value, 9);
            Assert.True(new LengthValue(35, LengthUnit.MicroMeter) > oneMil);
            Assert.Equal(new LengthValue(2, LengthUnit.Mil), oneMil + new LengthValue(25.4, LengthUnit.MicroMeter));
        }

        [Fact]
        public void ParseReadsSiPrefixesAndKeepsTheTypedUnit()
        {
            Assert.True(DimValue.TryParse("4.7k", ElectricResistanceUnit.Ohm, out var resistance));
            Assert.Equal(4700, resistance.ConvertTo(ElectricResistanceUnit.Ohm).Value, 9);
            Assert.False(DimValue.TryParse("12 parsecs", Dimension.Length, out _));

            var text = new LengthValue(0.1, LengthUnit.Millimeter).ToInvariantAsIsString();
            Assert.Equal(new LengthValue(0.1, LengthUnit.Millimeter), LengthValue.Parse(text, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void TemperatureConversionUsesTheOffset()
        {
            var celsius = new TemperatureValue(25, TemperatureUnit.Celsius);
            Assert.Equal(298.15, celsius.ConvertTo(TemperatureUnit.Kelvin).Value, 9);
        }

        [Fact]
        public void AutoUnitAndPrecisionPreferencesShapeTheText()
        {
            var preferences = DimPreferences.CreateAutoUnitPreferences();
            var value = new ElectricResistanceValue(4700, ElectricResistanceUnit.Ohm);
            Assert.Equal("4.7kΩ", value.ToString(CultureInfo.InvariantCulture, preferences));

            var digits = new DimPreferences();
            var lengthPreferences = new DimUnitPreferences(LengthUnit.Millimeter, UnitSystem.Metric);
            lengthPreferences.AutoPrecisions[UnitSystem.Metric] = new DimUnitAutoPrecision(DimUnitAutoPrecisionType.Digits, 2);
            digits.UnitPreferences.Add(lengthPreferences);
            Assert.Equal("0.03mm", new LengthValue(1, LengthUnit.Mil).ToString(CultureInfo.InvariantCulture, digits));
        }
    }
}
