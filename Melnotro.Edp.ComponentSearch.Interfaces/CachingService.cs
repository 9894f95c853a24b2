using System;
using System.Collections.Generic;
using Rt_EDMS;

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    /// <summary>
    /// Makes clients over the panel's local cache of a server's data.
    /// </summary>
    public interface IVaultCachingClientFactory
    {
        bool Create(string serverGuid, out IVaultCachingClientUlb client);
    }

    /// <summary>
    /// Cached server data handed to the host as its vault interfaces.
    /// </summary>
    public interface IVaultCachingClientUlb : IDisposable
    {
        string GetServerName();

        IULB_ItemRevision GetItemRevisionUlb(string guid);

        IEnumerable<IULB_ItemRevisionLink> GetItemRevisionLinksUlb(string parentItemRevisionGuid);

        IULB_LifeCycleState GetLifeCycleStateUlb(string lifeCycleStateGuid);

        IULB_Folder GetFolderUlb(string folderGuid);

        string GetRevisionFolderPath(string revisionGuid);
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.CachingService
{
    /// <summary>
    /// The panel's cache files on disk.
    /// </summary>
    public interface IDbCachingManager
    {
        void ClearAll();

        long GetAllSize();
    }
}
