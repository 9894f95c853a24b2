using System;
using Melnotro.BOM.Options;

namespace Melnotro.BOM.Proxy
{
    /// <summary>Object for ManagerOptions provided externally.</summary>
    /// <example>
    /// This fragment illustrates how to use the <c>ProxyBomManagerOptions</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var managerOptions = new ProxyBomManagerOptions(IBomManagerOptions);
    /// }
    /// </code>
    /// </example>
    public class ProxyBomManagerOptions : IProxyBomManagerOptions
    {
        /// <summary>
        /// The variable referencing the bom manager option.
        /// </summary>
        private readonly IBomManagerOptions options;

        /// <summary>
        /// Initializes with the specified values of IBomManagerOptions
        /// </summary>
        /// <param name="options">IBomManagerOptions object</param>
        public ProxyBomManagerOptions(IBomManagerOptions options) => this.options = options;

        /// <summary>
        /// To Get SortOrder
        /// </summary>
        /// <returns>Details of Sort order</returns>
        public string GetSortOrder() => options.SortOrder.AsString();

        /// <summary>
        /// To Set SortOrder
        /// </summary>
        /// <param name="value">listsortdirection of string type</param>
        public void SetSortOrder(string value) => options.SortOrder.Set(value: value);

        /// <summary>
        /// To Get GroupOrder
        /// </summary>
        /// <returns>Details of Group order</returns>
        public string GetGroupOrder() => options.GroupOrder.AsString();

        /// <summary>
        /// To Set GroupOrder
        /// </summary>
        /// <param name="value">value of the group order</param>
        public void SetGroupOrder(string value) => options.GroupOrder.Set(value: value);

        /// <summary>
        /// To Get Include Not Fitted
        /// </summary>
        /// <returns>bool value for Include Not Fitted </returns>
        public bool GetIncludeNotFitted() => options.IncludeNotFitted;

        /// <summary>
        /// To Set Include Not Fitted
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeNotFitted(bool value) => options.IncludeNotFitted = value;

        /// <summary>
        /// To Get Include Pcb Parameters
        /// </summary>
        /// <returns>bool value for Include pcb parameters</returns>
        public bool GetIncludePcbParameters() => options.IncludePcbParameters;

        /// <summary>
        /// To Set Include Pcb Parameters
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludePcbParameters(bool value) => options.IncludePcbParameters = value;

        /// <summary>
        /// To Get Include Vault Parameters
        /// </summary>
        /// <returns>bool value for Include Vault Parameters</returns>
        public bool GetIncludeVaultParameters() => options.IncludeVaultParameters;

        /// <summary>
        /// To Set Include Vault Parameters
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeVaultParameters(bool value) => options.IncludeVaultParameters = value;

        /// <summary>
        /// To Get Include Alternatives
        /// </summary>
        /// <returns>bool value for Include Alternatives</returns>
        public bool GetIncludeAlternatives() => options.IncludeAlternatives;

        /// <summary>
        /// To Set Include Alternatives
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeAlternatives(bool value) => options.IncludeAlternatives = value;

        /// <summary>
        /// To Get Use Current Variant
        /// </summary>
        /// <returns>bool value for Use Current Variant</returns>
        public bool GetUseCurrentVariant() => options.UseCurrentVariant;

        /// <summary>
        /// To Set Use Current Variant
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetUseCurrentVariant(bool value) => options.UseCurrentVariant = value;

        /// <summary>
        /// To Get Variant Name
        /// </summary>
        /// <returns>string value for Variant Name</returns>
        public string GetVariantName() => options.VariantName;

        /// <summary>
        /// To Set variant name
        /// </summary>
        /// <param name="value">string value</param>
        public void SetVariantName(string value) => options.VariantName = value;

        /// <summary>
        /// To Get Auto Group
        /// </summary>
        /// <returns>bool value for Auto Group</returns>
        public bool GetAutoGroup() => options.AutoGroup;

        /// <summary>
        /// To Set Auto Group
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetAutoGroup(bool value) => options.AutoGroup = value;

        /// <summary>
        /// To Get Auto Sort
        /// </summary>
        /// <returns>bool value for Include Auto Sort</returns>
        public bool GetAutoSort() => options.AutoSort;

        /// <summary>
        /// To Set Auto Sort
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetAutoSort(bool value) => options.AutoSort = value;

        /// <summary>
        /// To Get Include Managed
        /// </summary>
        /// <returns>bool value for Include Managed</returns>
        public bool GetIncludeManaged() => options.IncludeManaged;

