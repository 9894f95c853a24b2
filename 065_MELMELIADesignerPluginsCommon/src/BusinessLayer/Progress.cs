/*
 * Carries one progress update: a description with either a fraction done or a completion state and
 * success flag.
 */
using System;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    public class Progress
    {
        public readonly string Description;
        public readonly decimal PercentComplete;
        public readonly bool IsComplete;
        public readonly bool Success;

        public Progress(string description, decimal percentComplete)
        {
            Description = description;
            PercentComplete = percentComplete;
        }

        /// <summary>
        /// A PercentComplete of -1 marks an update that has no fraction and only a completion
        /// state.
        /// </summary>
        public Progress(string description, bool complete = false, bool success = false)
            :this(description, -1)
        {
            IsComplete = complete;
            Success = success;
        }

        public static void ReportProgress(IProgress<Progress> progress, string processDescription, int numberComplete, int totalNumber)
        {
            // A null reporter or a zero total reports nothing, which also avoids dividing by zero.
            if (progress == null || totalNumber == 0)
                return;

            // The value is a fraction, not a percentage: 25 of 200 gives 0.125.
            var percentComplete = ((decimal)numberComplete / (decimal)(totalNumber));
            progress.Report(new Progress(processDescription, percentComplete));
        }

        public static Progress Complete => new Progress("Netlist Generation Complete", complete:true, success:true);

        public static Progress Fail => new Progress("Netlist Generation Failed", complete: true, success: false);
    }
}
