/*
 * Supplies export cell text for item revision nodes and is exported through MEF as the children
 * export service. LoadData hands the chosen column headers to the generic base provider, then
 * hands it the nodes. GetOptionValueByName overrides the base lookup: it matches a header against
 * the localized column names and returns the matching node property as text.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Globalization;

    using VaultExplorer.Common.Classes;

    using Plugins.RevisionAspects.BaseDetails.Wpf.Interfaces;
    using Plugins.RevisionAspects.BaseDetails.Wpf.Properties;

    /// <summary>
    /// CreationPolicy.Any lets each importer decide whether it gets a shared instance or a new one.
    /// </summary>
    [Export(typeof(IExportChildrenDataService)), PartCreationPolicy(CreationPolicy.Any)]
    internal class ExportDataProvider : AbstractExportDataProvider<ItemRevisionNode>, IExportChildrenDataService
    {
        public void LoadData(List<string> argColumns, IList<ItemRevisionNode> nodes)
        {
            this.LoadData(argColumns);
            this.ProcessData(nodes);
        }

        protected override string GetOptionValueByName(ItemRevisionNode component, string columnHeader)
        {
            // Headers are compared case-sensitively under the current culture against resource
            // strings, so callers must pass the same localized header text the grid shows.
            if (string.Equals(
                    columnHeader,
                    Resources.GridColumn_ItemRevision,
                    System.StringComparison.CurrentCulture))
            {
                return component.ItemRevision;
            }

            if (string.Equals(columnHeader, Resources.GridColumn_Comment, System.StringComparison.CurrentCulture))
            {
                return component.Comment;
            }

            if (string.Equals(
                    columnHeader,
                    Resources.GridColumn_Description,
                    System.StringComparison.CurrentCulture))
            {
                return component.Description;
            }

            if (string.Equals(columnHeader, Resources.GridColumn_Quantity, System.StringComparison.CurrentCulture))
            {
                // Quantity is the only value here that is not already a string; invariant
                // formatting keeps its text independent of the user's locale.
                return component.Quantity.ToString(CultureInfo.InvariantCulture);
            }

            if (string.Equals(
                    columnHeader,
                    Resources.GridColumn_Designator,
                    System.StringComparison.CurrentCulture))
            {
                return component.Designator;
            }

            if (string.Equals(columnHeader, Resources.GridColumn_Vault, System.StringComparison.CurrentCulture))
            {
                return component.Vault;
            }

            if (string.Equals(columnHeader, Resources.GridColumn_State, System.StringComparison.CurrentCulture))
            {
                return component.State;
            }

            // A header that matches none of the columns returns its own text followed by
            // Text_Unknown instead of failing.
            return columnHeader + Resources.Text_Unknown;
        }
    }
}
