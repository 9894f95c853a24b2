/*
 * Contract for finding projects, documents and vaults by GUID or id. The static EdpHelper class
 * offers project and document lookups with matching signatures.
 */
using RT_Workspace;
using System.Collections.Generic;

namespace Melnotro.Comments.Contracts
{
    /// <summary>
    /// A helper interface for the managed EDP API
    /// </summary>
    public interface IEdpHelper
    {
        IDocument FindDocument(string managedProjectGuid, string documentUniqueId);
        IDocumentInfo GetDocumentInfo(string documentUniqueId);
        IProject GetProjectByManagedProjectGuid(string managedProjectGuid);
        Rt_EDMS.IEDMS_Vault GetInstalledVaultByGUID(string vaultGuid);
        IEnumerable<string> GetProjectDocumentsIDs(string managedProjectGuid);
        IDictionary<string, System.Tuple<string, int>> GetProjectDocumentsOrdered(string managedProjectGuid);
    }
}
