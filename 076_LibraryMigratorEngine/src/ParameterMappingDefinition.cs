/*
 * Mutable description of a parameter mapping: its name, type identifier, data source and whether
 * it is required.
 */
using LibraryMigrator.Contracts;

namespace LibraryMigrator.Engine
{
    public class ParameterMappingDefinition
    {
        public string Name { get; set; }

        public string TypeGuid { get; set; }

        public DataSource Source { get; set; }

        public bool IsRequired { get; set; }
    }
}
