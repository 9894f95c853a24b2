/*
 * Maps parameter type GUID strings to dimensional units and to their English display labels.
 * GetUnitByParameterTypeId turns the string into a ParameterType through
 * Utils.Utils.GuidToParameterType and picks one fixed unit per type from DimUnitRepository.Units.
 * UnitLabelByTypeGuid runs that mapping once over a fixed set of GUID strings when the class is
 * initialized and keeps each unit's designator. GetUnitLabelByParameterTypeGuid only reads from
 * that table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
	public static class UnitsHelper
	{
		/// <summary>
		/// Undefined yields null, and any type not listed throws ArgumentOutOfRangeException.
		/// Impedance shares the Ohm unit with Resistance, and Length uses Mil.
		/// </summary>
		public static IDimUnit GetUnitByParameterTypeId(string typeGuid)
		{
			var parameterType = Utils.Utils.GuidToParameterType(typeGuid);
			switch (parameterType)
			{
				case ParameterType.ParameterType_Undefined:
					return null;
				case ParameterType.ParameterType_Voltage:
					return DimUnitRepository.Units[ElectricVoltageUnit.Volt];
				case ParameterType.ParameterType_Current:
					return DimUnitRepository.Units[ElectricCurrentUnit.Ampere];
				case ParameterType.ParameterType_Resistance:
					return DimUnitRepository.Units[ElectricResistanceUnit.Ohm];
				case ParameterType.ParameterType_Conductance:
					return DimUnitRepository.Units[ElectricConductanceUnit.Siemens];
				case ParameterType.ParameterType_Capacitance:
					return DimUnitRepository.Units[ElectricCapacitanceUnit.Farad];
				case ParameterType.ParameterType_Charge:
					return DimUnitRepository.Units[ElectricChargeUnit.Coulomb];
				case ParameterType.ParameterType_Inductance:
					return DimUnitRepository.Units[ElectricInductanceUnit.Henry];
				case ParameterType.ParameterType_Power:
					return DimUnitRepository.Units[PowerUnit.Watt];
				case ParameterType.ParameterType_Impedance:
					return DimUnitRepository.Units[ElectricResistanceUnit.Ohm];
				case ParameterType.ParameterType_Frequency:
					return DimUnitRepository.Units[FrequencyUnit.Hertz];
				case ParameterType.ParameterType_Temperature:
					return DimUnitRepository.Units[TemperatureUnit.Celsius];
				case ParameterType.ParameterType_dB:
					return DimUnitRepository.Units[DecibelUnit.Decibel];
				case ParameterType.ParameterType_Relative:
					return DimUnitRepository.Units[RelativeUnit.Percent];
				case ParameterType.ParameterType_Length:
					return DimUnitRepository.Units[LengthUnit.Mil];
				case ParameterType.ParameterType_Weight:
					return DimUnitRepository.Units[MassUnit.Gram];
				case ParameterType.ParameterType_Time:
					return DimUnitRepository.Units[TimeUnit.Second];
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public static string GetUnitLabelByParameterTypeGuid(string typeGuid)
		{
			var unitLabel = string.Empty;

			// Null or empty input returns string.Empty without touching the table.
			if (string.IsNullOrEmpty(typeGuid))
			{
				return unitLabel;
			}

			// For a GUID not in the table, TryGetValue sets unitLabel to null, so the caller gets
			// null rather than the empty string.
			UnitLabelByTypeGuid.TryGetValue(typeGuid, out unitLabel);

			return unitLabel;
		}

		/// <summary>
		/// Filled during static initialization by calling GetUnitByParameterTypeId for each key, so
		/// an exception there makes the whole class fail with TypeInitializationException. A key
		/// whose type is Undefined gets a null label through the ?. operator. Keys use the default
		/// case-sensitive comparer, so lookups must match this exact uppercase, hyphenated form.
		/// </summary>
		private static readonly IDictionary<string, string> UnitLabelByTypeGuid =
			new[]
				{
					"4884412E-AAD1-4E69-922A-23C1C75250B1",
					"28379228-D94F-4F3B-8038-3FE85C36E292",
					"BC2897DA-2143-4E76-8318-50A159276C56",
					"B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50",
					"082973D3-88CB-4C6D-8CC2-0F859D1DFF8C",
					"0629FA77-BB3E-4045-91F0-CC1164D3D0AA",
					"DE23CE7F-95E4-475E-85A6-1F1B632FCE41",
					"DDF49AC0-734C-4C3E-82A9-0D5109AF02FB",
					"A40E567D-1324-4823-8379-FB7E896E18B9",
					"E8BEA88F-C77E-4170-AA20-C18311195A8F",
					"F4CAEC49-EE33-46C9-AF4A-260721F7AA26",
					"AB1C0C5E-0234-4A88-9ADD-184638343C79",
					"5A9430B6-0CEE-4421-9B4D-C4D85138E548",
					"935791AE-95D8-4D5E-B810-E9B66A56E5A5",
					"B0C104C5-1A99-4DE5-A539-D5FC817D4B3E",
					"53176ED9-426D-47B6-A321-17B6CBE8A274",
					"9235072D-7541-4D79-BF65-C15ECBB62700"
				}
				.ToDictionary(x => x, x => GetUnitByParameterTypeId(x)?.GetDisplayDesignator(new CultureInfo("en")));
	}
}
