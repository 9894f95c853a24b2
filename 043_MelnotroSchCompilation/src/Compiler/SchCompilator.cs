/*
 * Acts as the single process-wide link between host notifications and the dynamic compiler
 * resolved from the IoC container. View, document, system and module notifications enter through
 * HandleNotification. There they are filtered by the shutdown flag, the recovery folder and
 * file-type guards, then dispatched to matching compiler calls. Compilation results come back
 * through the two Notify overloads. Each queues work on the shared synchronization context and
 * fans out first to observers registered for the exact project path, then to those registered
 * under an empty path. A sheet removed from one project is held in the lastRemoved fields until a
 * following insert attaches it elsewhere.
 */
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Utils;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Core;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.Core.Utils;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DXP;
using RT_ClientServerInterface;
using RT_ProductFeatureInterfaces;
using RT_SchDataModel;
using RT_Workspace;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Interfaces.Objects;
using Melnotro.Sch.Core.ProjectUtils;
using SynchronizationContext = Melnotro.Sch.Base.Utils.SynchronizationContext;

namespace Melnotro.Sch.Compilation.Compiler
{
	public sealed class SchCompilator : ISchCompilator, ISchCompilatorExt, IUDMModelChangeNotifier, INotificationHandler, IUnhandledExceptionConsumer
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Created once by the static constructor, so the private constructor's host registration
		/// runs on first access to the type.
		/// </summary>
		public static SchCompilator Instance { get; }

		static SchCompilator()
		{
			Instance = new SchCompilator();
		}

		/// <summary>
		/// Observers grouped by project path, with keys compared case-insensitively; the
		/// empty-string key holds observers that receive notifications for every project.
		/// </summary>
		private readonly Dictionary<string, List<CompilationObserver>> observers = new Dictionary<string, List<CompilationObserver>>(StringComparer.OrdinalIgnoreCase);
		private readonly VaultConnectionWatcher vaultConnectionWatcher = new VaultConnectionWatcher();
		/// <summary>
		/// Filled by Process and drained one item at a time by GetException.
		/// </summary>
		private readonly ConcurrentBag<Exception> ddmExceptions = new ConcurrentBag<Exception>();
		/// <summary>
		/// Incremented atomically in NewObserverId, so the first observer gets id 1 and each later
		/// registration gets the next value.
		/// </summary>
		private int observerId;
		/// <summary>
		/// Set on APPLICATION_CLOSE; once true, HandleNotification drops every later notification.
		/// </summary>
		private bool shutDownProcess;
		/// <summary>
		/// Sheet, state and device-sheet flag captured on a schematic DOCUMENT_REMOVING, so a
		/// following DOCUMENT_INSERTED can pass the already-loaded sheet to DocumentLoading for its
		/// new project.
		/// </summary>
		private ISchDataSheet lastRemovedSheet;
		private SchematicDataState lastRemovedSheetState;
		private bool lastRemovedSheetIsDeviceSheet;

		/// <summary>
		/// Registers with the host before Init so notifications can reach this instance. Init is
		/// also called again on APPLICATION_STARTUP, PROCESS_PRIV_LOADED and when the module named
		/// sch loads.
		/// </summary>
		private SchCompilator()
		{
			AppContext.Init(this);
			DebugAdapter.Instance.Init();
			GlobalVars.Client.RegisterNotificationHandler(this);
			Init();
		}

		/// <summary>
		/// Resolves and initializes the shared services only when
		/// SynchronizationContext.Instance.Init() returns true; because several callers invoke
		/// Init, whether repeated calls repeat the setup depends on that check.
		/// </summary>
		private void Init()
		{
			if (SynchronizationContext.Instance.Init())
			{
				IoCProvider.Resolve<IGlobalSettings>().Init();
				IoCProvider.Resolve<IModelTypesProvider>().Init();
				// These three are resolved and discarded; the calls matter only for what resolving
				// them does.
				IoCProvider.Resolve<IStringSizeCalculator>();
				IoCProvider.Resolve<ISchematicFeatures>();
				IoCProvider.Resolve<ISystemFeatures>();
				EDP.Utils.MMAccuracy(0);
			}
		}

