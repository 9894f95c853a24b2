using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VaultExplorer.Common.EventArguments;

namespace VaultExplorer.Common.EventArguments
{
    /// <summary>
    /// One exported row: the cell texts in the order of the export's columns.
    /// </summary>
    public class DataSourceEventArgs : EventArgs
    {
        public DataSourceEventArgs(IList<string> columns, IList<string> values)
        {
            Columns = columns;
            Values = values;
        }

        public IList<string> Columns { get; }
        public IList<string> Values { get; }
    }
}

namespace VaultExplorer.Common.Classes
{
    /// <summary>
    /// Feeds the host's grid exporter: the rows of a list, each cell taken by column name.
    /// </summary>
    public abstract class AbstractExportDataProvider<T>
    {
        private EventHandler<DataSourceEventArgs> processData;

        protected IList<string> Columns { get; private set; } = new List<string>();

        public void Initialize(EventHandler<DataSourceEventArgs> eventHandlerProcessData)
        {
            processData = eventHandlerProcessData;
        }

        public virtual Task LoadData(IList<string> columns)
        {
            Columns = columns?.ToList() ?? new List<string>();
            return Task.FromResult(true);
        }

        protected void ProcessData(IEnumerable<T> source)
        {
            if (processData == null || source == null)
            {
                return;
            }
            foreach (var row in source)
            {
                processData(this, new DataSourceEventArgs(Columns, Columns.Select(c => GetOptionValueByName(row, c) ?? string.Empty).ToList()));
            }
        }

        protected abstract string GetOptionValueByName(T component, string columnName);
    }
}
