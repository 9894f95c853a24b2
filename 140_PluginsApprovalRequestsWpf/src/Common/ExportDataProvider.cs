namespace Plugins.ApprovalRequests.Wpf.Common
{
    using System;
    using System.Collections.Generic;

    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.EventArguments;

    using Plugins.ApprovalRequests.Wpf.Properties;

    /// <summary>
    /// The export data provider.
    /// </summary>
    internal class ExportDataProvider : AbstractExportDataProvider<ApprovalRequestsWrapper>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportDataProvider"/> class.
        /// </summary>
        /// <param name="argEventHandlerProcessData">The argument event handler process data.</param>
        public ExportDataProvider(EventHandler<DataSourceEventArgs> argEventHandlerProcessData)
        {
            Initialize(argEventHandlerProcessData);
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="columns">The columns.</param>
        /// <param name="source">The source.</param>
        public void LoadData(IList<string> columns, IList<ApprovalRequestsWrapper> source)
        {
            // Columns must be loaded before rows are processed, since each row is read column by
            // column.
            LoadData(columns);
            ProcessData(source);
        }

        /// <summary>
        /// Gets the option value by name.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="columnName">The column name.</param>
        /// <returns>
        /// A <see cref="string"/>.
        /// </returns>
        protected override string GetOptionValueByName(ApprovalRequestsWrapper component, string columnName)
        {
            // Column names are matched against the localized captions, so an export only works
            // when the column list was built under the same UI culture as these resources.
            if (string.Equals(columnName, Resources.GridColumn_Folder, StringComparison.CurrentCulture))
            {
                return component.Folder;
            }

            if (string.Equals(columnName, Resources.GridColumn_Item, StringComparison.CurrentCulture))
            {
                return component.ItemHrid;
            }

            // The item revision column exports the HRID of the revision the task is about.
            if (string.Equals(columnName, Resources.GridColumn_ItemRevision, StringComparison.CurrentCulture))
            {
                return component.Task.GetObjectHRID();
            }

            if (string.Equals(columnName, Resources.GridColumn_ProcessedAt, StringComparison.CurrentCulture))
            {
                return component.ProcessedAt;
            }

            if (string.Equals(columnName, Resources.GridColumn_ProcessedBy, StringComparison.CurrentCulture))
            {
                return component.ProcessedBy;
            }

            // Requested by and Requested at read the creation fields; no branch here handles
            // Started by, Started at, Description, Forward or Backward captions.
            if (string.Equals(columnName, Resources.GridColumn_RequestedBy, StringComparison.CurrentCulture))
            {
                return component.CreatedBy;
            }

            if (string.Equals(columnName, Resources.GridColumn_RequestedAt, StringComparison.CurrentCulture))
            {
                return component.CreatedAt;
            }

            if (string.Equals(columnName, Resources.GridColumn_Status, StringComparison.CurrentCulture))
            {
                return component.Status;
            }

            if (string.Equals(columnName, Resources.GridColumn_Transition, StringComparison.CurrentCulture))
            {
                return component.Transition;
            }

            // The request note column exports the wrapper's Description value.
            if (string.Equals(columnName, Resources.GridColumn_RequestNote, StringComparison.CurrentCulture))
            {
                return component.Description;
            }

            // Any unmatched column name, including null, exports as an empty string instead of
            // failing.
            return string.Empty;
        }
    }
}
