using System;
using MELMELIA.Runtime;

namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
    /// <summary>
    /// Routes the prompts, dialogs and typed characters of the TRST sequence runtime (made by the TRST
    /// compiler while the test runs) between that runtime and the attached display, as
    /// <see cref="BoardInitialisationUserInteractionHandler"/> does for board initialisation.
    /// </summary>
    public class TrstUserInteractionHandler : IDisposable
    {
        private readonly ITrstCompiler m_compiler;

        private IDisplayUserInteraction m_displayUserInteraction;
        private bool m_isDisposed;

        /// <summary>No-op until a runtime with user interaction is created.</summary>
        private Action<char> m_trstInput = _ => { };

        public TrstUserInteractionHandler(ITrstCompiler compiler)
        {
            m_compiler = compiler;
        }

        public void Dispose()
        {
            if (!m_isDisposed)
                Detach();
            m_isDisposed = true;
        }

        public void UserInput(char character)
        {
            m_trstInput(character);
        }

        public void Attach(IDisplayUserInteraction userInteraction)
        {
            Detach();

            m_displayUserInteraction = userInteraction;
            m_compiler.RuntimeCreated += Compiler_RuntimeCreated;
        }

        private void Detach()
        {
            m_compiler.RuntimeCreated -= Compiler_RuntimeCreated;
            m_trstInput = _ => { };
        }

        private void Compiler_RuntimeCreated(object sender, RuntimeCreatedEventArgs e)
        {
            if (e.UserInteraction == null)
            {
                m_trstInput = _ => { };
                return;
            }

            e.UserInteraction.DisplayInputBox = m_displayUserInteraction.DisplayInputBox;
            e.UserInteraction.DisplayMessageBox = m_displayUserInteraction.DisplayMessageBox;
            e.UserInteraction.DisplayOpenFileDialog = m_displayUserInteraction.DisplayOpenFileDialog;
            e.UserInteraction.DisplaySaveFileDialog = m_displayUserInteraction.DisplaySaveFileDialog;
            m_trstInput = c => e.UserInteraction.TypeChar(c);
        }
    }
}
