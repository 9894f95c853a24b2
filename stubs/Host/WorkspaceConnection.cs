// Stand-in for the CAD host: its sign-in to the workspace server the options name, the server's services, vault and pushed messages.
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Melnotro.Sdk.DxpAppServer.ServiceDiscoveryProxy;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The host signs in to the workspace server of section [WorkspaceServer] (Url, UserName,
    /// Password) on first use; without that section it is signed in to none. The services come
    /// from the server's discovery list, the vault and its features ("Name=True" parameters) from
    /// the server's vault.
    /// </summary>
    public class WorkspaceConnection
    {
        private readonly OptionsReader reader;
        private readonly List<Rt_EDMS.IEDMS_TextMessageHandler> handlers = new List<Rt_EDMS.IEDMS_TextMessageHandler>();
        private bool tried;
        private Dictionary<string, string> services = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string sessionId;
        private string userId;
        private VaultInfo vault;

        public WorkspaceConnection(IniFile options)
        {
            reader = new OptionsReader(options, string.Empty);
        }

        public string UserName => reader.ReadString("WorkspaceServer", "UserName", string.Empty);

        public string SessionId
        {
            get { SignIn(); return sessionId; }
        }

        public string UserId
        {
            get { SignIn(); return userId; }
        }

        public bool SignedIn => !string.IsNullOrEmpty(SessionId);

        public string ServiceUrl(string kind)
        {
            SignIn();
            return services.TryGetValue(kind ?? string.Empty, out var url) ? url : string.Empty;
        }

        public Rt_EDMS.IEDMS_Vault Vault => SignedIn ? HostObject.Wrap<Rt_EDMS.IEDMS_Vault>(new EnterpriseVault(this, vault)) : null;

        public Rt_EDMS.IEDMS_DiscoveryServiceManager Discovery => SignedIn ? HostObject.Wrap<Rt_EDMS.IEDMS_DiscoveryServiceManager>(new DiscoveryService(this)) : null;

        public Rt_EDMS.IEDMS_DXPServerUserInfo User => SignedIn ? new ServerUser(this) : null;

        public void AddHandler(Rt_EDMS.IEDMS_TextMessageHandler handler)
        {
            handlers.Add(handler);
        }

        /// <summary>A text message the server pushes: offered to the handlers until one takes it.</summary>
        public bool Push(string message)
        {
            return handlers.ToList().Any(h => h.HandleMessage(message));
        }

        private void SignIn()
        {
            if (tried)
            {
                return;
            }
            var url = reader.ReadString("WorkspaceServer", "Url", null);
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(UserName))
            {
                return;
            }
            tried = true;
            services = new Client(url.TrimEnd('/') + "/servicediscovery").EndPoints().ToDictionary(e => e.ServiceKind, e => e.ServiceUrl, StringComparer.OrdinalIgnoreCase);
            var ids = new IDSClientSM(ServiceUrl("IDS"));
            sessionId = ids.Login(UserName, reader.ReadString("WorkspaceServer", "Password", string.Empty)).SessionId;
            userId = ids.QueryUsersAsync(null, UserName, null, null, null, true, 1, null).Result.QueryResult.Records.FirstOrDefault()?.UserId;
            vault = new VaultClient(ServiceUrl("VAULT")) { SessionID = sessionId }.GetVaultInfo();
        }

        private class Client : ServiceClientBase
        {
            public Client(string url) : base(url)
            {
            }

            public EndPointInfo[] EndPoints() => Call<EndPointInfo[]>("ServiceDiscovery.GetServicesEndPoints", null);
        }
    }

    /// <summary>The server's services by kind (IEDMS_DiscoveryServiceManager).</summary>
    public class DiscoveryService
    {
        private readonly WorkspaceConnection connection;

        public DiscoveryService(WorkspaceConnection connection)
        {
            this.connection = connection;
        }

        public string GetServiceURL(string argServiceType) => connection.ServiceUrl(argServiceType);
        public string VaultUrl() => connection.ServiceUrl("VAULT");
        public string IDServiceUrl() => connection.ServiceUrl("IDS");
        public string ProjectsServiceUrl() => connection.ServiceUrl("PROJECTS");
        public string CommentsServiceUrl() => connection.ServiceUrl("COMMENTSBASE");
    }

    /// <summary>The server's vault (IEDMS_Vault): its identity, session and features.</summary>
    public partial class EnterpriseVault
    {
        private readonly WorkspaceConnection connection;
        private readonly VaultInfo info;

        public EnterpriseVault(WorkspaceConnection connection, VaultInfo info)
        {
            this.connection = connection;
            this.info = info;
        }

        public string GetVaultGUID() => info.GUID;
        public string GetHRID() => info.HRID;
        public string GetSessionHandle() => connection.SessionId;
        public string GetServiceURL() => connection.ServiceUrl("VAULT");
        public string GetUserGUID() => connection.UserId;
        public bool GetEnabled() => true;
        public bool GetIsHidden() => false;

        /// <summary>The vault is ready once the host has signed in; its session is that sign-in's.</summary>
        public void WaitVaultReady() => _ = connection.SignedIn;
        public bool IsVaultSessionStarted() => connection.SignedIn;

        /// <summary>The folder of that GUID in the server's vault; null when there is none.</summary>
        public object FolderByGUID(string argGUID)
        {
            var folder = new VaultClient(GetServiceURL()) { SessionID = connection.SessionId }.GetFolders(new[] { argGUID }.GenerateSqlInClause("GUID")).FirstOrDefault();
            return folder == null ? null : HostObject.Wrap(new VaultFolderRecord(folder));
        }

        /// <summary>The session is started by the sign-in itself, so there is nothing to wait for.</summary>
        public Rt_EDMS.IEDM_AsyncResult StartVaultSessionAsync() => null;

        public bool IsFeatureSupported(string argFeatureName)
        {
            return (info.Parameters ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(p => string.Equals(p.Trim(), argFeatureName + "=True", StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>The signed-in user; the stand-in server grants no licensed features.</summary>
    public class ServerUser : Rt_EDMS.IEDMS_DXPServerUserInfo
    {
        private readonly WorkspaceConnection connection;

        public ServerUser(WorkspaceConnection connection)
        {
            this.connection = connection;
        }

        public bool FeatureAllowed(string argValue0) => false;
        public bool StrictFeatureAllowed(string argValue0) => false;
        public string GetGUID() => connection.UserId;
        public string GetUserName() => connection.UserName;
        public string GetPassword() => string.Empty;
        public string GetDomain() => string.Empty;
    }

    public partial class HostClient
    {
        private WorkspaceConnection serverConnection;

        public WorkspaceConnection ServerConnection => serverConnection ?? (serverConnection = new WorkspaceConnection(options));

        public void RegisterTextMessageHandler(Rt_EDMS.IEDMS_TextMessageHandler argHandler)
        {
            ServerConnection.AddHandler(argHandler);
        }
    }

    public partial class Portal
    {
        public string SessionHandle() => connection?.SessionId ?? string.Empty;
        public string OperatorGUID() => connection?.UserId ?? string.Empty;

        /// <summary>The stand-in keeps no contact records.</summary>
        public Rt_PortalObjectsInterfaces.IPRT_Contact CurrentOperator() => null;
    }
}

namespace Melnotro.HostStandIn
{
    /// <summary>The server's identity of a project (a managed project) and of its documents.</summary>
    public partial class WorkspaceProject
    {
        private string managedProjectGuid;
        private string vaultGuid;
    }

    public partial class WorkspaceDocument
    {
        internal string UniqueId;

        public string DM_DocumentID()
        {
            return UniqueId ?? string.Empty;
        }
    }
}
