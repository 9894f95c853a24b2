/*
 * Declares the COM view of one supplier part offer: supplier and manufacturer identity, prices by
 * quantity, stock, availability, parameters and documents. ISupplierSourceRelationship2 and 3 have
 * their own IIDs and do not derive from it. A client reaches them by casting an object, which
 * performs a QueryInterface, and the cast fails when the object does not implement them. Strings
 * come back as BSTRs, which the interop marshaler converts to managed strings and then frees.
 */
using System;
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;
using RT_Supplier;
using RT_CommonInterfaces;

namespace RT_Supplier
{
    [ComVisible(true)]
    [Guid("C127246C-2348-4F30-AE94-88E180FA43CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSourceRelationship : ISourceRelationship
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupplierName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupplierSource();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupplierPartNumber();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ManufacturerName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ManufacturerPartNumber();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RoHS();

        /// <summary>
        /// Collections appear as a count method plus getters that take an int position. Here that
        /// is the supporting document ids; unit prices, parameters and availability follow the same
        /// form.
        /// </summary>
        int GetState_SupportingDocumentsIdsCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupportingDocumentIdAt(int argi);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ProviderName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ProviderGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PartId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupplierPartNumberAlias();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Category();

        int GetState_UnitPriceCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UnitPrice(int argI);

        int GetState_BreakQuantity(int argI);

        /// <summary>
        /// Takes a quantity rather than a position, unlike GetState_UnitPrice and
        /// GetState_BreakQuantity above it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UnitPriceForQuantity(int argQuantity);

        int GetState_QuantityInStock();

        int GetState_ParametersCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IItemParameter GetState_ParameterAt(int argI);

        /// <summary>
        /// Looks a parameter up by name instead of by position. The managed string is marshaled to
        /// a BSTR for the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IItemParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ProductPhotoURL();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Currency();

        int GetState_AvailabilityCount();

        int GetState_AvailabilityQuantity(int argI);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AvailabilityLeadTime(int argI);

        /// <summary>
        /// Returns a raw pointer-sized value, not an interface, so the marshaler does no reference
        /// counting on it.
        /// </summary>
        IntPtr I_ObjectAddress();
    }

    [ComVisible(true)]
    [Guid("D8611B38-0681-43D9-897E-DBEBC9C8B054")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSourceRelationship2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LastUpdated();
    }
    [ComVisible(true)]
    [Guid("C43970AA-3A76-491D-B437-0FFA66A2F455")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSourceRelationship3
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LifeCycleStatus();

        /// <summary>
        /// Returns the byte-based enum from Supplier_Declares, which crosses the interface as a
        /// single byte.
        /// </summary>
        TSupplierLifecycleStatusID GetState_LifeCycleStatusID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LifeCycleStatusName();

        /// <summary>
        /// Returns a double, unlike the BSTR that GetState_LastUpdated in
        /// ISupplierSourceRelationship2 returns.
        /// </summary>
        double GetState_GetLastUpdatedAt();

        [return: MarshalAs(UnmanagedType.Interface)]
        IStrings GetState_ManufacturerAliases();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SupplierURL();
    }
}
