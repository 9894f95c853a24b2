namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class ProgressReport
    {
        public string Message { get; }

        /// <summary>
        /// True for any value of 100 or above, so overshooting still counts as finished.
        /// </summary>
        public bool Done => PercentComplete >= 100;

        /// <summary>
        ///     The progress indicated in percentage. Progress runs from 0 to (and including) 100. This value can be used to
        ///     show a ProgressBar.
        /// </summary>
        public int PercentComplete { get; }

        /// <summary>
        /// Message-only constructor leaves PercentComplete at 0, so the report counts as not done
        /// and hides the progress bar.
        /// </summary>
        public ProgressReport(string message)
        {
            Message = message;
        }

        public ProgressReport(string message, int percentComplete)
        {
            Message = message;
            PercentComplete = percentComplete;
        }

        public override string ToString()
        {
            return $"{Message} [{PercentComplete}%]";
        }
    }
}
