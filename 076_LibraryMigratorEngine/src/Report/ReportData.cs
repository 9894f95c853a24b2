/*
 * Holds one row of the migration report: public columns for display plus an internal kind, message
 * type and two identifiers. The SetState methods write the Details column.
 */
namespace LibraryMigrator.Engine.Report
{
    public class ReportData
    {
        public int Id { get; set; }

        public string Time { get; set; }

        public string Event { get; set; }

        public string SourceEntity { get; set; }

        public string TargetEntity { get; set; }

        public string Details { get; set; }

        internal ReportDataKind Kind { get; set; }

        internal ReportMessageType MessageType { get; set; }

        internal string InternalId1 { get; set; }

        internal string InternalId2 { get; set; }

        public void SetStateInProgress()
        {
            this.Details = "In Progress";
        }

        internal void SetStateSuccess()
        {
            this.Details = "Success";
        }

        internal void SetStateCustom(string details)
        {
            this.Details = details;
        }

        /// <summary>
        /// Also marks the row as an error; for example, "timeout" gives Details "Error: timeout".
        /// The other SetState methods leave Kind unchanged.
        /// </summary>
        internal void SetStateError(string message)
        {
            Kind = ReportDataKind.rdkError;

            this.Details = $"Error: {message}";
        }
    }
}
