using Melnotro.BOM.Proxy;

namespace Melnotro.ActiveBOM.Proxy
{
    // Script/COM-facing views of the Active BOM objects.

    public interface IProxyActiveBomManager : IProxyBomManager
    {
        new IProxyActiveBomManagerOptions GetOptions();
        IProxyActiveBomCatalog GetCatalog();
    }

    public interface IProxyActiveBomManagerOptions : IProxyBomManagerOptions
    {
        bool GetMultiVariant();
        void SetMultiVariant(bool value);
        string GetVisibleColumns(ActiveBomViewMode viewMode);
        string GetColumnsAliases();
        void SetColumnsAliases(string value);
        string GetCustomColumns();
        void SetCustomColumns(string value);
        int GetSolutionsPerItem();
        void SetSolutionsPerItem(int value);
        int GetSuppliersPerSolution();
        void SetSuppliersPerSolution(int value);
        bool GetFilterOutRiskySolutions();
        void SetFilterOutRiskySolutions(bool value);
        DesignatorGroupingType GetDesignatorGrouping();
        void SetDesignatorGrouping(DesignatorGroupingType value);
        IProxyActiveBomFavoriteSuppliersOption GetFavoriteSuppliers();
        string GetCheckOptions();
        void SetCheckOptions(string value);
        string GetBomSets();
    }

    public interface IProxyActiveBomFavoriteSuppliersOption
    {
        string GetSuppliers();
        void SetSuppliers(string value);
        bool GetUseSupplierOrder();
        void SetUseSupplierOrder(bool value);
    }

    public interface IProxyActiveBomCatalog
    {
        IProxyActiveBomCatalogItem FindItem(string catalogId);
        bool DeleteItem(string catalogId);
        IProxyActiveBomCatalogItem AddCustomRow();
    }

    public interface IProxyActiveBomCatalogItem
    {
        IProxyParameterList GetParameters();
        string GetComment();
        void SetComment(string value);
        string GetDescription();
        void SetDescription(string value);
        string GetLineNumber();
        void SetLineNumber(string value);
    }
}
