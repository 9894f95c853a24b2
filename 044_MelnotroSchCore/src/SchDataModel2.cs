/*
 * Wraps the shared SchDataModel singleton as an ISchDataModel and adds a sheets cache manager in
 * front of sheet imports. Most members forward their arguments unchanged to SchDataModel.Instance.
 * Sheet imports go through ImportSheetInternal. It locks a sync object obtained for the
 * file/project pair, tries the cache first, and otherwise imports into an owner's sheet or a new
 * one, then stores the result in the cache. Sheets served from the cache, or passed to
 * ProcessSheetUsingEventHandler, are run through the after-import document event, so handlers see
 * them as they would a fresh import. The owner-based ImportSheet waits for any in-progress project
 * sheet loading before taking the lock; the direct overload also attaches a unique id generator
 * and repairs unique ids.
 */
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.SheetsCache;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.ImportExport;
using Melnotro.Sch.DataModel.ImportExport.EventHandlers;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Base.Collections;
using NLog;
using Rt_Schematic;
using RT_SchDataModel;
using System.Collections.Generic;
using System.Threading;

namespace Melnotro.Sch.Core
{
/// <summary>
/// This is a wrapper implementation of the ISchDataModel interface.
/// </summary>
	public class SchDataModel2 : ISchDataModel
	{
		/// <summary>
		/// Backing field for Instance, which creates the wrapper on first access and returns the
		/// same object afterwards.
		/// </summary>
		private static SchDataModel2 dataModel;
		public static SchDataModel2 Instance { get { return dataModel ?? (dataModel = new SchDataModel2()); } }
		/// <summary>
		/// Created when the instance is constructed; every cache, lock and loading-lock operation
		/// in this class goes through this manager.
		/// </summary>
		private readonly ISheetsCacheManager sheetsCacheManager = SheetsCacheManagerFactory.CreateManager();

		private static readonly Logger Logger =
			LogManager.GetCurrentClassLogger();

		private SchDataModel2()
		{
			// Reading SchDataModel.Instance here makes sure the underlying model exists as soon as
			// the wrapper is constructed; the value itself is discarded.
			var _ = SchDataModel.Instance;
		}

		public void AddOrUpdateSheetInCache(string filePath, string projectFilePath, SchDataSheet sheet)
		{
			sheetsCacheManager.AddOrUpdateSheet(filePath, projectFilePath, sheet);
		}

		public void RenameSheetInCache(string oldFilePath, string newFilePath, string projectFilePath)
		{
			sheetsCacheManager.RenameSheet(oldFilePath, newFilePath, projectFilePath);
		}

		public void RenameProjectOfSheetsInCache(IEnumerable<string> filesPaths, string oldProjectFilePath, string newProjectFilePath)
		{
			// Each file is renamed separately, with the same old and new project paths passed for
			// every file.
			foreach ( var filePath in filesPaths )
			{
				sheetsCacheManager.RenameProjectOfSheet(filePath, oldProjectFilePath, newProjectFilePath);
			}
		}

		public void RemoveSheetsFromCache(IEnumerable<string> filesPaths, string projectFilePath)
		{
			// Removes one file at a time through RemoveSheetFromCache, so both removal paths share
			// the same cache call.
			foreach (var filePath in filesPaths)
			{
				RemoveSheetFromCache(filePath, projectFilePath);
			}
		}

		public void RemoveSheetFromCache(string filePath, string projectFilePath)
		{
			sheetsCacheManager.RemoveSheet(filePath, projectFilePath);
		}

		public void ProcessSheetUsingEventHandler(SchDataSheet sheet, SchSheet ownerSheet, string filePath, string projectFilePath, IDataModelEventHandler eventHandler)
		{
			// Takes the same per file/project sync object as ImportSheetInternal, so event
			// processing for a sheet cannot interleave with an import of the same file/project
			// pair.
			lock (sheetsCacheManager.GetOrAddSheetsCacheSyncObject(filePath, projectFilePath))
			{
				ProcessSheetUsingEventHandler(sheet, ownerSheet, eventHandler);
			}
		}

