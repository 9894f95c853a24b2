/*
 * Asks the user whether to copy one or more BSDL files into a folder they pick, copies each file
 * there, and hands back the new paths in place of the source paths. CopyBsdlFile wraps the
 * single-file case around CopyBsdlFiles. CopyBsdlFiles runs a fixed sequence: a Yes/No question, a
 * folder picker, then for each file either a plain copy, a skip when the target already matches,
 * or an overwrite prompt. A copy that raises IOException goes through RetryCopyFile, which prompts
 * again until the copy succeeds or the user cancels; on cancel the exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.MsgBox;
using MELMELIA.Test.Ui;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.Instance)]
    public class BsdlFileCopyController : IBsdlFileCopyController
    {
        public BsdlFileCopyController(IMessageBoxManager messageBoxManager)
        {
            m_messageBoxManager = messageBoxManager;
        }

        /// <summary>
        /// Returns false with destPath equal to sourcePath when the user declines or cancels,
        /// because CopyBsdlFiles fills its output list before it asks anything.
        /// </summary>
        public bool CopyBsdlFile(BsdlFileCopyContext context, string sourcePath, out string destPath, string startFolder = null)
        {
            Guard.AgainstNullOrEmptyString(sourcePath, "sourcePath");

            List<string> destPaths;
            bool result = CopyBsdlFiles(context, new[] { sourcePath }, out destPaths, startFolder);

            // A one-element input always gives a one-element output, because destPaths starts as a
            // copy of the inputs and is only updated in place.
            Trace.Assert(destPaths.Count == 1);
            destPath = destPaths[0];

            return result;
        }

        public bool CopyBsdlFiles(BsdlFileCopyContext context, IEnumerable<string> sourcePaths, out List<string> destPaths, string startFolder = null)
        {
            Guard.AgainstNull(sourcePaths, "sourcePaths");

            // Filled with the source paths before any early return, so a false result leaves the
            // caller with its original paths. Duplicates are kept here, and the loop handles each
            // one.
            destPaths = new List<string>(sourcePaths);

            // Distinct is used only for the empty check and the singular/plural wording, so two
            // copies of one path count as a single file.
            List<string> sourcePathsToCheck = sourcePaths.Distinct().ToList();
            if (sourcePathsToCheck.Count == 0)
            {
                return false;
            }

            bool haveMultipleFiles = sourcePathsToCheck.Count > 1;
            // The context picks both the message box id, whose state provider backs the check box,
            // and the question text chosen in GetMessageBox.
            MessageBoxId messageBoxId = context == BsdlFileCopyContext.McdImport
                ? MessageBoxId.CopyMcdBsdlFiles
                : MessageBoxId.CopyBSDLLibraryFile;
            IMessageBoxCheckStateProvider stateProvider = m_messageBoxManager.GetStickyStateProvider(messageBoxId, PopupWindowType.ModalLocal);
            // Any answer other than Yes ends the method without copying, and No is the default
            // button.
            if (DialogBoxHelper.Show(
                    () => GetMessageBox(stateProvider, context, haveMultipleFiles).Show(false),
                    PopupWindowType.ModalGlobal) != DialogResult.Yes)
            {
                return false;
            }
            var folderBrowserDialog = new FolderSelectDialog
            {
                Title = string.Format("Select a folder to copy the BSDL file{0} to", haveMultipleFiles ? "s" : ""),
                FileName = startFolder
            };

            // Cancelling the folder picker also returns false, even after the question was
            // answered Yes.
            if (DialogBoxHelper.Show(null, folderBrowserDialog) != DialogResult.OK)
            {
                return false;
            }

            string targetFolder = folderBrowserDialog.FileName;

            // Each entry is rewritten in place to its path in the target folder. Files with the
            // same name from different folders map to the same target, so the later one meets the
            // overwrite prompt.
            for (var i = 0; i < destPaths.Count; i++)
            {
                string sourcePath = destPaths[i];
                string targetPath = Path.Combine(targetFolder, Path.GetFileName(sourcePath));

                try
                {
                    if (!File.Exists(targetPath))
                    {
                        CopyFile(targetPath, sourcePath);
                    }
                    else if (!AreTheSameFile(targetPath, sourcePath))
                    {
                        // The target exists with different content, so the overwrite question
                        // decides; on No the existing file stays as it is.
                        DialogResult result = DialogBoxHelper.Show(() => ShowOverwriteMessageBox(targetPath, sourcePath), PopupWindowType.ModalGlobal);
                        if (result == DialogResult.Yes)
                        {
                            CopyFile(targetPath, sourcePath);
                        }
                    }
                }
                catch (IOException e)
                {
                    // Cancelling the retry prompt rethrows the original exception, which ends the
                    // loop so later files are not copied.
                    if (!RetryCopyFile(targetPath, sourcePath, e.Message))
                    {
                        throw;
                    }
                }

                // Recorded even when the overwrite was declined or the target was judged
                // identical, so the caller always gets the path inside the chosen folder.
                destPaths[i] = targetPath;
            }

            return true;
        }

        /// <summary>
        /// Builds the question without showing it; Button2 makes No the default, and {0} becomes
        /// "s" when more than one distinct file is involved.
        /// </summary>
        private CheckedMessageBox GetMessageBox(IMessageBoxCheckStateProvider stateProvider, BsdlFileCopyContext context, bool haveMultipleFiles)
        {
            string text;
            if (context == BsdlFileCopyContext.McdImport)
            {
                text = "Do you want to copy the BSDL file{0} used by the MCD file into a project directory?";
            }
            else
            {
                text = "Do you want to copy the BSDL file{0} from the library into a project directory?";
            }

            var getMessageBox = new CheckedMessageBox
            {
                Message = string.Format(text, haveMultipleFiles ? "s" : ""),
                Title = "Copy BSDL Files",
                Buttons = MessageBoxButtons.YesNo,
                Icon = MessageBoxIcon.Question,
                DefaultButton = MessageBoxDefaultButton.Button2,
                StateProvider = stateProvider,
                CheckBoxText = "Do this for all BSDL files in the future",
            };
            return getMessageBox;
        }

        private DialogResult ShowRetryCopyFileMessageBox(string filename, string destination, string message)
        {
            return MessageBox.Show($"Failed to copy {filename} to {destination}: {message}",
                "Copy BSDL Files", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
        }

        private DialogResult ShowOverwriteMessageBox(string targetFile, string sourceFile)
        {
            var sourceFileInfo = new FileInfo(sourceFile);
            var targetFileInfo = new FileInfo(targetFile);

            // Only ToShortTimeString is used, so the times shown carry no date.
            string message =
                $"There is already a BSDL file ({targetFileInfo.Name}, last modified at {targetFileInfo.LastWriteTime.ToShortTimeString()}) in directory {targetFileInfo.DirectoryName}." + Environment.NewLine +
                $"Do you want to overwrite it with the BSDL file ({sourceFileInfo.FullName}, last modified at {sourceFileInfo.LastWriteTime.ToShortTimeString()})?";

            return MessageBox.Show(message, "Copy BSDL Files", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Counts as the same file when both paths name one file, for example when the source
        /// already sits in the chosen folder. Otherwise it compares the full text of both files,
        /// and any difference leads to the overwrite prompt.
        /// </summary>
        private bool AreTheSameFile(string destPath, string sourcePath)
        {
            if (PathUtils.PathsEqual(destPath, sourcePath))
            {
                return true;
            }

            return File.ReadAllText(destPath) == File.ReadAllText(sourcePath);
        }

        /// <summary>
        /// The destination comes first, the reverse of File.Copy. Overwrite is true because callers
        /// reach this only after checking for, or agreeing to, replacing the target.
        /// </summary>
        private void CopyFile(string destinationFilePath, string sourceFilePath)
        {
            IoHelpers.WrapIoExceptions(() => File.Copy(sourceFilePath, destinationFilePath, overwrite: true));
        }

        /// <summary>
        /// Recurses on each further IOException and shows its new message, so the user can retry
        /// any number of times. Returns true once a copy succeeds and false on Cancel.
        /// </summary>
        private bool RetryCopyFile(string destinationFilePath, string sourceFilePath, string message)
        {
            DialogResult result = DialogBoxHelper.Show(() => ShowRetryCopyFileMessageBox(Path.GetFileName(destinationFilePath),
                Path.GetDirectoryName(destinationFilePath),
                message), PopupWindowType.ModalGlobal);

            if (result == DialogResult.Retry)
            {
                try
                {
                    CopyFile(destinationFilePath, sourceFilePath);
                }
                catch (IOException e)
                {
                    return RetryCopyFile(destinationFilePath, sourceFilePath, e.Message);
                }

                return true;
            }

            return false;
        }

        private readonly IMessageBoxManager m_messageBoxManager;
    }
}
