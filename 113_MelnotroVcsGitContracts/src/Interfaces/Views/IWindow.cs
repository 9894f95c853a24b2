/*
 * Window abstraction with a nullable ShowDialog result and settable DataContext.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.Views
{
    public interface IWindow
    {
        bool? ShowDialog();
        object DataContext { get; set; }
    }
}
