/*
 * Turns LibGit2Sharp push callbacks into progress view model updates over three overall stages.
 * The pack builder's Counting stage is stage 0, its other stages are stage 1, and transfer is
 * stage 2. Each handler refreshes the stage's Maximum, Value and task text, and returns false once
 * the view model is canceled so the push stops.
 */
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Extensions;
using Melnotro.Vcs.Git.Properties;

namespace Melnotro.Vcs.Git.Implementation.LibGit2.Progress
{
    internal class PushProgressMonitor : ProgressMonitorBase
    {
        public PushProgressMonitor(IProgressMonitorViewModel monitorViewModel) : base(monitorViewModel, 3)
        {
        }

        private bool PushTransferProgressHandler(int current, int total, long bytes)
        {
            MonitorViewModel.Maximum = total;
            MonitorViewModel.Value = current;
            MonitorViewModel.Task = string.Format(Resources.Git_TransferingObjectsNOfK, current, total);
            
            UpdateOverall(2);
            return !MonitorViewModel.IsCanceled;
        }

        private bool PackBuilderProgressHandler(PackBuilderStage stage, int current, int total)
        {
            MonitorViewModel.Maximum = total;
            MonitorViewModel.Value = current;
            // The stage enum name is shown as it is, for example "Counting...".
            MonitorViewModel.Task = $"{stage}...";
            
            UpdateOverall(stage == PackBuilderStage.Counting ? 0 : 1);
            return !MonitorViewModel.IsCanceled;
        }
        
        public PushTransferProgressHandler OnPushTransferProgress => PushTransferProgressHandler;
        public PackBuilderProgressHandler OnPackBuilderProgress => PackBuilderProgressHandler;
    }
}
