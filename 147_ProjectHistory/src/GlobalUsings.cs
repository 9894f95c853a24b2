// 021 comes in under an alias: its namespace EDP would clash with the plug-in's alias EDP (= DXP).
extern alias rtpcb;
// The plug-in names the host's interfaces in namespace DXP; they are the host types declared in these namespaces.
global using RT_ClientServerInterface;
global using RT_LoggerInterfaces;
global using IEDMS_Vault = Rt_EDMS.IEDMS_Vault;
global using IEDMS_DXPServerManager = Rt_EDMS.IEDMS_DXPServerManager;
global using IEDMS_DiscoveryServiceManager = Rt_EDMS.IEDMS_DiscoveryServiceManager;
global using RT_WebAppHost;
global using IClient = RT_ClientServerInterface.IClient;
global using IWorkspace = rtpcb::RT_Workspace.IWorkspace;
global using IProject = rtpcb::RT_Workspace.IProject;
