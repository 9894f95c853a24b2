using System;
using System.Runtime.InteropServices;

// Host types of RT_SupplierManager that the parts refer to; members are those the code calls.
namespace RT_SupplierManager
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierSourceRelationshipList
    {
    }

    public enum TSourceRelationshipAttribute
    {
        sraSupplier,
        sraSupplierPartNumber,
        sraManufacturer,
        sraManufacturerPartNumber,
        sraDescription,
        sraCategory,
        sraStock,
        sraPricing,
        sraRoHS,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierManager
    {
        double ConvertCurrency(double argFromDouble, [MarshalAs(UnmanagedType.BStr)] string argSourceCurrency, [MarshalAs(UnmanagedType.BStr)] string argTargetCurrency);
        void FillCurrencyList(object argResult);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSuggestedKeywordParameter(int argI);
        int GetSuggestedKeywordParameterCount();
    }
}