		/// <summary>
		/// Runs on APPLICATION_STARTUP: clears the delayed-project-load setting, subscribes to
		/// vault connection changes, then asks the watcher to check the connection right away.
		/// </summary>
		private void ApplicationStarted()
		{
			IoCProvider.Resolve<IGlobalSettings>().SetDelayProjectLoad(false);
			vaultConnectionWatcher.VaultConnectionStateChanged += VaultConnectionStateChanged;
			vaultConnectionWatcher.CheckConnection();
		}

		/// <summary>
		/// Every compiler call goes through this, so the compiler is resolved from the container
		/// each time rather than held in a field.
		/// </summary>
		private ISchDynamicCompilatorExt GetDynamicCompilatorInternal()
		{
			return IoCProvider.Resolve<ISchDynamicCompilatorExt>();
		}

		public object GetDynamicCompilator()
		{
			return GetDynamicCompilatorInternal();
		}

		public IDDMProject GetDDMProject(string projectFullPath)
		{
			return GetDynamicCompilatorInternal().GetDDMProject(projectFullPath);
		}

		public void SetOriginalProject(string argProjectFullPath, IProject argOrgProject)
		{
			GetDynamicCompilatorInternal().SetOriginalProject(argProjectFullPath, argOrgProject);
		}

		public object GetIDMObjectHelper()
		{
			return GetDynamicCompilatorInternal().GetIDMObjectHelper();
		}

		private int NewObserverId()
		{
			return Interlocked.Increment(ref observerId);
		}

		/// <summary>
		/// Registers with an empty path, so the observer receives notifications for every project.
		/// </summary>
		public int RegisterObserver(IDDMObserver observer, ref TWorkspaceObjectIdSet objectTypes, TUdmClient clientId)
		{
			return RegisterObserver(observer, ref objectTypes, clientId, string.Empty);
		}

		/// <summary>
		/// Returns the new observer's id, which UnregisterObserver needs. The object types are
		/// copied into a list at registration, so later changes to objectTypes are not seen.
		/// </summary>
		public int RegisterObserver(IDDMObserver observer, ref TWorkspaceObjectIdSet objectTypes, TUdmClient clientId, string projectPath)
		{
			if (projectPath == null)
				projectPath = string.Empty;

			Logger.Info("Observer registered {0}: '{1}'", clientId, projectPath);
			var obs = new CompilationObserver(NewObserverId(), observer, objectTypes.GetValues().ToList(), clientId);
			// Creates the per-path list on first use; because keys ignore case, 'C:\P.PrjPcb' and
			// 'c:\p.prjpcb' share one list.
			if (!observers.TryGetValue(projectPath, out List<CompilationObserver> value))
				observers.Add(projectPath, value = new List<CompilationObserver>());

			value.Add(obs);
			return obs.Id;
		}

		/// <summary>
		/// Scans every path's list and removes only the first match; an unknown id does nothing.
		/// The observer's COM object is released before it leaves the list.
		/// </summary>
		public void UnregisterObserver(int id)
		{
			foreach (var observer in observers.Values)
			{
				int index = observer.FindIndex(observer => observer.Id == id);
				if (index != -1)
				{
					Logger.Info("Observer unregistered {0}", observer[index].ClientId);
					ComObjectReleaser.ReleaseComObject(observer[index].Observer);
					observer.RemoveAt(index);
					break;
				}
			}
		}

		public void LogInfo(string argInfo)
		{
			Logger.Info(argInfo);
		}

		public void LogWarn(string argWarn)
		{
			Logger.Warn(argWarn);
		}

		public void LogError(string argError)
		{
			Logger.Error(argError);
		}

