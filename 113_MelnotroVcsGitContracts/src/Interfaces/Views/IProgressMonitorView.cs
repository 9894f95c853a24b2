/*
 * Extends IWindow with Show and Close alongside its ShowDialog.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.Views
{
    public interface IProgressMonitorView : IWindow
    {
        void Show();
        void Close();
    }
}
