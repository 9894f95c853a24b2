/*
 * Exposes active BOM manager options to proxy callers, on top of the base options proxy. Scalar
 * settings pass straight through to the options object. Column aliases, custom columns and check
 * options are exchanged as strings through AsString and Set. Favorite suppliers come back in a new
 * proxy. Visible columns and BOM sets can only be read here, with no setter.
 */
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM;
using Melnotro.BOM.Proxy;
using Melnotro.BOM.Validation;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.ActiveBOM.Proxy
{
    internal sealed class ProxyActiveBomManagerOptions : ProxyBomManagerOptions, IProxyActiveBomManagerOptions
    {
        private readonly IActiveBomManagerOptions options;

        public ProxyActiveBomManagerOptions(IActiveBomManagerOptions options) : base(options)
        {
            this.options = options;
        }

        public bool GetMultiVariant()
        {
            return options.MultiVariant;
        }

        public void SetMultiVariant(bool value)
        {
            options.MultiVariant = value;
        }

        public string GetVisibleColumns(ActiveBomViewMode viewMode)
        {
            // The view mode's visible columns are converted to a parameter list first, then
            // rendered as one string.
            return options.VisibleColumns[viewMode].ToParameters().AsString();
        }

        public string GetColumnsAliases()
        {
            return options.ColumnsAliases.AsString();
        }

        public void SetColumnsAliases(string value)
        {
            options.ColumnsAliases.Set(value);
        }

        public string GetCustomColumns()
        {
            return options.CustomColumns.AsString();
        }

        public void SetCustomColumns(string value)
        {
            options.CustomColumns.Set(value);
        }

        public int GetSolutionsPerItem()
        {
            return options.SolutionsPerItem;
        }

        public void SetSolutionsPerItem(int value)
        {
            options.SolutionsPerItem = value;
        }

        public int GetSuppliersPerSolution()
        {
            return options.SuppliersPerSolution;
        }

        public void SetSuppliersPerSolution(int value)
        {
            options.SuppliersPerSolution = value;
        }

        public bool GetFilterOutRiskySolutions()
        {
            return options.FilterOutRiskySolutions;
        }

        public void SetFilterOutRiskySolutions(bool value)
        {
            options.FilterOutRiskySolutions = value;
        }

        public DesignatorGroupingType GetDesignatorGrouping()
        {
            return options.DesignatorGrouping;
        }

        public void SetDesignatorGrouping(DesignatorGroupingType value)
        {
            options.DesignatorGrouping = value;
        }

        public IProxyActiveBomFavoriteSuppliersOption GetFavoriteSuppliers()
        {
            return new ProxyActiveBomFavoriteSuppliersOption(options.FavoriteSuppliers);
        }

        public string GetCheckOptions()
        {
            return options.CheckOptions.AsString();
        }

        public void SetCheckOptions(string value)
        {
            options.CheckOptions.Set(value);
        }
        
        public string GetBomSets()
        {
            // Each BOM set becomes an entry with its name and an empty value, so the result
            // carries set names only, not their columns, filters or sort order.
            var parameters = ParameterList.FromEnumerable(options.BomSets.Items.Select(info => new KeyValuePair<string, string>(info.Name, string.Empty)));
            return parameters.AsString(false, true, '"');
        }
    }
}
