/*
 * Event arguments carrying one ReportData instance, which is fixed at construction.
 */
using LibraryMigrator.Engine.Report;
using System;

namespace LibraryMigrator.Engine
{
    public class UpdateReportEventArgs : EventArgs
    {
        public ReportData Data { get; }

        public UpdateReportEventArgs(ReportData data)
        {
            Data = data;
        }
    }
}