		public void GetProjectSheetsLoadingLocks(IEnumerable<string> filesPaths, string projectFilePath)
		{
			// Acquires a loading lock for each file in sequence; releasing is done per file
			// through ReleaseProjectSheetLoadingLock.
			foreach ( string filePath in filesPaths )
			{
				sheetsCacheManager.GetProjectSheetLoadingLock(filePath, projectFilePath);
			}
		}

		public void ReleaseProjectSheetLoadingLock(string filePath, string projectFilePath)
		{
			sheetsCacheManager.ReleaseProjectSheetLoadingLock(filePath, projectFilePath);
		}

		public MultiMap<string, (string ProjectFilePath, SheetInfo SheetInfo)> GetSheetsCacheCopy()
		{
			return sheetsCacheManager.GetSheetsCacheCopy();
		}

		public void RegisterEventProcessor(ISchDataModelEventProcessor processor)
		{
			// This and the following members forward their arguments unchanged to the underlying
			// SchDataModel singleton.
			SchDataModel.Instance.RegisterEventProcessor(processor);
		}

		public ISchDataPreferences GetPreferences()
		{
			return SchDataModel.Instance.GetPreferences();
		}

		public ISchDataObject CreateDataModelObject(ISch_BasicContainer owner, TObjectId objectId)
		{
			return SchDataModel.Instance.CreateDataModelObject(owner, objectId);
		}

		public ISchDataIterator GetDataIterator()
		{
			return SchDataModel.Instance.GetDataIterator();
		}

		public ISchDataLibraryIterator GetDataLibraryIterator()
		{
			return SchDataModel.Instance.GetDataLibraryIterator();
		}

		public ISchDataSerializer GetSerializer(TSerializerType type, string filePath, int mode)
		{
			return SchDataModel.Instance.GetSerializer(type, filePath, mode);
		}

		public ISchDataFontManager GetFontManager()
		{
			return SchDataModel.Instance.GetFontManager();
		}

		public IFileFormat GetFileFormat(TFileFormatVersion version)
		{
			return SchDataModel.Instance.GetFileFormat(version);
		}

		/// <summary>
		/// Imports a sheet.
		/// Before the import, asks the sheets cache manager if it wasn't possible to get the sheet from the cache via proj-file + sheet-file relative paths.
		/// After a successful import, asks the sheets manager to add the sheet to its cache.
		/// </summary>
		/// <returns>
		/// TRUE if the file is imported.
		/// </returns>
		public bool ImportSheet(object ownerObj, string filePath, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler, out string errorMessage)
		{
			// Only SchSheet owners are accepted; any other owner type returns false with an error
			// message and leaves the cache untouched.
			if ( ownerObj is SchSheet ownerSheet )
			{
				// Because this code is executed outside of a lock and the sheet loading may be in progress inside it,
				// we have to wait for the end of that loading, so we will be able to get the sheet from the cache.
				sheetsCacheManager.WaitForProjectSheetLoadingToFinish(filePath);

				// Uses the literal "<undefined>" as the project part of the cache key, so this
				// path only reuses sheets stored under that same key; cache reuse is always
				// requested here.
				return ImportSheetInternal(ownerSheet, filePath, "<undefined>",
					serializerType, version, eventHandler, true, out _, out errorMessage);
			}
			errorMessage = "OwnerObject of a different type than SchSheet.";
			return false;
		}

