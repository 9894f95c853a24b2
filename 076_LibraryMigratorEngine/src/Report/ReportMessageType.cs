/*
 * Report message types: details and general, with underlying values 0 and 1.
 */
namespace LibraryMigrator.Engine.Report
{
    public enum ReportMessageType
    {
        rmkDetails,
        rmkGeneral
    }
}
