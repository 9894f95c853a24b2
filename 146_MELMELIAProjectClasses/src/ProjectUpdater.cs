/*
 * Brackets a batch of project edits. Creating an updater turns the project's checks off, and the
 * first live updater raises a static event asking listeners to suppress notifications. Disposing
 * restores checks, resolves external function calls and, when the last updater goes, raises the
 * event to lift suppression.
 */
using System;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.BlockData;

namespace MELMELIA.ProjectClasses
{
    public class ProjectUpdater : IDisposable
    {
        #region Fields

        private bool m_initialValue;
        private Project m_project;
        private bool m_isDisposed;
        /// <summary>
        /// Shared across all instances so nesting works: two nested updaters take it 0→1→2, and
        /// only the second Dispose brings it back to 0.
        /// </summary>
        private static int m_updaterCount;
        private LogicBlockUpdater m_logicUpdater;

        #endregion

        #region Events

        public static event EventHandler<SuppressNotificationsEventArgs> SuppressNotificationChanged;

        #endregion

        #region Constructors

        internal ProjectUpdater(Project project)
        {
            if (m_updaterCount == 0)
            {
                SuppressNotifications = true;
            }

            m_updaterCount++;
            m_project = project;
            // A nested updater sees false here, so restoring checks is left to the outer one.
            m_initialValue = project.DoChecks;

            if (project.DoChecks)
            {
                // Suppress updates while project is locked
                project.DoChecks = false;
            }

            m_logicUpdater = new LogicBlockUpdater(m_project.NCCircuit);
        }

        ~ProjectUpdater()
        {
            Dispose(false);
        }

        #endregion

        #region Methods        

        public void Dispose()
        {
            try
            {
                Dispose(true);
            }
            finally
            {
                GC.SuppressFinalize(this);
            }
        }

        protected virtual void Dispose(Boolean disposing)
        {
            try
            {
                // A finalizer call passes false and skips this block, so only an explicit Dispose
                // restores checks and decrements the counter, and a repeated Dispose does nothing.
                if (!m_isDisposed && disposing)
                {
                    m_logicUpdater?.Dispose();

                    if (m_initialValue)
                    {
                        m_project.DoChecks = true;
                        m_project.ResolveExternalFunctionCalls();
                    }

                    if (--m_updaterCount == 0)
                    {
                        SuppressNotifications = false;
                    }
                }
            }
            finally
            {
                m_isDisposed = true;
            }
        }

        #endregion

        #region Properties

        private static bool SuppressNotifications
        {
            set
            {
                // The sender is null because the event is static.
                if (SuppressNotificationChanged != null)
                {
                    SuppressNotificationChanged(null, new SuppressNotificationsEventArgs(value));
                }
            }
        }

        #endregion
    }
}
