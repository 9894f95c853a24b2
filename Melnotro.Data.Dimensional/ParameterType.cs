namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// The physical type of a typed vault parameter (what its value is measured in).
    /// </summary>
    public enum ParameterType
    {
        ParameterType_Undefined,
        ParameterType_Voltage,
        ParameterType_Current,
        ParameterType_Resistance,
        ParameterType_Conductance,
        ParameterType_Capacitance,
        ParameterType_Charge,
        ParameterType_Inductance,
        ParameterType_Power,
        ParameterType_Impedance,
        ParameterType_Frequency,
        ParameterType_Temperature,
        ParameterType_dB,
        ParameterType_Relative,
        ParameterType_Length,
        ParameterType_Weight,
        ParameterType_Time,
    }
}
