/*
 * Declares the byte-based enums and delegate types that the supplier interfaces share.
 */
using System.Runtime.InteropServices;
using RT_Supplier;
using RT_CommonInterfaces;

namespace RT_Supplier
{
    /// <summary>
    /// Members take the values 0 to 6 in declaration order, and the byte base keeps each value one
    /// byte wide across interop.
    /// </summary>
    public enum TSupplierSearchFilter : byte
    {
        eFilter_InStock,
        eFilter_RoHSCompliant,
        eFilter_LeadFree,
        eFilter_PrototypeQuantities,
        eFilter_CutTape,
        eFilter_TopSellers,
        eFilter_NoSpecialOrderItems
    }

    public enum TSupplierIncludeOption : byte
    {
        eInclude_Pricing,
        eInclude_Attributes,
        eInclude_Datasheets,
        eInclude_Aliases,
        eInclude_PartsWithoutSuppliers
    }

    public enum TSkipOption : byte
    {
        eSkipProducts,
        eSkipPricing,
        eSkipInventory,
        eSkipDatasheets,
        eSkipAttributes
    }

    public enum TSupplierLifecycleStatusID : byte
    {
        eLifecycleStatus_Unknown,
        eLifecycleStatus_New,
        eLifecycleStatus_Production,
        eLifecycleStatus_NRND,
        eLifecycleStatus_EOL,
        eLifecycleStatus_Obsolete,
        // Names the callers use for these members.
        tslsEOL = eLifecycleStatus_EOL,
        /// <summary>
        /// These three aliases take new values 6, 7 and 8 instead of pointing at existing members.
        /// So tslsNewProduct (6) does not equal eLifecycleStatus_New (1), while tslsEOL equals
        /// eLifecycleStatus_EOL (4).
        /// </summary>
        tslsNewProduct = 6,
        tslsNotRecForNewDesign = 7,
        tslsObsolete = eLifecycleStatus_Obsolete,
        tslsUnknown = eLifecycleStatus_Unknown,
        tslsVolumeProduction = 8,
    }

    /// <summary>
    /// Passed to unmanaged code, these delegates become function pointers. The return attributes
    /// choose BSTR or interface-pointer marshaling for the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    public delegate string TSupplierSource(int I);

    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate ISupplier TSupplierFactory(int I);

    public delegate int TSupplierBrandCount();
}
