using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Melnotro.Edp.Search.Common.Interfaces.Gui
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IUiDispatcher
    {
        void Invoke(Action action);

        /// <summary>
        /// Runs the function on the UI thread and gives back its result.
        /// </summary>
        T Invoke<T>(Func<T> function);

        void BeginInvoke(Action action);

        /// <summary>
        /// Queues the action on the UI thread at the priority; the task ends when it has run.
        /// </summary>
        Task BeginInvoke(DispatcherPriority priority, Action action);
    }

    public static class UiDispatcherExtensions
    {
        /// <summary>
        /// BeginInvoke with the priority given by its number (as in DispatcherPriority).
        /// </summary>
        public static Task BeginInvoke(this IUiDispatcher dispatcher, int priority, Action action)
        {
            return dispatcher.BeginInvoke((DispatcherPriority)priority, action);
        }
    }

    /// <summary>
    /// A model preview panel (symbol, footprints, simulation) of a found component.
    /// </summary>
    public interface IPreviewViewModel
    {
        bool IsConfiguredVisible { get; set; }

        double HostHeight { get; set; }

        int SelectedIndex { get; }

        bool IsLoaded { get; }

        bool HasModels { get; }

        void Show();

        Task ShowAsync();
    }
}
