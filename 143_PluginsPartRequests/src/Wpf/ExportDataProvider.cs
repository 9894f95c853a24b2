/*
 * Exports part-request task items. The constructor passes the data-processed handler to
 * Initialize, LoadData sets the column list and then processes the rows, and GetOptionValueByName
 * supplies each cell. Columns are recognised by their localized header text from the shared
 * resources, compared under the current culture, so a renamed or untranslated header is not
 * matched.
 */
using System;
using System.Collections.Generic;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Constants;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Utils;
using CommonProperties = VaultExplorer.Common.Wpf.Properties;

namespace Plugins.PartRequests.Wpf
{
    class ExportDataProvider : AbstractExportDataProvider<PartRequestTaskItem>
    {
        public ExportDataProvider(EventHandler<DataSourceEventArgs> argEventHandlerProcessData)
        {
            this.Initialize(argEventHandlerProcessData);
        }

        /// <summary>
        /// The columns are set first, then the given rows are processed against them.
        /// </summary>
        public void LoadData(IList<string> columns, IList<PartRequestTaskItem> source)
        {
            this.LoadData(columns);
            this.ProcessData(source);
        }

        /// <summary>
        /// Checks the known columns in a fixed order and returns the first match; RequestId is the
        /// only value converted with ToString. An unknown column yields its name followed by
        /// "[Unknown]", so "Notes" gives "Notes[Unknown]".
        /// </summary>
        protected override string GetOptionValueByName(PartRequestTaskItem component, string columnName)
        {
            if (string.Equals(columnName, CommonProperties.Resources.Column_RequestId, StringComparison.CurrentCulture))
            {
                return component.RequestId.ToString();
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_RequiredToDate, StringComparison.CurrentCulture))
            {
                return component.RequiredToDate;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_Manufacturer, StringComparison.CurrentCulture))
            {
                return component.Manufacturer;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_ManufacturerPartNumbers, StringComparison.CurrentCulture))
            {
                return component.ManufacturerPartNumbers;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_Description, StringComparison.CurrentCulture))
            {
                return component.Description;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_CreatedBy, StringComparison.CurrentCulture))
            {
                return component.CreatedBy;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_CreatedAt, StringComparison.CurrentCulture))
            {
                return component.CreatedAt;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_Assignee, StringComparison.CurrentCulture))
            {
                return component.Assignee;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_State, StringComparison.CurrentCulture))
            {
                return component.State;
            }

            if (string.Equals(columnName, CommonProperties.Resources.Column_ComponentType, StringComparison.CurrentCulture))
            {
                return component.ComponentTypeHrid;
            }

            return string.Format("{0}[Unknown]", columnName);
        }
    }
}
