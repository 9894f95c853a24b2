using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using ComponentSync.Core.Configuration;
using DevExpress.Xpf.Grid;

namespace ComponentSync.Server.ViewModels.Preview
{
    /// <summary>
    /// A table whose data could not be read, or can be read again (no error text).
    /// </summary>
    public class DataLoadingErrorEventArgs : EventArgs
    {
        public DataLoadingErrorEventArgs(DataSourceTable table, string errorText)
        {
            Table = table;
            ErrorText = errorText;
        }

        public DataSourceTable Table { get; }

        public string ErrorText { get; }
    }

    /// <summary>
    /// One component as it would be synchronized: a table row's mapped columns by parameter name.
    /// </summary>
    public class ComponentViewModel
    {
        public ComponentViewModel(DataSourceTable table, IDictionary<string, object> parameterValues)
        {
            Table = table;
            ParameterValues = parameterValues;
        }

        public DataSourceTable Table { get; }

        public IDictionary<string, object> ParameterValues { get; }

        public object GetValue(string parameterName)
        {
            return ParameterValues.TryGetValue(parameterName, out var value) ? value : null;
        }
    }

    /// <summary>
    /// A grid's request for the value of an unbound (parameter) column of a component row.
    /// </summary>
    public class UnboundDataEventArgs
    {
        public UnboundDataEventArgs(GridColumnDataEventArgs args, ComponentViewModel component)
        {
            Args = args;
            Component = component;
        }

        public GridColumnDataEventArgs Args { get; }

        public ComponentViewModel Component { get; }
    }

    /// <summary>
    /// Previews the components the selected tables give: for each table its first rows, read
    /// through the table's parameter mappings. A table that cannot be read is reported (and
    /// reported fixed once it can be read again).
    /// </summary>
    public class ComponentsPreviewViewModel : NotifyPropertyChangedBase
    {
        private const int MaxRowCount = 100;

        private DataSourceTable[] dataSourceTables = new DataSourceTable[0];

        public ComponentsPreviewViewModel(SynchronizationConfiguration configuration, ServiceLocator serviceLocator)
        {
        }

        public event EventHandler<DataLoadingErrorEventArgs> DataLoadingErrorOccured;

        public event EventHandler<DataLoadingErrorEventArgs> DataLoadingErrorFixed;

        public ObservableCollectionEx<ComponentViewModel> Components { get; } = new ObservableCollectionEx<ComponentViewModel>();

        /// <summary>
        /// Names of the component parameters the tables map, in mapping order.
        /// </summary>
        public List<string> ParameterNames { get; private set; } = new List<string>();

        public DataSourceTable[] DataSourceTables
        {
            get { return dataSourceTables; }
            set
            {
                dataSourceTables = value ?? new DataSourceTable[0];
                Reload();
            }
        }

        private async void Reload()
        {
            var tables = dataSourceTables;
            ParameterNames = tables.SelectMany(table => table.ParameterMappings.Where(mapping => mapping.IsIncluded).Select(mapping => mapping.ParameterName)).Distinct().ToList();
            RaisePropertyChanged(nameof(ParameterNames));

            var components = new List<ComponentViewModel>();
            foreach (var table in tables)
            {
                try
                {
                    components.AddRange(await Task.Run(() => LoadComponents(table)));
                    DataLoadingErrorFixed?.Invoke(this, new DataLoadingErrorEventArgs(table, null));
                }
                catch (Exception e)
                {
                    DataLoadingErrorOccured?.Invoke(this, new DataLoadingErrorEventArgs(table, e.Message));
                }
            }

            // A later reload has replaced the tables meanwhile; its result wins.
            if (tables == dataSourceTables)
            {
                Components.ReplaceAllSuppressChangeEvents(components);
            }
        }

        private static List<ComponentViewModel> LoadComponents(DataSourceTable table)
        {
            var mappings = table.ParameterMappings.Where(mapping => mapping.IsIncluded).ToList();
            using (var data = table.GetDataLoader().LoadData(table.ParameterMappings.GetMappedColumnNames(), MaxRowCount))
            {
                return data.Rows.Select(row => new ComponentViewModel(table, mappings.ToDictionary(
                    mapping => mapping.ParameterName,
                    mapping => row[data.ColumnNames.IndexOf(mapping.ColumnName)]))).ToList();
            }
        }
    }
}
