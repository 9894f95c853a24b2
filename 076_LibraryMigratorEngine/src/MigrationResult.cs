/*
 * Outcome of a migration run: whether it succeeded, the error text, and counts of migrated models,
 * datasheets, templates and components.
 */
namespace LibraryMigrator.Engine
{
    public class MigrationResult
    {
        public bool IsSucceed { get; set; }

        public string ErrorMessage { get; set; }

        public int MigratedModelCount { get; set; }

        public int MigratedDatasheetCount { get; set; }

        public int MigratedComponentTemplateCount { get; set; }

        public int MigratedComponentCount { get; set; }
    }
}
