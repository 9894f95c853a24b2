using System;
using System.Runtime.InteropServices;

// Host types of RT_LibraryInterface that the parts refer to; members are those the code calls.
namespace RT_LibraryInterface
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryInterface
    {
        void FindComponentAndModelLibraryPath(RT_Library.TLibIdentifierKind argValue0, [MarshalAs(UnmanagedType.BStr)] string argLibReferenceOrVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argLibRevIdOrRevGuid, [MarshalAs(UnmanagedType.BStr)] string argValue3, [MarshalAs(UnmanagedType.BStr)] string argValue4, [MarshalAs(UnmanagedType.BStr)] string argValue5, [MarshalAs(UnmanagedType.BStr)] out string argFoundIn, [MarshalAs(UnmanagedType.BStr)] out string argEmpty);
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindComponentDisplayPath(RT_Library.TLibIdentifierKind argValue0, [MarshalAs(UnmanagedType.BStr)] string argValue1, [MarshalAs(UnmanagedType.BStr)] string argValue2);
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindComponentLibraryPath(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId);
        [return: MarshalAs(UnmanagedType.I1)]
        bool FindComponentSymbol(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] string argLibIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemID, [MarshalAs(UnmanagedType.BStr)] out string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] out string argLibraryItemName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool FindLibraryInformation(RT_Library.TLibIdentifierKind argELibIdentifierKindIntegratedLibrary, [MarshalAs(UnmanagedType.BStr)] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId, [MarshalAs(UnmanagedType.BStr)] out string argLibSourcePath, [MarshalAs(UnmanagedType.BStr)] out string argDbtableName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string FindModelLibraryPath(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId, [MarshalAs(UnmanagedType.BStr)] string argModelName, [MarshalAs(UnmanagedType.BStr)] string argModelType);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComponentPlacementParameters(RT_Library.TLibIdentifierKind argULB_LID_ITEM_REVISION, [MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGenericComponentPlacementParameters([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argValue1, [MarshalAs(UnmanagedType.BStr)] string argValue2, [MarshalAs(UnmanagedType.BStr)] string argValue3, [MarshalAs(UnmanagedType.BStr)] string argValue4);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParametersForPlaceSimModelIntoSchematic([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argValue1, Rt_EDMS.IULB_ItemRevision argValue2, [MarshalAs(UnmanagedType.I1)] bool argValue3, [MarshalAs(UnmanagedType.BStr)] string argValue4);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PlaceGenericComponentIntoSchematic(object argVaultGuid, object argItemGuid, object argRevisionGuid, object argRevisionGuid_, [MarshalAs(UnmanagedType.BStr)] string argTemplateItemGuid, [MarshalAs(UnmanagedType.BStr)] string argProperties);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PlaceHWPartIntoPCB(object argVaultGuid, object argItemGuid, object argRevisionGuid);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PlaceOfflineHWPartIntoDocumentWithParams(object argServerGuid, object argServerName, Rt_EDMS.IULB_ItemRevision argRevision, object argChildRevisions, object argChildItemRevisionLinks, object argConfigVisibilityFolder, int argSymbolPartIndex, object argFootprintGuid, [MarshalAs(UnmanagedType.BStr)] string argInfo);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PlaceSimModelIntoSchematic(object argServerGuid, object argServerName, object argModelRevision, object argIsOfflineMode, [MarshalAs(UnmanagedType.BStr)] string argInfo);
        [return: MarshalAs(UnmanagedType.I1)]
        bool BrowseSymbol(RT_Library.TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDesignItemID, [MarshalAs(UnmanagedType.BStr)] out string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] out string argLibraryName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOfflineComponentPlacementParameters([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argVaultHrid, Rt_EDMS.IULB_ItemRevision argRevision, RT_CommonInterfaces.IInterfaces argChildRevisions, RT_CommonInterfaces.IInterfaces argChildItemRevisionLinks, Rt_EDMS.IULB_Folder argConfigVisibilityFolder, int argSymbolPartIndex, [MarshalAs(UnmanagedType.BStr)] string argFootprintGuid);
    }
}
