/*
 * Presents report rows to the user; MigrationLogReporter writes them to an HTML file and opens
 * that file.
 */
using LibraryMigrator.Engine.Report;
using System.Collections.Generic;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMigrationLogReporter
    {
        #region Public methods

        void Show(List<ReportData> reportDatas);

        #endregion
    }
}
