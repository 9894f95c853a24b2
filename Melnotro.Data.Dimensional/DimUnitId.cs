using System;

namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// Identifies a unit: its dimension and the number of the unit within that dimension.
    /// </summary>
    [Serializable]
    public struct DimUnitId : IEquatable<DimUnitId>
    {
        public DimUnitId(Dimension dimension, int unitId)
        {
            Dimension = dimension;
            UnitId = unitId;
        }

        public Dimension Dimension { get; set; }
        public int UnitId { get; set; }

        public bool Equals(DimUnitId other) => Dimension == other.Dimension && UnitId == other.UnitId;
        public override bool Equals(object obj) => obj is DimUnitId other && Equals(other);
        public override int GetHashCode() => ((int)Dimension * 397) ^ UnitId;
        public static bool operator ==(DimUnitId a, DimUnitId b) => a.Equals(b);
        public static bool operator !=(DimUnitId a, DimUnitId b) => !a.Equals(b);

        public override string ToString() => DimUnitRepository.Units.TryGetValue(this, out var unit) ? unit.Name : $"{Dimension}:{UnitId}";

        public static implicit operator DimUnitId(DimensionlessUnit unit) => new DimUnitId(Dimension.Dimensionless, (int)unit);
        public static implicit operator DimUnitId(RelativeUnit unit) => new DimUnitId(Dimension.Relative, (int)unit);
        public static implicit operator DimUnitId(LengthUnit unit) => new DimUnitId(Dimension.Length, (int)unit);
        public static implicit operator DimUnitId(MassUnit unit) => new DimUnitId(Dimension.Mass, (int)unit);
        public static implicit operator DimUnitId(TimeUnit unit) => new DimUnitId(Dimension.Time, (int)unit);
        public static implicit operator DimUnitId(ElectricCurrentUnit unit) => new DimUnitId(Dimension.ElectricCurrent, (int)unit);
        public static implicit operator DimUnitId(ElectricVoltageUnit unit) => new DimUnitId(Dimension.ElectricVoltage, (int)unit);
        public static implicit operator DimUnitId(ElectricResistanceUnit unit) => new DimUnitId(Dimension.ElectricResistance, (int)unit);
        public static implicit operator DimUnitId(ElectricConductanceUnit unit) => new DimUnitId(Dimension.ElectricConductance, (int)unit);
        public static implicit operator DimUnitId(ElectricCapacitanceUnit unit) => new DimUnitId(Dimension.ElectricCapacitance, (int)unit);
        public static implicit operator DimUnitId(ElectricChargeUnit unit) => new DimUnitId(Dimension.ElectricCharge, (int)unit);
        public static implicit operator DimUnitId(ElectricInductanceUnit unit) => new DimUnitId(Dimension.ElectricInductance, (int)unit);
        public static implicit operator DimUnitId(PowerUnit unit) => new DimUnitId(Dimension.Power, (int)unit);
        public static implicit operator DimUnitId(FrequencyUnit unit) => new DimUnitId(Dimension.Frequency, (int)unit);
        public static implicit operator DimUnitId(TemperatureUnit unit) => new DimUnitId(Dimension.Temperature, (int)unit);
        public static implicit operator DimUnitId(DecibelUnit unit) => new DimUnitId(Dimension.Decibel, (int)unit);
        public static implicit operator DimUnitId(AngleUnit unit) => new DimUnitId(Dimension.Angle, (int)unit);
        public static implicit operator DimUnitId(SquareUnit unit) => new DimUnitId(Dimension.Square, (int)unit);
        public static implicit operator DimUnitId(VolumeUnit unit) => new DimUnitId(Dimension.Volume, (int)unit);
        public static implicit operator DimUnitId(PropagationDelayUnit unit) => new DimUnitId(Dimension.PropagationDelay, (int)unit);
        public static implicit operator DimUnitId(PropagationSpeedUnit unit) => new DimUnitId(Dimension.PropagationSpeed, (int)unit);
        public static implicit operator DimUnitId(ElectricCapacitancePerUnitLengthUnit unit) => new DimUnitId(Dimension.ElectricCapacitancePerUnitLength, (int)unit);
        public static implicit operator DimUnitId(ElectricInductancePerUnitLengthUnit unit) => new DimUnitId(Dimension.ElectricInductancePerUnitLength, (int)unit);
        public static implicit operator DimUnitId(ElectricalResistivityUnit unit) => new DimUnitId(Dimension.ElectricalResistivity, (int)unit);
        public static implicit operator DimUnitId(DielectricStrengthUnit unit) => new DimUnitId(Dimension.DielectricStrength, (int)unit);
    }
}