        /// <summary>
        /// To Set Include Managed
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeManaged(bool value) => options.IncludeManaged = value;

        /// <summary>
        /// To Get Production Quantity
        /// </summary>
        /// <returns>int value for Production Quantity</returns>
        public int GetProductionQuantity() => options.ProductionQuantity;

        /// <summary>
        /// To Set Production Quantity
        /// </summary>
        /// <param name="value">int value</param>
        public void SetProductionQuantity(int value) => options.ProductionQuantity = value;

        /// <summary>
        /// To Get Currency
        /// </summary>
        /// <returns>string value for Currency</returns>
        public string GetCurrency() => options.Currency;

        /// <summary>
        /// To Set Currency
        /// </summary>
        /// <param name="value">string value</param>
        public void SetCurrency(string value) => options.Currency = value;

        /// <summary>
        /// To Get Auto SupplierQuantity
        /// </summary>
        /// <returns>bool value for Include Auto Supplier Quantity</returns>
        public bool GetAutoSupplierQuantity() => options.AutoSupplierQuantity;

        /// <summary>
        /// To Set Auto Supplier Quantity
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetAutoSupplierQuantity(bool value) => options.AutoSupplierQuantity = value;

        /// <summary>
        /// To Get Include DbParameters
        /// </summary>
        /// <returns>bool value for Include Db Parameters</returns>
        public bool GetIncludeDbParameters() => options.IncludeDbParameters;

        /// <summary>
        /// To Set Include DbParameters
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeDbParameters(bool value) => options.IncludeDbParameters = value;

        /// <summary>
        /// To Get Include DbParameters In Variations
        /// </summary>
        /// <returns>bool value for Include Db Parameter in variations</returns>
        public bool GetIncludeDbParametersInVariations() => options.IncludeDbParametersInVariations;

        /// <summary>
        /// To Set Include DbParameters In Variations
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeDbParametersInVariations(bool value) => options.IncludeDbParametersInVariations = value;

        /// <summary>
        /// To Get State
        /// </summary>
        /// <returns>null or ProxyPersistState object</returns>
        public object GetState() => (options as IPersistState) is IPersistState persistState
            ? new ProxyPersistState(persistState) as object
            : null;

        /// <summary>
        /// To Restore State
        /// </summary>
        /// <param name="state">IProxyPersistState object</param>
        public void RestoreState(object state) => (state as IProxyPersistState)?.Restore();

        /// <summary>
        /// To Get Group Parameters
        /// </summary>
        /// <returns>Details of Group Parameters</returns>
        public string GetGroupParameters() => options.GroupParameters.AsProxyString();

        /// <summary>
        /// To Set Group Parameters
        /// </summary>
        /// <param name="value">string value of group parameter value</param>
        public void SetGroupParameters(string value) => options.GroupParameters.SetProxyString(value);

        /// <summary>
        /// To Get Include Cloud Parameters
        /// </summary>
        /// <returns>bool value for Include Cloud parameters</returns>
        public bool GetIncludeCloudParameters() => options.IncludeCloudParameters;

        /// <summary>
        /// To Set Include Cloud Parameters
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeCloudParameters(bool value) => options.IncludeCloudParameters = value;

        /// <summary>
        /// To Get Include Document Parameters
        /// </summary>
        /// <returns>bool value for Include Document Parameters</returns>
        public bool GetIncludeDocumentParameters() => options.IncludeDocumentParameters;

        /// <summary>
        /// To Set Include Document Parameters
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetIncludeDocumentParameters(bool value) => options.IncludeDocumentParameters = value;

        /// <summary>
        /// To Get NoDuplicateParameterValuesIn Group
        /// </summary>
        /// <returns>bool value for NoDuplicateParameterValuesIn Group</returns>
        public bool GetNoDuplicateParameterValuesInGroup() => options.NoDuplicateParameterValuesInGroup;

        /// <summary>
        /// To Set NoDuplicateParameterValuesIn Group
        /// </summary>
        /// <param name="value">boolean value</param>
        public void SetNoDuplicateParameterValuesInGroup(bool value) => options.NoDuplicateParameterValuesInGroup = value;

        /// <summary>
        /// To Get VisibleOrder
        /// </summary>
        /// <returns>Details of VisibleOrder</returns>
        public string GetVisibleOrder() => options.VisibleOrder.AsString();

        /// <summary>
        /// To Set VisibleOrder
        /// </summary>
        /// <param name="value">string value of VisibleOrder</param>
        public void SetVisibleOrder(string value) => options.VisibleOrder.Set(value: value);
    }
}
