namespace MELMELIA.CrashReporter.Model
{
    /// <summary>What the report dialog shows and offers.</summary>
    public class UiParams
    {
        public string AppName { get; }
        public string Message { get; }
        public string SubHeading { get; }
        public string Details { get; }
        public string EmailSubject { get; }
        public bool EnableAppRestart { get; }

        public UiParams(string appName, string message, string subHeading, string details, string emailSubject, bool enableAppRestart)
        {
            AppName = appName;
            Message = message;
            SubHeading = subHeading;
            Details = details;
            EmailSubject = emailSubject;
            EnableAppRestart = enableAppRestart;
        }
    }
}
