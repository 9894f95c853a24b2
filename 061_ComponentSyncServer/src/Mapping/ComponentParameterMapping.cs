/*
 * Holds one mapping between a component parameter and a data-source table column, built either
 * from a LibraryMigrator parameter mapping or from explicit values. The owning
 * DataSourceTableMapper is fixed at construction and, whenever the parameter name, column or
 * revision flag changes to a different value, receives the mapping with the old and new values. A
 * mapping counts as included only while its column is non-empty.
 */
using System;
using DataSource = LibraryMigrator.Contracts.DataSource;

namespace ComponentSync.Server.Mapping
{
    public class ComponentParameterMapping 
    {
        private bool isRevisionParameter;
        private string tableColumn;
        private string componentParameter;

        /// <summary>
        /// The libraryMigratorParameterMapping argument is read without a null check, so passing
        /// null throws NullReferenceException.
        /// </summary>
        public ComponentParameterMapping(DataSourceTableMapper dataSourceTableMapper, LibraryMigrator.Contracts.ParameterMapping libraryMigratorParameterMapping, bool isRevisionParameter = true)
        {
            if (dataSourceTableMapper == null)
            {
                throw new ArgumentNullException("dataSourceTableMapper");
            }

            TableMapper = dataSourceTableMapper;
            componentParameter = libraryMigratorParameterMapping.ServerParameter;
            // A parameter that is not imported gets an empty column, which makes IsIncluded false.
            tableColumn = libraryMigratorParameterMapping.IsImported ? libraryMigratorParameterMapping.SourceParameter : string.Empty;
            IsRequired = libraryMigratorParameterMapping.IsRequired;
            this.isRevisionParameter = isRevisionParameter;

            switch (libraryMigratorParameterMapping.Source)
            {
                case DataSource.System:
                    Source = ParameterSource.System;
                    break;
                case DataSource.Template:
                    Source = ParameterSource.Template;
                    break;
                case DataSource.Table:
                    Source = ParameterSource.DataTable;
                    break;
                // Any DataSource value other than System, Template or Table falls back to User.
                default:
                    Source = ParameterSource.User;
                    break;
            }

            // Only Template parameters keep the incoming type; for example, a System parameter
            // typed as a number still gets "Text".
            DataType = Source == ParameterSource.Template ? libraryMigratorParameterMapping.Type : "Text";
        }

        public ComponentParameterMapping(DataSourceTableMapper dataSourceTableMapper, ParameterSource parameterSource, string parameterName, string tableColumn, bool isRequired, string dataType, bool isRevisionParameter)
        {
            if (dataSourceTableMapper == null)
            {
                throw new ArgumentNullException("dataSourceTableMapper");
            }

            // An empty name is also rejected with ArgumentNullException, while tableColumn and
            // dataType may be null.
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            TableMapper = dataSourceTableMapper;
            componentParameter = parameterName;
            Source = parameterSource;
            this.tableColumn = tableColumn;
            IsRequired = isRequired;
            DataType = dataType;
            this.isRevisionParameter = isRevisionParameter;
        }

        public DataSourceTableMapper TableMapper { get; }

        public ParameterSource Source { get; internal set; }

        public string ComponentParameter
        {
            get { return componentParameter; }
            set
            {
                // Assigning the current value returns early, so the mapper is never notified of a
                // non-change.
                if (componentParameter == value)
                {
                    return;
                }

                var oldName = componentParameter;
                componentParameter = value;
                // The field is set before the call, so the mapper already sees the new name when
                // it reads this mapping.
                TableMapper.ComponentParameterNameChanged(this, oldName, value);
            }
        }

        public string TableColumn
        {
            get { return tableColumn; }

            set
            {
                if (tableColumn == value)
                {
                    return;
                }

                var oldName = tableColumn;
                tableColumn = value;
                TableMapper.TableColumnValueChanged(this, oldName, value);
            }
        }

        public bool IsRequired { get; }

        public string DataType { get; internal set; }

        public bool IsRevisionParameter
        {
            get { return isRevisionParameter; }
            set
            {
                if (isRevisionParameter == value)
                {
                    return;
                }

                var oldValue = isRevisionParameter;
                isRevisionParameter = value;
                TableMapper.IsRevisionValueChanged(this, oldValue, value);
            }
        }

        public bool IsIncluded
        {
            // A null or empty column means the parameter is excluded from the table mapping.
            get { return !string.IsNullOrEmpty(TableColumn); }
        }
    }
}
