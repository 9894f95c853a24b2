/*
 * Connects XJEase runtime interaction to the UI. Alerts, waveform data, input boxes, file dialogs
 * and message boxes are posted through IUiInvoker to the events or Display delegates assigned by
 * the host. Typed characters and strings, and the answers of asynchronous message boxes, are
 * pushed into a pipe keyboard source, which feeds the Keyboard exposed to the runtime. Input
 * errors are written to Output, which is a null handler until it is replaced. Dispose releases the
 * keyboard source and the keyboard once.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.Controls.Threading;
using MELMELIA.DI;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;
using MELMELIA.Runtime;
using MELMELIA.Runtime.IO;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.InstancePerLifetimeScope)]
    public class XJEaseUserInteraction : IXJEaseUserInteraction, IUserInteraction, IDisposable
    {
        public event EventHandler Alert;
        public event EventHandler<WaveformDataEventArgs> WaveformData;
        public event EventHandler<WaveformDataEventArgs> WaveformDataAppend;

        public Action<InputBoxState> DisplayInputBox { get; set; }

        public Action<FileDialogState> DisplayOpenFileDialog { get; set; }

        public Action<FileDialogState> DisplaySaveFileDialog { get; set; }

        public Action<MessageBoxState> DisplayMessageBox { get; set; }
        
        public IOutputHandler Output { get; set; }

        public XJEaseUserInteraction(IUiInvoker uiInvoker)
        {
            m_uiInvoker = uiInvoker;
            // The keyboard reads from m_keyboardSource, so everything pushed through TypeChar,
            // TypeString or a message box callback reaches it.
            m_keyboard = new Keyboard(m_keyboardSource);
            Output = NullOutputHandler.Instance;
        }

        #region IDisposable
        #region Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Implementation

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes later calls do nothing; the source is disposed before the keyboard
            // built on it.
            if (!m_isDisposed && disposing)
            {
                m_keyboardSource.Dispose();
                m_keyboard.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion
        #endregion

        public void OnAlert()
        {
            // Copying the event to a local before the null check makes the posted call use the
            // subscribers present at this moment.
            var handler = Alert;

            if (handler != null)
            {
                m_uiInvoker.Post(() =>
                {
                    handler(this, EventArgs.Empty);
                });
            }
        }

        public void TypeChar(char typedChar)
        {
            // Runtime errors from the keyboard source are reported on Output instead of being
            // thrown to the caller.
            try
            {
                m_keyboardSource.Input(typedChar);
            }
            catch (XJEaseRuntimeException ex)
            {
                Output.WriteErrorLine("Cannot receive user input. " + ex.Message + Environment.NewLine);
            }
        }

        public void TypeString(string input)
        {
            try
            {
                m_keyboardSource.Input(input);
            }
            catch (XJEaseRuntimeException ex)
            {
                Output.WriteErrorLine("Cannot receive user input. " + ex.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Posts the full scan set to WaveformData handlers; with no subscribers nothing is posted.
        /// </summary>
        public void WaveformScan(IEnumerable<WaveformScan> allscans)
        {
            var handler = WaveformData;

            if (handler != null)
            {
                m_uiInvoker.Post(() =>
                {
                    handler(this, new WaveformDataEventArgs(allscans));
                });
            }
        }

        /// <summary>
        /// Same pattern as WaveformScan, but only the new scans are sent, and to
        /// WaveformDataAppend.
        /// </summary>
        public void WaveformScanAppend(IEnumerable<WaveformScan> newScans)
        {
            var handler = WaveformDataAppend;

            if (handler != null)
            {
                m_uiInvoker.Post(() =>
                {
                    handler(this, new WaveformDataEventArgs(newScans));
                });
            }
        }

        /// <summary>
        /// Keyboard interaction is always reported as enabled.
        /// </summary>
        bool IXJEaseUserInteraction.KeyboardInteractionEnabled => true;

        string IXJEaseUserInteraction.InputBox(InputBoxEventArgs e)
        {
            var handler = DisplayInputBox;

            // With no DisplayInputBox handler the call returns null and shows nothing.
            if (handler == null)
            {
                return null;
            }

            var state = new InputBoxState(e);

            m_uiInvoker.Post(() => handler(state));
            
            // Result is read from the same state object that was posted to the handler.
            return state.Result;
        }

        string IXJEaseUserInteraction.ShowOpenFileDialog(FileDialogEventArgs e)
        {
            var handler = DisplayOpenFileDialog;

            // As with the input box, no handler means null and no dialog.
            if (handler == null)
            {
                return null;
            }

            var state = new FileDialogState(e);

            m_uiInvoker.Post(() => handler(state));

            return state.Result;
        }

        string IXJEaseUserInteraction.ShowSaveFileDialog(FileDialogEventArgs e)
        {
            var handler = DisplaySaveFileDialog;

            if (handler == null)
            {
                // No save dialog handler means null and no dialog.
                return null;
            }

            var state = new FileDialogState(e);

            m_uiInvoker.Post(() => handler(state));

            return state.Result;
        }

        System.Windows.Forms.DialogResult IXJEaseUserInteraction.MessageBox(MessageBoxEventArgs e)
        {
            var handler = DisplayMessageBox;

            // With no handler the result is DialogResult.None, the same value an asynchronous box
            // returns.
            if (handler == null)
            {
                return System.Windows.Forms.DialogResult.None;
            }

            if (e.Asynchronous)
            {
                // The callback writes the chosen DialogResult into the keyboard source as a byte,
                // so the runtime later reads the answer as input; for example, OK (value 1)
                // arrives as byte 1.
                var state = MessageBoxState.CreateAsynchronous(e, t => m_keyboardSource.Input((byte)t.Result));

                m_uiInvoker.Post(() => handler(state));

                // An asynchronous box returns None at once, and the real answer arrives only
                // through the keyboard.
                return System.Windows.Forms.DialogResult.None;
            }
            else
            {
                var state = MessageBoxState.CreateSynchronous(e);

                m_uiInvoker.Post(() => handler(state));

                // Result is read from the state that was posted to the handler.
                return state.Result;
            }
        }

        /// <summary>
        /// Connection test errors are ignored.
        /// </summary>
        void IXJEaseUserInteraction.ConnTestFinished(List<SimpleConnTestError> errors)
        {
        }

        Keyboard IUserInteraction.Keyboard => m_keyboard;

        /// <summary>
        /// Routes through OnAlert, so the Alert event is raised through the UI invoker like the
        /// other notifications.
        /// </summary>
        void IUserInteraction.Alert() => OnAlert();

        readonly PipeKeyboardSource m_keyboardSource = new PipeKeyboardSource();
        readonly IUiInvoker m_uiInvoker;
        readonly Keyboard m_keyboard;
        
        bool m_isDisposed = false;
    }
}
