/*
 * Exposes a set of version-control repositories to COM clients. A count and index-based getters
 * return each repository's GUID, name, path, repository type and provider type. Two lookups return
 * IVCSRepository by GUID or by index, and one call rebuilds the list.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("02364A4D-132B-4D41-AC00-ABC1E63F5F48")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDMS_VCSManager
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVCSRepositoryGUID([In] int argIndex);
        int GetVCSRepositoriesCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVCSRepositoryName([In] int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVCSRepositoryPath([In] int argIndex);
        /// <summary>
        /// The repository and provider types are RT_VcsInterfaces enums, marshaled as their
        /// underlying integer values.
        /// </summary>
        RT_VcsInterfaces.TRepositoryType GetVCSRepositoryType([In] int argIndex);
        RT_VcsInterfaces.TProviderType GetVCSProviderType([In] int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IVCSRepository GetVCSRepositoryByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IVCSRepository GetVCSRepositoryByIndex([In] int argIndex);
        void RefreshVCSRepositoryList();
    }
}
