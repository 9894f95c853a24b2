// The host's vault interfaces the aspects name in namespace DXP (beside those of VaultExplorer.Common/HostNames.cs).
global using IEDM_AsyncBasicResult = Rt_EDMS.IEDM_AsyncBasicResult;
global using IULB_ItemRevisionLinksResult = Rt_EDMS.IULB_ItemRevisionLinksResult;
global using IULB_ItemRevisionLink = Rt_EDMS.IULB_ItemRevisionLink;
// The aspects find the grid command parameters in VaultExplorer.Common.Wpf.Classes; the explorer's are in .Commands.
global using GridCommandParameterBase = VaultExplorer.Common.Wpf.Commands.GridCommandParameterBase;
global using GridViewCommandParameter = VaultExplorer.Common.Wpf.Commands.GridViewCommandParameter;
// The life cycle aspect names these host types in namespace DXP, and the explorer's broadcaster there too.
global using IULB_RevisionNamingScheme = Rt_EDMS.IULB_RevisionNamingScheme;
global using IULB_RevisionNameLevel = Rt_EDMS.IULB_RevisionNameLevel;
global using IULB_LifeCycleDefinitionsResult = Rt_EDMS.IULB_LifeCycleDefinitionsResult;
global using IULB_RevisionNamingSchemesResult = Rt_EDMS.IULB_RevisionNamingSchemesResult;
global using IEDMS_TaskUserActionList = Rt_EDMS.IEDMS_TaskUserActionList;
global using IEDMS_TaskUserAction = Rt_EDMS.IEDMS_TaskUserAction;
global using IServerDocument = RT_ClientServerInterface.IServerDocument;
global using IServerModule = RT_ClientServerInterface.IServerModule;
global using IEDesignDataInterface = Rt_EDesignData.IEDesignDataInterface;
global using IVaultExplorerNotification = VaultExplorer.Aspect.Interfaces.IVaultExplorerNotification;
global using IVEN_Broadcaster = VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Broadcaster;
// The life cycle files import both DXP and VaultExplorer.Common.Enums; their TRevisionLevel is the explorer's.
global using TRevisionLevel = VaultExplorer.Common.Enums.TRevisionLevel;
// The life cycle aspect's vault action notifications are the explorer's.
global using TVaultActionNotification = VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.TVaultActionNotification;
global using IVEN_Revision_VaultAction = VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Revision_VaultAction;
global using IEDM_ShareableRecord = Rt_EDMS.IEDM_ShareableRecord;
global using IStrings = RT_CommonInterfaces.IStrings;
global using TTaskType = Rt_EDMS.TTaskType;
global using TTaskUserActionType = Rt_EDMS.TTaskUserActionType;
