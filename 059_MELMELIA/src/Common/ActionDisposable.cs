using System;

namespace MELMELIA.Common
{
    /// <summary>
    /// Runs an action once on Dispose, for scoped set-up and undo in using blocks.
    /// </summary>
    public class ActionDisposable : IDisposable
    {
        /// <summary>
        /// The action to execute on disposal
        /// </summary>
        private readonly Action m_action;
        /// <summary>
        /// Set after the first Dispose so later calls do nothing.
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Constructor, sets the disposal action
        /// </summary>
        /// <param name="action">The action to execute on first disposal</param>
        public ActionDisposable(Action action)
        {
            // A null action is not checked here; it would throw only when disposed.
            m_action = action;
        }

        /// <summary>
        /// Constructs the instance, calling <paramref name="constructAction"/> then <paramref name="disposeAction"/>
        /// as appropriate
        /// </summary>
        /// <param name="constructAction">The action to execute at construction time</param>
        /// <param name="disposeAction">The action to execute at dispose time</param>
        public ActionDisposable(Action constructAction, Action disposeAction) : this(disposeAction)
        {
            // Runs after the dispose action is stored, so an exception here leaves no object to
            // dispose.
            constructAction();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose the class
        /// </summary>
        /// <param name="disposing">True for explicit disposal, false for finalizer thread disposal</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only execute the action the first time - make it idempotent
            if (!m_isDisposed && disposing)
            {
                // The action runs only on explicit disposal; a failing action still leaves the
                // flag set afterwards.
                m_action();
            }
            m_isDisposed = true;
        }

        /// <summary>
        /// Construct a null instance that does nothing on disposal
        /// </summary>
        /// <returns>An instance that does nothing on disposal</returns>
        public static ActionDisposable CreateNull()
        {
            // Each call returns a new instance.
            return new ActionDisposable(() => {});
        }
    }
}
