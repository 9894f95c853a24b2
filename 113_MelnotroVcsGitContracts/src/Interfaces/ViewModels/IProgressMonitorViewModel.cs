/*
 * Tracks overall and current progress, each a value against its maximum, plus title, task text and
 * a cancel flag.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface IProgressMonitorViewModel
    {
        bool IsCanceled { get; set; }

        string Title { get; set; }

        double OverallMaximum { get; set; }

        double OverallValue { get; set; }

        double Maximum { get; set; }

        double Value { get; set; }

        string Task { get; set; }
    }
}
