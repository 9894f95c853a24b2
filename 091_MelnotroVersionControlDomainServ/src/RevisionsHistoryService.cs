/*
 * Builds version-control revision rows for one file, and opens or compares them. FillRevisions
 * records the file in currentFileName, which every later call uses. It then either loads revisions
 * through the document command handler or, when rows already exist, refreshes only the
 * open-document and last-saved times. Populate puts the open document (if open) and the file on
 * disk ahead of the revisions. GetFileForComparison turns any row into a local path for
 * OpenRevision and Compare, copying or fetching a file when needed.
 */
namespace Melnotro.VersionControl.DomainServices
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Melnotro.VersionControl.Contracts.Interfaces;
	using Melnotro.VersionControl.Contracts.Models;
	using Melnotro.VersionControl.DomainServices.Properties;
	using RT_ClientServerInterface;
	using RT_VcsInterfaces;
	using VersionControl.Contracts;
	using DXP = DXP.Utils;

	public class RevisionsHistoryService : IRevisionsHistoryService
	{
		private readonly IClient client;
		private readonly IDXPWorkSpace workSpace;
		private readonly IVcsDocumentCommandHandler documentCommandHandler;
		private readonly IVcsProjectCommandHandler vcsProjectCommandHandler;
		private readonly IVcsPreferences vcsPreferences;
		private readonly IFileSystemService fileSystemService;
		private readonly IHistoryComparerService historyComparerService;

		/// <summary>
		/// Only FillRevisions sets this; PopulateRevisions reads it without setting it.
		/// </summary>
		private string currentFileName;

		public RevisionsHistoryService(IClient client, IDXPWorkSpace workSpace,
			IVcsDocumentCommandHandler documentCommandHandler, IVcsProjectCommandHandler vcsProjectCommandHandler,
			IVcsPreferences vcsPreferences, IFileSystemService fileSystemService,
			IHistoryComparerService historyComparerService)
		{
			this.client = client;
			this.workSpace = workSpace;
			this.documentCommandHandler = documentCommandHandler;
			this.vcsProjectCommandHandler = vcsProjectCommandHandler;
			this.fileSystemService = fileSystemService;
			this.vcsPreferences = vcsPreferences;
			this.historyComparerService = historyComparerService;
		}

		public void FillRevisions(IVcsProject currentVcsProject, string fileName,
			ICollection<RevisionsHistoryItem> revisionsHistoryItems)
		{
			currentFileName = fileName;
			// Without a project, only the file name is recorded.
			if (currentVcsProject != null)
			{
				// An empty collection is filled from BackgroundGetRevisions; a filled one keeps
				// its rows and only gets refreshed times.
				if (revisionsHistoryItems.Count == 0)
				{
					var revisions = documentCommandHandler.BackgroundGetRevisions(currentVcsProject, fileName);
					Populate(revisions,revisionsHistoryItems);
					return;
				}
				UpdateOpenAndModifiedTime(revisionsHistoryItems);
			}
		}

		public void PopulateRevisions(IVcsProject currentVcsProject, string fileName,
			ICollection<RevisionsHistoryItem> revisionsHistoryItems)
		{
			Populate(documentCommandHandler.BackgroundGetRevisions(currentVcsProject, fileName),revisionsHistoryItems);
		}

		public void OpenRevision(IVcsProject currentVcsProject, RevisionsHistoryItem revisionsHistoryItem)
		{
			string fileName;
			bool fileSaved;
			if (GetFileForComparison(currentVcsProject, revisionsHistoryItem, out fileName, out fileSaved))
			{
				DXP.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject",
					"FileName=" + fileName, null);
			}
		}

		public void Compare(IVcsProject currentVcsProject, RevisionsHistoryItem item1, RevisionsHistoryItem item2, bool usePCBCopperDifference)
		{
			bool fileSaved1, fileSaved2;
			string fileName1, fileName2;

			// The && short-circuits, so when the first row fails the second is not fetched or
			// copied, and nothing is compared.
			if (GetFileForComparison(currentVcsProject, item1, out fileName1, out fileSaved1)
				&& GetFileForComparison(currentVcsProject, item2, out fileName2, out fileSaved2))
			{

				historyComparerService.CompareDocument(
						currentFileName,
						fileName1,
						fileName2,
						fileSaved1,
						fileSaved2,
						usePCBCopperDifference);
			}
		}
		
		private bool GetFileForComparison(IVcsProject currentVcsProject, RevisionsHistoryItem item, out string fileName, out bool fileSaved)
        {
			var fileSaveSuccessful = false;
			// For the open document, the editor's path is used directly and nothing is written, so
			// this branch always succeeds.
			if (item.IsOpenDocument)
			{
				fileSaveSuccessful = true;
				fileName = currentFileName;
				fileSaved = false;
			}
			else if  (item.IsLastSavedContents)
            {
				// For the last saved contents, the file on disk is copied into the temporary
				// Revisions folder with a "[Saved File] " prefix, overwriting any earlier copy.
				// Success means the copy exists, and fileSaved is true only in this branch.
				fileName = Path.Combine(fileSystemService.GetTemporaryFolder("Revisions"),
                    "[Saved File] " + fileSystemService.GetFileName(currentFileName));
				fileSaved = true;
				fileSystemService.CopyFile(currentFileName, fileName, true);
				fileSaveSuccessful = fileSystemService.IsFileExists(fileName);
			}
			else
			{
				// Any other row is a stored revision, written by the comparer service to a name
				// derived from the revision and the file; success is whatever SaveRevision
				// returns.
				fileName = historyComparerService.GetRevisionFileName(item.Revision, currentFileName);
				fileSaveSuccessful = historyComparerService.SaveRevision(currentVcsProject, currentFileName,
					item.Revision, fileName);
				fileSaved = false;
			}	
			return fileSaveSuccessful;
		}

		private void UpdateOpenAndModifiedTime(ICollection<RevisionsHistoryItem> revisionsHistoryItems)
		{
			// Only the first matching row of each kind is refreshed; a closed document leaves its
			// row's time as it was.
			var docItem = revisionsHistoryItems.FirstOrDefault(r => r.IsOpenDocument);
			if (docItem != null)
			{
				var document = client.GetDocumentByPath(currentFileName);
				if (document != null)
				{
					docItem.Time = DateTime.FromOADate(document.GetFileModifiedDate());
				}
			}

			var lastSavedContents = revisionsHistoryItems.FirstOrDefault(r => r.IsLastSavedContents);
			if (lastSavedContents != null)
			{
				lastSavedContents.Time = fileSystemService.GetLastModifiedDate(currentFileName);
			}
		}

		private void Populate(IVcsRevisions revisions, ICollection<RevisionsHistoryItem> revisionsHistoryItems)
		{
			// No revisions means no rows at all, not even for the open document or the file on
			// disk.
			if (revisions == null || revisions.GetCount() == 0)
			{
				return;
			}

			AddDocument(currentFileName, revisionsHistoryItems, false);
			AddDocument(currentFileName, revisionsHistoryItems, true);

			var nRev = revisions.GetCount();
			// Revisions follow the two local rows, in the order GetItems returns them.
			for (int rev = 0; rev < nRev; rev++)
			{
				revisionsHistoryItems.Add(AddInfo(revisions.GetItems(rev)));
			}
		}


        private void AddDocument(string fileName, ICollection<RevisionsHistoryItem> revisionsHistoryItems, bool lastSavedFile)
		{
			// The open-document row is skipped when the client does not have the file open; unlike
			// the last-saved row, it keeps the default Index.
			if (!lastSavedFile)
			{
				var document = client.GetDocumentByPath(currentFileName);
				if (document == null)
				{
					return;
				}

				revisionsHistoryItems.Add(new RevisionsHistoryItem
				{
					Revision = Resource.OpenDocument,
					Author = Environment.UserName,
					Time = DateTime.FromOADate(document.GetFileModifiedDate()),
					Comment = string.Empty,
					IsOpenDocument = true
				});
			}
			else
			{
				revisionsHistoryItems.Add(new RevisionsHistoryItem
				{
					Revision = Resource.LastSavedContents,
					Author = Environment.UserName,
					Time = fileSystemService.GetLastModifiedDate(currentFileName),
					Comment = string.Empty,
					Index = -1,
					IsLastSavedContents = true
				});
			}
		}

		private RevisionsHistoryItem AddInfo(IVcsRevisionInfo revisionInfo)
		{
			// Dates arrive as OLE Automation values and are converted with FromOADate; IsCheckOut
			// comes from the revision's checked-out flag.
			return new RevisionsHistoryItem
			{
				Revision = revisionInfo.GetRevision(),
				Author = revisionInfo.GetUserName(),
				Time = DateTime.FromOADate(revisionInfo.GetDateTime()),
				Comment = revisionInfo.GetComment(),
				IsCheckOut = revisionInfo.GetCheckedOut(),
			};
		}
	}
}
