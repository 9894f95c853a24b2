/*
 * Loads or saves the SPICE simulation settings of an AdvancedSettingsModel through "OPTION_" keys
 * in a config string, with Utils.GetOrSetParam choosing the direction from saveLoadType. The
 * integration method, the two digital supply values and then each SPICE option are handled in
 * turn. When saving, options at their default value are removed from the config instead of
 * written. Loaded text is converted back to the type that the option's current value has.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using System;
using System.Collections.Generic;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    class SpiceOptionsConfig
    {
        private static void OptionSetter(SpiceOption option, string val)
        {
            if (option.Value is bool)
            {
                // The type is taken from the current value. Booleans accept "YES" or "1" in any
                // case, and any other text becomes false. int.Parse throws on non-numeric text. A
                // null current value is replaced by the raw string.
                option.Value = val.Equals("YES", StringComparison.OrdinalIgnoreCase) || val.Equals("1", StringComparison.OrdinalIgnoreCase);
            }
            else if (option.Value is int)
            {
                option.Value = int.Parse(val);
            }
            else 
            {
                option.Value = val;
            }
        }

        private static string OptionValueToString(object value)
        {
            if (value == null)
                return string.Empty;

            switch (value)
            {
                case bool v:
                    // Booleans are written as "1" or "0", which OptionSetter reads back as true or
                    // false.
                    return v ? "1" : "0";
                default:
                    return value.ToString();
            }
        }

        private static bool OptionIsDefault(SpiceOption option)
        {
            // Compares string forms ignoring case: a value of true against a default of true gives
            // "True" and "True", so the option counts as default and is not written.
            return ( option.Value == null || option.Value.ToString().Equals(option.Info.DefaultValue.ToString(), StringComparison.OrdinalIgnoreCase) );
        }

        private static void IntegrationMetodSetter(AdvancedSettingsModel model, string val)
        {
            // Picks the method whose configured name matches the text in any case. Unknown text
            // leaves IntegrationMethod unchanged.
            foreach (KeyValuePair<IntegrationMethodType, string> kvp in Consts.OptionMethodName)
            {
                if (kvp.Value.Equals(val, StringComparison.OrdinalIgnoreCase))
                {
                    model.IntegrationMethod = kvp.Key;
                    return;
                }
            }
        }

        public static void SetOptions(ref string config, AdvancedSettingsModel model, ParamSaveLoadType saveLoadType)
        {
            // On save, the current method's name is written. On load, the callback maps the read
            // text back to a method.
            Utils.GetOrSetParam(ref config, "OPTION_Method", Consts.OptionMethodName[model.IntegrationMethod],
                x => IntegrationMetodSetter(model, x), saveLoadType);

            Utils.GetOrSetParam(ref config, "OPTION_DVCC", model.DigitalSupplyVCC,
                x => model.DigitalSupplyVCC = x, saveLoadType);

            Utils.GetOrSetParam(ref config, "OPTION_DVDD", model.DigitalSupplyVDD,
                x => model.DigitalSupplyVDD = x, saveLoadType);

            foreach (SpiceOption option in model.SpiceOptions)
            {
                // Skipped only when saving, so every option, default or not, is read on load.
                if (saveLoadType != ParamSaveLoadType.Load && OptionIsDefault(option))
                {
                    Utils.RemoveParam(ref config, "OPTION_" + option.Info.Name);
                    continue;
                }

                string val = OptionValueToString(option.Value);
                Utils.GetOrSetParam(ref config, "OPTION_" + option.Info.Name, val,
                    x => OptionSetter(option, x), saveLoadType);
            }
        }
    }
}
