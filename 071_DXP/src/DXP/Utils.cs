/*
 * Static helpers shared across the application, reached mostly through GlobalVars. Commands and
 * state queries go to the client as an IProcessLauncher, with parameters carried in StringBuilder
 * buffers that the module may write into and that the ref overloads copy back out. Parameter
 * strings use the "Name=Value|Name=Value" form built by SetParamterValue and parsed by
 * GetParamterValue, which RunTaskDialogEx uses for both request and reply. File ownership is
 * tracked with a lock file beside each data file: FileOwnershipRegisterAcquisition writes it and
 * keeps it open, FileOwnershipIsOwnedByOther reads it back, and FileOwnershipUnRegisterAcquisition
 * closes and deletes it, and register and unregister do nothing in the viewer. Dialogs prefer the
 * client's dialog manager over a MessageBox, and progress reporting keeps a shared percentStack
 * where each PercentInit or PercentBeginUndeterminedOperation must be balanced by its Finish or
 * End call.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Dxp.Classes;
using RT_ClientServerInterface;
using Rt_EDMS;

namespace DXP
{
    public static partial class Utils
    {
        public const string LockedFilesRecordName = "LockedFiles.loc";
        public const string SectionName = "LockedFile";
        /// <summary>
        /// The Filename, ComputerName, UserName and ProcessID keys are written as "Key=value" lines
        /// by FileOwnershipRegisterAcquisition and parsed back by FileOwnershipDetails.
        /// </summary>
        public const string LockedFileName = "Filename";
        public const string ComputerName = "ComputerName";
        public const string UserName = "UserName";
        public const string ProcessID = "ProcessID";
        /// <summary>
        /// Suffix and prefix wrapped around the data file's name by GetOwnershipFileName to form
        /// the lock file that sits in the same folder.
        /// </summary>
        public const string LockFileExtensionSuffix = "_loc";
        public const string LockFileNamePrefix = "~$";
        /// <summary>
        /// Key passed to the portal's global service URL lookup in OpenA365Register.
        /// </summary>
        private const string A365SignUp = "A365SignUp";

        #region Image indexes for the design compiler and library editors messages
        /// <summary>
        /// Message-panel image indexes returned by GetImageIndexByErrorLevel; the NoError index is
        /// also the fallback for any level not listed there.
        /// </summary>
        private const int cImageIndexMarker_NoError = 71;
        private const int cImageIndexMarker_Warning = 72;
        private const int cImageIndexMarker_Error = 73;
        private const int cImageIndexMarker_Fatal = 74;
        #endregion

        /// <summary>
        /// Name of the reply parameter that RunTaskDialogEx reads back from the shared parameter
        /// buffer after the dialog has run.
        /// </summary>
        private const string ResultOptionIndexParamName = "ResultOptionIndex";

        /// <summary>
        /// Remove the left part in argStr if argStr starts with argSubStr and ends with "." exactly.
        /// </summary>
        /// <param name="argStr"></param>
        /// <param name="argSubStr"></param>
        /// <returns></returns>
        public static string CutNotificationLeft(string argStr, string argSubStr)
        {
            // When argSubStr is not at position 0 the input comes back unchanged. Example:
            // ("Sch.Compile", "Sch") gives "Compile". Unlike NotificationStartsFrom no '.'
            // boundary is required, so ("Schematic", "Sch") gives "ematic".
            var aResult = argStr;
            if (argStr.IndexOf(argSubStr) == 0) // Starts from argSubStr
            {
                // The prefix is cut, then one leading '.' is removed when the remainder starts with one.
                aResult = argStr.Substring(argSubStr.Length);  // Cut the left part.

                if (aResult.Length > 0 && aResult[0] == '.')
                {
                    aResult = aResult.Substring(1);
                }
            }

            return aResult;
        }

        /// <summary>
        /// Example: ("Sch.Compile", "Sch") and ("Sch", "Sch") give true, while ("Schematic", "Sch")
        /// gives false because index 3 holds 'e'. The length test is evaluated first, so
        /// argStr[argSubStr.Length] is only read when that index lies inside argStr.
        /// </summary>
        public static bool NotificationStartsFrom(string argStr, string argSubStr)
        {
            // The character right after argSubStr's span must be '.', or the two strings must be the
            // same length.
            return (argStr.IndexOf(argSubStr) == 0) && ( (argSubStr.Length == argStr.Length) || (argStr[argSubStr.Length] == '.'));
        }
        /// <summary>
        /// Triggers a hotkey from a kd.platform object
        /// </summary>
        /// <param name="keyID">hotkey's code</param>
        public static bool ProcessKeyByClient(ushort keyID)
        {
            // Returns false when no GUI manager exists or when AddKeyToBuffer does not accept the
            // key; the hotkey is launched only after a true result.
            bool result = false;

            // Needs to go to the client for the global manager, it's the gateway to the management of the model
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager != null)
            {
                // Determine if modifier keys
                bool lCtrl = ((Control.ModifierKeys & Keys.Control) != 0);
                bool lShift = ((Control.ModifierKeys & Keys.Shift) != 0);
                bool lAlt = ((Control.ModifierKeys & Keys.Alt) != 0);

                // If key or combination processed, launch the command
                if (lGUIManager.AddKeyToBuffer(keyID, lAlt, lShift, lCtrl))
                {
                    lGUIManager.LaunchCurrentHotkey();
                    result = true;
                }
            }
            lGUIManager = null;
            return result;
        }

        #region MessageRouter Functions

        /// <summary>
        /// Returns IntPtr.Zero when no client is registered, so callers must cope with a zero
        /// handle.
        /// </summary>
        public static IntPtr MessageRouterGetStateMainWindowHandle()
        {
            if (GlobalVars.Client != null)
            {
                return GlobalVars.Client.GetRealMainWindowHandle();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Wraps the string in a StringBuilder so the module can write its reply into it; the
        /// builder's final text is copied back into argParameters after the send returns.
        /// </summary>
        public static void MessageRouterSendCommandToModule(string argProcess, ref string argParameters, IServerDocumentView argDocumentView = null)
        {
            StringBuilder lBuiltParameters = new StringBuilder(argParameters);
            Utils.MessageRouterSendCommandToModule(argProcess, lBuiltParameters, argDocumentView);
            argParameters = lBuiltParameters.ToString();
        }

        /// <summary>
        /// Only the enabled flag is returned; the checked, visible, caption and image outputs land
        /// in locals and are dropped. The result is false when the client is not a process
        /// launcher, because the locals start false.
        /// </summary>
        public static bool MessageRouterGetCommandEnabled(string argProcess, string argParameters, IServerDocumentView argDocumentView)
        {
            bool enabled = false;
            bool check = false;
            bool visible = false;
            string caption = string.Empty;
            string image_file = string.Empty;

            MessageRouterGetCommandState(argProcess, argParameters, argDocumentView, ref enabled, ref check, ref visible, ref caption, ref image_file);

            return enabled;
        }

        /// <summary>
        /// The ref flags are written by GetCommandState directly and stay as the caller passed them
        /// when the client is not an IProcessLauncher.
        /// </summary>
        public static void MessageRouterGetCommandState(
            string argProcess, string argParameters, 
            IServerDocumentView argDocumentView, 
            ref bool argEnabled, ref bool argChecked, ref bool argVisible, 
            ref string argCaption, 
            ref string argImageFile)
        {
            IProcessLauncher processLauncher = GlobalVars.Client as IProcessLauncher;
            if (processLauncher != null)
            {
                StringBuilder strBldProcess = new StringBuilder(argProcess);
                StringBuilder strBldParameter = new StringBuilder(argParameters);
                StringBuilder strBldCaption = new StringBuilder(argCaption);
                StringBuilder strBldimageFile = new StringBuilder(argImageFile);
                processLauncher.GetCommandState(strBldProcess, strBldParameter, argDocumentView, ref argEnabled, ref argChecked, ref argVisible, strBldCaption, strBldimageFile);
            }
        }

        /// <summary>
        /// The caller's builder is passed through as is, so the module writes into the caller's
        /// buffer; a null builder is sent with length 0.
        /// </summary>
        public static void MessageRouterSendCommandToModule(string argProcess, StringBuilder argParameters, IServerDocumentView argDocumentView)
        {
            if (GlobalVars.Client != null)
            {
                IProcessLauncher pmm = GlobalVars.Client as IProcessLauncher;
                pmm.SendMessage(new StringBuilder(argProcess), argParameters, (argParameters != null) ? argParameters.Length : 0, argDocumentView);
            }
        }

        /// <summary>
        /// Same write-back pattern as the ref overload of MessageRouterSendCommandToModule but
        /// through PostMessage; argParameters is left untouched when no client exists.
        /// </summary>
        public static void MessageRouterPostCommandToModule(string argProcess, ref string argParameters, IServerDocumentView argDocumentView)
        {
            if (GlobalVars.Client != null)
            {
                IProcessLauncher pmm = GlobalVars.Client as IProcessLauncher;
                StringBuilder lResult = new StringBuilder(argParameters);
                pmm.PostMessage(new StringBuilder(argProcess), lResult, (argParameters != null) ? argParameters.Length : 0, argDocumentView);
                argParameters = lResult.ToString();
            }
        }

        /// <summary>
        /// Centres the control on the primary screen, keeping its size. Example: a 1920x1080 screen
        /// at the origin and a 400x300 control give a top-left of (760, 390). Nothing happens
        /// without a primary screen.
        /// </summary>
        public static void CenterControlOnActiveMonitor(System.Windows.Forms.Control argControl)
        {
            if (Screen.PrimaryScreen != null)
            {
                argControl.SetBounds((Screen.PrimaryScreen.Bounds.Left + Screen.PrimaryScreen.Bounds.Right - argControl.Bounds.Width) / 2,
                                        (Screen.PrimaryScreen.Bounds.Top + Screen.PrimaryScreen.Bounds.Height - argControl.Bounds.Height) / 2,
                                        argControl.Bounds.Width,
                                        argControl.Bounds.Height);
            }
        }

        /// <summary>
        /// Removes, in place, every entry of files whose lock file names another machine, user or
        /// process. Owner details are gathered and warnings shown only for levels in
        /// removeFileWarning; for any other level the files are still removed, silently. An empty
        /// list returns at once.
        /// </summary>
        public static void FileOwnershipRemoveFilesOwnedByOther(IList<string> files, TFileOwnershipWarningLevel warningLevel)
        {
            if (!files.Any())
            {
                return;
            }
            // ownedByOther collects the paths to remove; filesDetails groups the same paths per
            // owner for the warning.
            List<string> ownedByOther = new List<string>();
            List<Owner> filesDetails = new List<Owner>();
            foreach (string file in files)
            {
                string computerName;
                string userName;
                if (FileOwnershipIsOwnedByOther(file, out computerName, out userName))
                {
                    if (removeFileWarning.Contains(warningLevel))
                    {
                        FileOwnershipRememberFilesDetails(filesDetails, file, computerName, userName);
                    }
                    ownedByOther.Add(file);
                }
            }
            if (ownedByOther.Any())
            {
                if (removeFileWarning.Contains(warningLevel))
                {
                    FileOwnershipWarnListOwnedByOther(filesDetails, warningLevel);
                }
                // The owned files are removed from the caller's list in place.
                for (int i = files.Count - 1; i >= 0; i--)
                {
                    // Walking backwards keeps the indexes of unvisited entries valid after
                    // RemoveAt. Matching ignores case under the current culture, so differently
                    // cased copies of an owned path are removed too.
                    if (ownedByOther.Contains(files[i], StringComparer.CurrentCultureIgnoreCase))
                    {
                        files.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Shows nothing in the viewer or for an empty list; levels other than Dialog and Message
        /// also show nothing.
        /// </summary>
        private static void FileOwnershipWarnListOwnedByOther(List<Owner> filteredFilesDetails, TFileOwnershipWarningLevel warningLevel)
        {
            if (IsMelnotroViewer() || !filteredFilesDetails.Any())
            {
                return;
            }
            if (warningLevel == TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Dialog)
            {
                ProcessWarningLevelDialog(filteredFilesDetails);
            }
            else if (warningLevel == TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Message)
            {
                ProcessWarningLevelMessage(filteredFilesDetails);
            }
        }

        /// <summary>
        /// Adds one message-panel entry per file, visiting owners in the order they were first
        /// seen.
        /// </summary>
        private static void ProcessWarningLevelMessage(List<Owner> filteredFilesDetails)
        {
            foreach (var owner in filteredFilesDetails)
            {
                foreach (string file in owner.Files)
                {
                    FileOwnershipWarnOwnedByOtherMessage(file, owner.ComputerName, owner.UserName);
                }
            }
        }

        /// <summary>
        /// Builds one warning covering all owners: each owner's Key line is followed by its files
        /// indented by four spaces, owners are separated by blank lines, and the save notice comes
        /// last.
        /// </summary>
        private static void ProcessWarningLevelDialog(List<Owner> filteredFilesDetails)
        {
            var sb = new StringBuilder();
            foreach (var owner in filteredFilesDetails)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.AppendLine(owner.Key + " is currently using: ");
                foreach (string file in owner.Files)
                {
                    sb.AppendLine("    " + file);
                }
            }
            sb.AppendLine();
            sb.AppendLine("You will not be able to save your changes.");
            ShowWarning(sb.ToString());
        }

        /// <summary>
        /// Groups files by Owner.Key compared ignoring case, so each distinct owner appears once; a
        /// new Owner is added only on first sight and later files join the existing entry.
        /// </summary>
        private static void FileOwnershipRememberFilesDetails(List<Owner> filteredFilesDetails, string file, string computerName, string userName)
        {
            Owner owner = new Owner(computerName, userName);
            Owner existingOwner = filteredFilesDetails.FirstOrDefault(o => o.Key.Equals(owner.Key, StringComparison.CurrentCultureIgnoreCase));
            if (existingOwner == null)
            {
                owner.Files.Add(file);
                filteredFilesDetails.Add(owner);
                return;
            }

            existingOwner.Files.Add(file);
        }

        /// <summary>
        /// Writes the lock file beside the data file as four Key=value lines, then reopens it for
        /// reading and returns that stream. While the caller holds the stream, other opens may read
        /// the lock but cannot open it for writing, which OwnershipFileIsDangling relies on.
        /// Returns null in the viewer or when writing fails; GetOwnershipFileName runs outside the
        /// try and throws for a path without a folder.
        /// </summary>
        public static FileStream FileOwnershipRegisterAcquisition(string argDataFileName)
        {
            if (IsMelnotroViewer())
            {
                return null;
            }
            string shortFileName = System.IO.Path.GetFileName(argDataFileName);
            string lockFileName = GetOwnershipFileName(argDataFileName);
            ArrayList sectionLines = new ArrayList();
            sectionLines.Add(Utils.LockedFileName + "=" + shortFileName);
            sectionLines.Add(Utils.ComputerName + "=" + Environment.MachineName);
            sectionLines.Add(Utils.UserName + "=" + Environment.UserName);
            // The process id is written as decimal text, the same form FileOwnershipIsOwnedByOther
            // compares against.
            sectionLines.Add(Utils.ProcessID + "=" + string.Format("{0}", Process.GetCurrentProcess().Id));
            try
            {
                File.WriteAllLines(lockFileName, (string[]) sectionLines.ToArray(typeof(string)));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return null;
            }
            return new FileStream(lockFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// The handle is closed and nulled before deleting, since it was opened with
        /// FileShare.Read, which does not allow deletion while held. A path without a folder
        /// returns after the handle is released, before GetOwnershipFileName could throw.
        /// </summary>
        public static void FileOwnershipUnRegisterAcquisition(string argDataFileName, ref FileStream argLockFileHandle)
        {
            if (IsMelnotroViewer())
            {
                return;
            }
            if (argLockFileHandle != null)
            {
                argLockFileHandle.Close();
            }
            argLockFileHandle = null;
            if (string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(argDataFileName)))
            {
                return;
            }
            string lockFileName = GetOwnershipFileName(argDataFileName);
            if (File.Exists(lockFileName))
            {
                File.Delete(lockFileName);
            }
        }

        /// <summary>
        /// Returns true when a complete lock file names a different machine, user or process id; a
        /// missing or incomplete lock file gives false. Any exception while reading counts as owned
        /// by another, so an unreadable lock is treated as foreign. The outputs stay empty unless
        /// details were read.
        /// </summary>
        public static bool FileOwnershipIsOwnedByOther(string argDataFileName, out string argComputerName, out string argUserName)
        {
            bool result = false;
            argComputerName = string.Empty;
            argUserName = string.Empty;
            try
            {
                TFileOwnershipDetails details;
                if (FileOwnershipDetails(argDataFileName, out details))
                {
                    argComputerName = details.ComputerName;
                    argUserName = details.UserName;
                    // Example: same machine and user but a different process id still yields true,
                    // so a second running instance on one machine counts as another owner.
                    result = ((details.ComputerName != Environment.MachineName) || (details.UserName != Environment.UserName) || (details.ProcessID != string.Format("{0}", Process.GetCurrentProcess().Id)));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Example: "C:\Work\board.doc" gives "C:\Work\~$board.doc_loc". Throws ArgumentException
        /// when the path has no folder part, or ends in a separator so that no file name remains.
        /// </summary>
        public static string GetOwnershipFileName(string argDataFileName)
        {
            string folder = System.IO.Path.GetDirectoryName(argDataFileName);
            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentException();
            }
            string fileName = System.IO.Path.GetFileName(argDataFileName);
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException();
            }
            return folder + "\\" + Utils.LockFileNamePrefix + fileName + Utils.LockFileExtensionSuffix;
        }

        /// <summary>
        /// Outputs are cleared first so they are assigned on every return path. Returns false
        /// without a folder part or without a lock file, and true only when ComputerName, UserName
        /// and ProcessID all have non-empty values; the Filename line is read but ignored.
        /// </summary>
        public static bool FileOwnershipDetails(string argDataFileName, out TFileOwnershipDetails argDetails)
        {
            argDetails.ComputerName = string.Empty;
            argDetails.UserName = string.Empty;
            argDetails.ProcessID = string.Empty;
            if (string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(argDataFileName)))
            {
                return false;
            }
            string lockFileName = GetOwnershipFileName(argDataFileName);
            if (!File.Exists(lockFileName))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(lockFileName);
            foreach (string line in lines)
            {
                // The value taken is split[1], the text after the first '=' up to any further '='.
                string[] split = line.Split(new char[] { '=' });

                // avoid to test with the following as it has the same beginning: loop ("LockedFileName").StartsWith(LockedFile)
                if (line.StartsWith(Utils.ComputerName))
                {
                    argDetails.ComputerName = split[1];
                }
                else if (line.StartsWith(Utils.UserName))
                {
                    argDetails.UserName = split[1];
                }
                else if (line.StartsWith(Utils.ProcessID))
                {
                    argDetails.ProcessID = split[1];
                }
            }
            return !string.IsNullOrEmpty(argDetails.ComputerName) && !string.IsNullOrEmpty(argDetails.UserName) && !string.IsNullOrEmpty(argDetails.ProcessID);
        }
        #endregion

        /// <summary>
        /// Dispatches to the message-panel or the dialog form by level; the viewer and any other
        /// level show nothing.
        /// </summary>
        public static void FileOwnershipWarnOwnedByOther(string argFullFileName, string argComputerName, string argUserName, TFileOwnershipWarningLevel argFileOwnershipWarningLevel)
        {
            if (!IsMelnotroViewer())
            {
                if (argFileOwnershipWarningLevel == TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Message)
                {
                    FileOwnershipWarnOwnedByOtherMessage(argFullFileName, argComputerName, argUserName);
                }
                else if (argFileOwnershipWarningLevel == TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Dialog)
                {
                    FileOwnershipWarnOwnedByOtherDialog(argFullFileName, argComputerName, argUserName);
                }
            }
        }

        /// <summary>
        /// Adds an error-level entry to the messages panel carrying the document path and an
        /// OpenObject action whose parameter is FileName=&lt;full path&gt;. Returns quietly when
        /// there is no workspace or messages manager.
        /// </summary>
        public static void FileOwnershipWarnOwnedByOtherMessage(string argFullFileName, string argComputerName, string argUserName)
        {
            if (!IsMelnotroViewer())
            {
                IDXPWorkSpace dxpWorkspace = GlobalVars.DXPWorkSpace;
                if (dxpWorkspace == null)
                {
                    return;
                }
                IDXPMessagesManager messagesManager = dxpWorkspace.DM_MessagesManager();
                if (messagesManager == null)
                {
                    return;
                }
                string description = System.IO.Path.GetFileName(argFullFileName)  + " is used by " + argUserName + " on " + argComputerName + ". You will not be able to save your changes.";

                string source = GlobalVars.Client.GetProductName();
                string documentPath = argFullFileName;
                string file = "FileName=" + argFullFileName;
                int imageIndex = GetImageIndexByErrorLevel(TErrorLevel.eErrorLevelError);

                messagesManager.AddMessage("[Locked File]", description, source, documentPath, "WorkspaceManager:OpenObject", file, imageIndex, false, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Shows a modal warning through ShowWarning, with the save notice on its own second line.
        /// </summary>
        public static void FileOwnershipWarnOwnedByOtherDialog(string argFullFileName, string argComputerName, string argUserName)
        {
            if (!IsMelnotroViewer())
            {
                string description = System.IO.Path.GetFileName(argFullFileName) + " is used and locked by " + argUserName + " on " + argComputerName + "." + "\n" + "You will not be able to save your changes.";
                Utils.ShowWarning(description);
            }
        }

        /// <summary>
        /// Counterpart of the locked-file message: uses the no-report image index and passes
        /// "[Unlocked File]" as the first argument. Returns quietly in the viewer or without a
        /// workspace or messages manager.
        /// </summary>
        public static void FileOwnershipReportAcquisitionMessage(string argFullFileName, string argComputerName, string argUserName)
        {
            if (IsMelnotroViewer())
            {
                return;
            }
            IDXPWorkSpace dxpWorkspace = GlobalVars.DXPWorkSpace;
            if (dxpWorkspace == null)
            {
                return;
            }
            IDXPMessagesManager messagesManager = dxpWorkspace.DM_MessagesManager();
            if (messagesManager == null)
            {
                return;
            }

            string source = "[Unlocked File]";
            string description = System.IO.Path.GetFileName(argFullFileName) + " is available for " + argUserName + " on " + argComputerName + "." + " You will be able to save your changes.";
            string app_name = GlobalVars.Client.GetProductName();
            string documentPath = argFullFileName;
            string action = "WorkspaceManager:OpenObject";
            string file = "FileName=" + argFullFileName;
            int imageIndex = GetImageIndexByErrorLevel(TErrorLevel.eErrorLevelNoReport);
            messagesManager.AddMessage(source, description, app_name, documentPath, action, file, imageIndex, false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Treats a lock file as dangling when it can be opened for read-write. While the stream
        /// returned by FileOwnershipRegisterAcquisition is held open, that open fails and any
        /// failure returns false. A missing file is not dangling, and the probe stream is closed in
        /// finally before returning.
        /// </summary>
        public static bool OwnershipFileIsDangling(string argLockFileName)
        {
            // Dangling: Owned by the calling user and Melnotro is not currently running
            if (File.Exists(argLockFileName))
            {
                FileStream fileS = null;
                try
                {
                    fileS = new FileStream(argLockFileName, FileMode.Open, FileAccess.ReadWrite);
                    return true; // must have closed Melnotro and left a .OwnershipFile behind
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    return false; // FileStream construction maybe failed, anyway the right decision is not touching it
                }
                finally
                {
                    if (fileS != null)
                    {
                        fileS.Close();
                    }
                }
            }
            return false; // not there anyway
        }

        /// <summary>
        /// Deletes the lock file only when OwnershipFileIsDangling succeeds; paths without a folder
        /// are skipped before GetOwnershipFileName could throw.
        /// </summary>
        public static void FileOwnershipCleanDanglingOwnershipFile(string argDataFileName)
        {
            if (string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(argDataFileName)))
            {
                return;
            }
            string lockFileName = GetOwnershipFileName(argDataFileName);
            if (OwnershipFileIsDangling(lockFileName))
            {
                File.Delete(lockFileName);
            }
        }

        /// <summary>
        /// Appends argSlash unless it is already the last character. Example: ("C:\Work", '\')
        /// gives "C:\Work\", and an empty string gives just the slash.
        /// </summary>
        public static string AddSlash(string argStr, char argSlash)
        {
            int lLen = argStr.Length;
            if ((lLen == 0) || (argStr[(lLen - 1)] != argSlash))
                return argStr + argSlash.ToString();
            else
                return argStr;
        }

        /// <summary>
        /// The dialog helpers prefer the client's UI dialog manager and fall back to a WinForms
        /// MessageBox when there is no client API or manager. An empty caption here becomes
        /// "Warning".
        /// </summary>
        public static void ShowWarning(string argText, string argCaption = "")
        {

            var caption = (string.IsNullOrEmpty(argCaption)) ? "Warning" : argCaption;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();
    

            if (dialogManager != null)
            {
                dialogManager.ShowWarning(argText, caption);
            }
            else
            {
                MessageBox.Show(argText, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same fallback as ShowWarning, with "Information" as the default caption.
        /// </summary>
        public static void ShowInfo(string argText, string argCaption = "")
        {
            string lCaption = (string.IsNullOrEmpty(argCaption)) ? "Information" : argCaption;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();
            if (dialogManager != null)
            {
                dialogManager.ShowInfo(argText, lCaption);
            }
            else
            {
                MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same fallback, with "Error" as the default caption.
        /// </summary>
        public static void ShowError(string argText, string argCaption = "")
        {
            string lCaption = (string.IsNullOrEmpty(argCaption)) ? "Error" : argCaption;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();
            if (dialogManager != null)
            {
                dialogManager.ShowError(argText, lCaption);
            }
            else
            {
                MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows information with an empty caption; unlike ShowInfo there is no default caption.
        /// </summary>
        public static void ShowMessage(string argText)
        {
            string lCaption = string.Empty;

            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();
            if (dialogManager != null)
            {
                dialogManager.ShowInfo(argText, lCaption);
            }
            else
            {
                MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// True only when OK is chosen; Cancel or closing the box gives false.
        /// </summary>
        public static bool ConfirmOKCancel(string argText)
        {
            string lCaption = string.Empty;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();

            if (dialogManager != null)
            {
                return dialogManager.ConfirmOKCancel(argText, lCaption);
            }
            else 
            {
                return (MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.OK);
            }
        }

        public static bool ConfirmNoYes(string argText)
        {
            string lCaption = string.Empty;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();

            if (dialogManager != null)
            {
                return dialogManager.ConfirmNoYes(argText, lCaption);
            }
            else
            {
                return (MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes);
            }
        }

        /// <summary>
        /// Always uses a MessageBox with a warning icon, bypassing the client dialog manager.
        /// </summary>
        public static bool ConfirmNoYesWithExclamation(string argText)
        {
            return (MessageBox.Show(argText, string.Empty, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Yes);
        }

        /// <summary>
        /// Three-way question collapsed to a bool: Yes gives true, while No and Cancel both give
        /// false, so callers cannot tell those two apart.
        /// </summary>
        public static bool ConfirmNoYesCancel(string argText)
        {
            string lCaption = string.Empty;
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();

            if (dialogManager != null)
            {
                return dialogManager.ConfirmNoYesCancel(argText, lCaption) == TDialogResult.eDialogResult_Yes;
            }
            else
            {
                return MessageBox.Show(argText, lCaption, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes;
            }
        }

        /// <summary>
        /// Like ConfirmNoYes but with the caller's caption; the caption comes first in this
        /// parameter list and second in the calls below.
        /// </summary>
        public static bool ConfirmNoYesWithCaption(string argCaption, string argText)
        {
            var dialogManager = GlobalVars.ClientApi?.GetUIDialogManager();
            if (dialogManager != null)
            {
                return dialogManager.ConfirmNoYes(argText, argCaption);
            }
            else
            {
                return (MessageBox.Show(argText, argCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes);
            }
        }

        /// <summary>
        /// Returns null when the client has no options manager; GlobalVars.Client must be set.
        /// </summary>
        public static IOptionsReader ServerOptionsReader(string serverName)
        {
            IOptionsReader result = null;
            IOptionsManager optionsManager = GlobalVars.Client.GetOptionsManager();
            if (optionsManager != null)
            {
                result = optionsManager.GetOptionsReader(serverName, string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Returns null when the client has no options manager; GlobalVars.Client must be set.
        /// </summary>
        public static IOptionsWriter ServerOptionsWriter(string serverName)
        {
            IOptionsWriter result = null;
            IOptionsManager optionsManager = GlobalVars.Client.GetOptionsManager();
            if (optionsManager != null)
            {
                result = optionsManager.GetOptionsWriter(serverName);
            }
            return result;
        }

        /// <summary>
        /// Cache for IsMelnotroViewer: isMelnotroUser holds a real answer only once
        /// isMelnotroUserSet is true.
        /// </summary>
        static bool isMelnotroUserSet = false;
        private static bool isMelnotroUser = false;
        /// <summary>
        /// When false, every status-bar and percent helper that checks it returns without touching
        /// the status bar.
        /// </summary>
        private static bool commandShowStatus = true;

        /// <summary>
        /// Asks the client API once and caches the answer. If the API is not yet available it
        /// returns false without caching, so a later call asks again. GlobalVars.Client must be
        /// set.
        /// </summary>
        public static bool IsMelnotroViewer()
        { 
            if(!isMelnotroUserSet)
            {
                var clientApi = GlobalVars.Client.GetClientAPI();
                if(clientApi == null)
                {
                    return false;
                }
            
                isMelnotroUser = clientApi.IsMelnotroViewer();
                isMelnotroUserSet = true;
            }

            return isMelnotroUser;
        }

        #region Helpers

        /// <summary>
        /// With direct set, the project is resolved straight from the path. Otherwise a document at
        /// that path is asked for its project first, and only if none is found is the path resolved
        /// as a project. Null without a workspace.
        /// </summary>
        public static IDXPProject GetProjectOfDocument(string argDocPath, bool direct = false)
        {
            IDXPWorkSpace dxpWorkSpace = GlobalVars.DXPWorkSpace;
            if (dxpWorkSpace == null)
            {
                return null;
            }
            if (direct)
            {
                return dxpWorkSpace.DM_GetProjectFromPath(argDocPath);
            }
            IDXPDocument doc = dxpWorkSpace.DM_GetDocumentFromPath(argDocPath);
            if (doc != null)
            {
                return doc.DM_Project();
            }
            return dxpWorkSpace.DM_GetProjectFromPath(argDocPath);
        }

        /// <summary>
        /// Empty string when the client API is not available.
        /// </summary>
        public static string SpecialFolderMyDesigns()
        {
            var clientApi = GlobalVars.Client.GetClientAPI();
            return clientApi == null ? string.Empty : clientApi.SpecialFolder_MyDesigns();
        }

        /// <summary>
        /// Runs the command against the client's current view.
        /// </summary>
        public static void RunCommand(string argIdString, string argSpecialParameter)
        {
            IServerDocumentView curView = GlobalVars.Client.GetCurrentView();
            RunCommand(argIdString, argSpecialParameter, curView);
        }

        /// <summary>
        /// Computed once when the type is initialised, from the application start-up folder, and
        /// ends in a separator.
        /// </summary>
        public static readonly string MelnotroSystemPath = Application.StartupPath + "\\system\\";


        /// <summary>
        /// Passing a plain string selects the non-ref overload below, so any reply the module
        /// writes into its buffer is discarded.
        /// </summary>
        public static void RunCommand(string argIdString, string argSpecialParameter, IServerDocumentView argDocumentView)
        {
            MessageRouterSendCommandToModule(argIdString, argSpecialParameter, argDocumentView);
        }

        /// <summary>
        /// Copies argParameters into a fresh builder, so the module's reply is not returned;
        /// argParameters must not be null, since its Length is read.
        /// </summary>
        public static void MessageRouterSendCommandToModule(string argProcess, string argParameters, IServerDocumentView argDocumentView)
        {
            if (GlobalVars.Client != null)
            {
                IProcessLauncher pmm = GlobalVars.Client as IProcessLauncher;
                pmm.SendMessage(new StringBuilder(argProcess), new StringBuilder(argParameters), argParameters.Length, argDocumentView);
            }
        }

        /// <summary>
        /// Matches are found in an optionally upper-cased copy (lStr) while text is copied from the
        /// original (lBuffer), so untouched text keeps its casing; both are cut by the same amounts
        /// to stay aligned. Example: ("aXbx", "x", "-", true, true) matches at 1 and again at 1 in
        /// the shortened copy, giving "a-b-".
        /// </summary>
        public static string StringReplace(string argStr, string argOldPattern, string argNewPattern, 
            bool argReplaceAll, bool argIgnoreCase)
        {
            string lResult = null;
            string lStr = argStr;

            string lOldPattern = argOldPattern;
            if (argIgnoreCase)
            {
                lStr = lStr.ToUpper();
                lOldPattern = lOldPattern.ToUpper();
            }

            string lBuffer = argStr;
            while (lStr != string.Empty)
            {
                int lPos = lStr.IndexOf(lOldPattern);
                if (lPos < 0)
                {
                    lResult = lResult + lBuffer;
                    break;
                }
                else
                {
                    lResult = lResult + lBuffer.Substring(0, lPos) + argNewPattern;
                    lBuffer = lBuffer.Substring(lPos + lOldPattern.Length);
                    // With argReplaceAll false the rest of the original text is appended after the
                    // first replacement and the loop ends.
                    if (argReplaceAll == false)
                    {
                        lResult = lResult + lBuffer;
                        break;
                    }
                    else
                    {
                        lStr = lStr.Substring(lPos + lOldPattern.Length);
                    }
                }
            }
            return lResult;
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file and returns its path.
        /// </summary>
        public static string GetTemporaryFileName()
        {
            return System.IO.Path.GetTempFileName();
        }

        /// <summary>
        /// Only concatenates a random name onto argBaseFolder; no file is created, and the folder
        /// needs its trailing separator, which AddSlash can add.
        /// </summary>
        public static string GetTemporaryFileName(string argBaseFolder)
        {
            return argBaseFolder + System.IO.Path.GetRandomFileName();
        }

        /// <summary>
        /// The prefix check already requires a match at the start, so argIndex is 0 on success and
        /// -1 otherwise, both using ordinal case-insensitive comparison.
        /// </summary>
        public static bool GetStringPrefixAndIndex(string argStr, string argPrefix, out int argIndex)
        {
            argIndex = -1;
            if (argStr.StartsWith(argPrefix, StringComparison.OrdinalIgnoreCase))
            {
                argIndex = argStr.IndexOf(argPrefix, StringComparison.OrdinalIgnoreCase);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The status-bar helpers do nothing when commandShowStatus is false or no GUI manager
        /// exists.
        /// </summary>
        public static void StatusBarSetState(int argIndex, string argStr)
        {
            if (!commandShowStatus)
            {
                return;
            }
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager == null)
            {
                return;
            }
            lGUIManager.StatusBar_SetState(argIndex, argStr);
        }

        /// <summary>
        /// Returns an empty string in those same cases.
        /// </summary>
        public static string StatusBarGetState(int argIndex)
        {
            if (!commandShowStatus)
            {
                return string.Empty;
            }
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager == null)
            {
                return string.Empty;
            }
            return lGUIManager.StatusBar_GetState(argIndex);
        }

        /// <summary>
        /// Sends index -1 with empty text.
        /// </summary>
        public static void StatusBarSetStateDefault()
        {
            if (!commandShowStatus)
            {
                return;
            }
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager == null)
            {
                return;
            }
            lGUIManager.StatusBar_SetState(-1, string.Empty);
        }

        /// <summary>
        /// Sends index -3; each push is matched by StatusBarPopStatus with -4, as the percent
        /// helpers do.
        /// </summary>
        public static void StatusBarPushStatus()
        {
            if (!commandShowStatus)
            {
                return;
            }
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager == null)
            {
                return;
            }
            lGUIManager.StatusBar_SetState(-3, string.Empty);
        }

        public static void StatusBarPopStatus()
        {
            if (!commandShowStatus)
            {
                return;
            }
            IGUIManager lGUIManager = GlobalVars.GUIManager;
            if (lGUIManager == null)
            {
                return;
            }
            lGUIManager.StatusBar_SetState(-4, string.Empty);
        }

        /// <summary>
        /// Stack of progress states whose last entry is the active one. Only PercentInit and
        /// PercentBeginUndeterminedOperation add entries, and PercentFinish and
        /// PercentEndUndeterminedOperation clear the whole list rather than removing one entry.
        /// </summary>
        private static List<TPercentState> percentStack = new List<TPercentState>();

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty stack; PercentActive and MarqueeActive
        /// check Count before calling it.
        /// </summary>
        public static TPercentState CurrentPercentState()
        {
            return percentStack[percentStack.Count - 1];
        }

        /// <summary>
        /// True when the top state is counted, non-marquee progress.
        /// </summary>
        public static bool PercentActive()
        {
            return (percentStack.Count > 0) && !CurrentPercentState().Marquee;
        }

        public static bool MarqueeActive()
        {
            return (percentStack.Count > 0) && CurrentPercentState().Marquee;
        }

        /// <summary>
        /// Must be paired with PercentFinish: pushes the status bar, shows the initial text with
        /// index -5 and adds a fresh state with the given total. A total of 0 makes the first
        /// update jump to 100.
        /// </summary>
        public static void PercentInit(string argInitialString, int argTotalCount)
        {
            if (!commandShowStatus)
            {
                return;
            }
            StatusBarPushStatus();
            StatusBarSetState(-5, argInitialString);
            percentStack.Add(new TPercentState()
            {
                TotalPercentCount = argTotalCount,
                CurrentPercentCount = 0,
                OldPercent = 0,
                Marquee = false
            });
        }

        /// <summary>
        /// Acts only when the top state is counted progress; it then sends -6, pops the status bar
        /// once and clears every stacked state, nested ones included.
        /// </summary>
        public static void PercentFinish()
        {
            if (!commandShowStatus)
            {
                return;
            }
            if (PercentActive())
            {
                StatusBarSetState(-6, string.Empty);
                StatusBarPopStatus();
                percentStack.Clear();
            }
        }

        /// <summary>
        /// The count is set to current + amount - 1 because PercentUpdate adds one more. Example:
        /// count 10 and amount 5 set 14, then PercentUpdate makes it 15.
        /// </summary>
        public static void PercentUpdateByNumber(int argAmountToIncrement)
        {
            if (!commandShowStatus)
            {
                return;
            }
            if (PercentActive())
            {
                CurrentPercentState().CurrentPercentCount = (CurrentPercentState().CurrentPercentCount + argAmountToIncrement) - 1;
                PercentUpdate();
            }
        }

        /// <summary>
        /// Advances the count by one and sends one index -7 call per newly reached whole percent.
        /// Example: total 3, count becomes 1, new percent 33, so 33 calls are sent for OldPercent 0
        /// to 32 and OldPercent becomes 33. The percent is clamped at 100, so overshooting the
        /// total sends no extra calls.
        /// </summary>
        public static void PercentUpdate()
        {
            if (!commandShowStatus)
            {
                return;
            }
            if (PercentActive())
            {
                TPercentState state = CurrentPercentState();
                state.CurrentPercentCount++;
                int lNewPercent;
                if (state.TotalPercentCount == 0)
                {
                    lNewPercent = 100;
                }
                else
                {
                    // Computed in double and truncated, so with a total of 200 two updates are
                    // needed for each percent.
                    lNewPercent = (int)((100.0 * state.CurrentPercentCount) / (1.0 * state.TotalPercentCount));
                }
                if (lNewPercent > 100)
                {
                    lNewPercent = 100;
                }
                for (int I = state.OldPercent; I < lNewPercent; I++)
                {
                    StatusBarSetState(-7, string.Empty);
                }
                state.OldPercent = lNewPercent;
            }
        }

        /// <summary>
        /// Marquee counterpart of PercentInit, paired with PercentEndUndeterminedOperation; the
        /// added state carries no counts.
        /// </summary>
        public static void PercentBeginUndeterminedOperation(string argInitialString)
        {
            StatusBarPushStatus();
            StatusBarSetState(-10, argInitialString);
            percentStack.Add(new TPercentState()
            {
                Marquee = true
            });
        }

        /// <summary>
        /// Acts only when the top state is a marquee; it then sends -11, pops the status bar and
        /// clears the whole stack.
        /// </summary>
        public static void PercentEndUndeterminedOperation()
        {
            if (MarqueeActive())
            {
                StatusBarSetState(-11, string.Empty);
                StatusBarPopStatus();
                percentStack.Clear();
            }
        }

        /// <summary>
        /// Only sends index -8 with the text; nothing is added to percentStack, and
        /// PercentEndComplexOperation sends -9.
        /// </summary>
        public static void PercentBeginComplexOperation(string argInitialString)
        {
            StatusBarSetState(-8, argInitialString);
        }

        public static void PercentEndComplexOperation()
        {
            StatusBarSetState(-9, string.Empty);
        }

        /// <summary>
        /// Asks the workspace to create a document of that kind and looks it up by the returned
        /// path; null when there is no workspace or the path comes back empty.
        /// </summary>
        public static IServerDocument CreateNewDocumentFromDocumentKind(string argDocumentKind)
        {
            IServerDocument lServerDocument = null;
            IDXPWorkSpace lDXPWorkSpace = GlobalVars.DXPWorkSpace;
            if (lDXPWorkSpace == null)
            {
                return null;
            }
            string lNewDocumentPath = lDXPWorkSpace.DM_CreateNewDocument(argDocumentKind);
            if (lNewDocumentPath != string.Empty)
            {
                lServerDocument = GlobalVars.Client.GetDocumentByPath(lNewDocumentPath);
            }
            return lServerDocument;
        }

        /// <summary>
        /// Splits on both '|' and '=' into one flat token list and takes the token after the first
        /// one equal to argParamName, ignoring case. Example: "Title=X|Icon=2" with "icon" gives
        /// "2". A name that is the last token gives an empty value but still returns true; argVal
        /// is untouched when false.
        /// </summary>
        public static bool GetParamterValue(string argParams, string argParamName, ref string argVal)
        {
            if (string.IsNullOrEmpty(argParams))
            {
                return false;
            }
            char[] separators = { '|', '=' };
            string[] paramValues = argParams.Split(separators);
            for (int i = 0; i < paramValues.Length; i++)
            {
                if (paramValues[i].Equals(argParamName, StringComparison.OrdinalIgnoreCase))
                {
                    if (i < paramValues.Length - 1)
                    {
                        argVal = paramValues[i + 1];
                        return true;
                    }
                    else
                    {
                        argVal = string.Empty;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Appends Name=Value, with '|' in front unless result is empty. Example: "" then Title/X
        /// then Icon/2 gives "Title=X|Icon=2". An empty name adds nothing, and a null value is
        /// written as empty text.
        /// </summary>
        public static void SetParamterValue(ref string result, string argParamName, string argVal)
        {
            if (!string.IsNullOrEmpty(argParamName))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += "|";
                }
                if (argVal == null)
                {
                    argVal = string.Empty;
                }
                result += argParamName + "=" + argVal;
            }
        }

        /// <summary>
        /// Same creation steps, but the workspace is obtained through
        /// GlobalVars.Client.GetDXPWorkspace().
        /// </summary>
        public static IServerDocument CreateNewDocumentFromDocumentKind(ref string argDocumentKind)
        {
            IServerDocument lServerDocument = null;
            string lNewDocumentPath = GlobalVars.Client.GetDXPWorkspace().DM_CreateNewDocument(argDocumentKind);
            if (lNewDocumentPath != string.Empty)
            {
                lServerDocument = GlobalVars.Client.GetDocumentByPath(lNewDocumentPath);
            }
            return lServerDocument;
        }

        #endregion

        public static int GetImageIndexByErrorLevel(TErrorLevel errorLevel)
        {
            switch (errorLevel)
            {
                case TErrorLevel.eErrorLevelNoReport: return cImageIndexMarker_NoError;
                case TErrorLevel.eErrorLevelWarning: return cImageIndexMarker_Warning;
                case TErrorLevel.eErrorLevelError: return cImageIndexMarker_Error;
                case TErrorLevel.eErrorLevelFatal: return cImageIndexMarker_Fatal;

                default: return cImageIndexMarker_NoError;
            }
        }

        /// <summary>
        /// Requires a folder part, so a bare name such as "a.txt" gives false even if that file
        /// exists in the working directory.
        /// </summary>
        public static bool FileExists(string path)
        {
            return !string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(path)) && File.Exists(path);
        }

        /// <summary>
        /// Warning levels for which FileOwnershipRemoveFilesOwnedByOther gathers owner details and
        /// shows warnings.
        /// </summary>
        static TFileOwnershipWarningLevel[] removeFileWarning = { TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Message, TFileOwnershipWarningLevel.eFileOwnershipWarningLevel_Dialog };

        /// <summary>
        /// Wrapper that passes a local for the verify checkbox, so its result is dropped.
        /// </summary>
        public static TaskDialogResult RunTaskDialog(string title,
                               string instruction,
                               string instructionDetails,
                               List<string> commandButtons,
                               TaskDialogIcon icon,
                               TaskDialogCommonButtons? commonButtons = null,
                               TaskDialogFlags? taskDialogFlags = null,
                               string helpAliasName = null)
        {
            bool verifyValue = false;
            return RunTaskDialogEx(title, instruction, instructionDetails, commandButtons, icon,
                                    ref verifyValue,commonButtons,taskDialogFlags, helpAliasName);
        }

        public static TaskDialogResult RunTaskDialogEx(string title,
                                        string instruction,
                                        string instructionDetails,
                                        List<string> commandButtons,
                                        TaskDialogIcon icon,
                                        ref bool verifyValue,
                                        TaskDialogCommonButtons? commonButtons = null,
                                        TaskDialogFlags? taskDialogFlags = null,
                                        string helpAliasName = null,
                                        bool hideCancelButton = false,
                                        string verifyCaption = "")
        {
            // Returns trUnknown with verifyValue unchanged when no client exists.
            if (GlobalVars.Client == null)
            {
                return TaskDialogResult.trUnknown;
            }
             
            // Every request field is encoded with SetParamterValue into one pipe-separated string;
            // command buttons follow as Option0, Option1 and so on, in list order.
            string paramVal = string.Empty;
            SetParamterValue(ref paramVal, "Title", title);
            SetParamterValue(ref paramVal, "Instruction", instruction);
            SetParamterValue(ref paramVal, "InstructionDetails", instructionDetails);
            // Enums go out as integer text and booleans as "True" or "False", the form
            // Convert.ToBoolean reads back below.
            SetParamterValue(ref paramVal, "Icon", ((int)icon).ToString());
            SetParamterValue(ref paramVal, "HideCancelButton", hideCancelButton.ToString());
            SetParamterValue(ref paramVal, "VerifyCaption", verifyCaption);
            SetParamterValue(ref paramVal, "VerifyValue", verifyValue.ToString());

            if (!String.IsNullOrEmpty(helpAliasName))
            {
                SetParamterValue(ref paramVal, "HelpAliasName", helpAliasName);
            }
            if (commonButtons.HasValue)
            {
                SetParamterValue(ref paramVal, "CommonButtonsFlags", ((int)commonButtons.Value).ToString());
            }
            if (taskDialogFlags.HasValue)
            {
                SetParamterValue(ref paramVal, "Flags", ((int)taskDialogFlags.Value).ToString());
            }

            for (int i = 0; i < commandButtons.Count; i++)
            {
                SetParamterValue(ref paramVal, string.Format("Option{0}", i), commandButtons[i]);
            }

            // The capacity leaves room beyond the request for the reply the dialog writes into the
            // same buffer, including the ResultOptionIndex entry.
            StringBuilder argParams = new StringBuilder(paramVal, paramVal.Length + ResultOptionIndexParamName.Length + 100);

            IServerDocumentView curView = GlobalVars.Client.GetCurrentView();
            IProcessLauncher processLauncher = GlobalVars.Client as IProcessLauncher;
            if (processLauncher != null)
            {
                // When the client is not a process launcher nothing is sent, so the request text
                // itself is parsed below, giving back the original VerifyValue and leaving the
                // index at "0".
                processLauncher.SendMessage(new StringBuilder("WorkspaceManager:RunTaskDialog"), argParams, argParams.Length, curView);
            }

            string parameters = argParams.ToString();

            string verifyValueStr = "";
            Utils.GetParamterValue(parameters, "VerifyValue", ref verifyValueStr);
            verifyValue = Convert.ToBoolean(verifyValueStr);

            // Stays "0" when the reply carries no ResultOptionIndex.
            string resultOptionIndex = "0";

            Utils.GetParamterValue(parameters, ResultOptionIndexParamName, ref resultOptionIndex);
            int optionIndex = Convert.ToInt32(resultOptionIndex);
            // Index 2 maps to cancel; the other cases follow the TaskSubDialogResult values, and
            // any index outside them gives trUnknown.
            switch (optionIndex)
            {
                case 2:
                    return TaskDialogResult.trCancel;
                case (int)TaskSubDialogResult.eMSG_FIRST_AND_ONLY:
                    return TaskDialogResult.trButton1;
                case (int)TaskSubDialogResult.eMSG_SECOND:
                    return TaskDialogResult.trButton2;
                case (int)TaskSubDialogResult.eMSG_THIRD:
                    return TaskDialogResult.trButton3;
                case (int)TaskSubDialogResult.eMSG_FOURTH:
                    return TaskDialogResult.trButton4;
                case (int)TaskSubDialogResult.eMSG_FIFTH:
                    return TaskDialogResult.trButton5;
                case (int)TaskSubDialogResult.eMSG_SIXTH:
                    return TaskDialogResult.trButton6;
                case (int)TaskSubDialogResult.eMSG_SEVENTH:
                    return TaskDialogResult.trButton7;
                case (int)TaskSubDialogResult.eMSG_EIGTH:
                    return TaskDialogResult.trButton8;
                case (int)TaskSubDialogResult.eMSG_NINETH:
                    return TaskDialogResult.trButton9;
                case (int)TaskSubDialogResult.eMSG_TENTH:
                    return TaskDialogResult.trButton10;
                default:
                    return TaskDialogResult.trUnknown;
            }
        }

        /// <summary>
        /// Hex-encodes the digest from NativeMD5 as two uppercase digits per byte; bytes 0x0A and
        /// 0xFF give "0AFF".
        /// </summary>
        public static string GetByteArrayMD5Hash(byte[] input)
        {
            var hash = NativeMD5.GetHash(input);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses Encoding.Default, so non-ASCII text hashes according to the runtime's default
        /// encoding.
        /// </summary>
        public static string GetStringMD5Hash(string input)
        {
            return GetByteArrayMD5Hash(System.Text.Encoding.Default.GetBytes(input));
        }

        /// <summary>
        /// Copies the whole file into memory before hashing, so memory use grows with file size.
        /// </summary>
        public static string GetFileMD5Hash(string fullFileName)
        {
            using (var file = File.OpenRead(fullFileName))
            {
                using (var stream = new MemoryStream())
                {
                    file.CopyTo(stream);
                    return GetByteArrayMD5Hash(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1024, stopping at GB. Example: 1536 bytes
        /// give "1.5 KB" and 1023 give "1,023 B"; the format keeps up to three decimals with group
        /// separators of the current culture.
        /// </summary>
        public static string GetRedableFileSize(string fullFileName)
        {
            FileInfo file = new FileInfo(fullFileName);
            decimal size = file.Length;
            string suffix = "B";
            if (size/1024 >= 1)
            {
                size /= 1024;
                suffix = "KB";
            }
            if (size/1024 >= 1)
            {
                size /= 1024;
                suffix = "MB";
            }
            if (size/1024 >= 1)
            {
                size /= 1024;
                suffix = "GB";
            }
            return string.Format("{0:#,0.###} {1}", size, suffix);
        }

        /// <summary>
        /// Returns the note of the life-cycle state change with the latest modified date; empty
        /// when the revision or its change list is missing or no change exists.
        /// </summary>
        public static string GetRevisionNote(IULB_ItemRevision revision)
        {
            if (revision == null)
            {
                return string.Empty;
            }

            var lastRevision = revision.GetLifeCycleStateChanges()?.GetEnumerable<IULB_LifeCycleStateChange>()
                                                                 .OrderByDescending(i => i.GetLastModifiedDate())
                                                                 .FirstOrDefault();
            if (lastRevision == null)
            {
                return string.Empty;
            }
            return lastRevision.GetNote();
        }

        /// <summary>
        /// Falls back to the HRID when the name is empty; otherwise gives "Name (v. RevisionId)",
        /// or just the name when includeRevisionId is false.
        /// </summary>
        public static string GetRevisionDisplayName(IULB_ItemRevision revision, bool includeRevisionId = true)
        {
            if (revision == null)
            {
                return string.Empty;
            }
            if (String.IsNullOrEmpty(revision.GetName()))
            {
                return revision.GetHRID();
            }
            if (includeRevisionId)
            {
                return string.Format("{0} (v. {1})", revision.GetName(), revision.GetRevisionId());
            }
            return revision.GetName();
        }

        /// <summary>
        /// False for a null vault; a null result from missing user details also becomes false.
        /// </summary>
        public static bool IsFeatureAllowed(IEDMS_Vault vault, string featureName)
        {
            if (vault == null)
            {
                return false;
            }

            var featureIsAllowed = vault.GetUserDetails()?.IsFeatureAllowed(featureName);
            return (featureIsAllowed.GetValueOrDefault() && featureIsAllowed.HasValue);
        }

        /// <summary>
        /// Opens the sign-up URL from the portal with Process.Start, which hands it to the shell's
        /// default handler; nothing happens when no URL is configured.
        /// </summary>
        public static void OpenA365Register()
        {
            var signUpUrl = GlobalVars.Portal.GetPRT_GlobalServiceUrl(A365SignUp);
            if (!string.IsNullOrEmpty(signUpUrl))
            {
                Process.Start(signUpUrl);
            }
        }

        /// <summary>
        /// Reads the base URL from the product info "URLs" section and returns if it is empty. A
        /// path is appended when given, and a non-empty utmTag replaces the whole query with the
        /// fixed tracking template, the tag put in place of {utmTag}. The final string is rebuilt
        /// from the listed components and opened through the shell.
        /// </summary>
        public static void OpenA365LearnMorePage(string path, string utmTag)
        {
            const string Melnotro365UrlLocalizationResourceName = "Melnotro365";
            string a365Url;
            GlobalVars.Client.ProductInfo().TryGetValue("URLs", Melnotro365UrlLocalizationResourceName, out a365Url);
            if (string.IsNullOrEmpty(a365Url))
            {
                return;
            }

            var uri = new Uri(a365Url);
            if (!string.IsNullOrEmpty(path))
            {
                uri = uri.Append(path);
            }
            var builder = new UriBuilder(uri);
            if (!string.IsNullOrEmpty(utmTag))
            {
                const string queryTemplate = "utm_source=melnotro-designer-app&utm_medium=referral&utm_campaign=ad-a365-intro&utm_content={utmTag}";
                builder.Query = queryTemplate.Replace("{utmTag}", utmTag);
            }
            var url = builder.Uri.GetComponents(UriComponents.Scheme | UriComponents.UserInfo | UriComponents.Host | UriComponents.Path | UriComponents.Query | UriComponents.Fragment, UriFormat.UriEscaped);
            if (!string.IsNullOrEmpty(url))
            {
                Process.Start(url);
            }
        }

        /// <summary>
        /// Requires both the DXP_Platform and Schematic_Editor technology sets; null gives false.
        /// </summary>
        public static bool IsUsingEditorLicense(IServerSecurity serverSecurity)
        {
            return (serverSecurity != null && serverSecurity.IsTechnologySetSupported("DXP_Platform") && serverSecurity.IsTechnologySetSupported("Schematic_Editor"));
        }

        /// <summary>
        /// Casts the module to IServerSecurity and defers to that overload.
        /// </summary>
        public static bool IsUsingEditorLicense(ServerModule serverModule)
        {
            return IsUsingEditorLicense((IServerSecurity)serverModule);
        }

        /// <summary>
        /// Shows an error dialog when the licence check fails, then returns the check's result.
        /// </summary>
        public static bool CheckUsingEditorLicense(IServerSecurity serverSecurity)
        {
            bool usingEditorLicense = IsUsingEditorLicense(serverSecurity);
            if (!usingEditorLicense)
            {
                Utils.ShowError("Your current license does not support this operation");
            }
            return usingEditorLicense;
        }

        public static bool CheckUsingEditorLicense(ServerModule serverModule)
        {
            return CheckUsingEditorLicense((IServerSecurity)serverModule);
        }
    }
}
