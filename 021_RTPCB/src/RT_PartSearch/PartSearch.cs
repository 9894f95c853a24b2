/*
 * Declares the COM surface for part search: a server object hands out a manager. The manager
 * browses and edits supplier links, selects manufacturer parts, creates or edits an entry keyed by
 * vault, item and revision GUID strings, runs batch lookups over a list of schematic components,
 * and starts a search. Every string crosses as a BSTR and every bool result as one byte.
 */
namespace RT_PartSearch
{
    using RT_SafeInterfaceList;
    using RT_SupplyChain;
    using Rt_Schematic;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("8B37C597-98BF-421C-91DD-FC05182F79F2")]
    public interface IPartSearchManager
    {
        /// <summary>
        /// PreserveSig is not set, so each method is called through an HRESULT-returning slot whose
        /// trailing out parameter becomes the C# return value. A failing HRESULT reaches the caller
        /// as an exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierPartsCollection BrowseSupplierLinks([MarshalAs(UnmanagedType.BStr)] string argSuggestedKeywords);
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditSupplierLinks([MarshalAs(UnmanagedType.Interface)] ISch_Component argSchComponent);
        [return: MarshalAs(UnmanagedType.Interface)]
        IManufacturerPart SelectPart();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CreateOrEditPcl([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argItemGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        [return: MarshalAs(UnmanagedType.Interface)]
        IManufacturerPartsCollection GetSelectedParts();
        /// <summary>
        /// The callee allocates the out BSTR, and the marshaler turns it into a managed string and
        /// frees the native copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditSupplierLinksDB([MarshalAs(UnmanagedType.BStr)] string argParametersIn, [MarshalAs(UnmanagedType.BStr)] out string argParametersOut);
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentSupplierPartsDictionary BatchGetSupplierLinksForManagedComponents([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argSchComponents);
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentManufacturerPartsDictionary BatchGetManufacturerPartsForManagedComponents([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argSchComponents);
        void Search([MarshalAs(UnmanagedType.BStr)] string argSearchString);
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CA8B9A3A-455B-4191-A7A4-692428C3479E")]
    public interface IPartSearchServer
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPartSearchManager GetPartSearchManager();
    }
}
