/*
 * Report entry kinds: normal, warning and error, with underlying values 0, 1 and 2.
 */
namespace LibraryMigrator.Engine.Report
{
    public enum ReportDataKind
    {
        rdkNormal,
        rdkWarning,
        rdkError
    };
}
