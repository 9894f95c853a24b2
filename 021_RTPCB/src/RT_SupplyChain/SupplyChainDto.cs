using System.Runtime.InteropServices;
using RT_CommonInterfaces;
using Rt_MelnotroLibrary;

// The parts and supplier offers the part search plug-in (024) hands to the host, as its DtoImpl
// classes implement them.
namespace RT_SupplyChain
{
    public enum TPartProviderSourceType
    {
        psBrowser,
        psPartChoices,
        psComponent
    }

    /// <summary>
    /// Same numbers as the supply chain's ManufacturerLifecycleStatusId.
    /// </summary>
    public enum TManufacturerLifecycleStatusID : byte
    {
        mlsUnknown,
        mlsNew,
        mlsProduction,
        mlsNRND,
        mlsEOL,
        mlsObsolete,
        mlsLastTimeBuy
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartProviderInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        TPartProviderSourceType GetSourceType();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStock
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocation();
        int GetQuantity();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLeadTime();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValidDate();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IManufacturerPart
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetId();
        IPartProviderInfo GetProviderInfo();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetManufacturerName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetManufacturerPartNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIsRoHSCompliant();
        int GetDatasheetUrlsCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDatasheetUrlAt(int i);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetImageURL();
        TManufacturerLifecycleStatusID GetLifeCycleStatusID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLifeCycleStatusName();
        IStrings GetManufacturerAliases();
        int GetSPNCount();
        int GetParametersCount();
        IItemParameter GetParameterAt(int i);
        IItemParameter GetParameterByName([MarshalAs(UnmanagedType.BStr)] string name);
        int GetSupplierLinksCount();
        ISupplierPart GetSupplierLinkAt(int i);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierPart
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSupplierName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSupplierSource();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSupplierPartNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSupplierURL();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastUpdated();
        double GetLastUpdatedAt();
        int GetAvailableQuantity();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrency();
        int GetUnitPriceCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUnitPrice(int i);
        int GetBreakQuantity(int i);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUnitPriceForQuantity(int quantity);
        int GetStocksCount();
        IStock GetStock(int i);
        IManufacturerPart GetManufacturerPart();
        int GetImportParametersCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetImportParameterNameAt(int argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetImportParameterValueAt(int argI);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierPartsCollection
    {
        int GetCount();
        ISupplierPart GetSupplierPart(int i);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IManufacturerPartsCollection
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentSupplierPartsDictionary
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentManufacturerPartsDictionary
    {
    }
}

namespace RT_SupplyChain
{
    /// <summary>
    /// A document that takes supplier data dropped or exported from the part search: whether it
    /// can now (GetState_*), and doing it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplyChainSupplierLinkDocument
    {
        void GetState_ImportSupplierSourceRelationships(IDragDropSupplierParts parts, [MarshalAs(UnmanagedType.I1)] ref bool canInsert, [MarshalAs(UnmanagedType.I1)] ref bool canPerformNow, [MarshalAs(UnmanagedType.I1)] ref bool isPossibleForDocument, [MarshalAs(UnmanagedType.BStr)] ref string message);
        void GetState_AddSupplierLinksAndParameters(IDragDropSupplierParts parts, [MarshalAs(UnmanagedType.I1)] ref bool canInsert, [MarshalAs(UnmanagedType.I1)] ref bool canPerformNow, [MarshalAs(UnmanagedType.I1)] ref bool isPossibleForDocument, [MarshalAs(UnmanagedType.BStr)] ref string message);
        void GetState_AddSupplierLinks(IDragDropSupplierParts parts, [MarshalAs(UnmanagedType.I1)] ref bool canInsert, [MarshalAs(UnmanagedType.I1)] ref bool canPerformNow, [MarshalAs(UnmanagedType.I1)] ref bool isPossibleForDocument, [MarshalAs(UnmanagedType.BStr)] ref string message);
        void GetState_AddSupplierParameters(RT_SupplierManager.IDragDropParameters parameters, [MarshalAs(UnmanagedType.I1)] ref bool canInsert, [MarshalAs(UnmanagedType.I1)] ref bool canPerformNow, [MarshalAs(UnmanagedType.I1)] ref bool isPossibleForDocument, [MarshalAs(UnmanagedType.BStr)] ref string message);
        void GetState_AddSupplierDataSheetLinks(RT_SupplierManager.IDragDropDataSheets dataSheets, [MarshalAs(UnmanagedType.I1)] ref bool canInsert, [MarshalAs(UnmanagedType.I1)] ref bool canPerformNow, [MarshalAs(UnmanagedType.I1)] ref bool isPossibleForDocument, [MarshalAs(UnmanagedType.BStr)] ref string message);
        void ImportSupplierSourceRelationships(IDragDropSupplierParts parts);
        void AddSupplierLinksAndParameters(IDragDropSupplierParts parts);
        void AddSupplierLinks(IDragDropSupplierParts parts);
        void AddSupplierParameters(RT_SupplierManager.IDragDropParameters parameters);
        void AddSupplierDataSheetLinks(RT_SupplierManager.IDragDropDataSheets dataSheets);
    }
}
