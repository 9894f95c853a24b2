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

        public static Rt_EDMS.IULB_LifeCycleDefinitionsResult GetLifeCycleDefinitionsByGUID(this Rt_EDMS.IEDMS_Vault vault, string guids, TEDMS_VaultFlagSet flags,
            Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context = null)
        {
            return vault.GetLifeCycleDefinitionsByGUID(guids, IEDMS_SetHelper.ToHost(flags), callback, context);
        }

        public static Rt_EDMS.IULB_RevisionNamingSchemesResult GetRevisionNamingSchemesByGUID(this Rt_EDMS.IEDMS_Vault vault, string guids, TEDMS_VaultFlagSet flags,
            Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context = null)
        {
            return vault.GetRevisionNamingSchemesByGUID(guids, IEDMS_SetHelper.ToHost(flags), callback, context);
        }

        /// <summary>Deletes the '|'-separated revisions (waits for the vault).</summary>
        public static Rt_EDMS.IEDM_AsyncBasicResult DeleteItemRevisions(this Rt_EDMS.IEDMS_Vault vault, string itemRevisionGuids, TEDMS_VaultFlagSet flags)
        {
            return vault.DeleteItemRevisions(itemRevisionGuids, IEDMS_SetHelper.ToHost(flags), null, null);
        }

        /// <summary>Adds the life cycle state changes of the list (waits for the vault).</summary>
        public static Rt_EDMS.IULB_LifeCycleStateChangesResult AddLifeCycleStateChanges(this Rt_EDMS.IEDMS_Vault vault, rt_basic.IInterfaceList stateChanges, TEDMS_VaultFlagSet flags)
        {
            return vault.AddLifeCycleStateChanges(stateChanges, IEDMS_SetHelper.ToHost(flags), null, null);
        }

        public static Rt_EDMS.IULB_Item ItemByGUID(Rt_EDMS.IEDMS_Vault vault, string guid) => vault?.ItemByGUID(guid);

        /// <summary>The BOM tree under the '|'-separated revisions, maxLevels deep.</summary>
        public static Rt_EDMS.IULB_ItemRevisionNodesResult GetBOMHierarchy(Rt_EDMS.IEDMS_Vault vault, string itemRevisionGuids, int maxLevels,
            TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context)
        {
            return vault.GetBOMHierarchy(itemRevisionGuids, maxLevels, IEDMS_SetHelper.ToHost(flags), callback, context);
        }

        /// <summary>The links whose parent (or child) items are among the '|'-separated GUIDs given.</summary>
        public static Rt_EDMS.IULB_ItemLinksResult GetItemLinks(Rt_EDMS.IEDMS_Vault vault, string parentItemGuids, string childItemGuids,
            TEDMS_VaultFlagSet flags, Rt_EDMS.IEDM_AsyncCallback callback, Rt_EDMS.IEDM_AsyncContext context)
        {
            return vault.GetItemLinks(parentItemGuids, childItemGuids, IEDMS_SetHelper.ToHost(flags), callback, context);
        }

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

        /// <summary>
        /// The first file (by name) with that extension among the revision's cached files of that type;
        /// no success when the cache has no such file.
        /// </summary>
        public static Rt_EDMS.IEDM_FileResult FindFirstFilePath(Rt_EDMS.IEDMS_VaultFileCache cache, Rt_EDMS.IEDMS_Vault vault, Rt_EDMS.IULB_ItemRevision revision,
            Rt_EDMS.TULB_ReleasedFileType fileType, string extension)
        {
            var cached = cache?.GetItemRevisionCachedFilesPath(vault, revision, fileType);
            if (cached == null || !cached.GetSuccess())
            {
                return new FileResult(null, "The revision has no cached files of type " + fileType);
            }
            var path = cached.GetFilePath();
            if (System.IO.File.Exists(path))
            {
                return string.Equals(System.IO.Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase)
                    ? new FileResult(path, string.Empty)
                    : new FileResult(null, "No " + extension + " file");
            }
            var first = System.IO.Directory.Exists(path)
                ? System.IO.Directory.GetFiles(path, "*" + extension).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault()
                : null;
            return new FileResult(first, first == null ? "No " + extension + " file in " + path : string.Empty);
        }

        private sealed class FileResult : Rt_EDMS.IEDM_FileResult
        {
            private string filePath;
            private string message;

            public FileResult(string filePath, string message)
            {
                this.filePath = filePath;
                this.message = message;
            }

            public string GetFilePath() => filePath ?? string.Empty;
            public string GetMessage() => message;
            public bool GetSuccess() => filePath != null;
            public Rt_EDMS.IEDM_Object Replicate() => new FileResult(filePath, message);

            public void CopyTo(Rt_EDMS.IEDM_Object argObject)
            {
                if (argObject is FileResult target)
                {
                    target.filePath = filePath;
                    target.message = message;
                }
            }
        }
    }

    public static class IEDM_ObjectHelper
    {
        public static Rt_EDMS.IEDM_Object Replicate(Rt_EDMS.IEDM_Object obj) => obj?.Replicate();
    }

    public static class IEDMS_TaskUserActionListHelper
    {
        public static Rt_EDMS.IEDMS_TaskUserAction GetAction(Rt_EDMS.IEDMS_TaskUserActionList list, int index) => list?.Get(index) as Rt_EDMS.IEDMS_TaskUserAction;
    }

    public static class IEDM_AsyncResultHelper
    {
        public static Rt_EDMS.IEDM_AsyncContext GetContext(Rt_EDMS.IEDM_AsyncResult result) => result?.GetContext();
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
