// Stand-in for the CAD host: the parts of the host the Version Control server works with (VCS manager hand-over, UI theme, local history).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    public partial class HostClient : RT_UIThemes.IUIThemeManager
    {
        /// <summary>
        /// A server that is the host's VCS manager gets the projects of the workspace, as the host
        /// hands it every project it opens.
        /// </summary>
        private void OpenProjectsUnderVersionControl(IServerModule module)
        {
            var vcsManager = module as RT_VcsInterfaces.IVcsManager;
            if (vcsManager == null)
            {
                return;
            }
            for (var i = 0; i < workspace.DM_ProjectCount(); i++)
            {
                var project = workspace.DM_Projects(i);
                if (project != workspace.DM_FreeDocumentsProject())
                {
                    vcsManager.CreateVcsProject(project, project.DM_ProjectFullPath());
                    Report("vcs", project.DM_ProjectFullPath() + (project.DM_GetVCSProject() != null ? " under version control" : " not under version control"));
                }
            }
        }

        public RT_UIThemes.IUITheme CurrentUITheme()
        {
            return new UITheme();
        }

        private class UITheme : RT_UIThemes.IUITheme
        {
            public string GetAttributeDictionary() { return string.Empty; }
            public string GetHRID() { return "Light"; }
            public string GetLayoutId() { return string.Empty; }
        }
    }

    /// <summary>
    /// The local history: the backups of "Name.Ext" are the files "History/Name.~(N).Ext" beside it,
    /// version N. Settings are kept in memory.
    /// </summary>
    public class LocalHistoryManager : rt_basic.ILocalHistoryManager
    {
        private static readonly Regex BackupName = new Regex(@"^(?<name>.*)\.~\((?<version>\d+)\)(?<ext>\.[^.]*)?$");
        private bool addAutoSaves;
        private string globalRepositoryPath = string.Empty;
        private int startPurgingAfter = 7;

        private class History : rt_basic.ILocalHistory
        {
            private readonly string[] backups;

            public History(string[] backups)
            {
                this.backups = backups;
            }

            public int GetBackupCount() { return backups.Length; }
            public string GetBackup(int argIndex) { return backups[argIndex]; }
        }

        private static string BackupPath(string file, int version)
        {
            return Path.Combine(Path.GetDirectoryName(file) ?? string.Empty, "History", Path.GetFileNameWithoutExtension(file) + ".~(" + version + ")" + Path.GetExtension(file));
        }

        private static int VersionOf(string backup)
        {
            var match = BackupName.Match(Path.GetFileName(backup));
            return match.Success ? int.Parse(match.Groups["version"].Value) : -1;
        }

        public rt_basic.ILocalHistory GetHistory(string argFile)
        {
            var folder = Path.Combine(Path.GetDirectoryName(argFile) ?? string.Empty, "History");
            var backups = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileNameWithoutExtension(argFile) + ".~(*)" + Path.GetExtension(argFile)).Where(f => VersionOf(f) >= 0).OrderBy(VersionOf).ToArray()
                : new string[0];
            return new History(backups);
        }

        /// <summary>True for a backup file name; gives its version.</summary>
        public bool GetInfo(string argResult, ref string argUserName, ref string argComment, ref int argRevisionNumber)
        {
            var version = VersionOf(argResult ?? string.Empty);
            if (version < 0)
            {
                return false;
            }
            argRevisionNumber = version;
            return true;
        }

        public bool CopyVersion(string argCurrentFileName, int argValue1, string argTempFileName)
        {
            var backup = BackupPath(argCurrentFileName, argValue1);
            if (!File.Exists(backup))
            {
                return false;
            }
            File.Copy(backup, argTempFileName, true);
            return true;
        }

        public bool ApplyLabel(string argWorkingHistoryFile, object argVersion, object argNewLabel) { return false; }

        public void Delete(string argFile, object argVersion, bool argIncludeLabels)
        {
            var backup = BackupPath(argFile, Convert.ToInt32(argVersion));
            if (File.Exists(backup))
            {
                File.Delete(backup);
            }
        }

        public void RevertToVer(string argWorkingHistoryFile, object argVersion)
        {
            CopyVersion(argWorkingHistoryFile, Convert.ToInt32(argVersion), argWorkingHistoryFile);
        }

        public bool GetAddAutoSaves() { return addAutoSaves; }
        public void SetAddAutoSaves(bool argAddAutoSaves) { addAutoSaves = argAddAutoSaves; }
        public string GetGlobalRepositoryPath() { return globalRepositoryPath; }
        public void SetGlobalRepositoryPath(string argGlobalRepositoryPath) { globalRepositoryPath = argGlobalRepositoryPath ?? string.Empty; }
        public int GetStartPurgingAfter() { return startPurgingAfter; }
        public void SetStartPurgingAfter(int argNumberOfDays) { startPurgingAfter = argNumberOfDays; }
    }
}

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The installed plug-ins are the servers the host knows: each is in its file's folder, and
    /// initialized once its server has started.
    /// </summary>
    public class PluginsRegistry : IPluginsRegistry
    {
        private readonly System.Collections.Generic.List<Item> items;

        public PluginsRegistry(System.Collections.Generic.Dictionary<string, string> serverFiles, System.Collections.Generic.List<IServerModule> modules)
        {
            items = serverFiles.Select(s => new Item(s.Key, s.Value, modules.Any(m => string.Equals(m.GetModuleName(), s.Key, StringComparison.OrdinalIgnoreCase)))).ToList();
        }

        private class Item : IPluginsRegistryItem
        {
            private readonly string file;
            private readonly bool started;

            public Item(string name, string file, bool started)
            {
                Name = name;
                this.file = file;
                this.started = started;
            }

            public string Name { get; }
            public TPluginsStatus GetStatus() { return started ? TPluginsStatus.INITIALIZED_OK : TPluginsStatus.NOT_INITIALIZED; }
            public string GetPath() { return Path.GetDirectoryName(file); }
        }

        public object FindItemByHRID(string argValue0)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, argValue0, StringComparison.OrdinalIgnoreCase));
        }

        public int GetCount() { return items.Count; }
        public IPluginsRegistryItem GetItem(int argI) { return items[argI]; }
        public void Lock() { }
        public void Unlock() { }
    }
}

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The host's connection to the workspace server: signed in only to the one the options name
    /// (WorkspaceConnection); otherwise it has no session, no user information and no services.
    /// </summary>
    public partial class HostClient : Rt_EDMS.IEDMS_DXPServerManager
    {
        public Rt_EDMS.IEDMS_CommentsService GetCommentsService() { return null; }
        public Rt_EDMS.IEDMS_ConfigManager GetConfigManager() { return null; }
        public Rt_EDMS.IEDMS_ConnectivityMonitor GetConnectivityMonitor() { return null; }
        public Rt_EDMS.IEDMS_DiscoveryServiceManager GetDiscoveryService() { return ServerConnection.Discovery; }
        public Rt_EDMS.IEDMS_Vault GetEnterpriseVault() { return ServerConnection.Vault; }
        public Rt_EDMS.IEDMS_CommentsService GetOrCreateCustomCommentsService(string argEmpty, string argEmpty_) { return null; }
        public Rt_EDMS.IEDMS_ServersSettings GetServersSettings() { return null; }
        public string GetSessionID() { return ServerConnection.SessionId ?? string.Empty; }
        public Rt_EDMS.IEDMS_SettingsService GetSettingsService() { return null; }
        public Rt_EDMS.IEDMS_TaskService GetTaskService() { return null; }
        public Rt_EDMS.IEDMS_EventDeliveryService GetEDS() { return null; }
        public Rt_EDMS.IEDMS_SearchTemplatesService GetSearchTemplatesService() { return null; }
        public Rt_EDMS.IEDM_ShareManager GetShareManager() { return null; }
        public Rt_EDMS.IEDMS_DXPServerUserInfo GetUserInfo() { return ServerConnection.User; }
        public bool LoginWithUI(string argEmpty) { return false; }
        public bool LoginWithWorkspace(string argWorkspaceUrl) { return false; }
        public bool RefreshSession() { return false; }
    }
}
