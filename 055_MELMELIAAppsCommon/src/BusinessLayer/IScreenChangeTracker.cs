using System;
using System.Threading.Tasks;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Keeps track of atttempted screen changes and ensures each starts only after any current screen has been
    ///     closed/disposed.
    ///     This is useful when the new screen is init'ed as a result of closing the current screen - the new screen may be
    ///     started
    ///     implicitly creating, but not yet finishing, a circular dependency.
    /// </summary>
    public interface IScreenChangeTracker
    {
        /// <summary>
        /// Waits until the current screen has closed before it runs.
        /// </summary>
        Task QueueInvokeAsync(Func<Task> getTask);
        /// <summary>
        /// Does not queue the action.
        /// </summary>
        void TryInvoke(Action action);
        Task TryInvokeAsync(Func<Task> getTask);
    }
}
