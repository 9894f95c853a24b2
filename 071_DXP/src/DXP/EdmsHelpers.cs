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
        /// <summary>A new (unsaved) folder object of the vault.</summary>
        public static Rt_EDMS.IULB_Folder CreateFolder(Rt_EDMS.IEDMS_Vault vault) => vault.CreateFolder();

        /// <summary>The revisions of the items a result holds.</summary>
        public static System.Collections.Generic.IEnumerable<Rt_EDMS.IULB_ItemRevision> AsEnumerableRevisions(this Rt_EDMS.IULB_ItemsResult result)
        {
            var revisions = result?.GetItemRevisions();
            for (int i = 0, count = revisions?.GetCount() ?? 0; i < count; i++)
            {
                if (revisions.Get(i) is Rt_EDMS.IULB_ItemRevision revision)
                {
                    yield return revision;
                }
            }
        }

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

        public static Rt_EDMS.IEDM_AsyncContext CreateAsyncContext(Rt_EDMS.IEDMS_Vault vault) => vault?.CreateAsyncContext();

        /// <summary>The revision of that GUID as the vault holds it; null when there is none.</summary>
        public static Rt_EDMS.IULB_ItemRevision ItemRevisionByGUID(Rt_EDMS.IEDMS_Vault vault, string guid) => vault?.ItemRevisionByGUID(guid);

        /// <summary>The items (and, as the options ask, their revisions) of the '|'-separated GUIDs.</summary>
        public static Rt_EDMS.IULB_ItemsResult GetItemsByGUID(this Rt_EDMS.IEDMS_Vault vault, string itemGuids, TEDMS_GetOptionSet options,
            TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback = null, Rt_EDMS.IEDM_AsyncContext context = null)
        {
            return vault.GetItemsByGUID(itemGuids, IEDMS_SetHelper.ToHost(options), IEDMS_SetHelper.ToHost(flags), callback, context);
        }

        public static Rt_EDMS.IULB_ItemRevisionsResult GetItemRevisionsByGUID(this Rt_EDMS.IEDMS_Vault vault, string itemRevisionGuids,
            TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback = null, Rt_EDMS.IEDM_AsyncContext context = null)
        {
            return vault.GetItemRevisionsByGUID(itemRevisionGuids, IEDMS_SetHelper.ToHost(flags), callback, context);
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

    public static class IEDMS_VaultFileCacheHelper
    {
        /// <summary>Asks the vault file cache for the revision's files (downloaded into the cache when missing).</summary>
        public static Rt_EDMS.IEDM_AsyncFileResult GetCachedFilesForItemRevision(Rt_EDMS.IEDMS_VaultFileCache cache, Rt_EDMS.IEDMS_Vault vault, string itemRevisionGuid,
            TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context)
        {
            return cache?.GetCachedFilesForItemRevision(vault, itemRevisionGuid, IEDMS_SetHelper.ToHost(flags), callback, context);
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

        /// <summary>
        /// The SDK's get options as the host's packed set: all revisions for defined_GetOptionRevisions,
        /// the effective (latest) revision for the latest-revision names, the others by name.
        /// </summary>
        public static Rt_EDMS.TEDMS_GetOptions ToHost(TEDMS_GetOptionSet options)
        {
            return new Rt_EDMS.TEDMS_GetOptions((options ?? new TEDMS_GetOptionSet()).Select(o =>
            {
                switch (o)
                {
                    case TEDMS_GetOption.defined_GetOptionRevisions:
                        return Rt_EDMS.TEDMS_GetOption.eGetOption_GetAllItemRevisions;
                    case TEDMS_GetOption.eGetOption_LatestRevision:
                    case TEDMS_GetOption.F_lb_LatestRevision:
                        return Rt_EDMS.TEDMS_GetOption.eGetOption_GetEffectiveItemRevision;
                    default:
                        return (Rt_EDMS.TEDMS_GetOption)Enum.Parse(typeof(Rt_EDMS.TEDMS_GetOption), o.ToString());
                }
            }).Distinct().ToArray());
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
