/*
 * Produces the text of a migration log: a preamble, one formatted line per report row, then a
 * postamble, written in that order.
 */
using LibraryMigrator.Engine.Report;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationLogFormatter
    {
        #region Public methods

        string FormatLine(ReportData reportData);

        string AddPreamble();

        string AddPostamble();

        #endregion
    }
}
