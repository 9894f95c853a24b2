using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using EdmsGuids = EDMS_ConstantGUIDs.Consts;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    public partial class Utils
    {
        private static readonly Dictionary<string, ParameterType> ParameterTypeByGuid = new Dictionary<string, ParameterType>(StringComparer.OrdinalIgnoreCase)
        {
            { EdmsGuids.cParameterTypeGUID_Text, ParameterType.ParameterType_Undefined },
            { EdmsGuids.cParameterTypeGUID_Voltage, ParameterType.ParameterType_Voltage },
            { EdmsGuids.cParameterTypeGUID_Current, ParameterType.ParameterType_Current },
            { EdmsGuids.cParameterTypeGUID_Resistance, ParameterType.ParameterType_Resistance },
            { EdmsGuids.cParameterTypeGUID_Conductance, ParameterType.ParameterType_Conductance },
            { EdmsGuids.cParameterTypeGUID_Capacitance, ParameterType.ParameterType_Capacitance },
            { EdmsGuids.cParameterTypeGUID_Charge, ParameterType.ParameterType_Charge },
            { EdmsGuids.cParameterTypeGUID_Inductance, ParameterType.ParameterType_Inductance },
            { EdmsGuids.cParameterTypeGUID_Power, ParameterType.ParameterType_Power },
            { EdmsGuids.cParameterTypeGUID_Impedance, ParameterType.ParameterType_Impedance },
            { EdmsGuids.cParameterTypeGUID_Frequency, ParameterType.ParameterType_Frequency },
            { EdmsGuids.cParameterTypeGUID_Temperature, ParameterType.ParameterType_Temperature },
            { EdmsGuids.cParameterTypeGUID_Decibels, ParameterType.ParameterType_dB },
            { EdmsGuids.cParameterTypeGUID_Percent, ParameterType.ParameterType_Relative },
            { EdmsGuids.cParameterTypeGUID_Length, ParameterType.ParameterType_Length },
            { EdmsGuids.cParameterTypeGUID_Mass, ParameterType.ParameterType_Weight },
            { EdmsGuids.cParameterTypeGUID_Time, ParameterType.ParameterType_Time },
        };

        /// <summary>
        /// The type of a vault parameter type GUID; an empty, text or unknown GUID is undefined.
        /// </summary>
        public static ParameterType GuidToParameterType(string typeGuid)
        {
            return !string.IsNullOrEmpty(typeGuid) && ParameterTypeByGuid.TryGetValue(typeGuid, out var type)
                ? type
                : ParameterType.ParameterType_Undefined;
        }
    }
}
