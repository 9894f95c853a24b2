namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// Physical dimensions known to the unit repository. Some dimensions are known under two names.
    /// </summary>
    public enum Dimension
    {
        Dimensionless,
        Relative,
        Length,
        Mass,
        Time,
        ElectricCurrent,
        ElectricVoltage,
        ElectricResistance,
        ElectricConductance,
        ElectricCapacitance,
        ElectricCharge,
        ElectricInductance,
        Power,
        Frequency,
        Temperature,
        Decibel,
        Angle,
        Square,
        Volume,
        PropagationDelay,
        PropagationSpeed,
        ElectricCapacitancePerUnitLength,
        ElectricInductancePerUnitLength,
        ElectricalResistivity,
        DielectricStrength,

        Percentage = Relative,
        Efficiency = Relative,
        Duration = Time,
        Current = ElectricCurrent,
        Voltage = ElectricVoltage,
        Resistance = ElectricResistance,
    }

    /// <summary>
    /// Systems of units. SI and Metric are one system.
    /// </summary>
    public enum UnitSystem
    {
        Metric = 0,
        SI = Metric,
        Imperial = 1,
    }

    /// <summary>
    /// Display profiles: a physical profile shows units as written, a schematic profile uses the
    /// short forms of electronics (k, M, u) in designators.
    /// </summary>
    public enum DimProfile
    {
        Physical,
        Schematic,
    }

    public enum DimUnitAutoPrecisionType
    {
        /// <summary>A fixed number of decimal digits.</summary>
        Digits,
        /// <summary>A number of significant digits.</summary>
        DimUnitAutoPrecisionTypeSignificant,
        Significant = DimUnitAutoPrecisionTypeSignificant,
    }
}
