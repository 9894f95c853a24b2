/*
 * Converts electrical and physical parameter values between display text and plain numbers, keyed
 * by parameter-type GUID strings. A COM-visible entry class hands out the converter. Each
 * conversion first checks for the no-unit type and for blank input. Other GUIDs are resolved to a
 * default unit, whose dimension steers parsing and in which numbers are stored. Parsing and
 * formatting use two separate preference sets built once per converter.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Dxp;

namespace Melnotro.Data.Dimensional.Edms
{

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Entry
    {
        /// <summary>
        /// Returns the converter typed as object, so COM callers receive it through the interface
        /// the converter implements.
        /// </summary>
        public object CreateParameterValueConverterFactory()
        {
            return new ParameterValueConverter();
        }
    }

     [ComVisible(true)]
    public class ParameterValueConverter : Rt_EDMS.IParameterValueConvertorFactory
    {
        /// <summary>
        /// The switch in MapParameterTypeToDefaultUnit upper-cases its input before matching, so
        /// these constants must stay in upper case or their case will never match.
        /// </summary>
        private const string NoUnitTypeGuid =     "4884412E-AAD1-4E69-922A-23C1C75250B1";
        private const string VoltageTypeGuid  =   "28379228-D94F-4F3B-8038-3FE85C36E292";
        private const string CurrentTypeGuid  =   "BC2897DA-2143-4E76-8318-50A159276C56"; 
        private const string ResistanceTypeGuid = "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50";
        private const string ConductanceTypeGuid = "082973D3-88CB-4C6D-8CC2-0F859D1DFF8C";
        private const string CapacitanceTypeGuid  = "0629FA77-BB3E-4045-91F0-CC1164D3D0AA";
        private const string ChargeTypeGuid   =   "DE23CE7F-95E4-475E-85A6-1F1B632FCE41";
        private const string InductanceTypeGuid = "DDF49AC0-734C-4C3E-82A9-0D5109AF02FB";
        private const string PowerDbTypeGuid  =   "A40E567D-1324-4823-8379-FB7E896E18B9";
        private const string ResistanceDbTypeGuid = "E8BEA88F-C77E-4170-AA20-C18311195A8F";
        private const string FrequencyTypeGuid =  "F4CAEC49-EE33-46C9-AF4A-260721F7AA26";
        private const string TemperatureTypeGuid = "AB1C0C5E-0234-4A88-9ADD-184638343C79";
        private const string DecibelTypeGuid =    "5A9430B6-0CEE-4421-9B4D-C4D85138E548";
        private const string RelativeTypeGuid =   "935791AE-95D8-4D5E-B810-E9B66A56E5A5";
        private const string LengthTypeGuid  =    "B0C104C5-1A99-4DE5-A539-D5FC817D4B3E";
        private const string MassTypeGuid =       "53176ED9-426D-47B6-A321-17B6CBE8A274";
        private const string TimeTypeGuid =       "9235072D-7541-4D79-BF65-C15ECBB62700";

        /// <summary>
        /// Used only for reading text: units are kept as typed, under the Physical profile.
        /// </summary>
        private readonly DimPreferences parseDisplayValueSettings;
        /// <summary>
        /// Used only for writing text: the unit is chosen automatically, under the Schematic
        /// profile.
        /// </summary>
        private readonly DimPreferences formatRealValueSettings;

        public ParameterValueConverter()
        {
            this.parseDisplayValueSettings = DimPreferences.CreateAsIsUnitPreferences(DimProfile.Physical);
            this.formatRealValueSettings = DimPreferences.CreateAutoUnitPreferences(profile: DimProfile.Schematic);
        }

        /// <summary>
        /// Parses only to check the text and discards the parsed value.
        /// </summary>
        public bool IsValidateDisplayValue(string argDisplayValue, string argParameterTypeGUID)
        {
            // The no-unit type and blank text count as valid without parsing; null text is treated
            // like empty.
            if (string.Equals(NoUnitTypeGuid, argParameterTypeGUID, StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrEmpty(argDisplayValue))
            {
                return true;
            }

            // An unknown or null type GUID throws inside the mapping rather than returning false.
            DimUnitId defaultUnit = this.MapParameterTypeToDefaultUnit(argParameterTypeGUID);
            DimValue result;
            // Passing the default unit's dimension limits parsing to that kind of quantity.
            return DimValue.TryParse(argDisplayValue, null, parseDisplayValueSettings,
                                                            dimension: defaultUnit.Dimension, out result);
        }

        public bool TryParseDisplayValue(string argDisplayValue, string argParameterTypeGUID, ref double argRealValue)
        {
            if (string.Equals(NoUnitTypeGuid, argParameterTypeGUID, StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrEmpty(argDisplayValue))
            {
                // NaN marks a blank or unitless value. TryParseRealValue turns NaN back into an
                // empty string, so blank values round-trip.
                argRealValue = double.NaN;
                return true;
            }

            DimUnitId defaultUnit = this.MapParameterTypeToDefaultUnit(argParameterTypeGUID);
            DimValue dimValue;
            bool result = DimValue.TryParse(argDisplayValue, null, parseDisplayValueSettings,
                                                            dimension: defaultUnit.Dimension, out dimValue);
            // On failure argRealValue keeps whatever the caller passed in.
            if (result)
            {
                // The stored number is always in the type's default unit, for example volts for
                // the voltage type, whatever unit the text used.
                argRealValue = dimValue.ConvertTo(defaultUnit).Value;
            }
            return result;
        }

        /// <summary>
        /// Despite its name, this formats a number into display text; in the code shown it returns
        /// true or throws.
        /// </summary>
        public bool TryParseRealValue(double argRealValue, string argParameterTypeGUID, ref string argDisplayValue)
        {
            if (string.Equals(NoUnitTypeGuid, argParameterTypeGUID, StringComparison.OrdinalIgnoreCase)
                || double.IsNaN(argRealValue))
            {
                argDisplayValue = string.Empty;
                return true;
            }

            DimUnitId defaultUnit = this.MapParameterTypeToDefaultUnit(argParameterTypeGUID);
            // The number is taken as already in the default unit, the same unit
            // TryParseDisplayValue stores.
            var dimValue = new DimValue(argRealValue, defaultUnit);
            argDisplayValue = dimValue.ToString(null, this.formatRealValueSettings);
            return true;
        }

        /// <summary>
        /// Every caller other than the no-unit case depends on this mapping, so a type missing here
        /// makes all three conversions throw.
        /// </summary>
        DimUnitId MapParameterTypeToDefaultUnit(string parameterTypeGuid)
        {
            // Upper-casing makes the match case-insensitive against the upper-case constants; a
            // null GUID throws here.
            switch (parameterTypeGuid.ToUpperInvariant())
            {
                case VoltageTypeGuid:
                    return ElectricVoltageUnit.Volt;
                case CurrentTypeGuid:
                    return ElectricCurrentUnit.Ampere;
                // Both resistance types share ohms, so their numbers are stored alike.
                case ResistanceTypeGuid:
                case ResistanceDbTypeGuid:
                    return ElectricResistanceUnit.Ohm;
                case ConductanceTypeGuid:
                    return ElectricConductanceUnit.Siemens;
                case CapacitanceTypeGuid:
                    return ElectricCapacitanceUnit.Farad;
                case ChargeTypeGuid:
                    return ElectricChargeUnit.Coulomb;
                case InductanceTypeGuid:
                    return ElectricInductanceUnit.Henry;
                case PowerDbTypeGuid:
                    return PowerUnit.Watt;
                case FrequencyTypeGuid:
                    return FrequencyUnit.Hertz;
                case TemperatureTypeGuid:
                    return TemperatureUnit.Kelvin;
                case DecibelTypeGuid:
                    return DecibelUnit.Decibel;
                case RelativeTypeGuid:
                    return RelativeUnit.Percent;
                case LengthTypeGuid:
                    return LengthUnit.Meter;
                case MassTypeGuid:
                    return MassUnit.Kilogram;
                case TimeTypeGuid:
                    return TimeUnit.Second;
                // NoUnitTypeGuid has no case here; callers must handle it before calling, as all
                // three do.
                default:
                    throw new Exception("Unknown parameter type: " + parameterTypeGuid);
            }
        }
    }
}
