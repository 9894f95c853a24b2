using System.IO;
using System.Linq;
using System.Windows;

namespace VaultExplorer.Common.Utils
{
    /// <summary>Files dropped on a folder from outside.</summary>
    public static class ExternalDropHelper
    {
        /// <summary>The dropped paths that are files, when the drop may copy into the folder.</summary>
        public static bool TryGetDragFiles(IULB_Folder folder, DragDropEffects allowedEffects, string[] data, out string[] files)
        {
            files = (data ?? new string[0]).Where(File.Exists).ToArray();
            return folder != null && (allowedEffects & DragDropEffects.Copy) != 0 && files.Length > 0;
        }

        /// <summary>
        /// Uploads the files as free binary items by the host's "UploadFilesToFolder" process; false when
        /// there is nothing to upload or the host has no command launcher.
        /// </summary>
        public static bool TryUploadFreeBinaryExternalFiles(IULB_Folder folder, IEDMS_Vault vault, DragDropEffects allowedEffects, string[] data, IULB_ItemRevision revision = null)
        {
            if (vault == null || !TryGetDragFiles(folder, allowedEffects, data, out var files))
            {
                return false;
            }
            var launcher = DXP.GlobalVars.Client?.GetCommandLauncher();
            if (launcher == null)
            {
                return false;
            }
            var parameters = $"VaultGUID={vault.GetVaultGUID()}|FolderGUID={folder.GetGUID()}|RevisionGUID={revision?.GetGUID() ?? string.Empty}|Files={string.Join(";", files)}";
            launcher.LaunchCommand("WorkspaceManager:UploadFilesToFolder", ref parameters);
            return true;
        }
    }
}
