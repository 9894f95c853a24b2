/*
 * Shared base for progress monitors: it sets the overall range to the stage count, starts it at
 * zero and places each stage's progress within that range.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using LibGit2Sharp;

namespace Melnotro.Vcs.Git.Implementation.LibGit2.Progress
{
    internal class ProgressMonitorBase
    {
        protected readonly IProgressMonitorViewModel MonitorViewModel;
        
        public ProgressMonitorBase(IProgressMonitorViewModel monitorViewModel, int stages)
        {
            MonitorViewModel = monitorViewModel;
            monitorViewModel.OverallMaximum = stages;
            monitorViewModel.OverallValue = 0.0;
        }

        protected void UpdateOverall(int curStage)
        {
            // The overall position is the stage index plus the current stage's Value divided by
            // its Maximum.
            var pg = MonitorViewModel.Value / MonitorViewModel.Maximum;
            MonitorViewModel.OverallValue = curStage + pg;
        }
    }
}
