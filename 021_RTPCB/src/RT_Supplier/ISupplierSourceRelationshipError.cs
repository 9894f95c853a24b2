/*
 * Redeclares with new every member of ISupplierSourceRelationship, in the same order, then appends
 * GetState_ErrorCode. The redeclaration is needed because .NET COM interop builds a derived
 * interface's vtable only from the members that interface itself declares. Without it,
 * GetState_ErrorCode would sit directly after IUnknown and callers would land in the wrong slots.
 */
using System;
using System.Runtime.InteropServices;
using Rt_MelnotroLibrary;
using RT_Supplier;

namespace RT_Supplier
{
    [ComVisible(true)]
    [Guid("C27E2B72-9645-4944-8DA2-F7EA6593ED80")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSourceRelationshipError : ISupplierSourceRelationship
    {
        /// <summary>
        /// This list must match the base interface member for member, marshaling attributes
        /// included. The vtable prefix then lines up, so a pointer to this interface also works
        /// where the base layout is expected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_SupplierName();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_SupplierSource();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_SupplierPartNumber();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ManufacturerName();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ManufacturerPartNumber();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_RoHS();

        new int GetState_SupportingDocumentsIdsCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_SupportingDocumentIdAt(int argi);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ProviderName();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ProviderGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_PartId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_SupplierPartNumberAlias();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Description();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Category();

        new int GetState_UnitPriceCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UnitPrice(int argI);

        new int GetState_BreakQuantity(int argI);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_UnitPriceForQuantity(int argQuantity);

        new int GetState_QuantityInStock();

        new int GetState_ParametersCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IItemParameter GetState_ParameterAt(int argI);

        [return: MarshalAs(UnmanagedType.Interface)]
        new IItemParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_ProductPhotoURL();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_Currency();

        new int GetState_AvailabilityCount();

        new int GetState_AvailabilityQuantity(int argI);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetState_AvailabilityLeadTime(int argI);

        new IntPtr I_ObjectAddress();

        /// <summary>
        /// The only member added here. It sits after I_ObjectAddress, in the first slot past the
        /// base layout.
        /// </summary>
        int GetState_ErrorCode();
    }
}