		/// <summary>
		/// Imports a sheet file directly (not via SchSheet object).
		/// Before the import, asks the sheets cache manager if it wasn't possible to get the sheet from the cache via proj-file + sheet-file relative paths.
		/// After a successful import, asks the sheets manager to add the sheet to its cache.
		/// </summary>
		/// <returns>
		/// TRUE if the file is imported.
		/// </returns>
		public bool ImportSheet(string filePath, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler, bool useCachedSheetIfPossible, IUniqueIdGenerator uniqueIdGenerator, out SchDataSheet sheet, out IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappingInfos, CancellationToken? cancellationToken = default)
		{
			// The project part of the cache key comes from the generator's ProjectFilePath; with
			// no owner, a cache miss imports into a new root sheet.
			bool wasSheetCreated = ImportSheetInternal(null, filePath, uniqueIdGenerator.ProjectFilePath, serializerType, version, eventHandler, useCachedSheetIfPossible, out sheet, out _, cancellationToken);

			// Stays empty unless unique ids are actually fixed below.
			uniqueIdMappingInfos = UniqueIdConsistencyStrategy.EmptyMappingInfos;
			// The generator is attached only when the sheet has none, so a cached sheet that
			// already carries one skips id fixing entirely.
			if (!sheet.HasUniqueIdGenerator())
			{
				sheet.SetUniqueIdGenerator(uniqueIdGenerator);

				// True for both a fresh import and a cache hit; false after a failure or
				// cancellation, in which case ids are not fixed.
				if (wasSheetCreated)
				{
					string oldUniqueId = sheet.GetUniqueId();
					uniqueIdMappingInfos = UniqueIdConsistencyStrategy.FixUniqueIds(uniqueIdGenerator, sheet, false);
					// If fixing changed the sheet's own id (for example "A" became "B"), the
					// model's record for this file is updated to "B".
					if (!oldUniqueId.Equals(sheet.GetUniqueId()))
					{
						SchDataModel.Instance.AddOrUpdateSheetUniqueId(filePath, sheet.GetUniqueId());
					}
				}
			}

			return wasSheetCreated;
		}

		private bool ImportSheetInternal(
			SchSheet ownerSheet,
			string filePath,
			string projectFilePath,
			TSerializerType serializerType, TFileFormatVersion version,
			IDataModelEventHandler eventHandler,
			bool useCachedSheetIfPossible,
			out SchDataSheet sheet, out string errorMessage, CancellationToken? cancellationToken = null)
		{
			// The cache lookup and the import-then-store both run under one lock, so two
			// concurrent imports of the same file/project pair cannot both import the file.
			lock (sheetsCacheManager.GetOrAddSheetsCacheSyncObject(filePath, projectFilePath))
			{
				// A cache hit has already run event processing inside TryGetSheetFromCache before
				// cancellation is checked.
				if (useCachedSheetIfPossible && TryGetSheetFromCache(ownerSheet, filePath, projectFilePath, eventHandler, out sheet))
				{
					errorMessage = string.Empty;
					// On cancellation after a cache hit, the result is false even though the sheet
					// out value is already set.
					if (cancellationToken is {IsCancellationRequested: true}) return false;

					Logger.Warn("Import Sheet {0} - sheet was taken from cache (objects:{1})",
						filePath, sheet.Count());
					return true;
				}

				// With an owner, the import fills the owner's existing data object; otherwise a
				// new sheet with no owner is created.
				sheet = (ownerSheet != null) ? (SchDataSheet)ownerSheet.DataObject : new SchDataSheet(null, TObjectId.eSheet);
				// The loading flag is set for the whole import; the finally block clears it on
				// every exit, including exceptions and cancellation.
				sheet.SetIsLoading(true);
				try
				{
					if (ImportObject(sheet, filePath, serializerType, version, eventHandler, out errorMessage))
					{
						// When cancellation is requested after a successful import, the result is
						// false and the sheet is not cached.
						if (cancellationToken is {IsCancellationRequested: true}) return false;

						Logger.Warn("Import Sheet {0} - sheet was imported (objects:{1})",
							filePath, sheet.Count());

						// Only successful, uncancelled imports are stored in the cache, under the
						// same file/project key used for the lock.
						sheetsCacheManager.AddOrUpdateSheet(filePath, projectFilePath, sheet);
						return true;
					}
					return false;
				}
				finally
				{
					sheet.SetIsLoading(false);
				}
			}
		}

