/*
 * Implements the display side of runtime user interaction for the Debug Connection Test screen.
 * Each Display method builds a dialog object for the given state and passes its Show to
 * IUiInvoker.Post rather than calling it directly. Input and message boxes get a title formatter
 * that names the dialog kind, while both file dialogs share one formatter.
 */
using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.AppsCommon.PresentationLayer.MsgBox;
using MELMELIA.Controls.Threading;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.BusinessLayer.DebugConnectionTest
{
    public class DebugConnectionTestUserInteraction : IDisplayUserInteraction
    {
        /// <summary>
        /// Delegate factory: callers give only the output handler and the owner window.
        /// </summary>
        public delegate DebugConnectionTestUserInteraction Factory(IOutputHandler outputHandler, IWin32Window owner);

        public IOutputHandler OutputHandler { get; }

        private readonly IUiInvoker m_uiInvoker;
        private readonly TitleFormatter m_dialogTitleFormatter = new TitleFormatter("Debug Connection Test");
        private readonly IWin32Window m_owner;
        private readonly ImageMessageBoxFactory m_imageMessageBoxFactory;
        private readonly InputBoxDisplay.Factory m_inputBoxDisplayFactory;

        public DebugConnectionTestUserInteraction(IUiInvoker invoker, IOutputHandler outputHandler, IWin32Window owner, ImageMessageBoxFactory imageMessageBoxFactory, InputBoxDisplay.Factory inputBoxDisplayFactory)
        {
            m_uiInvoker = invoker;
            OutputHandler = outputHandler;
            m_owner = owner;
            m_imageMessageBoxFactory = imageMessageBoxFactory;
            m_inputBoxDisplayFactory = inputBoxDisplayFactory;
        }

        public void DisplayInputBox(InputBoxState state)
        {
            var formatter = GetFormatter("Input Box");
            // Show is handed to IUiInvoker.Post instead of being called here, so the box is shown
            // wherever the invoker runs posted work.
            m_uiInvoker.Post(m_inputBoxDisplayFactory.Invoke(state, m_owner, formatter).Show);
        }

        public void DisplayMessageBox(MessageBoxState state)
        {
            var formatter = GetFormatter("Message Box");
            m_uiInvoker.Post(new MessageBoxDisplay(state, m_owner, m_imageMessageBoxFactory, formatter).Show);
        }

        public void DisplayOpenFileDialog(FileDialogState state)
        {
            m_uiInvoker.Post(new OpenFileDialogDisplay(state, m_dialogTitleFormatter).Show);
        }

        public void DisplaySaveFileDialog(FileDialogState state)
        {
            m_uiInvoker.Post(new SaveFileDialogDisplay(state, m_dialogTitleFormatter).Show);
        }

        /// <summary>
        /// A new formatter is built on each call; "Input Box" gives the title base "Debug
        /// Connection Test Input Box".
        /// </summary>
        private static TitleFormatter GetFormatter(string dialog)
        {
            return new TitleFormatter("Debug Connection Test " + dialog);
        }
    }
}
