/*
 * Declares the COM contract, exposed as a plain IUnknown vtable, through which callers read and
 * change workspace preferences: template files and paths, file-ownership checks, library, recovery
 * and release folders, cross-select behaviour and highlighting. Most settings come as a Get method
 * with a matching Set method that takes one argValue, and the template-file members are keyed by a
 * document-kind string. Because the interface derives from IUnknown rather than IDispatch, native
 * callers bind by slot position. The order of the declarations below is therefore part of the
 * contract, and new members belong after ClearDefaultTemplateFiles.
 */
namespace RT_Workspace
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A COM visible interface into the Workspace Explorer wrapper.
    /// </summary>
    /// <remarks>
    /// The Workspace Explorer wrapper is undocumented, and is not intended for direct use.
    /// Please see the Melnotro Designer user documentation (Help files) for more information on using
    /// the Workspace Manager System API (WMS API).
    /// </remarks>
    /// <exclude/>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("C9C040C6-E5C1-4691-98AF-4017B26A500D")]
    public interface IWorkspacePreferences
        {
        /// <summary>
        /// The argDocKind string selects which document kind's template is returned.
        /// SetDefaultTemplateFile, the _NotExpanded pair and GetDefaultTemplateSource take the same
        /// key, so callers should pass the same kind string to each of them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]String GetDefaultTemplateFile([In][MarshalAs(UnmanagedType.BStr)] String argDocKind);
        /// <summary>
        /// Booleans here are marshalled as UnmanagedType.I1, a single byte, instead of the two-byte
        /// VARIANT_BOOL that COM interop uses by default. The native side must read and write one
        /// byte for every such return value and argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetFileOwnership_Enabled();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetFileOwnership_EnabledOutputDirectory();
        /// <summary>
        /// Warning levels are held separately for opening and saving, as
        /// RT_ClientServerInterface.TFileOwnershipWarningLevel values. Each has its own setter
        /// further down.
        /// </summary>
        RT_ClientServerInterface.TFileOwnershipWarningLevel GetFileOwnership_WarningLevelOpen();
        RT_ClientServerInterface.TFileOwnershipWarningLevel GetFileOwnership_WarningLevelSave();
        [return: MarshalAs(UnmanagedType.BStr)] String GetDefaultLibraryPath();
        [return: MarshalAs(UnmanagedType.BStr)] String GetDefaultRecoveryPath();
        THighlightMethodSet GetHighlightMethodSet();
        TWorkspaceObjectIdSet GetObjectsToDisplay();
        [return: MarshalAs(UnmanagedType.I1)] Boolean GetHighlightConnectedPowerParts();
        TCrossSelectZoomOption GetCrossSelectZoomOption();
        /// <summary>
        /// Setters sit between getters rather than in one block. Regrouping them would shift vtable
        /// slots and break binary callers.
        /// </summary>
        void SetDefaultTemplateFile([In][MarshalAs(UnmanagedType.BStr)] String argDocKind, [In][MarshalAs(UnmanagedType.BStr)] String argFileName);
        void SetFileOwnership_Enabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetFileOwnership_EnabledOutputDirectory([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetFileOwnership_WarningLevelOpen(RT_ClientServerInterface.TFileOwnershipWarningLevel argValue);
        void SetFileOwnership_WarningLevelSave(RT_ClientServerInterface.TFileOwnershipWarningLevel argValue);
        [return: MarshalAs(UnmanagedType.Interface)]IVariantOption GetVariantOption();
        [return: MarshalAs(UnmanagedType.BStr)]String GetTemplatePath_Sch();
        [return: MarshalAs(UnmanagedType.BStr)] String GetReleasesTemporaryFolder();
        [return: MarshalAs(UnmanagedType.I1)] Boolean GetReleasesTemporaryFolderCleanUp();
        void SetReleasesTemporaryFolder([In][MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetReleasesTemporaryFolderCleanUp([In][MarshalAs(UnmanagedType.I1)] Boolean argValue);
        [return: MarshalAs(UnmanagedType.BStr)] String GetDefaultDocumentPath();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectMode();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectMasking();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectZooming();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectReposition();
        void SetCrossSelectMode([MarshalAs(UnmanagedType.I1)]Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectFocusDocuments();
        void SetCrossSelectFocusDocuments([MarshalAs(UnmanagedType.I1)]Boolean argValue);
        void SetCrossSelectReposition([MarshalAs(UnmanagedType.I1)]Boolean argValue);
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectComponents();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectNets();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetCrossSelectPins();
        [return: MarshalAs(UnmanagedType.I1)]Boolean GetUseLeftRightSelection();
        void SetUseLeftRightSelection([MarshalAs(UnmanagedType.I1)]Boolean argValue);
        [return: MarshalAs(UnmanagedType.BStr)] String GetTemporaryReleaseSnapshotFolder();
        [return: MarshalAs(UnmanagedType.BStr)] String GetTemporaryReleaseOutputFolder();
        [return: MarshalAs(UnmanagedType.BStr)] String GetTemporaryReleaseBOMFolder();
        [return: MarshalAs(UnmanagedType.BStr)] String GetTemporaryReleaseCheckoutFolder();
        [return: MarshalAs(UnmanagedType.BStr)] String GetTemplatePath_NotExpanded();
        void SetTemplatePath_NotExpanded([In][MarshalAs(UnmanagedType.BStr)] String argValue);
        /// <summary>
        /// TTemplateSource has a Get and Set pair here, while the per-kind GetDefaultTemplateSource
        /// returns a string instead.
        /// </summary>
        TTemplateSource GetTemplateSource();
        void SetTemplateSource(TTemplateSource argValue);
        [return: MarshalAs(UnmanagedType.BStr)] String GetDefaultTemplateFile_NotExpanded([In] [MarshalAs(UnmanagedType.BStr)] String argDocKind);
        void SetDefaultTemplateFile_NotExpanded([In][MarshalAs(UnmanagedType.BStr)] String argDocKind, [In][MarshalAs(UnmanagedType.BStr)] String argPath);
        [return: MarshalAs(UnmanagedType.BStr)] String GetDefaultTemplateSource([In][MarshalAs(UnmanagedType.BStr)] String argDocKind);
        void ClearDefaultTemplateFiles();
        };
}