		/// <returns>TRUE if the sheet exists in the project sheets cache, FALSE otherwise</returns>
		private bool TryGetSheetFromCache(SchSheet ownerSheet, string filePath, string projectFilePath, IDataModelEventHandler eventHandler, out SchDataSheet sheet)
		{
			// A cached sheet is re-run through the event handler, so owner linkage and the
			// after-import event happen as they would after a fresh import.
			if (sheetsCacheManager.TryGetSheet(filePath, projectFilePath, out sheet))
			{
				ProcessSheetUsingEventHandler(sheet, ownerSheet, eventHandler);
				return true;
			}
			return false;
		}

		private void ProcessSheetUsingEventHandler(SchDataSheet sheet, SchSheet ownerSheet, IDataModelEventHandler eventHandler)
		{
			// Without a handler, or with one that does not support the after-import event, nothing
			// happens, including the owner linkage.
			if (eventHandler != null && eventHandler.SupportsAfterImportDocumentEvent())
			{
				// Links the sheet and the owner in both directions; with a null owner, the sheet's
				// owner is set to null and no data object is assigned.
				sheet.SetOwner(ownerSheet);
				ownerSheet?.SetDataObject(sheet);

				SchDataObjectList baseWarehouse = new ();
				SchDataObjectList additionalWarehouse = new ();
				SchDataObjectList baseWarehouseCleared = new ();

				// Fills the base and additional lists from the sheet. baseWarehouseCleared is only
				// an intermediate for the two clearing steps; the event receives baseWarehouse and
				// additionalWarehouse.
				SchDataImporterExporterUtils.FillBaseAndAdditionalWarehouses(sheet, null, baseWarehouse, additionalWarehouse);
				SchDataImporterExporterUtils.ClearBaseWarehouseAfterImport(baseWarehouse, baseWarehouseCleared);
				SchDataImporterExporterUtils.ClearBaseWarehouseAfterExport(baseWarehouseCleared);

				SchDataAfterImportDocumentEvent schDataDocumentEvent = new SchDataAfterImportDocumentEvent(sheet, baseWarehouse, additionalWarehouse);
				eventHandler.HandleEvent(SchDataModelEventType.SCHDAE_AFTER_IMPORT_DOCUMENT, schDataDocumentEvent);
			}
		}

		public bool ImportObject(ISchDataObject obj, string filePath, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler, out string errorMessage)
		{
			return
				SchDataModel.Instance.ImportObject(obj, filePath, serializerType, version, eventHandler, out errorMessage);
		}

		public bool ExportObject(ISchDataObject obj, string filePath, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler, out string errorMessage)
		{
			return
				SchDataModel.Instance.ExportObject(obj, filePath, serializerType, version, eventHandler, out errorMessage);
		}

		public ILibCompInfoReader GetComponentInfoReader(string libraryFilePath, int multiPartNamingMethod)
		{
			return
				SchDataModel.Instance.GetComponentInfoReader(libraryFilePath, multiPartNamingMethod);
		}

		public ILibCompFullInfoReader GetComponentFullInfoReader(string libraryFilePath, int multiPartNamingMethod)
		{
			return
				SchDataModel.Instance.GetComponentFullInfoReader(libraryFilePath, multiPartNamingMethod);
		}

		public bool ImportComponent(string libraryFilePath, string libraryReference, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler, out ISchDataComponent component, out string errorMessage)
		{
			return
				SchDataModel.Instance.ImportComponent(libraryFilePath, libraryReference, serializerType, version, eventHandler, out component, out errorMessage);
		}

		public void SetHelper(ISchDataModelHelper helper)
		{
			SchDataModel.Instance.SetHelper(helper);
		}
	}
}
