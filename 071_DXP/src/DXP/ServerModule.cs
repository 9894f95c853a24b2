using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Base of a plug-in's server: keeps its documents, views, commands and options pages, and
    /// receives the host's notifications. Commands and options pages are registered by the
    /// overrides the first time the host asks for the command launcher, so that a derived
    /// constructor has run before.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerModule : IServerModule, INotificationHandler, IServerSecurity
    {
        private readonly string moduleName;
        private readonly CommandLauncher commandLauncher;
        private readonly List<IServerDocument> documents = new List<IServerDocument>();
        private readonly List<IServerView> views = new List<IServerView>();
        private readonly Dictionary<string, DelegateCreateOptionsPage> optionsPageCreators = new Dictionary<string, DelegateCreateOptionsPage>(StringComparer.OrdinalIgnoreCase);
        private bool initialized;

        public ServerModule(string argModuleName)
        {
            moduleName = argModuleName;
            commandLauncher = new CommandLauncher(this);
        }

        public ServerModule(IClient argClient, string argModuleName) : this(argModuleName)
        {
            if (argClient != null)
            {
                GlobalVars.Client = argClient;
            }
        }

        public CommandLauncher CommandLauncher
        {
            get { return commandLauncher; }
        }

        public int DocumentCount
        {
            get { return documents.Count; }
        }

        /// <summary>The server name the module was created with.</summary>
        public string ModuleName
        {
            get { return moduleName; }
        }

        #region Overridables

        protected virtual void InitializeCommands()
        {
        }

        protected virtual void RegisterOptionsPages()
        {
        }

        protected virtual IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return null;
        }

        protected virtual void ReceiveNotificationImpl(INotification argNotification)
        {
        }

        protected virtual void DestroyDocumentImpl(IServerDocument argDocument)
        {
        }

        public virtual void ApplicationIdle()
        {
        }

        /// <summary>
        /// The host asks the server to write its options out (FlushOptions) or read them again
        /// after they changed elsewhere (ReloadOptions).
        /// </summary>
        public virtual void FlushOptions()
        {
        }

        public virtual void ReloadOptions()
        {
        }

        public virtual void ReceiveNotification(INotification argNotification)
        {
            ReceiveNotificationImpl(argNotification);
        }

        public virtual IServerView CreateServerView(string argName)
        {
            return null;
        }

        public virtual IServerDocumentView CreateServerDocView(string argName, IServerDocument argDocument)
        {
            return null;
        }

        /// <summary>
        /// The page the creator registered under the name makes, as the host's preferences open it;
        /// null for a name with no creator.
        /// </summary>
        public virtual IDocumentOptionsView CreateOptionsView(string argName)
        {
            EnsureInitialized();
            DelegateCreateOptionsPage creator;
            return optionsPageCreators.TryGetValue(argName, out creator) ? creator() as IDocumentOptionsView : null;
        }

        public virtual IServerDocument GetShadowDocument(string argFileName)
        {
            return null;
        }

        /// <summary>
        /// Forgets the document and the views it had in this module.
        /// </summary>
        public virtual void DestroyDocument(IServerDocument argDocument)
        {
            DestroyDocumentImpl(argDocument);
            for (var i = argDocument.GetCount() - 1; i >= 0; i--)
            {
                var view = argDocument.GetView(i);
                if (view != null)
                {
                    views.Remove(view);
                }
            }
            documents.Remove(argDocument);
        }

        #endregion

        #region Documents and views

        public IServerDocument CreateDocument(string argKind, string argFileName)
        {
            var document = NewDocumentInstance(argKind, argFileName);
            if (document != null)
            {
                documents.Add(document);
            }
            return document;
        }

        public IServerDocument CreateDocumentShowOrHide(string argKind, string argFileName, bool argShowInTree)
        {
            return CreateDocument(argKind, argFileName);
        }

        public int GetDocumentCount()
        {
            return documents.Count;
        }

        public IServerDocument GetDocuments(int argIndex)
        {
            return documents[argIndex];
        }

        public void AddServerView(IServerView argView)
        {
            if (argView != null && !views.Contains(argView))
            {
                views.Add(argView);
            }
        }

        public void RemoveServerView(IServerView argView)
        {
            views.Remove(argView);
        }

        public int GetViewCount()
        {
            return views.Count;
        }

        public IServerView GetViews(int argIndex)
        {
            return views[argIndex];
        }

        #endregion

        #region Commands and options pages

        public ICommandLauncher GetCommandLauncher()
        {
            EnsureInitialized();
            return commandLauncher;
        }

        public void RegisterOptionsPageCreator(string argPageName, DelegateCreateOptionsPage argCreator)
        {
            optionsPageCreators[argPageName] = argCreator;
        }

        private void EnsureInitialized()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            InitializeCommands();
            RegisterOptionsPages();
        }

        #endregion

        public IClient GetClient()
        {
            return GlobalVars.Client;
        }

        public string GetModuleName()
        {
            return moduleName;
        }

        public IntPtr GetHandle()
        {
            return IntPtr.Zero;
        }

        public virtual IProcessControl GetProcessControl()
        {
            return null;
        }

        public void HandleNotification(INotification argNotification)
        {
            ReceiveNotification(argNotification);
        }

        /// <summary>
        /// The licence is the host's: a technology set counts only when the client says it does.
        /// </summary>
        public virtual bool IsTechnologySetSupported(string argTechnologySet)
        {
            var security = GlobalVars.Client as IServerSecurity;
            return security != null && security.IsTechnologySetSupported(argTechnologySet);
        }
    }
}
