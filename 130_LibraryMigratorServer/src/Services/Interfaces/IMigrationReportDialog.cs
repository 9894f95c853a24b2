/*
 * Declares a dialog that displays a MigrationResult alongside a list of ReportData entries.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Report;

namespace LibraryMigrator.Server.Services.Interfaces {
    public interface IMigrationReportDialog
    {
        void Show(MigrationResult result, List<ReportData> reportDatas);
    }
}
