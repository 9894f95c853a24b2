using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;
using MELMELIA.Runtime.Output;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// IO operations supported by both RuntimeIo and ITargetIo
    /// without calling on a layer above RuntimeIo.
    /// </summary>
    internal interface IRuntimeIo
    {
        /// <summary>
        /// The root output context; output handlers must be created from it, as IOutputSource
        /// requires.
        /// </summary>
        RootIoContext IoContext { get; }
        IRuntimeStack Stack { get; }

        /// <summary>
        /// The token can be replaced, and each replacement raises NewCancellationToken. Anything
        /// holding an old token should subscribe so it picks up the new one.
        /// </summary>
        CancellationToken Cancellation { get; set; }
        event EventHandler<ValueEventArgs<CancellationToken>> NewCancellationToken;

        /// <summary>
        /// Handler that can be used for text output directly
        /// </summary>
        IOutputHandler Output { get; }

        /// <summary>
        /// Interface to (possibly GUI/host) APIs required by XJ-Ease.
        /// </summary>
        IXJEaseUserInteraction UserInteraction { get; }

        /// <summary>
        /// Whether a circuit explorer view is available to the host.
        /// </summary>
        bool IsExplorerAvailable { get; }

        /// <summary>
        /// Test features supported
        /// </summary>
        bool IsLayoutAvailable { get; }

        /// <summary>
        /// Test features supported
        /// </summary>
        bool IsSchematicAvailable { get; }

        /// <summary>
        /// Test features supported
        /// </summary>
        IEnumerable<string> BoardsWithLayout { get; }

        /// <summary>
        /// Test features supported
        /// </summary>
        IEnumerable<string> BoardsWithSchematic { get; }

        /// <summary>
        /// Test details & summary for XJPack results (towards IO?)
        /// (Set by <c>testdetails.summary</c>)
        /// </summary>
        string TestSummary { get; set; }

        /// <summary>
        /// Entries added by TestDetailsText and TestDetailsFormatted, kept in the order they were
        /// added until ClearTestDetails is called.
        /// </summary>
        IEnumerable<TestDetailText> TestDetails { get; }

        /// <summary>
        /// Test details & summary for XJPack results (towards IO?)
        /// (Appended by <c>testdetails.text</c> and <c>testdetails.formatted text</c>)
        /// </summary>
        void TestDetailsText(string text, OutputFormatSettings format = null);

        /// <summary>
        /// Test details & summary for XJPack results (towards IO?)
        /// (Appended by <c>testdetails.text</c> and <c>testdetails.formatted text</c>)
        /// </summary>
        void TestDetailsFormatted(IHtmlFormatter formatter);

        /// <summary>
        /// Test details & summary for XJPack results (towards IO?)
        /// (Cleared by <c>testdetails.ClearTestDetails</c>)
        /// </summary>
        void ClearTestDetails();

        /// <summary>
        /// Returns true if a key has been pressed, false if not.
        /// </summary>
        /// <returns>
        /// True if a key has been pressed, false if not.
        /// </returns>
        bool IsKeystrokeAvailable();

        /// <summary>
        /// Waits for a keystroke from the user at the workstation console.
        /// </summary>
        /// <returns>
        /// The character pressed by the user.
        /// </returns>
        int WaitForKeystroke();

        /// <summary>
        /// These raise the matching host prompts through UserInteraction. The string result is the
        /// user's input or the chosen path.
        /// </summary>
        void OnAlert();
        string OnInputBox(InputBoxEventArgs e);
        string OnShowOpenFileDialog(FileDialogEventArgs e);
        string OnShowSaveFileDialog(FileDialogEventArgs e);
        DialogResult OnMessageBox(MessageBoxEventArgs e);
    }
}
