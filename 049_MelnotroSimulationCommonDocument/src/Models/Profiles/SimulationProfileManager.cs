/*
 * Keeps one shared list of simulation profiles that mirrors the simulation server's profile
 * manager. The static constructor looks that manager up once and starts the server if it is
 * needed. Adding, removing and saving go out as text commands through the message router to the
 * profile process. After each add or remove, UpdateProfiles rebuilds the list by clearing it and
 * wrapping each profile by index. AddProfile refreshes the list first so it can skip a name that
 * is already present, compared without case.
 */
using System.Collections.Generic;
using DXP;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;
using Rt_AdvSim;
using Utils = Melnotro.Simulation.Common.DocumentViews.Models.Config.Utils;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Profiles
{
    public static class SimulationProfileManager
    {
        static SimulationProfileManager()
        {
            // Looked up only once. If the server module can't be obtained this stays null, and
            // every later count or lookup through it yields zero or null.
            _simProfileManager = GetSimProfileManager();
            Profiles = new List<SimulationProfile>();
        }

        public static List<SimulationProfile> Profiles { get; }

        // The current active simulation profile
        public static SimulationProfile ActiveProfile
        {
            get
            {
                // Matches by reference to the wrapped profile object, so this is null until
                // UpdateProfiles has wrapped the manager's active profile.
                return Profiles.Find(x => x.Profile == _simProfileManager?.GetActiveProfile());
            }
        }

        public static void AddProfile(string name)
        {
            UpdateProfiles();
            if (Profiles.Exists(x => string.Equals(x?.Name, name, System.StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // The command is the action, a bar, then the value key and the name. For example,
            // adding Test sends Action=AddNewProfileCombo|_Value_=Test.
            DXP.Utils.MessageRouterSendCommandToModule(ProcessSimulationProfile, ActionAddNewProfile + "|" + Value + "=" + name, GlobalVars.Client?.GetCurrentView());
            UpdateProfiles();

            if (ActiveProfile == null)
            {
                return;
            }
            // Copies the active profile's name into its SimulationName parameter. The text is
            // read, edited through ref and assigned back, because only the setter passes it on to
            // the wrapped profile.
            var config = ActiveProfile.Config;
            Utils.SetParamValue(ref config, "SimulationName", ActiveProfile.Name);
            ActiveProfile.Config = config;
        }

        public static void RemoveProfile(string name)
        {
            DXP.Utils.MessageRouterSendCommandToModule(ProcessSimulationProfile, ActionRemoveProfile + "|" + Value + "=" + name, GlobalVars.Client?.GetCurrentView());
            UpdateProfiles();
        }

        public static void UpdateProfiles()
        {
            // Sends an empty action to the profile process before the list is rebuilt from the
            // manager's count.
            DXP.Utils.MessageRouterSendCommandToModule(ProcessSimulationProfile, ActionEmpty, GlobalVars.Client?.GetCurrentView());

            Profiles.Clear();
            var profileCount = _simProfileManager?.GetProfileCount() ?? 0;
            for (var i = 0; i < profileCount; i++)
            {
                var profile = new SimulationProfile(_simProfileManager?.GetProfile(i));
                Profiles.Add(profile);
            }
        }

        public static void SaveProfiles()
        {
            DXP.Utils.MessageRouterSendCommandToModule(ProcessSimulationProfile, ActionSaveAllProfiles, GlobalVars.Client?.GetCurrentView());
        }

        private static ISimProfileManager GetSimProfileManager()
        {
            return GetOrCreateSimSupportServerModule()?.GetSimProfileManager();
        }

        private static ISimSupportServerModule GetOrCreateSimSupportServerModule()
        {
            var serverModule = GetSimSupportServerModule();
            // If the module isn't registered yet, starts the SIM server once and looks the module
            // up again. A failed start leaves null.
            if ((serverModule == null) && GlobalVars.Client.StartServer(ClientServerSimKind))
            {
                serverModule = GetSimSupportServerModule();
            }
            return serverModule;
        }

        private static ISimSupportServerModule GetSimSupportServerModule()
        {
            return GlobalVars.Client.GetServerModuleByName(ClientServerSimKind) as ISimSupportServerModule;
        }

        private static readonly ISimProfileManager _simProfileManager;

        private const string ProcessSimulationProfile = "SIM:SimulationProfile";
        private const string ActionAddNewProfile = "Action=AddNewProfileCombo";
        private const string ActionRemoveProfile = "Action=RemoveProfile";
        private const string ActionSaveAllProfiles = "Action=SaveToProject";
        private const string ActionEmpty = "";

        private const string Value = "_Value_";
        private const string ClientServerSimKind = "SIM";
    }
}
