/*
 * Holds the I/O services for a script run: stack, output handler, user interaction, circuit
 * configuration and a lazily built root I/O context. Test detail entries collect in a list that
 * starts empty and is emptied again by ClearTestDetails. Keyboard reads first check that
 * interaction is enabled and the run is not cancelled, then go through
 * FileDebugSystem.RecordAction with a playback entry, a recording entry and the live keyboard
 * call. Setting Cancellation raises NewCancellationToken so subscribers learn of the new token.
 * Alerts and dialogs are passed straight to UserInteraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Api.IO;
using MELMELIA.Common;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using MELMELIA.Runtime.Output;
using Lazy = System.Lazy<MELMELIA.IO.RootIoContext>;
using IOutputHandler = MELMELIA.Runtime.Output.IOutputHandler;
using IRuntimeStack = MELMELIA.XJEase.Runtime.IRuntimeStack;

namespace MELMELIA.XJEase.Runtime {
    internal class RuntimeIo : IRuntimeIo {
        /// <summary>
        /// The root context is only created the first time IoContext is read.
        /// </summary>
        private readonly Lazy m_ioContext;
        private readonly CircuitConfiguration m_circuitConfig;

        private CancellationToken m_cancellationToken;
        /// <summary>
        /// Null means nothing has been added yet; TestDetails then yields an empty sequence.
        /// </summary>
        private List<TestDetailText> m_testDetails;

        public event EventHandler<ValueEventArgs<CancellationToken>> NewCancellationToken;

        public IRuntimeStack Stack { get; }

        public IOutputHandler Output { get; }

        public IXJEaseUserInteraction UserInteraction { get; }

        public RootIoContext IoContext => m_ioContext.Value;

        public bool IsExplorerAvailable => m_circuitConfig.IsExplorerAvailable;

        public bool IsLayoutAvailable => BoardsWithLayout.Any();

        public bool IsSchematicAvailable => BoardsWithSchematic.Any();

        public IEnumerable<string> BoardsWithLayout => m_circuitConfig.BoardsWithLayout;

        public IEnumerable<string> BoardsWithSchematic => m_circuitConfig.BoardsWithSchematic;

        public IEnumerable<TestDetailText> TestDetails => m_testDetails ?? Enumerable.Empty<TestDetailText>();

        public CancellationToken Cancellation {
            get => m_cancellationToken;
            // The event fires on every assignment, even if the same token is set again.
            set {
                m_cancellationToken = value;
                NewCancellationToken?.Invoke( this, ValueEventArgs.Create( value ) );
            }
        }

        public string TestSummary { get; set; }

        public RuntimeIo(
            Lazy ioContext, IOutputHandler outputHandler, IXJEaseUserInteraction userInteraction,
            CircuitConfiguration circuitConfig, IRuntimeStack stack ) {
            m_ioContext = ioContext;
            Output = outputHandler;
            UserInteraction = userInteraction;
            m_circuitConfig = circuitConfig;
            Stack = stack;

            // Starts the instance with no details and a null summary.
            ClearTestDetails();
        }

        public void TestDetailsText( string text, OutputFormatSettings format = null ) {
            var details = new TestDetailText( format, text );
            AddTestDetails( details );
        }

        public void TestDetailsFormatted( IHtmlFormatter formatter ) {
            var details = new TestDetailText( formatter );
            AddTestDetails( details );
        }

        /// <summary>
        /// The list is created on the first entry, so it is never allocated for a run without
        /// details.
        /// </summary>
        private void AddTestDetails( TestDetailText details ) {
            if (m_testDetails == null) {
                m_testDetails = new List<TestDetailText> {
                    details
                };
            } else {
                m_testDetails.Add( details );
            }
        }

        /// <summary>
        /// Drops the list as well as the summary, so TestDetails is empty again until the next
        /// entry.
        /// </summary>
        public void ClearTestDetails() {
            m_testDetails = null;
            TestSummary = null;
        }

        public bool IsKeystrokeAvailable() {
            CheckKeyboardAvailable();

            return FileDebugSystem.RecordAction( FileDebug.Playback.IsKeyAvailable, FileDebug.Recording.KeyAvailable, () => UserInteraction.Keyboard.KeyAvailable() );
        }

        public int WaitForKeystroke() {
            CheckKeyboardAvailable();

            int key;
            // While the read is pending, cancelling the token calls Keyboard.Cancel so a blocked
            // GetKey can return; disposing the registration stops later cancellations from
            // reaching the keyboard.
            using (Cancellation.Register( () => UserInteraction.Keyboard.Cancel() )) {
                key = FileDebugSystem.RecordAction( FileDebug.Playback.GetKeypress, FileDebug.Recording.Keypress, () => UserInteraction.Keyboard.GetKey() );
            }
            // Resets the keyboard's cancel state so the next read is not cut short.
            UserInteraction.Keyboard.ClearCancellation();

            // A key returned only because of cancellation is dropped here by the exception.
            Cancellation.ThrowIfCancellationRequested();

            // Keeps the low 16 bits, e.g. 0x00010041 becomes 0x0041.
            key &= 0xFFFF;
            return key;
        }

        private void CheckKeyboardAvailable() {
            if ( !UserInteraction.KeyboardInteractionEnabled ) {
                // Checked before the cancellation test, so a disabled keyboard is reported even on
                // a cancelled run.
                throw new XJEaseRuntimeException( "Keyboard interaction expected by test, but is not available." );
            }

            Cancellation.ThrowIfCancellationRequested();
        }

        public void OnAlert() {
            UserInteraction.Alert();
        }

        public string OnInputBox( InputBoxEventArgs e ) {
            return UserInteraction.InputBox( e );
        }

        public string OnShowOpenFileDialog( FileDialogEventArgs e ) {
            return UserInteraction.ShowOpenFileDialog( e );
        }

        public string OnShowSaveFileDialog( FileDialogEventArgs e ) {
            return UserInteraction.ShowSaveFileDialog( e );
        }

        public DialogResult OnMessageBox( MessageBoxEventArgs e ) {
            return UserInteraction.MessageBox( e );
        }
    }
}