		public void LogDebug(string argDebug)
		{
			Logger.Debug(argDebug);
		}

		public IDMObject GetDMObject(IntPtr argObjectAddress, string argProjectFullPath)
		{
			return null;
		}

		/// <summary>
		/// The suspended state set here is what the compiled-result Notify overload checks before
		/// delivering anything.
		/// </summary>
		public bool SuspendContinuousCompilation(string projectFullPath)
		{
			return IoCProvider.Resolve<ICompilationController>().SuspendCompilation(projectFullPath);
		}

		public bool ResumeContinuousCompilation(string projectFullPath)
		{
			return IoCProvider.Resolve<ICompilationController>().ResumeCompilation(projectFullPath);
		}

		/// <summary>
		/// Queues the change fan-out on the shared synchronization context and returns at once.
		/// Each observer gets removals, then updates, then additions, bracketed by BeginUpdate and
		/// EndUpdate; EndUpdate runs even if a callback throws. An exception stops delivery to the
		/// remaining observers, and is logged and passed to the resolved
		/// IUnhandledExceptionConsumer.
		/// </summary>
		public void Notify(string projectPath, int version, List<IDMObject> added, List<IDMObject> updated, List<IntPtr> removed)
		{
			// ProgressStart runs on the caller's thread and is matched by ProgressEnd in the
			// task's finally block.
			DebugAdapter.Instance.Access?.ProgressStart(ProgressType.Notification);
			Task.Factory.StartNew(() =>
			{
				var stopWatch = new Stopwatch();
				try
				{
					stopWatch.Start();
					if (observers.TryGetValue(projectPath, out var value))
					{
						value.ForEach(ddmObserver =>
						{
							var observer = ddmObserver.Observer;
							Logger.Info("(V{2}) Compile Update Notification start - {0}, {1}", ddmObserver.ClientId, projectPath, version);
							observer.BeginUpdate(projectPath);
							try
							{
								removed.ForEach(udmObjectId => observer.ObjectRemoved(udmObjectId));
								updated.ForEach(udmObject => observer.ObjectUpdated(udmObject));
								added.ForEach(udmObject => observer.ObjectAdded(udmObject));
							}
							finally
							{
								observer.EndUpdate();
							}
						});
					}
					if (observers.TryGetValue(string.Empty, out value))
					{
						value.ForEach(ddmObserver =>
						{
							var observer = ddmObserver.Observer;
							Logger.Info("(V{2}) Compile Update Notification start - {0}, {1}", ddmObserver.ClientId, projectPath, version);
							observer.BeginUpdate(projectPath);
							try
							{
								removed.ForEach(udmObjectId => observer.ObjectRemoved(udmObjectId));
								updated.ForEach(udmObject => observer.ObjectUpdated(udmObject));
								added.ForEach(udmObject => observer.ObjectAdded(udmObject));
							}
							finally
							{
								observer.EndUpdate();
							}
						});
					}
				}
				catch (Exception ex)
				{
					Logger.Fatal("(V{1}) Problem with notification processing. {0}", ex, version);
					IoCProvider.Resolve<IUnhandledExceptionConsumer>().Process(ex);
				}
				finally
				{
					Logger.Info("(V{1}) Compile Notifications end, ({0:g})", stopWatch.Elapsed, version);
					DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.Notification);
				}
			}, default(CancellationToken), TaskCreationOptions.None, SynchronizationContext.Instance.SyncContext);
		}

		/// <summary>
		/// Queues compiled-result delivery on the shared synchronization context. The task
		/// broadcasts PROJECT_DDM_COMPILED to the host and passes the flattened document to
		/// exact-path and then empty-path observers. Last, it has the violation manager populate
		/// error fields when one is given.
		/// </summary>
		public void Notify(string projectPath, int version, IDocument flattenedDocument, IViolationManager violationManager)
		{
			DebugAdapter.Instance.Access?.ProgressStart(ProgressType.Notification);
			Task.Factory.StartNew(() =>
			{
				var stopWatch = new Stopwatch();
				try
				{
					stopWatch.Start();
					// Checked when the task runs, not when Notify was called, so a suspend issued
					// in between still cancels delivery; the early return still runs the finally,
					// so progress ends.
					if (IoCProvider.Resolve<ICompilationController>().IsSuspended(projectPath))
					{
						Logger.Info("(V{0}) Notification process cancelled - compilation suspended", version);
						return;
					}

					var registerNotification = new DocumentNotification(NotificationCode.DocumentNotificationCode.PROJECT_DDM_COMPILED, projectPath);
					GlobalVars.Client.BroadcastNotification(registerNotification);
					Logger.Info("(V{0}) Project DDM Compiled notifications end, ({1:g})", version, stopWatch.Elapsed);
					// Restarted so the closing log line times only observer and violation work,
					// not the broadcast.
					stopWatch.Restart();
					if (observers.TryGetValue(projectPath, out var value))
					{
						value.ForEach(ddmObserver =>
						{
							Logger.Info("(V{2}) Compile Notification start - {0}, {1}", ddmObserver.ClientId, projectPath, version);
							ddmObserver.Observer.Compiled(projectPath, flattenedDocument);
						});
					}
					if (observers.TryGetValue(string.Empty, out value))
					{
						value.ForEach(ddmObserver =>
						{
							Logger.Info("(V{2}) Compile Notification start - {0}, {1}", ddmObserver.ClientId, projectPath, version);
							ddmObserver.Observer.Compiled(projectPath, flattenedDocument);
						});
					}
					// A null violation manager only skips error-field population; observers have
					// already been notified.
					if (violationManager != null)
					{
						var populateStopWatch = new Stopwatch();
						populateStopWatch.Start();
						var violations = violationManager.PopulateSchematicObjectsErrorFields();
						Logger.Info("(V{2}) Markers for Schematic Error Objects: {0} ({1:g})", violations, populateStopWatch.Elapsed, version);
					}
				}
				catch (Exception ex)
				{
					Logger.Fatal("(V{1}) Problem with notification processing. {0}", ex, version);
					IoCProvider.Resolve<IUnhandledExceptionConsumer>().Process(ex);
				}
				finally
				{
					Logger.Info("(V{1}) Compile Notifications end, ({0:g})", stopWatch.Elapsed, version);
					DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.Notification);
				}
			}, default(CancellationToken), TaskCreationOptions.None, SynchronizationContext.Instance.SyncContext);
		}

		/// <summary>
		/// Host entry point that dispatches by notification interface type. After shutdown every
		/// notification is ignored, and any exception is logged and rethrown to the host.
		/// </summary>
		public void HandleNotification(INotification notification)
		{
			if (shutDownProcess)
				return;

			try
			{
				// Type patterns are tested in order, so an object implementing several
				// notification interfaces is handled only by the first matching case.
				switch (notification)
				{
					case IViewNotification viewNotification:
						Logger.Debug("ViewNotification: code: {0} '{1}'", viewNotification.GetCode(), NotificationCode.ViewNotificationCode.ToString(viewNotification.GetCode()));
						HandleSystemNotification(viewNotification);
						break;
					case IDocumentNotification documentNotification:
						// The wrapper ties the server document to the notification and is disposed
						// at the end of the block, including on the early break below.
						using (var srvDocument = new ComWrapperExt<IServerDocument>(documentNotification.GetServerDocument(), documentNotification))
						{
							var code = NotificationCode.DocumentNotificationCode.ToString(documentNotification.GetCode());
							if (srvDocument.Value != null)
							{
								var localFileName = srvDocument.Value.GetFileName();
								// Documents whose directory, from either the server document or
								// the notification, equals the default recovery path are skipped.
								// Trailing backslashes are trimmed on both sides so 'C:\Rec\'
								// matches 'C:\Rec'. With no recovery path set, tmpPath is null and
								// neither comparison matches.
								var tmpPath = IoCProvider.Resolve<IGlobalSettings>().GetDefaultRecoveryPath()?.TrimEnd('\\');
								var parentDirFromSrvDoc = PathHelper.GetDirectoryName(localFileName).TrimEnd('\\');
								var parentDirFromDocNotif = PathHelper.GetDirectoryName(documentNotification.GetFileName()).TrimEnd('\\');
								if (string.Equals(tmpPath, parentDirFromSrvDoc, StringComparison.OrdinalIgnoreCase) || string.Equals(tmpPath, parentDirFromDocNotif, StringComparison.OrdinalIgnoreCase))
									break;

								if (GlobalVars.DXPWorkSpace != null)
									Logger.Debug("DocumentNotification: code: {0} '{1}', fileName: {2}, {3}, prj:{4}", documentNotification.GetCode(), code, localFileName, documentNotification.GetFileName(), ProjectFullPath(localFileName));

								// The notification's file name is passed as the old name, which
								// the rename, library-removal and add cases rely on.
								HandleDocumentNotification(documentNotification, localFileName, documentNotification.GetFileName(), srvDocument.Value);
							}
							else
							{
								// Without a server document, only removal, additions prefixed for
								// free documents and project import start or finish are acted on;
								// other codes are only logged.
								if (documentNotification.GetCode() == NotificationCode.DocumentNotificationCode.DOCUMENT_REMOVING)
								{
									Logger.Debug("DocumentNotification srvdoc=null: code: {0} '{1}', fileName: {2}", documentNotification.GetCode(), code, documentNotification.GetFileName());
									GetDynamicCompilatorInternal().DocumentRemoved(documentNotification.GetFileName());
								}
								else if (documentNotification.GetCode() == NotificationCode.DocumentNotificationCode.DOCUMENT_ADDED)
								{
									Logger.Debug("DocumentNotification srvdoc=null: code: {0} '{1}', fileName: {2}", documentNotification.GetCode(), code, documentNotification.GetFileName());
									var fileName = documentNotification.GetFileName();
									// A name starting with this prefix, matched
									// case-insensitively, is treated as an addition to Free
									// Documents, with the rest as the document path: 'Free
									// Documents###C:\a.SchDoc' adds 'C:\a.SchDoc'.
									const string freeDoc = "Free Documents###";
									if (fileName != null && fileName.StartsWith(freeDoc, StringComparison.OrdinalIgnoreCase))
										AddExistingDocumentToProject("Free Documents", fileName.Substring(freeDoc.Length));
								}
								else if (documentNotification.GetCode() == NotificationCode.DocumentNotificationCode.PROJECT_IMPORT_STARTED)
								{
									var fileName = documentNotification.GetFileName();
									GetDynamicCompilatorInternal().ProjectImportStarted(fileName);
								}
								else if (documentNotification.GetCode() == NotificationCode.DocumentNotificationCode.PROJECT_IMPORT_FINISHED)
								{
									var fileName = documentNotification.GetFileName();
									GetDynamicCompilatorInternal().ProjectImportFinished(fileName);
								}
								else
									Logger.Debug("DocumentNotification srvdoc=null: code: {0} '{1}', fileName: {2}", documentNotification.GetCode(), code, documentNotification.GetFileName());
							}
						}

						break;
					case ISystemNotification systemNotification:
						var notificationCode = systemNotification.GetCode();
						Logger.Debug("SystemNotification: code: {0} '{1}'", notificationCode, NotificationCode.SystemNotificationCode.ToString(systemNotification.GetCode()));
						// For the three device-sheet request codes, settings are re-read and the
						// compiler is told only if the allow-editing value actually flipped.
						if (notificationCode is NotificationCode.SystemNotificationCode.REQ_READONLY_DEVICESHEETS or NotificationCode.SystemNotificationCode.REQ_READWRITE_DEVICESHEETS or NotificationCode.SystemNotificationCode.REQ_UPDATE_DEVICESHEETS)
						{
							var globalSettings = IoCProvider.Resolve<IGlobalSettings>();
							var allowDeviceSheetEditingBefore = globalSettings.GetAllowDeviceSheetEditing();
							globalSettings.Refresh();
							var allowDeviceSheetEditingAfter = globalSettings.GetAllowDeviceSheetEditing();
							if (allowDeviceSheetEditingBefore != allowDeviceSheetEditingAfter)
							{
								GetDynamicCompilatorInternal().DeviceSheetsReadOnlyStateChanged();
							}
						}

						break;
					case IModuleNotification moduleNotification:
						var moduleName = moduleNotification.GetModuleName();
						Logger.Debug("Module '{0}' loaded", moduleName);
						if ("sch".Equals(moduleName, StringComparison.OrdinalIgnoreCase))
						{
							Init();
						}

						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Fatal("Notification handler problem", ex);
				throw;
			}
		}

		/// <summary>
		/// Handles the application lifecycle codes of view notifications; all other codes are
		/// ignored.
		/// </summary>
		private void HandleSystemNotification(IViewNotification viewNotification)
		{
			switch (viewNotification.GetCode())
			{
				// The flag is set first so later notifications are dropped. Then the handler
				// unregisters from the host and shuts down the compiler (only if it is a
				// DynamicCompilerChangesWatcher), the vault watcher, the debug adapter and the
				// data-model log.
				case NotificationCode.ViewNotificationCode.APPLICATION_CLOSE:
					shutDownProcess = true;
					GlobalVars.Client.UnregisterNotificationHandler(this);
					(GetDynamicCompilatorInternal() as DynamicCompilerChangesWatcher)?.ApplicationShutDown();
					vaultConnectionWatcher.Dispose();
					DebugAdapter.Instance.ShutDown();
					Melnotro.Sch.DataModel.Log.LogManager.Finish();
					break;
				case NotificationCode.ViewNotificationCode.APPLICATION_STARTUP:
					Init();
					ApplicationStarted();
					break;
				case NotificationCode.ViewNotificationCode.PROCESS_PRIV_LOADED:
					Init();
					(GetDynamicCompilatorInternal() as DynamicCompilerChangesWatcher)?.GUIShowed();
					break;
			}
		}

		/// <summary>
		/// fileName is the server document's path and oldFileName the notification's path; most
		/// cases are guarded by file type, so other documents fall through to default.
		/// </summary>
		private void HandleDocumentNotification(IDocumentNotification documentNotification, string fileName, string oldFileName, IServerDocument srvDocument)
		{
			switch (documentNotification.GetCode())
			{
				case NotificationCode.DocumentNotificationCode.PROJECT_OPENING when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectOpening(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.DOCUMENT_OPENING when fileName.IsSchematicDocument():
					var projectFullPath = ProjectFullPath(fileName);
					if (IsSupportedProject(projectFullPath))
					{
						var compilator = GetDynamicCompilatorInternal();
						compilator.DocumentOpening(projectFullPath, fileName);
						// If the host document supports display names and the compiler assigns an
						// automatic sheet number, the tab name becomes e.g. '[3] Power.SchDoc' for
						// sheet number 3.
						if (srvDocument is IServerDocument2 docFields && compilator.TryGetAutomaticSheetNumber(projectFullPath, fileName, out string sheetNumber))
							docFields.SetDisplayName($"[{sheetNumber}] {PathHelper.GetFileName(fileName)}");
					}

					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_CLOSING when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectClosed(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.DOCUMENT_CLOSED when fileName.IsSchematicDocument():
					var prjFullPath = ProjectFullPath(fileName);
					if (IsSupportedProject(prjFullPath))
						GetDynamicCompilatorInternal().DocumentClosed(prjFullPath, fileName, srvDocument.GetModified());
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_COMPILED when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectCompiled(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.DOCUMENT_ACTIVATE when fileName.IsSchematicDocument():
					GetDynamicCompilatorInternal().DocumentActivate(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_ACTIVATE when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectActivate(fileName);
					break;
				// PROJECT_CHANGED and PROJECT_SETTINGS_CHANGED both lead to
				// ProjectSettingsChanged.
				case NotificationCode.DocumentNotificationCode.PROJECT_CHANGED when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectSettingsChanged(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_SETTINGS_CHANGED when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectSettingsChanged(fileName);
					break;
				case NotificationCode.DocumentNotificationCode.DOCUMENT_RENAMING:
					if (fileName.IsSchematicDocument())
					{
						var projFullPath = ProjectFullPath(fileName);
						if (IsSupportedProject(projFullPath))
							GetDynamicCompilatorInternal().DocumentNameChanging(projFullPath, oldFileName, fileName);
					}
					else if (fileName.IsPcbProjectFile())
					{
						GetDynamicCompilatorInternal().ProjectNameChanging(oldFileName, fileName);
					}
					break;
				// The compiler hands back the removed sheet, its state and its device-sheet flag;
				// they are kept until a matching insert.
				case NotificationCode.DocumentNotificationCode.DOCUMENT_REMOVING when fileName.IsSchematicDocument():
					var fullPath = ProjectFullPath(fileName);
					if (IsSupportedProject(fullPath))
					{
						var loadedSheetTuple = GetDynamicCompilatorInternal().DocumentRemoved(fullPath, fileName);
						lastRemovedSheet = loadedSheetTuple.Item1;
						lastRemovedSheetState = loadedSheetTuple.Item2;
						lastRemovedSheetIsDeviceSheet = loadedSheetTuple.Item3;
					}
					break;
				// Here fileName is the project and oldFileName the library, so the project check
				// and the library-type check use different arguments.
				case NotificationCode.DocumentNotificationCode.DOCUMENT_REMOVED when IsSupportedProject(fileName) && (oldFileName.IsSchLibraryFile() || oldFileName.IsDbLibraryFile() || oldFileName.IsIntegratedLibrary()):
					GetDynamicCompilatorInternal().LibraryRemoved(fileName, oldFileName);
					break;
				// Fires only while a removed sheet is pending. After attaching, only the sheet is
				// cleared, which is enough to disarm this case.
				case NotificationCode.DocumentNotificationCode.DOCUMENT_INSERTED when fileName.IsSchematicDocument() && lastRemovedSheet != null:
					var prjPath = ProjectFullPath(fileName);
					if (IsSupportedProject(prjPath))
					{
						AttachLoadedDocumentToProject(prjPath, fileName, lastRemovedSheet, lastRemovedSheetState, lastRemovedSheetIsDeviceSheet);
						lastRemovedSheet = null;
					}
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_IMPORT_FINISHED:
					if (IsSupportedProject(fileName))
					{
						GetDynamicCompilatorInternal().ProjectImportFinished(fileName);
					}
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_IMPORT_STARTED when IsSupportedProject(fileName):
					GetDynamicCompilatorInternal().ProjectImportStarted(fileName);
					break;
				// For additions, fileName is treated as the project path and oldFileName as the
				// added document.
				case NotificationCode.DocumentNotificationCode.DOCUMENT_ADDED when IsSupportedProject(fileName):
					AddExistingDocumentToProject(fileName, oldFileName);
					break;
				case NotificationCode.DocumentNotificationCode.PROJECT_DOCUMENTS_ORDER_CHANGED when fileName.IsPcbProjectFile():
					GetDynamicCompilatorInternal().ProjectDocumentsOrderChanged(fileName);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Finds the owning project's path through the workspace. It falls back to 'Free Documents'
		/// when no document is found for the path or the project path is null or empty.
		/// </summary>
		private string ProjectFullPath(string schFilePath)
		{
			var workspace = IoCProvider.ResolveOptional<IWorkspace>();
			using var doc = new ComWrapperExt<IDocument>(workspace?.DM_GetDocumentFromPath(schFilePath), workspace);
			if (doc.Value != null)
			{
				var prj = doc.Value.DM_Project();
				// Only for a non-DDM document is the project put in its own wrapper, owned by the
				// document; for a DDM document the wrapper holds null.
				var fromPrj = doc.Value.DM_IsDDMObject() ? null : prj;
				var prjOwner = fromPrj == null ? null : doc.Value;
				using (new ComWrapperExt<IProject>(fromPrj, prjOwner, false))
				{
					var prjFullPath = prj?.DM_ProjectFullPath();
					if (!string.IsNullOrEmpty(prjFullPath))
						return prjFullPath;
				}
			}

			return "Free Documents";
		}

		/// <summary>
		/// Normalizes the path with ManageProjectPath first, then accepts PCB project files and the
		/// free-documents project.
		/// </summary>
		private bool IsSupportedProject(string projectFullPath)
		{
			projectFullPath = ProjectUtils.ManageProjectPath(projectFullPath);
			return projectFullPath.IsPcbProjectFile() || ProjectUtils.IsFreeDocumentsProject(projectFullPath);
		}

		/// <summary>
		/// For a schematic, first asks the compiler to detach the sheet from Free Documents. If a
		/// loaded sheet comes back, it is attached to the target project; otherwise the document is
		/// added as Loaded. Libraries are added as libraries, and other file types are ignored.
		/// </summary>
		private void AddExistingDocumentToProject(string projectFullPath, string documentFullPath)
		{
			if (IsSupportedProject(projectFullPath))
			{
				if (documentFullPath.IsSchematicDocument())
				{
					(ISchDataSheet loadedSheet, var loadedSheetState, bool loadedSheetIsDeviceSheet) = GetDynamicCompilatorInternal().DocumentRemoved("Free Documents", documentFullPath);
					if (loadedSheet != null)
					{
						AttachLoadedDocumentToProject(projectFullPath, documentFullPath, loadedSheet, loadedSheetState, loadedSheetIsDeviceSheet);
					}
					else
					{
						GetDynamicCompilatorInternal().DocumentAdded(projectFullPath, documentFullPath, SchematicDataState.Loaded);
					}
				}
				else if (documentFullPath.IsSchLibraryFile() || documentFullPath.IsDbLibraryFile() || documentFullPath.IsIntegratedLibrary())
				{
					GetDynamicCompilatorInternal().LibraryAdded(projectFullPath, documentFullPath);
				}
			}
		}

		private void AttachLoadedDocumentToProject(string projectFullPath, string documentFullPath, ISchDataSheet loadedSheet, SchematicDataState loadedSheetState, bool loadedSheetIsDeviceSheet)
		{
			GetDynamicCompilatorInternal().DocumentLoading(loadedSheet, projectFullPath, documentFullPath, loadedSheetIsDeviceSheet, loadedSheetState);
		}

		/// <summary>
		/// Only a change to connected tells the compiler that library sources changed; a disconnect
		/// does nothing.
		/// </summary>
		private void VaultConnectionStateChanged(bool connectionState)
		{
			if (connectionState)
			{
				GetDynamicCompilatorInternal()?.LibrarySourceChanged();
			}
		}	

		/// <summary>
		/// Queues the exception for later retrieval by GetException and does not rethrow.
		/// </summary>
		public void Process(Exception ex)
		{
			ddmExceptions.Add(ex);
		}

		/// <summary>
		/// Returns one queued exception, or null when none remain; ConcurrentBag gives no ordering,
		/// so which one is unspecified.
		/// </summary>
		public Exception GetException()
		{
			ddmExceptions.TryTake(out Exception ddmEx);
			return ddmEx;
		}
	}
}
