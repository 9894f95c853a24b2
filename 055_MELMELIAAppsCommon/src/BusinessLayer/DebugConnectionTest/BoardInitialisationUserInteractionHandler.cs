/*
 * Links the board initialisation controller to a display user-interaction object. On each
 * RuntimeCreated event, it copies the display's dialog callbacks into the new runtime and routes
 * typed characters to that runtime. Before the first runtime exists, and after Detach, a no-op
 * delegate discards characters. Attach detaches first, so repeated calls do not stack
 * subscriptions.
 */
using System;
using MELMELIA.AppsCommon.BusinessLayer.Running;
using MELMELIA.Runtime;

namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
    [Lifetime(Lifetimes.DebugConnectionTestScope)]
    public class BoardInitialisationUserInteractionHandler : IDisposable
    {
        private readonly IBoardInitController m_boardInit;

        private IDisplayUserInteraction m_displayUserInteraction;
        private bool m_isDisposed;

        /// <summary>
        /// Starts as a no-op, so UserInput can be called before any runtime exists.
        /// </summary>
        private Action<char> m_boardInitInput = _ =>
        { };

        public BoardInitialisationUserInteractionHandler(IBoardInitController boardInit)
        {
            m_boardInit = boardInit;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                Detach();
            }
            m_isDisposed = true;
        }

        public void UserInput(char character)
        {
            m_boardInitInput(character);
        }

        public void Attach(IDisplayUserInteraction userInteraction)
        {
            // Detaching first means a second Attach neither double-subscribes nor keeps the
            // previous display's output handler.
            Detach();

            m_displayUserInteraction = userInteraction;
            m_boardInit.RuntimeCreated += BoardInit_RuntimeCreated;
            m_boardInit.AddOutputHandler(userInteraction.OutputHandler);
        }

        private void Detach()
        {
            // Removes the event handler and, if an attached display had an output handler, removes
            // that handler too. Input is then reset to the no-op.
            if (m_boardInit != null)
            {
                m_boardInit.RuntimeCreated -= BoardInit_RuntimeCreated;

                if (m_displayUserInteraction?.OutputHandler != null)
                {
                    m_boardInit.RemoveOutputHandler(m_displayUserInteraction.OutputHandler);
                }
            }
            m_boardInitInput = _ =>
            { };
        }

        private void RuntimeCreated(RuntimeCreatedEventArgs e)
        {
            if (e.UserInteraction != null)
            {
                // Attach sets m_displayUserInteraction before subscribing to the event, so it is
                // present whenever this runs from the event.
                e.UserInteraction.DisplayInputBox = m_displayUserInteraction.DisplayInputBox;
                e.UserInteraction.DisplayMessageBox = m_displayUserInteraction.DisplayMessageBox;
                e.UserInteraction.DisplayOpenFileDialog = m_displayUserInteraction.DisplayOpenFileDialog;
                e.UserInteraction.DisplaySaveFileDialog = m_displayUserInteraction.DisplaySaveFileDialog;
            }
        }

        private void BoardInit_RuntimeCreated(object sender, RuntimeCreatedEventArgs e)
        {
            RuntimeCreated(e);
            if (e.UserInteraction != null)
            {
                // The lambda captures this runtime's interaction, so input goes to the most
                // recently created runtime until another is created or Detach runs.
                m_boardInitInput = c =>
                {
                    e.UserInteraction.TypeChar(c);
                };
            }
            else
            {
                m_boardInitInput = _ =>
                { };
            }
        }
    }
}
