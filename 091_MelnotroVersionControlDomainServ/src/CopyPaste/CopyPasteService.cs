/*
 * Keeps an in-memory clipboard of file and folder items. Copy replaces the list, and Paste copies
 * each item into a destination folder through the file system service and then empties the list.
 * Name clashes are resolved by prefixing "Copy Of " until the name is free. A folder pasted into
 * itself is refused with an error.
 */
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Enumerations.Notification;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.CopyPaste;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.CopyPaste;
using Melnotro.VersionControl.Contracts.Models.Helpers;
// using Melnotro.VersionControl.Contracts.Models.Messages; -- declared nowhere and nothing of it is used
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.DomainServices.CopyPaste
{
    public class CopyPasteService : ICopyPasteService
    {
        private const string DuplicateItemSuffix = "Copy Of ";

        private readonly IClient client;
        private readonly IFileSystemService fileSystemService;
        private readonly INotificationService notificationService;
        private readonly IUIService uiService;

        /// <summary>
        /// Copy replaces the whole list and a completed Paste clears it, so each Copy supports a
        /// single Paste.
        /// </summary>
        private List<ICopyPasteItem> copyPasteList;

        public CopyPasteService(IClient client, INotificationService notificationService, IFileSystemService fileSystemService, IUIService uiService)
        {
            this.client = client;
            this.notificationService = notificationService;
            this.fileSystemService = fileSystemService;
            this.uiService = uiService;
            copyPasteList = new List<ICopyPasteItem>();
        }

        public void Copy(IEnumerable<ICopyPasteItem> items)
        {
            // ToList takes a snapshot, so later changes to the caller's sequence do not affect the
            // pending paste.
            copyPasteList = items.ToList();
        }

        public IReadOnlyCollection<ICopyPasteItem> GetCopyPasteList()
        {
            return copyPasteList.AsReadOnly();
        }

        public void Paste(string destinationFolder)
        {
            foreach (var item in copyPasteList)
            {
                switch (item.ItemType)
                {
                    case CopyPasteItemType.File:
                        PasteFile(item, destinationFolder);
                        break;
                    case CopyPasteItemType.Folder:
                        PasteFolder(item, destinationFolder);
                        break;
                    default: 
                        // Throwing here stops the loop part-way: items already pasted stay on disk
                        // and the list is not cleared.
                        throw new InvalidOperationException($"Unknown paste item type {item.ItemType}");
                }
            }
            // The list is cleared only after every item has been handled without an exception.
            copyPasteList.Clear();
        }

        private void PasteFile(ICopyPasteItem pasteItem, string destinationFolder)
        {
            var file = new FileInfo(pasteItem.FullPath);

            var destinationFile = Path.Combine(destinationFolder, file.Name);

            // The prefix stacks until the name is free, for example "a.txt" becomes "Copy Of
            // a.txt", then "Copy Of Copy Of a.txt".
            while (fileSystemService.IsFileExists(destinationFile))
            {
                destinationFile = Path.Combine(destinationFolder, DuplicateItemSuffix + Path.GetFileName(destinationFile));
            }
            fileSystemService.CopyFile(file.FullName, destinationFile, true);
        }

        private void PasteFolder(ICopyPasteItem pasteItem, string destinationFolder)
        {
            var sourceDirectory = new DirectoryInfo(pasteItem.FullPath);
            var pasteToTargetDirectory = new DirectoryInfo(destinationFolder);

            // Pasting a folder into itself shows an error and skips only this item; the rest of
            // the list still pastes.
            if (FileHelpers.IsSameFolder(sourceDirectory.FullName, pasteToTargetDirectory.FullName))
            {
                uiService.ShowError(Resource.CopyPasteService_SamePasteSource, "Error");
                return;
            }

            var copyToDirectoryName = sourceDirectory.Name;
            var copyToDirectory = Path.Combine(destinationFolder, copyToDirectoryName);

            // Folders use the same stacking prefix as files, checked against existing directories.
            while (fileSystemService.IsDirectoryExists(copyToDirectory))
            {
                copyToDirectoryName = DuplicateItemSuffix + copyToDirectoryName;
                copyToDirectory = Path.Combine(destinationFolder, copyToDirectoryName);
            }
            try
            {
                fileSystemService.CopyDirectory(sourceDirectory, copyToDirectory, true, null);
            }
            catch (PathTooLongException)
            {
                uiService.ShowError(Resource.CopyPasteService_PathTooLong, "Error");
            }
        }
    }
}
