/*
 * Turns LibGit2Sharp clone callbacks into progress view model updates, with an overall range of
 * three. Object transfer moves overall progress from 1 toward 2, and checkout moves it from 2
 * toward 3. Each handler sets the current stage's Maximum and Value, writes a task line and
 * advances the overall value through the base class. The handlers that return a value report false
 * once the view model is canceled, which tells LibGit2Sharp to stop. The checkout handler returns
 * nothing, so it cannot cancel.
 */
using System.Linq;
using LibGit2Sharp;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Extensions;
using Melnotro.Vcs.Git.Properties;

namespace Melnotro.Vcs.Git.Implementation.LibGit2.Progress
{
    internal class CloneProgressMonitor : ProgressMonitorBase
    {
        public CloneProgressMonitor(IProgressMonitorViewModel monitorViewModel) : base(monitorViewModel,3)
        {
        }

        private bool ProgressHandler(string serverProgressOutput)
        {
            // Server output can hold several lines split by CR or LF, and only the last non-empty
            // one is shown. For example, "Counting 10%\rCounting 20%" shows "Counting 20%".
            MonitorViewModel.Task = serverProgressOutput
                .Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
            return !MonitorViewModel.IsCanceled;
        }

        private bool TransferProgressHandler(TransferProgress progress)
        {
            // Each object is counted twice, once received and once indexed. With 100 objects the
            // bar runs to 200 and fills when all of them are both received and indexed.
            MonitorViewModel.Maximum = progress.TotalObjects * 2;
            MonitorViewModel.Value = progress.ReceivedObjects + progress.IndexedObjects;
            MonitorViewModel.Task = 
                string.Format(Resources.Git_TransferingObjectsNOfK, progress.IndexedObjects, progress.TotalObjects);
            
            UpdateOverall(1);
            return !MonitorViewModel.IsCanceled;
        }
        
        private void CheckoutProgressHandler(string path, int completedsteps, int totalsteps)
        {
            MonitorViewModel.Maximum = totalsteps;
            MonitorViewModel.Value = completedsteps;

            // Checkout can report no path, so a generic checking-out message is shown instead of a
            // file and folder.
            if (string.IsNullOrWhiteSpace(path))
            {
                MonitorViewModel.Task = Resources.Git_CheckingOut;
            }
            else
            {
                var file = System.IO.Path.GetFileName(path);
                var directoty = System.IO.Path.GetDirectoryName(path);
                MonitorViewModel.Task = string.Format(Resources.Git_CheckingOutNAtK, file, directoty);
            }

            UpdateOverall(2);
        }

        public LibGit2Sharp.Handlers.ProgressHandler OnProgress => ProgressHandler;
        public LibGit2Sharp.Handlers.TransferProgressHandler OnTransferProgress => TransferProgressHandler;
        public LibGit2Sharp.Handlers.CheckoutProgressHandler OnCheckoutProgress => CheckoutProgressHandler;
    }
}
