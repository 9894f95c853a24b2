using System;
using System.Runtime.InteropServices;

// Host types of RT_ComponentSearch that the parts refer to; fields are those the code reads.
namespace RT_ComponentSearch
{
    /// <summary>
    /// The component chosen in a component search: a vault (managed) component or a library one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TComponentSearchResult
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool IsManaged;
        public TLibraryComponentResult LibraryComponent;
        public TManagedComponentResult ManagedComponent;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TLibraryComponentResult
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string LibraryIdentifier;
        [MarshalAs(UnmanagedType.BStr)]
        public string DesignItemID;
        [MarshalAs(UnmanagedType.BStr)]
        public string FootprintName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TManagedComponentResult
    {
        [MarshalAs(UnmanagedType.Interface)]
        public Rt_EDMS.IULB_ItemRevision ItemRevision;
        [MarshalAs(UnmanagedType.BStr)]
        public string VaultGUID;
        [MarshalAs(UnmanagedType.BStr)]
        public string VaultHRID;
        [MarshalAs(UnmanagedType.BStr)]
        public string FootprintName;
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentSearch
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySelectComponentToReplace(ManagedComponentIdentifier argSourceComponent, out RT_ComponentSearch.TComponentSearchResult argDestComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySelectGenericComponentToReplace(TGenericComponentSearchInfo argSearchInfo, out RT_ComponentSearch.TComponentSearchResult argDestComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySelectLibraryComponentToReplace(LibraryComponentIdentifier argSourceComponent, out RT_ComponentSearch.TComponentSearchResult argDestComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySelectModel([MarshalAs(UnmanagedType.BStr)] string argModelType, out ModelIdentifier argDestComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySelectSimModel([MarshalAs(UnmanagedType.BStr)] string argDefaultLibraryName, [MarshalAs(UnmanagedType.I1)] bool argUseGenericModelsLibrary, out TModelInfo argDestModel);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentSearchCache
    {
        Rt_EDMS.IULB_ItemRevision GetItemRevision([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUID);
        RT_CommonInterfaces.IInterfaces GetItemRevisionLinkList([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argParentItemRevisionGUID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionFolderPath([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUID);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetVaultInfo([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] out string argVaultHRID);
    }

    /// <summary>
    /// A vault (managed) component: vault, item and revision GUIDs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ManagedComponentIdentifier
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string VaultGUID;
        [MarshalAs(UnmanagedType.BStr)]
        public string ItemGUID;
        [MarshalAs(UnmanagedType.BStr)]
        public string RevisionGUID;
    }

    /// <summary>
    /// A library component: the library it comes from and its design item id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LibraryComponentIdentifier
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string LibraryIdentifier;
        [MarshalAs(UnmanagedType.BStr)]
        public string DesignItemID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TGenericComponentSearchInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string AppliedFilters;
        [MarshalAs(UnmanagedType.BStr)]
        public string Keyword;
        [MarshalAs(UnmanagedType.BStr)]
        public string ComponentType;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ModelIdentifier
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string RevisionGUID;
        [MarshalAs(UnmanagedType.BStr)]
        public string VaultGUID;
        [MarshalAs(UnmanagedType.BStr)]
        public string ItemGUID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TModelInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string LibraryPath;
        [MarshalAs(UnmanagedType.BStr)]
        public string DesignItemID;
    }
}
