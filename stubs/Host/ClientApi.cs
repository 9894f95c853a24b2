// Stand-in for the CAD host: the client API (folders, dialogs, status bar, product data, portal, analytics) the plug-ins call.
using System;
using System.IO;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// Special folders come from section [Folders] of the options file; otherwise they are
    /// folders under the host's data folder (the system folder is "System" beside Host.exe).
    /// </summary>
    public class ClientApi : IClientAPI_Interface
    {
        private readonly HostClient client;
        private readonly IniFile options;
        private readonly OptionsReader reader;

        public ClientApi(HostClient client, IniFile options)
        {
            this.client = client;
            this.options = options;
            reader = new OptionsReader(options, string.Empty);
        }

        private string Folder(string name, string defaultPath)
        {
            var path = reader.ReadString("Folders", name, defaultPath);
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        private string DataFolder(string name)
        {
            return Folder(name, Path.Combine(client.DataFolder, name));
        }

        public RT_AnalyticsMonitorInterface.IAnalyticsMonitor GetAnalyticsMonitor()
        {
            return new AnalyticsMonitor();
        }

        public RT_LoggerInterfaces.ILogManager GetLogManager()
        {
            return new LogManager(client);
        }

        public RT_NetworkActivityMonitor.INetworkActivityMonitor GetNetworkActivityMonitor()
        {
            return new NetworkActivityMonitor(reader);
        }

        public IOptionsManager GetOptionsManager()
        {
            return client.GetOptionsManager();
        }

        public string GetPrevSettings_SpecialFolder_MelnotroApplicationData(int argPreviousVersionIndex)
        {
            return string.Empty;
        }

        public string GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(int argArgPreviousVersionIndex)
        {
            return string.Empty;
        }

        public IUIDialogManager GetUIDialogManager()
        {
            return new DialogManager(client, options);
        }

        public bool IsMelnotroViewer()
        {
            return reader.ReadBoolean("Product", "Viewer", false);
        }

        public string SpecialFolder_DesignTemplates() { return DataFolder("Templates"); }
        public string SpecialFolder_ExportPreferences() { return DataFolder("Preferences"); }
        public string SpecialFolder_MelnotroApplicationData() { return DataFolder("ApplicationData"); }
        public string SpecialFolder_MelnotroExtensions() { return DataFolder("Extensions"); }
        public string SpecialFolder_MelnotroHelp() { return DataFolder("Help"); }
        public string SpecialFolder_MelnotroSystem() { return Folder("System", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System")); }
        public string SpecialFolder_MelnotroSystemButtons() { return Folder("SystemButtons", Path.Combine(SpecialFolder_MelnotroSystem(), "Buttons")); }
        public string SpecialFolder_MelnotroSystemDocumentImages() { return Folder("SystemDocumentImages", Path.Combine(SpecialFolder_MelnotroSystem(), "DocumentImages")); }
        public string SpecialFolder_MelnotroSystemTemplates() { return Folder("SystemTemplates", Path.Combine(SpecialFolder_MelnotroSystem(), "Templates")); }
        public string SpecialFolder_MyDocuments() { return DataFolder("Documents"); }
        public string SpecialFolder_MelnotroAllUserApplicationData() { return DataFolder("AllUsers"); }
        public string SpecialFolder_MyDesigns() { return DataFolder("Designs"); }

        public string GetContractedEnvironmentPath(string argPath)
        {
            return argPath;
        }

        public string GetExpandedEnvironmentPath(string argGlobalRepositoryPath)
        {
            return Environment.ExpandEnvironmentVariables(argGlobalRepositoryPath);
        }

        /// <summary>
        /// No licence features: the stand-in hands out no feature checker.
        /// </summary>
        public IFeatureChecker GetFeatureChecker()
        {
            return null;
        }

        public string SpecialKey_SoftwareMelnotroAppDXP()
        {
            return reader.ReadString("Product", "RegistryKey", string.Empty);
        }
    }

    /// <summary>
    /// Questions and notices go to the output; nobody is there to answer, so every question is
    /// answered No (Cancel where there is one), unless the options give the answer to Yes/No
    /// questions ([Dialogs] ConfirmAnswer=Yes).
    /// </summary>
    public class DialogManager : IUIDialogManager
    {
        private readonly HostClient client;
        private readonly IniFile options;

        public DialogManager(HostClient client, IniFile options = null)
        {
            this.client = client;
            this.options = options;
        }

        public bool ConfirmNoYes(string argArgText, string argArgCaption)
        {
            string answer;
            var yes = options != null && options.TryGet("Dialogs", "ConfirmAnswer", out answer) && string.Equals(answer, "Yes", StringComparison.OrdinalIgnoreCase);
            client.Report("confirm", argArgText + (yes ? " -> Yes" : " -> No"));
            return yes;
        }

        public TDialogResult ConfirmNoYesCancel(string argArgText, string argLCaption)
        {
            client.Report("confirm", argArgText + " -> Cancel");
            return TDialogResult.eDialogResult_Cancel;
        }

        public bool ConfirmOKCancel(string argArgText, string argLCaption)
        {
            client.Report("confirm", argArgText + " -> Cancel");
            return false;
        }

        public void ShowError(string argArgText, string argLCaption)
        {
            client.Report("error-dialog", argArgText);
        }

        public void ShowInfo(string argArgText, string argLCaption)
        {
            client.Report("info-dialog", argArgText);
        }

        public void ShowWarning(string argArgText, string argCaption)
        {
            client.Report("warning-dialog", argArgText);
        }
    }

    /// <summary>
    /// The status bar: texts are kept per panel and written to the output.
    /// </summary>
    public class GuiManager : IGUIManager
    {
        private readonly HostClient client;
        private readonly string[] panels = new string[5];

        public GuiManager(HostClient client)
        {
            this.client = client;
        }

        public bool AddKeyToBuffer(ushort argKeyID, bool argLAlt, bool argLShift, bool argLCtrl) { return false; }
        // The stand-in's menus hold no action trees.
        public IExternalActionItemList GetActionListFromTree(string argTreeName) { return null; }
        public void BeginDragDrop(object argDragList) { }
        public bool CanResizePanel(string argViewName) { return false; }
        public IProcessLauncherInfo GetActivePLByCommand(string argDocumentKind, string argProcessLauncherId, string argParameters) { return null; }

        public bool GetPanelIsOpen(string argViewName)
        {
            return client.IsViewShown(argViewName);
        }

        public void LaunchCurrentHotkey() { }
        public void ResizePanel(string argViewName, int argWidth, int argHeight) { }
        public void SetPanelDockedWidth(string argViewName, int argSHADOW_OFFSET) { }

        public void SetPanelVisibleInCurrentForm(string argViewName, bool argVisible)
        {
            client.ShowView(argViewName, argVisible);
        }

        public string StatusBar_GetState(int argIndex)
        {
            return argIndex >= 0 && argIndex < panels.Length ? panels[argIndex] ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// Panel indexes 1..4 set a text; negative indexes are the SDK's status-bar commands.
        /// </summary>
        public void StatusBar_SetState(int argIndex, string argText)
        {
            if (argIndex >= 0 && argIndex < panels.Length)
            {
                panels[argIndex] = argText;
            }
            if (!string.IsNullOrEmpty(argText))
            {
                client.Report("status", argText);
            }
        }

        public void SetPanelActiveInCurrentForm(string argPanelId)
        {
            client.ShowView(argPanelId, true);
        }

        public void ShowTreeAsPopup(string argShowTreeAsPopupMenuKey) { }

        /// <summary>
        /// The stand-in has no GUI resource trees, so no tree has actions.
        /// </summary>
        public IExternalActionItemList GetActionItemsFromTree(string argTreeName) { return new ActionItemList(); }
        public object ShowTreeAsPopupAt(string argContextMenuResourceId, Basic.TPoint argValue1) { return null; }

        /// <summary>User commands by name: the process and parameters they run.</summary>
        public System.Collections.Generic.Dictionary<string, string> UserProcessLaunchers { get; } = new System.Collections.Generic.Dictionary<string, string>();

        public void RegisterUserProcessLauncher(string argName, string argProcess, string argParameters, string argCaption, string argDescription, string argImage, string argShortcut, string argShortcut2)
        {
            UserProcessLaunchers[argName] = argProcess + "|" + argParameters;
            client.Report("shortcut", argShortcut + " -> " + argProcess);
        }

        public void UnregisterUserProcessLauncher(string argName)
        {
            UserProcessLaunchers.Remove(argName);
        }
    }

    /// <summary>
    /// Product data from the options file: section [Product] and sections named after the data
    /// group (e.g. [URLs]).
    /// </summary>
    public class ProductInfo : IProductInfo
    {
        private readonly OptionsReader reader;

        public ProductInfo(IniFile options)
        {
            reader = new OptionsReader(options, string.Empty);
        }

        public string GetPCBDocumentKind()
        {
            return reader.ReadString("Product", "PCBDocumentKind", "PCB");
        }

        public string GetValue(string argValue0, string argName)
        {
            return reader.ReadString(argValue0, argName, string.Empty);
        }

        public bool SupportsUIFeature(string argValue0, bool argValue1)
        {
            return reader.ReadBoolean("UIFeatures", argValue0, argValue1);
        }

        public bool TryGetValue(string argValue0, string argMelnotro365UrlLocalizationResourceName, out string argA365Url)
        {
            argA365Url = reader.ReadString(argValue0, argMelnotro365UrlLocalizationResourceName, null);
            return argA365Url != null;
        }
    }

    /// <summary>
    /// The user signed in to the workspace server (WorkspaceConnection) is the portal's, if any;
    /// service addresses come from section [PortalServices].
    /// </summary>
    public partial class Portal : IDXPMelnotroPortal
    {
        private readonly OptionsReader reader;
        private readonly WorkspaceConnection connection;

        public Portal(IniFile options, WorkspaceConnection connection = null)
        {
            reader = new OptionsReader(options, string.Empty);
            this.connection = connection;
        }

        public string GetPRT_GlobalServiceUrl(string argServiceName)
        {
            return reader.ReadString("PortalServices", argServiceName, string.Empty);
        }

        public string GetContentVaultServiceUrl()
        {
            return reader.ReadString("PortalServices", "ContentVault", null);
        }

        public bool LoggedIn() { return connection?.SignedIn == true; }
        public string Password() { return string.Empty; }
        public string PortalSessionHandle() { return string.Empty; }
        public string UserName() { return LoggedIn() ? connection.UserName : string.Empty; }

        public string GetServerAddress()
        {
            return reader.ReadString("PortalServices", "ServerAddress", string.Empty);
        }
    }

    /// <summary>
    /// The host's log: a plug-in's messages go to the output, marked with the logger's name.
    /// </summary>
    public class LogManager : RT_LoggerInterfaces.ILogManager
    {
        private readonly HostClient client;

        public LogManager(HostClient client)
        {
            this.client = client;
        }

        public RT_LoggerInterfaces.ILogger CreateLogger(string argValue0)
        {
            return new Logger(client, argValue0);
        }

        private class Logger : RT_LoggerInterfaces.ILogger
        {
            private readonly HostClient client;
            private readonly string name;

            public Logger(HostClient client, string name)
            {
                this.client = client;
                this.name = name;
            }

            public void Debug(string argMessage) { client.Report("log", name + " debug: " + argMessage); }
            public void Error(string argMessage) { client.Report("log", name + " error: " + argMessage); }
            public void Fatal(string argMessage) { client.Report("log", name + " fatal: " + argMessage); }
            public void Info(string argMessage) { client.Report("log", name + " info: " + argMessage); }
            public void Trace(string argMessage) { client.Report("log", name + " trace: " + argMessage); }
            public void Warn(string argMessage) { client.Report("log", name + " warn: " + argMessage); }
        }
    }

    /// <summary>
    /// Analytics are off in the stand-in: nothing is recorded or sent.
    /// </summary>
    public class AnalyticsMonitor : RT_AnalyticsMonitorInterface.IAnalyticsMonitor
    {
        public bool GetEnabled() { return false; }
        public void TrackFeature(string argScope, string argSuffix) { }
        public void TrackFeatureBoolean(string argScope, string argName, bool argValue) { }
        public void TrackFeatureCancel(string argScope, string argName) { }
        public void TrackFeatureStart(string argScope, string argName) { }
        public void TrackFeatureStop(string argScope, string argName) { }
        public void TrackFeatureValue(string argScope, string argName, int argValue) { }
    }

    /// <summary>
    /// Which network areas the user allows: section [NetworkActivity], else the caller's default.
    /// </summary>
    public class NetworkActivityMonitor : RT_NetworkActivityMonitor.INetworkActivityMonitor
    {
        private readonly OptionsReader reader;

        public NetworkActivityMonitor(OptionsReader reader)
        {
            this.reader = reader;
        }

        public bool AllowedInPreferences(RT_NetworkActivityMonitor.Common.TAllowedNetworkArea argArea, bool argDefault)
        {
            return reader.ReadBoolean("NetworkActivity", argArea.ToString(), argDefault);
        }
    }

    /// <summary>
    /// Destinations "Server:Process?Params" (after an optional "DXP://") or a document path.
    /// </summary>
    public class NavigationSystem : INavigationSystem
    {
        private const string Scheme = "DXP://";

        public void ParseDestinationString(string argUrl, ref string argEditorKind, ref string argParameters, ref string argDocumentPath)
        {
            var destination = argUrl ?? string.Empty;
            if (destination.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase))
            {
                destination = destination.Substring(Scheme.Length);
                var query = destination.IndexOf('?');
                argEditorKind = query < 0 ? destination : destination.Substring(0, query);
                argParameters = query < 0 ? string.Empty : destination.Substring(query + 1);
                argDocumentPath = string.Empty;
                return;
            }
            argEditorKind = string.Empty;
            argParameters = string.Empty;
            argDocumentPath = destination;
        }
    }

    /// <summary>
    /// The stand-in keeps no document previews.
    /// </summary>
    public class DocumentPreviewManager : IDocumentPreviewManager
    {
        public void SavePreview(IServerDocument2 argThis, bool argValue1)
        {
        }
    }

    public class WindowKind : IServerWindowKind
    {
        private readonly string kind;

        public WindowKind(string kind)
        {
            this.kind = kind;
        }

        public string GetIconName()
        {
            return kind;
        }

        public string GetWindowKindDescription()
        {
            return kind;
        }
    }
}
