/*
 * Contract for reading component data from a vault through a VaultClient: revision details, child
 * links, lifecycle states, folders, item links, model previews, datasheet paths and component
 * templates. Each call that reaches the vault takes the client as an argument, so the caller picks
 * the vault and session per call. A lifecycle state list fetched once can be passed into the
 * revision info, preview and color methods instead of being fetched again. Templates come either
 * straight from known revisions, or by first searching for descriptors and then downloading the
 * templates they name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.AFS.ComponentTemplates;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.Search.Common.AFS
{
    public interface IAfsComponentService
    {
        Task<ComponentDetails> GetRevisionDetailsAsync(VaultClient vaultClient, string revisionGuid);
        Task<ALU_ItemRevision> GetRevisionAsync(VaultClient vaultClient, string revisionGuid);
        /// <summary>
        /// Each tuple pairs a child link with the revision it points to.
        /// </summary>
        Task<List<(ALU_ItemRevisionLink Link, ALU_ItemRevision Revision)>> GetChildRevisionLinksWithRevisionsAsync(VaultClient vaultClient, string revisionGuid);
        Task<_ALU_LifeCycleStateList> GetLifecycleStatesAsync(VaultClient vaultClient);
        Task<ALU_Folder> GetFolderForPlacementAsync(VaultClient vaultClient, string folderGuid);
        Task<VaultItemLinkList> GetItemLinksAsync(VaultClient vaultClient, string itemGuid);
        RevisionInfoDto GetRevisionInfo(VaultClient vaultClient, ALU_ItemRevision revision, _ALU_LifeCycleStateList lifeCycleStates);
        List<SchPreview> GetSymbols(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates);
        /// <summary>
        /// Footprints take each revision together with an extra string, unlike the other preview
        /// methods, which take plain revisions.
        /// </summary>
        List<PcbPreview> GetFootprints(VaultClient vaultClient, List<(ALU_ItemRevision Revision, string Data)> revisionsEx, _ALU_LifeCycleStateList lifeCycleStates);
        List<SimPreview> GetSimulations(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates);
        List<OtherModel> GetOtherPreviews(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates);
        /// <summary>
        /// Works from a server GUID and revision GUID alone, without a client.
        /// </summary>
        bool IsRevisionFileCacheExists(string serverGuid, string revisionGuid);
        Task<string> GetDataSheetPathAsync(VaultClient vaultClient, string itemGuid, string dataSheetFileName);
        /// <summary>
        /// Synchronous form of GetLifecycleStatesAsync, with the same result type.
        /// </summary>
        _ALU_LifeCycleStateList GetLifecycleStates(VaultClient vaultClient);
        uint GetRevisionLifecycleStateColor(_ALU_LifeCycleStateList lifeCycleStates, string lifeCycleStateGuid);        
        Task<IList<ComponentTemplate>> GetComponentTemplatesInfoAsync(VaultClient client, IEnumerable<ALU_ItemRevision> itemRevisions);
        Task<string> GetTemplateFileContent(VaultClient vaultClient, ALU_ItemRevision itemRevision);
        Task<IList<ComponentTemplateDescriptor>> SearchComponentTemplateGuidsAsync(VaultClient vaultClient);
        Task<IList<ComponentTemplate>> DownloadComponentTemplatesAsync(VaultClient client, IEnumerable<ComponentTemplateDescriptor> descriptors);

        Task<ALU_Folder> GetFolderAsync(VaultClient vaultClient, string folderGuid);
    }
}
