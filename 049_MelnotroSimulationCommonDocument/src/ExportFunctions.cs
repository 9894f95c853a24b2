/*
 * Static helpers that give outside callers simulation data. One returns the active profile's
 * global parameters as name and value pairs. The others pass queries through to the repository of
 * the active dashboard and return null when no dashboard or repository is available.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;
using Melnotro.Simulation.Common.DocumentViews.Models.Profiles;
using Melnotro.Simulation.Common.DocumentViews.ViewModels;
using System;
using System.Collections.Generic;

namespace Melnotro.Simulation.Common.DocumentViews
{
    public static class ExportFunctions
    {
        public static List<Tuple<string, string>> GetGlobalParameterList()
        {
            // When there is no active profile, a null config is handed to LoadGlobalParameters.
            var profileConfig  = SimulationProfileManager.ActiveProfile?.Config;
            var globalParametersModel = new AdvancedSettingsModel();
            GlobalParametersConfig.LoadGlobalParameters(profileConfig, globalParametersModel);

            // Each parameter becomes one (Name, Value) tuple, in the order the model enumerates
            // them.
            var parameterList = new List<Tuple<string, string>>();            
            foreach(GlobalParameter gp in globalParametersModel.GlobalParameters)
            {
                parameterList.Add(new Tuple<string, string>(gp.Name, gp.Value));
            }
            return parameterList;
        }

        public static String GetUnlockedTransientLaunchDate()
        {
            return SimulationDashboardViewModel.GetActiveSimulationDashboard()?.Repository?.GetUnlockedTransientLaunchDate();
        }

        public static List<Tuple<float, float>> GetProbeDataPoints(string probeName)
        {
            return SimulationDashboardViewModel.GetActiveSimulationDashboard()?.Repository?.GetProbeDataPoints(probeName);
        }
    }
}
