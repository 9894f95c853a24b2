/*
 * Lists a document's local history (the open editor copy, the file on disk and its stored backups)
 * as LocalHistoryItem rows, and opens, compares, reverts, labels, deletes and purges those rows.
 * FillHistory must run first. It sets workingHistoryFile and rebuilds fileNames, and each row's
 * Index is its position in that list; the other methods map an Index back to a path through the
 * list, with -1 meaning the file on disk. Versions and labels come from the local history manager
 * through GetLocalHistoryInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using LocalHistoryManager = rt_basic.ILocalHistoryManager;
using rt_basic;

namespace Melnotro.VersionControl.DomainServices
{

	public class LocalHistoryService : ILocalHistoryService
	{
		private readonly IClient client;
		private readonly IDXPWorkSpace workSpace;
		private readonly LocalHistoryManager localHistoryManager;
		private readonly IVcsFileNames fileNames;
		private readonly IFileSystemService fileSystemService;
		private readonly IUIService uiService;
		private readonly IHistoryComparerService historyComparerService;

		/// <summary>
		/// The document whose history is shown; it is null until FillHistory gets an existing path,
		/// and every per-row operation reads it.
		/// </summary>
		private string workingHistoryFile;

		public LocalHistoryService(
			IClient client,
			IDXPWorkSpace workSpace,
			IFileSystemService fileSystemService,
			IVcsFileNames fileNames,
			IUIService uiService,
			IHistoryComparerService historyComparerService)
		{
			this.client = client;
			this.workSpace = workSpace;
			this.localHistoryManager = workSpace.DM_LocalHistoryManager();
			this.fileNames = fileNames;
			this.fileSystemService = fileSystemService;
			this.uiService = uiService;
			this.historyComparerService = historyComparerService;
		}

		public bool CanLocalRevert(LocalHistoryItem selectedHistoryItem)
		{
			// Needs a backup row (an open document takes index 0), the document open in the
			// client, and a path the workspace does not map to a project.
			return selectedHistoryItem.Index > 0
				&& client.GetDocumentByPath(workingHistoryFile) != null
				&& workSpace.DM_GetProjectFromPath(workingHistoryFile) == null;
		}

		public int GetFileIndex(string identifier)
		{
			return fileNames.IndexOf(identifier);
		}

		public void LocalRevert(LocalHistoryItem localHistoryItem)
		{
			if (localHistoryItem == null)
			{
				return;
			}

			var document = client.GetDocumentByPath(workingHistoryFile);
			var versionedFileName = fileNames.GetItems(localHistoryItem.Index);

			if (document == null)
			{
				return;
			}

			// Unsaved edits would be overwritten, so the user must confirm; declining leaves
			// everything unchanged.
			if (document.GetModified())
			{
				var confirmation = uiService.GetUserConfirmation(Resource.LostChangesConfirmation);
				if (!confirmation)
				{
					return;
				}

				bool isDocumentSaved = document.DoSafeFileSave("Binary");
				if (isDocumentSaved)
				{
					// The modified flag is cleared only when the binary save reports success.
					document.SetModified(false);
				}
			}

			var historyInfo = GetLocalHistoryInfo(Path.GetFileName(versionedFileName));
			if (historyInfo != null)
			{
				localHistoryManager.RevertToVer(workingHistoryFile, historyInfo.Version);
				// Closing and reopening after RevertToVer makes the client load the reverted file
				// from disk; the document kind is derived from the path again for the reopen.
				client.CloseDocument(document);

				document = client.OpenDocument(client.GetDocumentKindFromDocumentPath(workingHistoryFile), workingHistoryFile);
				client.ShowDocument(document);
			}
		}

		public void OpenVersion(LocalHistoryItem localHistoryItem)
		{
			string versionedFile = String.Empty;
			string openFile = String.Empty;

			// Index -1 is the file on disk; it is copied into the temporary History folder under a
			// "[Saved File] " prefix, overwriting any earlier copy, and that copy is what gets
			// opened.
			if (localHistoryItem.Index == -1)
			{
                // Saved File
                versionedFile = Path.Combine(fileSystemService.GetTemporaryFolder("History"),
                     "[Saved File] " + Path.GetFileName(workingHistoryFile));
				fileSystemService.CopyFile(workingHistoryFile, versionedFile, true);
			}
			else
			{
				versionedFile = fileNames.GetItems(localHistoryItem.Index);
			}

			openFile = versionedFile;

			// A name the manager recognises is a stored backup, so its version is extracted into
			// the temporary History folder and opened from there; anything else is opened as is.
			var historyInfo = GetLocalHistoryInfo(Path.GetFileName(versionedFile));
			if (historyInfo != null)
			{
				openFile = Path.Combine(fileSystemService.GetTemporaryFolder("History"),
					Path.GetFileName(versionedFile));
				var extension = fileSystemService.GetExtension(openFile);
				// A .zip extension in any letter case is removed, e.g. "Board.SchDoc.Zip" becomes
				// "Board.SchDoc", so the extracted file carries the document's own extension.
				if (extension.Equals(".Zip", StringComparison.OrdinalIgnoreCase))
				{
					openFile = openFile.Replace(extension, String.Empty);
				}

				if (localHistoryManager.CopyVersion(workingHistoryFile, historyInfo.Version, openFile))
				{
					DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject",
						"FileName=" + openFile, null);
				}
			}
			else
			{
				DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject",
					"FileName=" + openFile, null);
			}
		}

		public void Compare(LocalHistoryItem item1, LocalHistoryItem item2, bool usePCBCopperDifference)
		{
			if (item1 == null || item2 == null)
			{
				return;
			}

			// Index -1 rows both map to workingHistoryFile, and the two flags tell the comparer
			// which side is the file on disk.
			bool savedFile1 = item1.Index == -1;
			bool savedFile2 = item2.Index == -1;

			string fileName1 = savedFile1 ? workingHistoryFile : fileNames.GetItems(item1.Index);
			string fileName2 = savedFile2 ? workingHistoryFile : fileNames.GetItems(item2.Index);

			historyComparerService.CompareDocument(
							workingHistoryFile,
							fileName1,
							fileName2,
							savedFile1,
							savedFile2,
							usePCBCopperDifference);
		}
			
		public void DeleteVersion(ICollection<LocalHistoryItem> selectedHistoryItems)
		{
			// remove the version file from history zip file
			foreach (var localHistoryItem in selectedHistoryItems)
			{
				var identifier = localHistoryItem.Identifier;
				// Versions are looked up by the file name of each Identifier; items the manager
				// does not recognise are skipped.
				var historyInfo = GetLocalHistoryInfo(Path.GetFileName(identifier));
				if (historyInfo != null)
				{
					localHistoryManager.Delete(workingHistoryFile, historyInfo.Version, true);
				}
			}
		}

		public void FillHistory(string documentPath,
			ICollection<LocalHistoryItem> allHistoryItems, bool showAutobackups)
		{
			if (string.IsNullOrEmpty(documentPath) || !fileSystemService.IsFileExists(documentPath))
			{
				return;
			}

			// This is set before the history check, so a file with no history still becomes the
			// target of later calls.
			workingHistoryFile = documentPath;
			var history = localHistoryManager.GetHistory(workingHistoryFile);
			if (history == null)
			{
				return;
			}

			// fileNames is rebuilt, but allHistoryItems is only appended to; clearing it is left
			// to the caller.
			fileNames.Clear();

			// Rows are added in this order: the open document (index 0 when open), the file on
			// disk (Index -1, not in fileNames), then backups from the highest backup index down.
			// With the document open and backups 0 to 2, backup 2 gets Index 1 and backup 0 gets
			// Index 3.
			AddDocument(allHistoryItems);
			AddFile(allHistoryItems, workingHistoryFile, false);
			for (var backupIndex = history.GetBackupCount() - 1; backupIndex >= 0; backupIndex--)
			{
				var backupFile = history.GetBackup(backupIndex);
				// Backups whose label starts with "AutoSave" are listed only when showAutobackups
				// is set.
				if (showAutobackups || !IsAutobackupLabel(backupFile))
				{
					AddFile(allHistoryItems, backupFile, true);
				}
			}
		}

		public bool TryLabelVersion(LocalHistoryItem localHistoryItem)
		{
			// Returns true only when the version is known, the user confirms a label (prefilled
			// with the current one and edited through ref), and ApplyLabel succeeds.
			var localHistoryInfo = GetLocalHistoryInfo(localHistoryItem.Identifier);
			if (localHistoryInfo != null)
			{
				var newLabel = localHistoryInfo.Label;
				var result = uiService.GetQueryLabelConfirmation(Resource.LabelConfirmationMessage_Newlabel, ref newLabel);
				if (result)
				{
					if (localHistoryManager.ApplyLabel(workingHistoryFile, localHistoryInfo.Version, newLabel))
					{
						return true;
					}
				}
			}
			return false;
		}
	
		public bool IsAutobackupLabel(string filePath)
		{
			var localHistoryInfo = GetLocalHistoryInfo(filePath);
			return localHistoryInfo != null
				&& localHistoryInfo.Label != null
				&& localHistoryInfo.Label.StartsWith("AutoSave");
		}

		public LocalHistoryInfo GetLocalHistoryInfo(string fileName)
		{
			int historyFileVersion = 0;
			string historyLabel = String.Empty;
			string backupIdentifier = String.Empty;

			bool success = localHistoryManager.GetInfo(fileName, ref backupIdentifier, ref historyLabel, ref historyFileVersion);
			if (success)
			{
				return new LocalHistoryInfo
				{
					Version = historyFileVersion,
					Label = historyLabel,
					FileName = backupIdentifier
				};
			}

			return null;
		}

		public bool TryPurgeHistory(IEnumerable<string> fileNames, PurgeHistoryData purgeData)
		{
			bool versionDeleted = false;
			foreach (var file in fileNames)
			{
				var historyFiles = localHistoryManager.GetHistory(file);
				if (historyFiles == null)
				{
					continue;
				}

				// With KeepAtLeast, the loop stops when the remaining count reaches NumberToKeep.
				// With 10 backups and NumberToKeep 3, i = 7 gives 10 - 7 = 3, so backups 7 to 9
				// are never deleted.
				var numFiles = historyFiles.GetBackupCount();
				for (int i = 0; i < numFiles; i++)
				{
					var historyFileName = historyFiles.GetBackup(i);
					if (purgeData.KeepAtLeast && numFiles - i <= purgeData.NumberToKeep)
					{
						break;
					}

					DateTime fileDate;
					try
					{
						// A date that cannot be read skips that backup instead of ending the
						// purge.
						fileDate = fileSystemService.GetLastModifiedDate(historyFileName);
					}
					catch (Exception)
					{
						//move to next file, if the current cannot be read
						continue;
					}

					// Age is counted in whole days, so a backup 2.9 days old counts as 2 and
					// survives a 3-day threshold.
					int deltaDays = DateTime.Now.Subtract(fileDate).Days;
					if (purgeData.PurgeType == PurgeType.DeleteDaysOld && deltaDays < purgeData.PurgeOlderThanDays)
					{
						continue;
					}

					if (purgeData.PurgeType == PurgeType.DeleteSinceDate && fileDate > purgeData.PurgeBeforeDate)
					{
						continue;
					}

					var localHistoryInfo = GetLocalHistoryInfo(historyFileName);
					if (localHistoryInfo != null)
					{
						localHistoryManager.Delete(file, localHistoryInfo.Version, purgeData.IncludeLabels);
						versionDeleted = true;
					}
				}
			}
			return versionDeleted;
		}

		private void AddFile(ICollection<LocalHistoryItem> allHistoryItems, string fullDocumentPath, bool fromBackup)
		{
			// Backup rows take Version and Label from the manager and their Index from fileNames;
			// the row for the file on disk gets Index -1 and no Identifier.
			var serviceItem = new LocalHistoryItem();
			if (fromBackup)
			{
				var localHistoryInfo = GetLocalHistoryInfo(fullDocumentPath);
				serviceItem.Label = localHistoryInfo.Label;
				serviceItem.Version = string.Format("{0} {1}", Resource.Label_Version, localHistoryInfo.Version);

				fileNames.Add(fullDocumentPath);
				serviceItem.Identifier = fullDocumentPath;
				serviceItem.Index = GetFileIndex(fullDocumentPath);
			}
			else
			{
				serviceItem.Label = Resource.LastSavedContents;
				serviceItem.Index = -1;
			}

			serviceItem.Time = fileSystemService.GetLastModifiedDate(fullDocumentPath);
			allHistoryItems.Add(serviceItem);
		}

		private void AddDocument(ICollection<LocalHistoryItem> allHistoryItems)
		{
			// Only an open document gets a row; its time is the document's OLE Automation date,
			// converted by FromOADate.
			var document = client.GetDocumentByPath(workingHistoryFile);
			if (document != null)
			{
				fileNames.Add(workingHistoryFile);
				allHistoryItems.Add(new LocalHistoryItem
				{
					Index = GetFileIndex(workingHistoryFile),
					Label = Resource.OpenDocument,
					Time = DateTime.FromOADate(document.GetFileModifiedDate())
				});
			}
		}

		public void UpdateLocalHistoryItem(LocalHistoryItem historyItem)
		{
			// A FileName the manager does not recognise leaves the item unchanged.
			var localHistoryInfo = GetLocalHistoryInfo(historyItem.FileName);
			if (localHistoryInfo != null)
			{
				historyItem.Version = string.Format("{0} {1}", Resource.Label_Version, localHistoryInfo.Version);
				historyItem.Label = localHistoryInfo.Label;
			}
		}
	}
}
