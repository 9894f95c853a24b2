using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using System.IO;

namespace DXP
{
    /// <summary>
    /// Base document for an editor: tracks views, modified state, file and edit times, and holds up
    /// to two handles that mark this instance as owner of the file on disk.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerDocument : IServerDocument, IServerDocument2
    {
        private string fileName;
        private string kind;
        private bool isModified;
        private IServerModule serverModule;
        private bool isShown = false;
        private bool isBeingClosed = false;
        private double fileModifiedDate;
        private double docModifiedDate;
        /// <summary>
        /// Fixed at construction, so it stays the same across renames and saves of this open
        /// instance.
        /// </summary>
        private readonly string openDocumentId = System.Guid.NewGuid().ToString();
        private IList<IServerDocumentView> documentViews = new List<IServerDocumentView>();

        /// <summary>
        /// Held open while owned so the data file cannot be moved or replaced; it must be closed
        /// before the file is rewritten on save.
        /// </summary>
        private FileStream fileHandleData;      // data file ownership acquisition by file open (FileMode.Open/FileAccess.Read/FileShare.Read)
        /// <summary>
        /// Null means no lock file is owned; a non-null value is what makes OwnsFile true even when
        /// the data handle is absent.
        /// </summary>
        private FileStream fileHandleLock;      // lock file ownership acquisition by file create (FileMode.CreateNew/FileAccess.ReadWrite/FileShare.Read)
        /// <summary>
        /// Last known "owned by other" state, compared in DocumentDirectoryChanged so a
        /// notification fires only when the state flips.
        /// </summary>
        private bool isOwnedByOther;            // previous file owner compare value
        private string displayName; // for complex files display name of the file

        public ServerDocument(IServerModule argServerModule, string argKind, string argFileName)
        {
            fileName = argFileName;
            kind = argKind;
            serverModule = argServerModule;
        }

        public virtual void AddView(IServerDocumentView argView)
        {
            if (argView != null)
            {
                documentViews.Add(argView);
            }
        }

        /// <summary>
        /// The first edit raises the modified notification through SetModified; later edits only
        /// refresh the edit time, so listeners are not told again.
        /// </summary>
        public void NotifyModified()
        {
            if (GetModified() == false)
                SetModified(true);
            else
                docModifiedDate = DateTime.Now.ToOADate();
        }

        /// <summary>
        /// The notification fires only on an actual change of state, but setting true always
        /// refreshes the edit time.
        /// </summary>
        public virtual void SetModified(bool value)
        {
            if (isModified != value)
            {
                isModified = value;
                ModifiedChanged();
            }
            if (value)
            {
                docModifiedDate = DateTime.Now.ToOADate();
            }
        }

        public virtual void SetIsShown(bool argValue)
        {
            isShown = argValue;
        }

        public virtual void SetBeingClosed(bool argValue)
        {
            isBeingClosed = argValue;
        }

        public virtual void Focus()
        {
        }

        /// <summary>
        /// Load order matters: stale ownership files are cleared first, dates are read after the
        /// load, and ownership is taken only after a successful load.
        /// </summary>
        public virtual bool DoFileLoad()
        {
            Utils.FileOwnershipCleanDanglingOwnershipFile(fileName);        // clean up dangling ownership files when opening a document
            var success = FileLoad();
            UpdateModifiedDate();
            if (success)
            {
                var workSpacePreferences = GlobalVars.DXPWorkspacePreferences;
                if (workSpacePreferences != null)
                {
                    // warn if owned by other needs to be before acquiring ownership below
                    if (!WarnIfOwnedByOther(workSpacePreferences.GetFileOwnership_WarningLevelOpen()))
                    {
                        AcquireFileOwnership();     // do not acquire if owned by other of if viewer
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// The modified flag is cleared only on success, but the file date is refreshed and a
        /// preview saved either way.
        /// </summary>
        public virtual bool DoFileSave(string kind)
        {
            var success = FileSave(kind);
            if (success)
            {
                SetModified(false);
            }
            UpdateModifiedDate();

            GlobalVars.Client.GetDocumentPreviewManager().SavePreview(this, false);
            return success;
        }

        public virtual bool SupportsReload()
        {
            return false;
        }

        public virtual bool GetCanClose()
        {
            return true;
        }

        public virtual int GetCount()
        {
            return documentViews.Count;
        }

        public virtual string GetFileName()
        {
            return fileName;
        }

        /// <summary>
        /// Returns the previous name. No rename notification is sent when either name ends in
        /// ".$$$", so moves to or from such names stay silent.
        /// </summary>
        public virtual String SetFileName(string argFileName)
        {
            string oldFileName = fileName;
            string result = fileName;
            fileName = argFileName;
            if (!oldFileName.EndsWith(".$$$") && !fileName.EndsWith(".$$$")) {
                INotification notification = new DocumentNotification(4, this, oldFileName);
                GlobalVars.Client.BroadcastNotification(notification);
            }

            return result;
        }

        public virtual string GetKind()
        {
            return kind;
        }

        public virtual bool GetModified()
        {
            return isModified;
        }

        public virtual bool GetIsShown()
        {
            return isShown;
        }

        public virtual bool GetBeingClosed()
        {
            return isBeingClosed;
        }

        public virtual double GetFileModifiedDate()
        {
            return fileModifiedDate;
        }

        /// <summary>
        /// Converts the file's UTC write time with the current local offset rather than the offset
        /// at write time. For example, at UTC+2 a write at 10:00 UTC gives 12:00 local. The edit
        /// time is reset to match the file time even when the file does not exist.
        /// </summary>
        public virtual void UpdateModifiedDate()
        {
            if (Utils.FileExists(fileName))
            {
                var nowLocal = DateTime.Now;
                var nowUtcOffset = nowLocal - nowLocal.ToUniversalTime();
                var fileModifiedDateUtc = File.GetLastWriteTimeUtc(fileName);
                var fileModifiedDateLocal = fileModifiedDateUtc + nowUtcOffset;
                fileModifiedDate = fileModifiedDateLocal.ToOADate();
            }
            docModifiedDate = fileModifiedDate;
        }

        public virtual IServerModule GetServerModule()
        {
            return serverModule;
        }

        /// <summary>
        /// A negative index is not caught here and reaches the list indexer.
        /// </summary>
        public virtual IServerDocumentView GetView(int argIndex)
        {
            if (argIndex < documentViews.Count)
            {
                return documentViews[argIndex];
            }

            return null;
        }

        public virtual IServerDocumentView GetViewByName(string argViewName)
        {
            for (var _i = 0; _i < documentViews.Count; _i++)
            {
                var item = documentViews[_i];
                if (item != null && item.GetViewName() == argViewName)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Every view must be non-null; views are only added through AddView, which drops nulls.
        /// </summary>
        public virtual void NotifyViews(INotification argNotification)
        {
            for (var _i = 0; _i < documentViews.Count; _i++)
            {
                documentViews[_i].ReceiveNotification(argNotification);
            }
        }

        public virtual bool GetSupportsOwnSave()
        {
            return false;
        }

        public virtual string GetContextHelpTopicName()
        {
            return serverModule.GetModuleName() + "." + GetKind();
        }

        public virtual void SetFileModifiedDate(double argValue)
        {
            fileModifiedDate = argValue;
        }

        /// <summary>
        /// Returns true only when a warning was actually shown. The "owned by other" flag is
        /// recorded even outside the main workspace process, where no warning is shown.
        /// </summary>
        public virtual bool WarnIfOwnedByOther(TFileOwnershipWarningLevel argWarningLevel)   // return true is warning was presented to user
        {
            var result = false;

            if (!Utils.IsMelnotroViewer())
            {
                isOwnedByOther = false;
                if (!OwnsFile())
                {
                    string _unused1;
                    string hostName;
                    if (Utils.FileOwnershipIsOwnedByOther(fileName, out _unused1, out hostName))
                    {
                        isOwnedByOther = true;              // record current state of isotherownwed
                        if (GlobalVars.DXPWorkSpace != null)    // only display to user when in dxp process
                        {
                            Utils.FileOwnershipWarnOwnedByOther(fileName, _unused1, hostName, argWarningLevel);
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs on the UI dispatcher. It exits quietly for viewers, files without a directory,
        /// files already owned, missing preferences, ownership turned off, or files in output
        /// directories when that is excluded.
        /// </summary>
        public virtual void AcquireFileOwnership()
        {
            Synchronize.Run(() => {
                if (Utils.IsMelnotroViewer())
                {
                    return;
                }    // get out if viewer


                //Does the document have a path ?
                if (string.IsNullOrEmpty(Path.GetDirectoryName(fileName)))
                {
                    return;
                }

                if (OwnsFile())
                {
                    return;      // already locked (dups ok when source altlock/mergelock--mod, acquire, mod, acquire)
                }

                var workSpacePref = GlobalVars.DXPWorkspacePreferences;

                if (workSpacePref == null)
                {
                    return;
                }

                if (!workSpacePref.GetFileOwnership_Enabled())
                {
                    return;
                }      // acquisition may be disabled by document preferences

                if (!workSpacePref.GetFileOwnership_EnabledOutputDirectory())
                {
                    if (IsFileInAnyProjectOutputDirectory())
                    {
                        return;          // disable locks/handles if outputdir exception is set and this file is in output dir
                    }
                }

                // Returns null when the lock file could not be taken, which leaves the document
                // unowned.
                fileHandleLock = Utils.FileOwnershipRegisterAcquisition(fileName);

                if (FileHandleIsOwnedLock())
                {
                    // The data handle is taken only after the lock file, so it is never held
                    // without the lock.
                    AcquireDataFileHandle();                 // (re)create the file handle to prevent other xxxlock/xxxmerge from moving file
                    isOwnedByOther = false;         // keep message updated
                }
            });
        }

        public virtual void ReleaseFileOwnership()
        {
            Synchronize.Run(() => {
                if (Utils.IsMelnotroViewer())       // get out if viewer
                {
                    return;
                }

                if (GlobalVars.DXPWorkSpace == null)    // get out if not in dxp process
                {
                    return;
                }

                if (GlobalVars.DXPWorkspacePreferences == null)
                {
                    return;   // preferences may be unavailable during shutdown
                }

                if (!OwnsFile())
                {
                    return;      // ignore request if this document instance does not own it
                }

                // The data handle is closed before the lock file is unregistered, so the file is
                // no longer held open when the lock is removed.
                ReleaseDataFileHandle();                   // release the file handle before seeking to delete the file, if owner is this process
                Utils.FileOwnershipUnRegisterAcquisition(fileName, ref fileHandleLock);         // release ownership of the lock file

            });
        }

        /// <summary>
        /// Checks only the general ownership switch, not the output-directory exclusion, so it can
        /// open the handle for files that AcquireFileOwnership would skip.
        /// </summary>
        public virtual void AcquireDataFileHandle()
        {
            if (Utils.IsMelnotroViewer())       // get out if viewer
            {
                return;
            }

            var workSpacePref = GlobalVars.DXPWorkspacePreferences;

            if (workSpacePref == null)
            {
                return;
            }

            // This method was originally added to take advantage of appended file share options in 12 that are not available in the system unit.
            // A follow up method acquireFileOwnership would drive whether this method was used the first time around,
            // but the second time around the method is called in a bunch of places to protect the file in cases outside
            // of the original use case (e.g.: mergelock and mergemod appear to use the method from time to time), and now
            // acquireFileOwnership preferences are ignored -- this may not be ideal.
            if (workSpacePref.GetFileOwnership_Enabled() &&
                !FileHandleIsOwnedData() &&
                Utils.FileExists(fileName))
            {
                // FileShare.Read lets others read the file but refuses writers and deleters while
                // this handle is open.
                fileHandleData = new FileStream(fileName, FileMode.Open, FileAccess.Read, GetFileShareMode());
            }
        }

        public virtual void ReleaseDataFileHandle()
        {
            if (Utils.IsMelnotroViewer())       // get out if viewer
            {
                return;
            }

            if (fileHandleData == null)       // ignore request if this document instance does not own it
            {
                return;
            }

            fileHandleData.Close();
            fileHandleData = null;
        }

        public virtual bool OwnsFile()         // true if either file handle data or file handle lock is owned
        {
            return FileHandleIsOwnedData() || FileHandleIsOwnedLock();
        }

        /// <summary>
        /// If another user holds the file, a warning is shown and the method returns false without
        /// touching the disk. Otherwise the data handle is closed for the write and reopened
        /// afterwards, whether or not the save succeeded.
        /// </summary>
        public virtual bool DoSafeFileSave(string argKind)  // returns true if saved, false if file locked or errors
        {
            var fileSaveSuccessful = false;

            string _unused1;
            string hostName;

            if (Utils.FileOwnershipIsOwnedByOther(fileName, out _unused1, out hostName))
            {
                var widgt = GlobalVars.DXPWorkspacePreferences;
                Utils.FileOwnershipWarnOwnedByOther(fileName, _unused1, hostName, widgt?.GetFileOwnership_WarningLevelSave() ?? TFileOwnershipWarningLevel.WARNING_NONE);
                return false;
            }

            ReleaseDataFileHandle();                 // release file handle before altering file on disk during save operation

            fileSaveSuccessful = DoFileSave(argKind);

            AcquireDataFileHandle();                 // re-create file handle after altering file on disk
            return fileSaveSuccessful;
        }

        public virtual bool DoSafeChangeFileNameAndSave(string argNewFileName, string argKind)      // returns true if saved, false if target file locked
        {
            bool result = false;

            string _unused1;
            string hostName;

            if (Utils.FileOwnershipIsOwnedByOther(argNewFileName, out _unused1, out hostName))        // target file acquisitionlock currently in place
            {
                Utils.FileOwnershipWarnOwnedByOther(argNewFileName, _unused1, hostName, GlobalVars.DXPWorkspacePreferences?.GetFileOwnership_WarningLevelSave() ?? TFileOwnershipWarningLevel.WARNING_NONE);
                return false;
            }


            // Order matters: the old name is released first, the name is changed (which broadcasts
            // the rename), the file is saved, and then ownership is taken under the new name.
            Synchronize.Run(() => {
                ReleaseFileOwnership();                                         // release only for current doc, keep lock for any alt/merge'ed docs
                SetFileName(argNewFileName);                                    // change to new file name
                result = DoFileSave(argKind);                                       // save to new file
                AcquireFileOwnership();                                         // acquire lock for new file name including alt'd/merg'd docs

            });

            return result;
        }

        public virtual bool CreateSnippetFile(IServerDocumentView argView, string argSnippetFilePath, TSnippetCreationMode argMode,
            bool argContextSensitive)
        {
            return false;
        }

        public virtual void ZoomSnippetContents()
        {
        }

        public virtual IServerDocumentView GetSnippetView()
        {
            return null;
        }

        public virtual void PlaceSnippet(string argSnippetAddress, IServerDocumentView argView) { }

        /// <summary>
        /// A snippet can be placed only when its document kind equals this document's kind; it is
        /// false when no client exists.
        /// </summary>
        public virtual bool CanPlaceSnippet(string argSnippetPath)
        {
            var result = false;
            if (GlobalVars.Client != null)
            {
                var snippetKind = GlobalVars.Client.GetDocumentKindFromDocumentPath(argSnippetPath);
                var docKind = GetKind();

                result = snippetKind == docKind;
            }
            return result;
        }

        public virtual bool CanCreateSnippet(IServerDocumentView argView, TSnippetCreationMode argMode, bool argContextSensitive)
        {
            return false;
        }

        /// <summary>
        /// Reconciles ownership after a directory or project change, and broadcasts notification
        /// 300 only when ownership actually changed.
        /// </summary>
        public virtual void DocumentDirectoryChanged() // called when dir/project om has changed
        {
            var workSpacePref = GlobalVars.DXPWorkspacePreferences;

            if (workSpacePref == null)
            {
                return;
            }

            if (workSpacePref.GetFileOwnership_Enabled())
            {
                if (!workSpacePref.GetFileOwnership_EnabledOutputDirectory() && IsFileInAnyProjectOutputDirectory())
                {
                    if (OwnsFile())
                    {
                        ReleaseFileOwnership();         // release lock only if file fell into output dir while owned
                        if (!OwnsFile())
                        {
                            INotification isOwnershipChanged = new DocumentNotification(300, this);       // fire notification if file fell into output dir and lock lost by doc
                            GlobalVars.Client.BroadcastNotification(isOwnershipChanged);

                        }
                    }
                }
                else if (!OwnsFile() && !WarnIfOwnedByOther(TFileOwnershipWarningLevel.WARNING_NONE))    // may acquire if unowned and not bypassing output dir and pref is ok
                {
                    AcquireFileOwnership();                 // get new lock in new location or indicate that file is locked and shouldn't be owned
                    if (OwnsFile())
                    {
                        Utils.FileOwnershipReportAcquisitionMessage(fileName, Environment.MachineName, Environment.UserName);                  // report that ownership was re-established
                        INotification isOwnershipChanged = new DocumentNotification(300, this);       // fire notification that ownership was re-established
                        GlobalVars.Client.BroadcastNotification(isOwnershipChanged);

                    }
                }
            }
            else if (OwnsFile())         // get out if released by ...choice, but need to retest above - was previously released.
            {
                ReleaseFileOwnership();             // release if acquisition is no longer enabled (may do nothing if no file doc)
                if (!OwnsFile())
                {
                    INotification isOwnershipChanged = new DocumentNotification(300, this);           // fire notification if lock lost by doc
                    GlobalVars.Client.BroadcastNotification(isOwnershipChanged);

                }
            }
            else
            {
                string _unused1;
                string userName;
                if (isOwnedByOther != Utils.FileOwnershipIsOwnedByOther(fileName, out _unused1, out userName))
                {
                    isOwnedByOther = !isOwnedByOther;
                    INotification isOwnershipChanged = new DocumentNotification(300, this);           // fire notification if ownership by other changed
                    GlobalVars.Client.BroadcastNotification(isOwnershipChanged);
                }
            }
        }

        public virtual double GetDocumentModifiedDate()
        {
            return docModifiedDate;
        }

        public virtual bool CompareWithShadow(IServerDocument argShadowDoc, IServerView argCompareView)
        {
            return false;
        }

        public String GetOpenDocumentId()
        {
            return openDocumentId;
        }

        public virtual void RemoveView(IServerDocumentView argView)
        {
            if (argView != null)
                documentViews.Remove(argView);
        }

        protected virtual bool FileLoad()
        {
            return false;
        }

        protected virtual bool FileSave(string argKind)
        {
            return false;
        }

        private void ModifiedChanged()
        {
            INotification docNotification = new DocumentNotification(11, this);
            GlobalVars.Client.BroadcastNotification(docNotification);
        }

        private bool FileHandleIsOwnedData() // this object currently owns (vs being denied by OS) the file handle
        {
            return fileHandleData != null;
        }

        private bool FileHandleIsOwnedLock()  // this object currently owns the lock file
        {
            return fileHandleLock != null;
        }

        /// <summary>
        /// A file directly in a project's base folder ends the search with false at once. Projects
        /// whose output path equals their base path are skipped.
        /// </summary>
        private bool IsFileInAnyProjectOutputDirectory()    // returns true if this files path string is within any project outputdir path
        {                                                   // false ok so long as method doesn't report that it can't complete
            var result = false;

            var workSpace = GlobalVars.DXPWorkSpace;

            if (workSpace == null)
            {
                return result;
            }

            var freeDocProject = workSpace.DM_FreeDocumentsProject();

            for (var projectLoop = 0; projectLoop < workSpace.DM_ProjectCount(); projectLoop++)
            {
                var curProject = workSpace.DM_Projects(projectLoop);

                if (curProject != freeDocProject)
                {
                    var projectBasePath = Path.GetDirectoryName(curProject.DM_ProjectFullPath());

                    if (!string.IsNullOrEmpty(projectBasePath))
                    {
                        var projectOutputPath = curProject.DM_GetOutputPath();

                        if (string.IsNullOrEmpty(projectOutputPath))
                        {
                            // With no output path set, the output path equals the base path, so
                            // the comparison below skips this project.
                            projectOutputPath = projectBasePath;          // treat like project is located in its output dir if no outputdir is set
                        }
                        projectBasePath = Utils.AddSlash(projectBasePath, '\\');
                        projectOutputPath = Utils.AddSlash(projectOutputPath, '\\');

                        if (!string.Equals(projectBasePath, projectOutputPath, StringComparison.OrdinalIgnoreCase))     // don't bother testing if not exception
                        {
                            var basePathString = Path.GetDirectoryName(fileName);  // doc's base path

                            basePathString = Utils.AddSlash(basePathString, '\\');

                            if (string.Equals(projectBasePath, basePathString, StringComparison.OrdinalIgnoreCase))     // "found main project" must get out before checking doc paths
                            {
                                return false;           // file lies in a project folder itself, so it is not in an output dir
                            }

                            // This is a plain, culture-sensitive prefix test, unlike the
                            // case-insensitive folder comparisons above.
                            if (fileName.IndexOf(projectOutputPath) == 0)                   // preceding strings must be identical
                            {
                                result = true;                          // found outputdir and name match
                            }
                        }
                    }
                }

            }

            return result;
        }

        private FileShare GetFileShareMode()
        {
            return FileShare.Read;
        }

        public string GetDisplayName()
        {
            return displayName;
        }

        /// <summary>
        /// Broadcasts notification 37 only when the value actually changes; the comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public void SetDisplayName(string argValue)
        {
            if (string.Equals(displayName, argValue))
                return;

            displayName = argValue;
            INotification notification = new DocumentNotification(37, this, GetFileName());
            GlobalVars.Client.BroadcastNotification(notification);
        }
    }
}
