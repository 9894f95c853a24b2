/*
 * Produces export rows for the where-used list. LoadData passes the requested columns to the base
 * class and starts a WhereUsedManager for the given vault, item and revision. When that manager
 * reports that loading has finished, its fetched items go to the base class's ProcessData.
 * GetOptionValueByName supplies the text for one column of one item. The constructor registers the
 * data-processing handler through Initialize.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
    using System;
    using System.Collections.Generic;
    using DXP;
    using Plugins.RevisionAspects.BaseDetails.Wpf.Common;
    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.EventArguments;
    using ItemWrapper = Plugins.RevisionAspects.BaseDetails.Wpf.Common.ItemWrapper;

    public class ExportDataProvider : AbstractExportDataProvider<ItemWrapper>
    {
        /// <summary>
        /// Replaced on every LoadData call; the finish handler reads this field when it runs, not
        /// the manager it was attached to.
        /// </summary>
        private WhereUsedManager dataManager;

        public ExportDataProvider(EventHandler<DataSourceEventArgs> argEventHandlerProcessData)
        {
            this.Initialize(argEventHandlerProcessData);
        }

        public void LoadData(List<string> argColumns, IEDMS_Vault argVault, IULB_Item item, IULB_ItemRevision revision)
        {
            // Columns are handed to the base class before any loading starts, so they are in place
            // when the data is processed.
            base.LoadData(argColumns);

            this.dataManager = new WhereUsedManager(argVault, item, revision);
            // The handler is attached before StartLoading, so a load that completes during that
            // call is still reported.
            this.dataManager.OnLoadFinished += () => { base.ProcessData(this.dataManager.FetchedItemsForExport); };
            this.dataManager.StartLoading(0);
        }

        /// <summary>
        /// Function to retreive value of the required column for each component
        /// </summary>
        /// <param name="component">WhereUsed Component, the required value should be retreived for</param>
        /// <param name="fieldName">Name of the required field</param>
        /// <returns>Value of the required field for the component</returns>
        protected override string GetOptionValueByName(ItemWrapper component, string fieldName)
        {
            // Column names are compared with the localized header resources using the current
            // culture, so callers must pass the same localized header text.
            if (string.Equals(fieldName, Properties.Resources.GridColumn_Item, StringComparison.CurrentCulture))
            {
                return component.HRID;
            }
            if (string.Equals(fieldName, Properties.Resources.GridColumn_Revision, StringComparison.CurrentCulture))
            {
                return  component.Revision;
            }
            if (string.Equals(fieldName, Properties.Resources.GridColumn_State, StringComparison.CurrentCulture))
            {
                return component.StateName;
            }
            if (string.Equals(fieldName, Properties.Resources.GridColumn_Description, StringComparison.CurrentCulture))
            {
                return component.Description;
            }
            if (string.Equals(fieldName, Properties.Resources.GridColumn_Comment, StringComparison.CurrentCulture))
            {
                return component.Comment;
            }
            if (string.Equals(fieldName, Properties.Resources.GridColumn_Note, StringComparison.CurrentCulture))
            {
                return component.Note;
            }
            // An unmatched column produces the requested name followed by the resource's
            // unknown-text suffix, rather than an empty value or an exception.
            return fieldName + Properties.Resources.Text_Unknown;
        }
    }
}
