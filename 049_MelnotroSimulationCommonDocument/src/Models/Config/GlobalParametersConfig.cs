/*
 * Moves a model's global parameters to and from a config string, storing each one as a numbered
 * key pair: ParamName0/ParamValue0, ParamName1/ParamValue1, and so on. Loading reads pairs from
 * index 0 until a name key is missing. Saving first strips pairs the same way, then writes the
 * model's list from index 0, so entries left from a longer earlier list are removed before the new
 * list goes in. Reading and writing of the keys is done by Utils.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    public static class GlobalParametersConfig
    {
        public static void SetGlobalParameters(ref string config, AdvancedSettingsModel model, ParamSaveLoadType saveLoadType)
        {
            if (saveLoadType == ParamSaveLoadType.Load)
            {
                LoadGlobalParameters(config, model);
            }
            else
            {
                SaveGlobalParameters(ref config, model);
            }
        }

        public static void LoadGlobalParameters(string config, AdvancedSettingsModel model)
        {
            // Cleared first so the model holds only what the config contains; a config with no
            // ParamName0 gives an empty list.
            model.GlobalParameters.Clear();

            for (int index = 0; ; index++)
            {
                // Only a missing name key ends the loop. A missing value key still adds the
                // parameter.
                if (!Utils.GetParamValue(config, GetParamNameTemplate(index), out string name))
                    break;

                Utils.GetParamValue(config, GetParamValueTemplate(index), out string value);

                GlobalParameter globalParameter = new GlobalParameter { Name = name, Value = value };
                model.GlobalParameters.Add(globalParameter);
            }
        }

        private static void SaveGlobalParameters(ref string config, AdvancedSettingsModel model)
        {
            // Removal must come first; otherwise, saving two parameters over an earlier three
            // would leave ParamName2 and ParamValue2 behind.
            RemoveGlobalParametersFromConfig(ref config);
            AddGlobalParametersToConfig(ref config, model);
        }

        private static void RemoveGlobalParametersFromConfig(ref string config)
        {
            for (int index = 0; ; index++)
            {
                // Stops at the first index whose name key cannot be removed, so a gap in numbering
                // ends the cleanup there.
                if (!Utils.RemoveParam(ref config, GetParamNameTemplate(index)))
                    break;

                Utils.RemoveParam(ref config, GetParamValueTemplate(index));
            }
        }

        private static void AddGlobalParametersToConfig(ref string config, AdvancedSettingsModel model)
        {
            // Writes the keys densely from 0, which keeps them readable by the loading loop above.
            for (int index = 0; index < model.GlobalParameters.Count; index++)
            {
                Utils.SetParamValue(ref config, GetParamNameTemplate(index), model.GlobalParameters[index].Name);
                Utils.SetParamValue(ref config, GetParamValueTemplate(index), model.GlobalParameters[index].Value);
            }
        }

        private static string GetParamNameTemplate(int index)
        {
            return $"ParamName{index}";
        }

        private static string GetParamValueTemplate(int index)
        {
            return $"ParamValue{index}";
        }
    }
}
