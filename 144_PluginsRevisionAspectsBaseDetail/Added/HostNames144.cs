// The host's vault interfaces the aspects name in namespace DXP (beside those of VaultExplorer.Common/HostNames.cs).
global using IEDM_AsyncBasicResult = Rt_EDMS.IEDM_AsyncBasicResult;
global using IULB_ItemRevisionLinksResult = Rt_EDMS.IULB_ItemRevisionLinksResult;
global using IULB_ItemRevisionLink = Rt_EDMS.IULB_ItemRevisionLink;
// The aspects find the grid command parameters in VaultExplorer.Common.Wpf.Classes; the explorer's are in .Commands.
global using GridCommandParameterBase = VaultExplorer.Common.Wpf.Commands.GridCommandParameterBase;
global using GridViewCommandParameter = VaultExplorer.Common.Wpf.Commands.GridViewCommandParameter;
