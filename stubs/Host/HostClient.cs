// Stand-in for the CAD host: the client the plug-ins are handed (servers, commands, documents, views, options, notifications).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// Servers are plug-in assemblies known by name ("--server Name=file.dll" or section
    /// [Servers] of the options file). A server starts on first use: its assembly is loaded and
    /// its entry object created as the real host does it.
    /// </summary>
    public partial class HostClient : IClient, IProcessLauncher, IServerSecurity
    {
        private static readonly Dictionary<string, string> DefaultDocumentKinds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".PcbDoc", "PCB" }, { ".SchDoc", "SCH" }, { ".PcbLib", "PCBLIB" }, { ".SchLib", "SCHLIB" },
            { ".MbaDoc", "MultiBoardAssembly" }, { ".PrjPcb", "PCBPROJECT" }, { ".IntLib", "INTLIB" }, { ".BomDoc", "BOM" },
        };

        private readonly IniFile options;
        private readonly TextWriter output;
        private readonly Dictionary<string, string> serverFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<IServerModule> modules = new List<IServerModule>();
        private readonly HashSet<object> modulesHandlingOwnNotifications = new HashSet<object>();
        private readonly List<INotificationHandler> handlers = new List<INotificationHandler>();
        private readonly List<IServerView> views = new List<IServerView>();
        private readonly Queue<Action> postedMessages = new Queue<Action>();
        private readonly OptionsManager optionsManager;
        private readonly InternalOptions internalOptions;
        private readonly Workspace workspace;
        private readonly GuiManager guiManager;
        private bool quitting;

        public HostClient(IniFile options, TextWriter output)
        {
            this.options = options;
            this.output = output;
            optionsManager = new OptionsManager(options);
            internalOptions = new InternalOptions(options);
            workspace = new Workspace(this, options);
            guiManager = new GuiManager(this);
            ProvideEdpWorkspace();
            foreach (var server in options.Values("Servers"))
            {
                RegisterServer(server.Key, server.Value);
            }
            DataFolder = new OptionsReader(options, string.Empty).ReadString("Folders", "Data", Path.Combine(Path.GetTempPath(), "MelnotroHost"));
        }

        public string DataFolder { get; }

        public string TemporaryFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(DataFolder, "Temp")).FullName; }
        }

        public Workspace Workspace
        {
            get { return workspace; }
        }

        public IServerDocument FocusedDocument { get; private set; }

        public int ErrorCount { get; private set; }

        public void Report(string kind, string text)
        {
            if (kind == "error")
            {
                ErrorCount++;
            }
            output.WriteLine("[" + kind + "] " + text);
        }

        public void RegisterServer(string name, string file)
        {
            serverFiles[name] = file;
        }

        #region Servers

        public bool StartServer(string argName)
        {
            if (GetServerModuleByName(argName) != null)
            {
                return true;
            }

            string file;
            if (!serverFiles.TryGetValue(argName, out file) && !IsHostServer(argName))
            {
                Report("error", "Server '" + argName + "' is not installed.");
                return false;
            }

            try
            {
                // The PCB editor is the host's own; a plug-in named for it brings views of its documents.
                var module = file == null ? null : CreateServerModule(file);
                if (module == null && string.Equals(argName, PcbServer.Name, StringComparison.OrdinalIgnoreCase))
                {
                    module = new PcbServer(this, file == null ? new List<Type>() : PcbServer.DocumentViewEntries(Assembly.LoadFrom(file))).AsHostObject();
                }
                // So are the schematic editor, on the schematic engine it is registered with, and the
                // workspace manager.
                if (module == null && string.Equals(argName, SchServer.Name, StringComparison.OrdinalIgnoreCase))
                {
                    module = new SchServer(this, file ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchServer.EngineFile)).AsHostObject();
                }
                if (module == null && string.Equals(argName, WorkspaceManagerServer.Name, StringComparison.OrdinalIgnoreCase))
                {
                    module = new WorkspaceManagerServer(this);
                }
                if (module == null)
                {
                    Report("error", "Server '" + argName + "' (" + file + ") gave no server module.");
                    return false;
                }
                modules.Add(module);
                Report("server", argName + " started as " + module.GetModuleName() + " from " + module.GetType().Assembly.Location);
                OpenProjectsUnderVersionControl(module);
                return true;
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                var missing = (cause as FileNotFoundException)?.FileName;
                Report("error", "Server '" + argName + "' failed to start: " + cause.GetType().Name + ": " + cause.Message + (missing != null ? " (" + missing + ")" : string.Empty));
                return false;
            }
        }

        /// <summary>The servers the host has of its own.</summary>
        private static bool IsHostServer(string name)
        {
            return new[] { PcbServer.Name, SchServer.Name, WorkspaceManagerServer.Name }.Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The entry object is a plug-in factory (a class with InvokePluginFactory(IClient), by
        /// preference CSharpPlugin.PluginFactory) or else a server module whose constructor takes
        /// the client.
        /// </summary>
        private IServerModule CreateServerModule(string file)
        {
            DXP.GlobalVars.Client = this;
            var assembly = Assembly.LoadFrom(file);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            // The host creates CSharpPlugin.PluginFactory by name; other types are looked at only
            // without one, skipping those that cannot be loaded here (e.g. WPF views under Mono).
            var factory = assembly.GetType("CSharpPlugin.PluginFactory");
            if (factory == null || FactoryMethod(factory) == null)
            {
                factory = types.Where(t => Loads(() => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && FactoryMethod(t) != null)).FirstOrDefault();
            }
            if (factory != null)
            {
                return FactoryMethod(factory).Invoke(Activator.CreateInstance(factory), new object[] { this }) as IServerModule;
            }

            foreach (var type in types.Where(t => Loads(() => t.IsClass && !t.IsAbstract && typeof(IServerModule).IsAssignableFrom(t))))
            {
                var constructor = type.GetConstructor(new[] { typeof(IClient) });
                if (constructor != null)
                {
                    return (IServerModule)constructor.Invoke(new object[] { this });
                }
            }
            return null;
        }

        private static bool Loads(Func<bool> test)
        {
            try
            {
                return test();
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static MethodInfo FactoryMethod(Type type)
        {
            var method = type.GetMethod("InvokePluginFactory", BindingFlags.Public | BindingFlags.Instance);
            var parameters = method?.GetParameters();
            return parameters != null && parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(HostClient)) ? method : null;
        }

        public IServerModule GetServerModuleByName(string argName)
        {
            return modules.FirstOrDefault(m => string.Equals(m.GetModuleName(), argName, StringComparison.OrdinalIgnoreCase))
                ?? modules.FirstOrDefault(m => serverFiles.Any(s => string.Equals(s.Key, argName, StringComparison.OrdinalIgnoreCase) && ModuleFromFile(m, s.Value)));
        }

        private static bool ModuleFromFile(IServerModule module, string file)
        {
            return string.Equals(Path.GetFileName(module.GetType().Assembly.Location), Path.GetFileName(file), StringComparison.OrdinalIgnoreCase);
        }

        public int GetCount()
        {
            return modules.Count;
        }

        public IServerModule GetServerModule(int argIndex)
        {
            return modules[argIndex];
        }

        #endregion

        #region Commands

        /// <summary>
        /// "Server:Process": starts the server and runs its command with the parameter buffer,
        /// into which the command writes its results. A failure is reported, not thrown.
        /// </summary>
        public void SendMessage(StringBuilder argProcess, StringBuilder argParameters, int argLength, IServerDocumentView argView)
        {
            string server, command;
            if (string.Equals(argProcess.ToString(), "Client:SetupPreferences", StringComparison.OrdinalIgnoreCase))
            {
                SetupPreferences(argParameters?.ToString() ?? string.Empty);
                return;
            }
            if (!Split(argProcess.ToString(), out server, out command) || !StartServer(server))
            {
                return;
            }
            try
            {
                GetServerModuleByName(server).GetCommandLauncher().LaunchCommand(new StringBuilder(command), argParameters, argLength, argView);
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Report("error", argProcess + " failed: " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        /// <summary>
        /// The host's preferences at a server's page (Server=..|PageName=..): the server makes the
        /// page; the stand-in shows its form as a plain window.
        /// </summary>
        private void SetupPreferences(string parameters)
        {
            string server = string.Empty, page = string.Empty;
            DXP.Utils.GetParamterValue(parameters, "Server", ref server);
            DXP.Utils.GetParamterValue(parameters, "PageName", ref page);
            if (!StartServer(server))
            {
                return;
            }
            try
            {
                var options = GetServerModuleByName(server).CreateOptionsView(page) as IOptionsPage;
                if (options == null)
                {
                    Report("error", "Server '" + server + "' has no options page '" + page + "'.");
                    return;
                }
                Report("preferences", server + " page " + page + ": " + options.GetType().FullName + (options.GetModified() ? " (modified)" : string.Empty));
                var form = (options as DXP.OptionsPage)?.Form ?? options as Form;
                if (form != null)
                {
                    form.FormBorderStyle = FormBorderStyle.Sizable;
                    form.Show();
                    Report("view", page + " shown");
                }
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Report("error", "Server '" + server + "' could not make its options page '" + page + "': " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        /// <summary>
        /// Runs after the current command has finished (RunPostedMessages).
        /// </summary>
        public void PostMessage(StringBuilder argProcess, StringBuilder argParameters, int argLength, IServerDocumentView argView)
        {
            var process = new StringBuilder(argProcess.ToString());
            var parameters = new StringBuilder(argParameters?.ToString() ?? string.Empty);
            postedMessages.Enqueue(() => SendMessage(process, parameters, parameters.Length, argView));
        }

        public void RunPostedMessages()
        {
            while (postedMessages.Count > 0)
            {
                postedMessages.Dequeue()();
            }
        }

        public void GetCommandState(StringBuilder argProcess, StringBuilder argParameters, IServerDocumentView argView, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
        {
            string server, command;
            argEnabled = false;
            if (!Split(argProcess.ToString(), out server, out command) || !StartServer(server))
            {
                return;
            }
            GetServerModuleByName(server).GetCommandLauncher().GetCommandState(new StringBuilder(command), argParameters, argView, ref argEnabled, ref argChecked, ref argVisible, argCaption, argImageFile);
        }

        private bool Split(string process, out string server, out string command)
        {
            var colon = process.IndexOf(':');
            server = colon < 0 ? process : process.Substring(0, colon);
            command = colon < 0 ? string.Empty : process.Substring(colon + 1);
            if (colon > 0 && command.Length > 0)
            {
                return true;
            }
            Report("error", "'" + process + "' is not of the form Server:Process.");
            return false;
        }

        #endregion

        #region Licence

        /// <summary>
        /// The stand-in holds no licence.
        /// </summary>
        public bool IsTechnologySetSupported(string argTechnologySet)
        {
            Report("licence", argTechnologySet + ": not licensed");
            return false;
        }

        /// <summary>
        /// No technology set is licensed.
        /// </summary>
        public string GetTechnologySets(ref uint argCount)
        {
            argCount = 0;
            return string.Empty;
        }

        #endregion

        #region Documents

        public string GetDocumentKindFromDocumentPath(string argPath)
        {
            var extension = Path.GetExtension(argPath ?? string.Empty);
            string kind;
            if (options.TryGet("DocumentKinds", extension, out kind) || DefaultDocumentKinds.TryGetValue(extension, out kind))
            {
                return kind;
            }
            return string.Empty;
        }

        public string GetExtensionOfDocumentKind(string kind)
        {
            var known = options.Values("DocumentKinds").Concat(DefaultDocumentKinds)
                .FirstOrDefault(k => string.Equals(k.Value, kind, StringComparison.OrdinalIgnoreCase));
            return known.Key;
        }

        public string GetDocumentKindFromDocumentFileName(string argDocumentFileName, bool argValue)
        {
            return GetDocumentKindFromDocumentPath(argDocumentFileName);
        }

        public string GetDocumentKindFromDocumentPathEx(string argFilename, ref string argDummy)
        {
            return GetDocumentKindFromDocumentPath(argFilename);
        }

        public string GetDocumentCaptionFromDocumentPath(string argFilePath)
        {
            return Path.GetFileName(argFilePath);
        }

        public IServerWindowKind GetWindowKindByName(string argDocumentKind)
        {
            return GetExtensionOfDocumentKind(argDocumentKind) == null ? null : new WindowKind(argDocumentKind);
        }

        public IServerDocument GetDocumentByPath(string argPath)
        {
            foreach (var module in modules)
            {
                for (var i = 0; i < module.GetDocumentCount(); i++)
                {
                    var document = module.GetDocuments(i);
                    if (string.Equals(document.GetFileName(), argPath, StringComparison.OrdinalIgnoreCase))
                    {
                        return document;
                    }
                }
            }
            return null;
        }

        public IServerDocument OpenDocument(string argKind, string argFileName)
        {
            return OpenDocumentShowOrHide(argKind, argFileName, true);
        }

        /// <summary>
        /// The server of a kind is named in section [DocumentServers] (Kind=Server); by default it
        /// is a server of that name (the host's own editors for PCB and SCH), else the first server
        /// started.
        /// </summary>
        public IServerDocument OpenDocumentShowOrHide(string argKind, string argFileName, bool argShow)
        {
            var document = GetDocumentByPath(argFileName);
            if (document == null)
            {
                var kind = string.IsNullOrEmpty(argKind) ? GetDocumentKindFromDocumentPath(argFileName) : argKind;
                string server;
                if (!options.TryGet("DocumentServers", kind, out server))
                {
                    server = serverFiles.ContainsKey(kind) || IsHostServer(kind) ? kind : modules.FirstOrDefault()?.GetModuleName();
                }
                if (server == null || !StartServer(server))
                {
                    Report("error", "No server opens documents of kind '" + kind + "'.");
                    return null;
                }
                var module = GetServerModuleByName(server);
                try
                {
                    document = module.CreateDocument(kind, argFileName);
                }
                catch (Exception e)
                {
                    var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    Report("error", "Server '" + server + "' failed to open " + argFileName + ": " + cause.GetType().Name + ": " + cause.Message);
                    return null;
                }
                if (document == null)
                {
                    Report("error", "Server '" + server + "' did not open " + argFileName + ".");
                    return null;
                }
                if (!document.DoFileLoad())
                {
                    Report("error", "Could not load " + argFileName + ".");
                    module.DestroyDocument(document);
                    return null;
                }
                if (workspace.DM_GetDocumentFromPath(argFileName) == null)
                {
                    workspace.AddFreeDocument(argFileName);
                }
                BroadcastNotification(new DXP.DocumentNotification(DXP.NotificationCode.DocumentNotificationCode.DocumentOpening, document));
            }
            FocusedDocument = document;
            if (argShow)
            {
                ShowDocument(document);
            }
            return document;
        }

        public void ShowDocument(IServerDocument argDocument)
        {
            FocusedDocument = argDocument;
            argDocument.SetIsShown(true);
            for (var i = 0; i < argDocument.GetCount(); i++)
            {
                ShowForm(argDocument.GetView(i), true);
            }
        }

        public void CloseDocument(IServerDocument argDocument)
        {
            BroadcastNotification(new DXP.DocumentNotification(DXP.NotificationCode.DocumentNotificationCode.DocumentClosing, argDocument));
            argDocument.SetBeingClosed(true);
            for (var i = 0; i < argDocument.GetCount(); i++)
            {
                ShowForm(argDocument.GetView(i), false);
            }
            argDocument.ReleaseFileOwnership();
            argDocument.GetServerModule().DestroyDocument(argDocument);
            if (FocusedDocument == argDocument)
            {
                FocusedDocument = null;
            }
        }

        public IServerDocumentView GetCurrentView()
        {
            return FocusedDocument != null && FocusedDocument.GetCount() > 0 ? FocusedDocument.GetView(0) : null;
        }

        public void DisplayDocsTogetherForCompare()
        {
        }

        #endregion

        #region Views

        public void AddServerView(IServerView argView)
        {
            if (argView != null && !views.Contains(argView))
            {
                views.Add(argView);
            }
        }

        public void RemoveServerView(IServerView argServerView)
        {
            ShowForm(argServerView, false);
            views.Remove(argServerView);
        }

        public bool IsViewShown(string viewName)
        {
            var form = FormOf(views.FirstOrDefault(v => v.GetViewName() == viewName));
            return form != null && form.Visible;
        }

        public void ShowView(string viewName, bool visible)
        {
            ShowForm(views.FirstOrDefault(v => v.GetViewName() == viewName), visible);
        }

        /// <summary>
        /// A view's window is found from its handle; the host stand-in shows it as a plain window.
        /// </summary>
        private static Form FormOf(IServerView view)
        {
            var handle = (view as IServerDocumentView)?.GetHandle() ?? (view as DXP.ServerFormView)?.GetHandle() ?? IntPtr.Zero;
            return handle == IntPtr.Zero ? null : Control.FromHandle(handle) as Form;
        }

        private void ShowForm(IServerView view, bool visible)
        {
            var form = FormOf(view);
            if (form == null || form.Visible == visible)
            {
                return;
            }
            if (visible)
            {
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.Show();
                Report("view", view.GetViewName() + " shown");
            }
            else
            {
                form.Hide();
            }
        }

        #endregion

        #region Notifications

        public void BroadcastNotification(INotification argNotification)
        {
            Report("notification", Describe(argNotification));
            foreach (var module in modules.ToList())
            {
                if (!modulesHandlingOwnNotifications.Contains(module))
                {
                    Deliver(module, () => module.ReceiveNotification(argNotification));
                }
            }
            NotifyHandlers(argNotification);
        }

        public void DispatchNotification(IServerModule argSchServerModule, INotification argNotification)
        {
            Report("notification", Describe(argNotification));
            if (!modulesHandlingOwnNotifications.Contains(argSchServerModule))
            {
                Deliver(argSchServerModule, () => argSchServerModule.ReceiveNotification(argNotification));
            }
            NotifyHandlers(argNotification);
        }

        private void NotifyHandlers(INotification argNotification)
        {
            foreach (var handler in handlers.ToList())
            {
                Deliver(handler, () => handler.HandleNotification(argNotification));
            }
        }

        /// <summary>
        /// A plug-in's failure does not come back across the host's interfaces: it is reported, and
        /// the other plug-ins still get the notification.
        /// </summary>
        private void Deliver(object receiver, Action deliver)
        {
            try
            {
                deliver();
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Report("error", ((receiver as IServerModule)?.GetModuleName() ?? receiver.GetType().FullName) + " failed on a notification: " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        public void RegisterNotificationHandler(INotificationHandler argHandler)
        {
            if (!handlers.Contains(argHandler))
            {
                handlers.Add(argHandler);
            }
        }

        public void UnregisterNotificationHandler(INotificationHandler argHandler)
        {
            handlers.Remove(argHandler);
        }

        /// <summary>
        /// The module stops getting broadcasts through ReceiveNotification; it takes them through
        /// the handlers it registers.
        /// </summary>
        public void DisableServerNotificationHandler(INotificationHandler argHandler)
        {
            modulesHandlingOwnNotifications.Add(argHandler);
        }

        private static string Describe(INotification notification)
        {
            var typed = notification as ITypedNotification;
            var document = notification as IDocumentNotification;
            var text = typed != null ? typed.GetNotificationType() + " code=" + typed.GetNotificationCode() : notification?.GetType().Name;
            return document != null ? text + " file=" + document.GetFileName() : text;
        }

        public void Shutdown()
        {
            quitting = true;
            BroadcastNotification(new DXP.BaseNotification(DXP.NotificationType.NotificationShutDown, 0, null));
        }

        #endregion

        #region Host objects

        public IClientAPI_Interface GetClientAPI()
        {
            return new ClientApi(this, options);
        }

        public IDXPMelnotroPortal GetDXPMelnotroPortal()
        {
            return new Portal(options, ServerConnection);
        }

        public IDXPWorkSpace GetDXPWorkspace()
        {
            return HostObject.Wrap<IDXPWorkSpace>(workspace);
        }

        public IDocumentPreviewManager GetDocumentPreviewManager()
        {
            return new DocumentPreviewManager();
        }

        public IGUIManager GetGUIManager()
        {
            return guiManager;
        }

        public IInternalOptions GetInternalOptions()
        {
            return internalOptions;
        }

        public IMacroManager GetMacroManager()
        {
            return null;
        }

        public INavigationSystem GetNavigationSystem()
        {
            return new NavigationSystem();
        }

        public IOptionsManager GetOptionsManager()
        {
            return optionsManager;
        }

        public IPluginsRegistry GetPluginsRegistry()
        {
            return new PluginsRegistry(serverFiles, modules);
        }

        /// <summary>
        /// The stand-in's security server knows of no subscription.
        /// </summary>
        public ISecurityServerManager GetSecurityServerManager()
        {
            return new SecurityServerManager();
        }

        private class SecurityServerManager : ISecurityServerManager
        {
            public bool HasActiveSubscription()
            {
                return false;
            }
        }

        public string GetProductName()
        {
            return new OptionsReader(options, string.Empty).ReadString("Product", "Name", "Host");
        }

        public IntPtr GetRealMainWindowHandle()
        {
            return IntPtr.Zero;
        }

        public bool InRecoverySave()
        {
            return false;
        }

        public bool IsInitialized()
        {
            return true;
        }

        public bool IsQuitting()
        {
            return quitting;
        }

        public IProductInfo ProductInfo()
        {
            return new ProductInfo(options);
        }

        #endregion
    }
}
