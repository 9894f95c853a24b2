using System;
using System.Linq;

namespace DXP
{
    /// <summary>
    /// The SDK's helpers over the host's vault interfaces: they take the SDK's sets and hand the
    /// host its packed sets.
    /// </summary>
    public static class IEDMS_VaultHelper
    {
        public static Rt_EDMS.IULB_DataFoldersResult GetDataFilesForItemRevision(Rt_EDMS.IEDMS_Vault vault, string itemRevisionGuids,
            Rt_EDMS.TULB_ReleasedFileTypeSet fileTypes, TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context)
        {
            return vault.GetDataFilesForItemRevision(itemRevisionGuids, fileTypes, IEDMS_SetHelper.ToHost(flags), callback, context);
        }

        /// <summary>
        /// Asks the vault for the values its items hold for the given "Name=TypeGUID" parameters,
        /// among the items the search options select.
        /// </summary>
        public static Rt_EDMS.IEDM_AsyncRawSearchValuesForTypedParametersResult RawSearchValuesForTypedParameters(Rt_EDMS.IEDMS_Vault vault, Rt_EDMS.IEDM_RawSearchBaseOptions options,
            RT_CommonInterfaces.IStrings parameterNameTypePairs, TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback)
        {
            return vault.RawSearchValuesForTypedParameters(options, parameterNameTypePairs, IEDMS_SetHelper.ToHost(flags), callback);
        }
    }

    public static class IEDesignDataInterfaceHelper
    {
        /// <summary>
        /// The design data server's release manager (it shows vault items in the explorer and item views).
        /// </summary>
        public static Rt_EDesignData.IEDesignData_ReleaseManager GetState_ReleaseManager(Rt_EDesignData.IEDesignDataInterface designData)
        {
            return designData?.GetState_ReleaseManager();
        }
    }

    public static class IEDMS_TaskBaseExtHelper
    {
        /// <summary>
        /// The actions the current user may take on the task.
        /// </summary>
        public static TTaskUserActionTypeSet GetUserActionTypes(Rt_EDMS.IEDMS_TaskBaseExt task)
        {
            var packed = task.GetUserActionTypes();
            var values = packed.RawData == null ? new Rt_EDMS.TTaskUserActionType[0] : Basic.SetConverter<Rt_EDMS.TTaskUserActionType>.ByteArrayToSet(packed.RawData);
            return new TTaskUserActionTypeSet(values.Select(v => (TTaskUserActionType)Enum.Parse(typeof(TTaskUserActionType), v.ToString())).ToArray());
        }
    }

    public static class IEDMS_SetHelper
    {
        /// <summary>
        /// The SDK's flag set as the host's packed set; members are matched by name.
        /// </summary>
        public static Rt_EDMS.TEDMS_VaultFlags ToHost(TEDMS_VaultFlagSet flags)
        {
            return new Rt_EDMS.TEDMS_VaultFlags((flags ?? new TEDMS_VaultFlagSet()).Select(f => (Rt_EDMS.TEDMS_VaultFlag)Enum.Parse(typeof(Rt_EDMS.TEDMS_VaultFlag), f.ToString())).ToArray());
        }
    }
}

namespace DXP
{
    public static class IEDMS_DXPServerManagerHelper
    {
        public static Rt_EDMS.IEDMS_DiscoveryServiceManager GetDiscoveryService(Rt_EDMS.IEDMS_DXPServerManager manager) => manager?.GetDiscoveryService();
    }

    /// <summary>
    /// Type and code of a notification; a notification that is not typed has neither.
    /// </summary>
    public static class NotificationExtensions
    {
        public static string GetNotificationType(this RT_ClientServerInterface.INotification notification)
        {
            return (notification as RT_ClientServerInterface.ITypedNotification)?.GetNotificationType() ?? string.Empty;
        }

        public static int GetNotificationCode(this RT_ClientServerInterface.INotification notification)
        {
            return (notification as RT_ClientServerInterface.ITypedNotification)?.GetNotificationCode() ?? -1;
        }
    }

    /// <summary>
    /// Notification codes by the names the C# plug-ins use.
    /// </summary>
    public static class CSCommandConsts
    {
        public const int NTFYdwFileOpenDocument = NotificationCode.DocumentNotificationCode.DocumentOpening;
        public const int NTFYdwBeginDestroyDocument = NotificationCode.DocumentNotificationCode.DocumentClosing;
        public const int NTFYdwFileClosingProject = NotificationCode.DocumentNotificationCode.ProjectClosing;
        // System codes of the host's view events.
        public const int dxpWaitingForFirstView = 200;
        public const int dxpViewContextChanged = 201;
    }
}

namespace DXP
{
    public static class IEDMS_SearchTemplatesServiceHelper
    {
        public static Rt_EDMS.IEDMS_SearchTemplateHead CreateSearchTemplateHead(Rt_EDMS.IEDMS_SearchTemplatesService service) => service.CreateSearchTemplateHead();

        public static Rt_EDMS.IEDMS_SearchTemplate CreateSearchTemplate(Rt_EDMS.IEDMS_SearchTemplatesService service) => service.CreateSearchTemplate();
    }

    public static class IEDMS_SearchTemplateHelper
    {
        public static Rt_EDMS.IEDMS_SearchTemplateHead GetHead(Rt_EDMS.IEDMS_SearchTemplate template) => template?.GetHead();
    }

    public static class IEDM_AsyncRawSearchValuesForTypedParametersResultHelper
    {
        public static Rt_EDMS.IEDM_RawSearchValuesForTypedParametersResult GetResult(Rt_EDMS.IEDM_AsyncRawSearchValuesForTypedParametersResult result) => result?.GetResult();
    }
}
