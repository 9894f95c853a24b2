using Rt_EDesignData;
using Rt_EDMS;
using rt_basic;
using RT_ClientServerInterface;
using RT_Workspace;
using System;
using System.Runtime.InteropServices;

namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    #region IFolderReleaser
    /// <summary>
    /// Defines a Folder Releaser
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true), Guid("DBFBCE5C-3DFB-46FB-B4D1-41193FE05506")]
    public interface IFolderReleaser
    {
        /// <summary>
        /// Gets content type guid by doc kind
        /// </summary>
        string ContentTypeGUIDByDocKind(string ADocKind);

        /// <summary>
        /// Releases a folder
        /// </summary>
        void ReleaseFolder();

        /// <summary>
        /// Releases a library
        /// </summary>
        void ReleaseLibrary(string ADocumentPath, ref bool AWasChanged);

        /// <summary>
        /// Releases a library
        /// </summary>
        /// <param name="ADocumentPath">Document path</param>
        void ReleaseLibrary(string ADocumentPath);

        /// <summary>
        /// Releases single item
        /// </summary>
        string ReleaseSingleItem(string AParameters, string ADocumentPath);

        /// <summary>
        /// External migration tool manager
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object ExternalMigrationToolManager();

        /// <summary>
        /// Creates a release document as an interface
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object CreateReleaseDocument(
          string AReleaseDocumentKind,
          [In] [MarshalAs(UnmanagedType.Interface)] IReleaseManager AReleaseManager,
          [In] [MarshalAs(UnmanagedType.Interface)] object AReleaseFolder,
          string ADocumentPath);

        /// <summary>
        /// Creates a Release Library Ext
        /// </summary>
        bool ReleaseLibraryExt(string ADocumentPath, ref string AParameters);

        /// <summary>
        /// Creates a release library silent
        /// </summary>
        bool ReleaseLibrarySilent(
          [In] [MarshalAs(UnmanagedType.Interface)] IEDMS_Vault AVault,
          string ADocumentPath,
          string ATargetFolderGUID,
          string ADocumentKind,
          string AItemNamingScheme,
          string ALifeCycleDefinitionGUID,
          string ARevisionNamingSchemeGUID,
          [MarshalAs(UnmanagedType.Interface)] out IInterfaceList AReleaseResult);

        /// <summary>
        /// Creates a script preparer
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object CreateScriptPreparer(string AReleaseDocumentKind, string ADocumentPath);

        /// <summary>
        /// Prepares a script
        /// </summary>
        bool PrepareScript([In] [MarshalAs(UnmanagedType.Interface)] IScriptDirective ADirective, string ADocumentPath, string ADocumentKind, [In] [MarshalAs(UnmanagedType.Interface)] IEDM_Script AScript, ref string AErrMsg);

        /// <summary>
        /// Releases entity list
        /// </summary>
        bool ReleaseEntityList(
          [In] [MarshalAs(UnmanagedType.Interface)] IEDMS_Vault AVault,
          [In] [MarshalAs(UnmanagedType.Interface)] IInterfaceList AEntityDataList,
          string AEntityKind,
          string ALifeCycleDefinitionGUID,
          string ARevisionNamingSchemeGUID,
          [MarshalAs(UnmanagedType.Interface)] out IInterfaceList AReleaseResult);
    }
    #endregion

}
