using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LibraryMigrator.Contracts;
using Rt_EDMS;
using static Basic.DotNetHelpers;

namespace LibraryMigrator.Engine.Helpers
{
    /// <summary>
    /// Folder lookups run off the calling thread.
    /// </summary>
    public static partial class VaultExtensions
    {
        private const int FolderAttributeInvisible = 0x1;

        /// <summary>
        /// Folders whose HRID contains the text, in any case; callers pick the exact match.
        /// </summary>
        public static Task<VaultFoldersResult> FoldersByHRIDAsync(this IEDMS_Vault vault, string folderHrid)
        {
            return Task.Run(() => new VaultFoldersResult(vault.GetAllFolders(EmptyRequestFlagSet, null, null), folder => folder.GetHRID().IsContainsText(folderHrid)));
        }

        /// <summary>
        /// Folders carrying the invisible attribute; GetResult() gives them as IULB_Folders.
        /// </summary>
        public static Task<VaultFoldersResult> ListInvisibleFoldersAsync(this IEDMS_Vault vault)
        {
            return Task.Run(() => new VaultFoldersResult(vault.GetAllFolders(EmptyRequestFlagSet, null, null), folder => (folder.GetAttribute() & FolderAttributeInvisible) != 0));
        }
    }

    /// <summary>
    /// Creating and changing vault folders and their permissions.
    /// </summary>
    public static partial class VaultExtensions
    {
        public static int GetAttribute(this IULB_Folder folder)
        {
            return folder.GetAttributes();
        }

        /// <summary>
        /// A folder object with a new GUID, not yet in the vault; its editor's Save adds it.
        /// </summary>
        public static IULB_Folder NewFolder(this IEDMS_Vault vault)
        {
            var folder = vault.CreateFolder();
            folder.SetGUID(Guid.NewGuid().ToString().ToUpper());
            return folder;
        }

        public static FolderEditor Edit(this IULB_Folder folder)
        {
            return new FolderEditor(folder);
        }

        /// <summary>
        /// Gives the child folder the permissions (access control entries) of the parent.
        /// </summary>
        public static IEDM_AsyncSimpleResult SetVaultWorkGroup(this IULB_Folder parentFolder, IULB_Folder folder)
        {
            var vault = ServerHelper.GetCurrentVault();
            var entries = vault.GetACLEntries(parentFolder.GetGUID(), EmptyRequestFlagSet, null, null);
            entries.WaitUntilDone(-1);
            return vault.SetACLEntries(folder.GetGUID(), TEDM_ObjectClass.eObjectClass_Folder, true, entries.GetACLEntries(), EmptyRequestFlagSet, null, null);
        }

        /// <summary>
        /// Lets everyone read, update, create and delete in the folder and below.
        /// </summary>
        public static IEDM_AsyncSimpleResult SetDefaultAppliedEveryoneReadWritePermissions(this IEDMS_Vault vault, IULB_Folder folder)
        {
            var entry = vault.CreateACLEntry();
            entry.SetObjectGUID(folder.GetGUID());
            entry.SetUserScope(string.Empty);
            entry.SetAllowPermissions(ServerHelper.PermissionReadWrite);
            var entries = Factory.CreateInterfaceListAdapter();
            entries.Add(entry);
            return vault.SetACLEntries(folder.GetGUID(), TEDM_ObjectClass.eObjectClass_Folder, true, entries.AsInterfaceList(), EmptyRequestFlagSet, null, null);
        }
    }

    /// <summary>
    /// Collects changes to a folder and writes them with Save: a folder the vault does not have
    /// yet is added, an existing one updated.
    /// </summary>
    public class FolderEditor
    {
        private readonly IULB_Folder folder;

        public FolderEditor(IULB_Folder folder)
        {
            this.folder = folder;
        }

        public FolderEditor SetHRID(string hrid)
        {
            folder.SetHRID(hrid);
            return this;
        }

        public FolderEditor SetParent(IULB_Folder parentFolder)
        {
            folder.SetParentFolderGUID(parentFolder.GetGUID());
            return this;
        }

        public FolderEditor SetFolderTypeGuid(string folderTypeGuid)
        {
            folder.SetFolderTypeGUID(folderTypeGuid);
            return this;
        }

        public FolderEditor SetAttribute(int attributes)
        {
            folder.SetAttributes(attributes);
            return this;
        }

        /// <summary>
        /// Whether the vault may change the content type of the folder's items to match its new
        /// type; kept for the update request.
        /// </summary>
        public FolderEditor CanUpdateContentType(bool value)
        {
            UpdateContentType = value;
            return this;
        }

        /// <summary>
        /// Where the vault lists the new folder among its siblings (Rt_EDMSFolderAddFirstType).
        /// </summary>
        public FolderEditor SetAlwaysAddFirst(int value)
        {
            AddFirst = value;
            return this;
        }

        public bool UpdateContentType { get; private set; } = true;

        public int AddFirst { get; private set; }

        public IULB_FoldersResult Save()
        {
            var vault = ServerHelper.GetCurrentVault();
            var folders = Factory.CreateInterfaceListAdapter();
            folders.Add(folder);
            var isNew = vault.FolderByGUID(folder.GetGUID()) == null;
            var result = isNew
                ? vault.AddFolders(folders.AsInterfaceList(), new TEDMS_VaultFlags(), null, null)
                : vault.UpdateFolders(folders.AsInterfaceList(), new TEDMS_VaultFlags(), null, null);
            result.WaitUntilDone(-1);
            return result;
        }
    }

    /// <summary>
    /// The folders of a finished vault request that pass a filter, with the request's outcome.
    /// </summary>
    public class VaultFoldersResult : IEDM_AsyncResult
    {
        private readonly IULB_FoldersResult result;
        private readonly VaultFolderList folders;

        public VaultFoldersResult(IULB_FoldersResult result, Func<IULB_Folder, bool> filter)
        {
            this.result = result;
            result.WaitUntilDone(-1);
            var output = result.GetOutput();
            var list = output != null && output.GetSuccess() ? result.GetFolders() : null;
            folders = new VaultFolderList(Enumerable.Range(0, list?.GetCount() ?? 0).Select(i => list.Get(i)).OfType<IULB_Folder>().Where(filter).ToList(), output);
        }

        public IULB_Folders GetFolders() => folders;

        public IEDM_Result GetOutput() => result.GetOutput();

        public VaultFolderList GetResult() => folders;

        public bool IsDone() => result.IsDone();

        public IEDM_AsyncContext GetContext() => result.GetContext();

        public void CancelCallback() => result.CancelCallback();

        public bool WaitUntilDone(int argSeconds) => result.WaitUntilDone(argSeconds);

        public string VaultGUID() => result.VaultGUID();
    }

    /// <summary>
    /// Folders found by a vault request, with the request's success and message.
    /// </summary>
    public class VaultFolderList : IULB_Folders
    {
        private readonly List<IULB_Folder> items;
        private readonly IEDM_Result output;

        public VaultFolderList(List<IULB_Folder> items, IEDM_Result output)
        {
            this.items = items;
            this.output = output;
        }

        public bool GetSuccess() => output != null && output.GetSuccess();

        public string GetMessage() => output?.GetMessage() ?? "No response received.";

        public int GetCount() => items.Count;

        public IULB_Folder GetItem(int argIndex) => items[argIndex];

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
