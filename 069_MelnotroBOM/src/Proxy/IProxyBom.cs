using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    // Script/COM-facing views of the BOM objects: plain Get/Set methods, enumerators instead of IEnumerable.

    public interface IProxyPersistState
    {
        void Restore();
    }

    public interface IProxyBomManager
    {
        IProxyBomManagerOptions GetOptions();
        IProxyBomSchema GetSchema();
        void Update(bool deferredUpdate, bool updateSupplierData);
        void UpdateSchema(bool deferredUpdate);
        void UpdateSupplierData();
        void ExportSchema(string exporterName, string fileName);
        string GetAvailableCurrencies();
        string GetAllowedSuppliers();
        void ExportSchemaEncoding(string exporterName, string fileName, BomExportEncoding encoding);
    }

    public interface IProxyBomManagerOptions
    {
        string GetSortOrder();
        void SetSortOrder(string value);
        string GetGroupOrder();
        void SetGroupOrder(string value);
        bool GetIncludeNotFitted();
        void SetIncludeNotFitted(bool value);
        bool GetIncludePcbParameters();
        void SetIncludePcbParameters(bool value);
        bool GetIncludeVaultParameters();
        void SetIncludeVaultParameters(bool value);
        bool GetIncludeAlternatives();
        void SetIncludeAlternatives(bool value);
        bool GetUseCurrentVariant();
        void SetUseCurrentVariant(bool value);
        string GetVariantName();
        void SetVariantName(string value);
        bool GetAutoGroup();
        void SetAutoGroup(bool value);
        bool GetAutoSort();
        void SetAutoSort(bool value);
        bool GetIncludeManaged();
        void SetIncludeManaged(bool value);
        int GetProductionQuantity();
        void SetProductionQuantity(int value);
        string GetCurrency();
        void SetCurrency(string value);
        bool GetAutoSupplierQuantity();
        void SetAutoSupplierQuantity(bool value);
        bool GetIncludeDbParameters();
        void SetIncludeDbParameters(bool value);
        bool GetIncludeDbParametersInVariations();
        void SetIncludeDbParametersInVariations(bool value);
        object GetState();
        void RestoreState(object state);
        string GetGroupParameters();
        void SetGroupParameters(string value);
        bool GetIncludeCloudParameters();
        void SetIncludeCloudParameters(bool value);
        bool GetIncludeDocumentParameters();
        void SetIncludeDocumentParameters(bool value);
        bool GetNoDuplicateParameterValuesInGroup();
        void SetNoDuplicateParameterValuesInGroup(bool value);
        string GetVisibleOrder();
        void SetVisibleOrder(string value);
    }

    public interface IProxyBomSchema
    {
        long GetVersion();
        double GetCreatedAt();
        IProxyBomComponentList GetComponents();
        IProxyBomParameterDefinitionList GetParameterDefinitions();
        IProxyBomParameterDictionary GetTotals();
    }

    public interface IProxyBomComponent
    {
        int GetQuantity();
        IProxyBomParameterDictionary GetParameters();
        IProxyBomComponent GetParent();
        void SetQuantity(int value);
        int GetQuantityForVariant(string name);
        void SetQuantityForVariant(string name, int value);
    }

    public interface IProxyBomGroup : IProxyBomComponent
    {
        IProxyBomComponentList GetComponents();
    }

    public interface IProxyBomComponentEnumerator
    {
        IProxyBomComponent GetCurrent();
        bool MoveNext();
        void Reset();
    }

    public interface IProxyBomComponentList
    {
        IProxyBomComponentEnumerator GetEnumerator();
        int GetCount();
        IProxyBomComponent GetItem(int index);
    }

    public interface IProxyBomParameterDefinition
    {
        string GetName();
        BomParameterType GetType();
        BomParameterSource GetSource();
        bool GetIsSystem();
    }

    public interface IProxyBomParameter : IProxyBomParameterDefinition
    {
        object GetValue();
        string GetStrValue();
        bool GetBoolValue();
        int GetIntValue();
        double GetFloatValue();
        void SetValue(object value);
        void SetStrValue(string value);
        void SetBoolValue(bool value);
        void SetIntValue(int value);
        void SetFloatValue(double value);
    }

    public interface IProxyBomParameterDefinitionEnumerator
    {
        IProxyBomParameterDefinition GetCurrent();
        bool MoveNext();
        void Reset();
    }

    public interface IProxyBomParameterDefinitionList
    {
        IProxyBomParameterDefinitionEnumerator GetEnumerator();
        int GetCount();
        IProxyBomParameterDefinition GetItem(int index);
    }

    public interface IProxyBomParameterEnumerator
    {
        IProxyBomParameter GetCurrent();
        bool MoveNext();
        void Reset();
    }

    public interface IProxyBomParameterDictionary
    {
        int GetCount();
        IProxyBomParameterEnumerator GetEnumerator();
        IProxyBomParameter GetItem(string name);
        bool Contains(string name);
        bool TryGetParameter(string name, out IProxyBomParameter parameter);
        bool TryGetValue(string name, out object value);
        object GetValue(string name);
        string GetStrValue(string name);
        bool GetBoolValue(string name);
        int GetIntValue(string name);
        double GetFloatValue(string name);
        void Clear();
        bool Remove(string name);
        void SetValue(string name, object value);
        void SetStrValue(string name, string value);
        void SetBoolValue(string name, bool value);
        void SetIntValue(string name, int value);
        void SetFloatValue(string name, double value);
        string GetNameValuePairs(bool includeSystemParameters);
    }

    public interface IProxyParameterListEnumerableItem
    {
        string GetName();
        string GetValue();
    }

    public interface IProxyParameterListEnumerator
    {
        IProxyParameterListEnumerableItem GetCurrent();
        bool MoveNext();
        void Reset();
    }

    public interface IProxyParameterList
    {
        IProxyParameterListEnumerator GetEnumerator();
        int GetCount();
        bool Contains(string name);
        string GetStrValue(string name);
        bool GetBoolValue(string name);
        int GetIntValue(string name);
        double GetFloatValue(string name);
        void SetStrValue(string name, string value);
        void SetBoolValue(string name, bool value);
        void SetIntValue(string name, int value);
        void SetFloatValue(string name, double value);
        void Clear();
        bool Remove(string name);
    }
}

namespace Melnotro.BOM.Proxy
{
    public interface IProxyBomExportConfiguration
    {
        string GetOutputFile();
        void SetOutputFile(string value);
    }
}
