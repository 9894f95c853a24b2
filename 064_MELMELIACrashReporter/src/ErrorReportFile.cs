namespace MELMELIA.CrashReporter
{
    /// <summary>
    /// A file attached to an in-process error report; a temporary file is deleted once the report is sent.
    /// </summary>
    public class ErrorReportFile
    {
        public string Filename { get; }

        public bool DeleteAfterSend { get; }

        public ErrorReportFile(string filename, bool isTemporary)
        {
            Filename = filename;
            DeleteAfterSend = isTemporary;
        }
    }
}
