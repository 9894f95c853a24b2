/*
 * Registers the library migrator's commands with the host and creates and destroys its editor
 * documents. Most state callbacks show and enable a command only while the interaction service
 * reports a connection; the configuration export and import ones depend on the view instead. Every
 * command handler except export and import first checks both licenses. It then takes library paths
 * from the focused workspace document, the command's view or LibraryPath parameters, and asks to
 * save any open, modified editor copy. Finally it either shows the simple dialog inside a
 * dialog-scoped container or adds the libraries to the advanced migrator document. Each created
 * document gets its own container, registered so it is disposed with the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DXP;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Infrastructure.InversionOfControl;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.Utils;
using RT_ClientServerInterface;
using RT_Workspace;
using DXPUtils = DXP.Utils;

namespace LibraryMigrator.Server
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
	internal class LibraryMigratorServerModule : ServerModule
	{
		/// <summary>
		/// Title of the prompt that CheckLibrarySaved shows before migrating an unsaved library.
		/// </summary>
		internal const string SaveLibraryDialogTitle = "Save library";

		private readonly IUIFactory uiFactory;
		private readonly IInteractionService interactionService;
		private readonly ITaskDialog taskDialog;
		private readonly ContainerManager containerManager;

		/// <summary>
		/// Names of the command parameters; LibraryPathFormat builds the numbered names
		/// LibraryPath1, LibraryPath2 and so on.
		/// </summary>
		private static class ParameterNames
		{
			public const string LibraryPath = "LibraryPath";
			public const string LibraryPathFormat = "LibraryPath{0}";
			public const string FolderGuid = "FolderGUID";
			public const string Context = "Context";
			public const string Mode = "Mode";
		}
		/// <summary>
		/// Document kinds the migrator accepts, compared without regard to case, so a kind reported
		/// as "SchLib" matches "SCHLIB".
		/// </summary>
		private static readonly HashSet<string> supportedDocumentKinds = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SCHLIB",
			"PCBLIB",
			"DATABASELIB",
			"SVNDATABASELIB",
			"INTLIBRARY"
		};

		/// <summary>
		/// All four dependencies are required, and a null one throws at construction; the base
		/// constructor receives the module name.
		/// </summary>
		public LibraryMigratorServerModule(IUIFactory uiFactory, IInteractionService interactionService, ITaskDialog taskDialog, ContainerManager containerManager)
			: base("LibraryMigrator")
		{
			this.uiFactory = uiFactory ?? throw new ArgumentNullException(nameof(uiFactory));
			this.interactionService = interactionService ?? throw new ArgumentNullException(nameof(interactionService));
			this.taskDialog = taskDialog ?? throw new ArgumentNullException(nameof(taskDialog));
			this.containerManager = containerManager ?? throw new ArgumentNullException(nameof(containerManager));
		}

		/// <summary>
		/// Disposes the document and its per-document container before the base class tears the
		/// document down.
		/// </summary>
		public override void DestroyDocument(IServerDocument argDocument)
		{
			DestroyServerDocument(argDocument);
			base.DestroyDocument(argDocument);
		}

		/// <summary>
		/// Ties each command name to its handler and to the state callback the host queries for
		/// visibility and enablement; the CommandLauncher property is cast through object to the
		/// concrete launcher that offers RegisterCommand.
		/// </summary>
		protected override void InitializeCommands()
		{
			CommandLauncher launcher = (CommandLauncher)(object)CommandLauncher;

			launcher.RegisterCommand("ShowAdvancedMigrator", CommandShowAdvancedMigrator, GetStateShowAdvancedMigrator);
			launcher.RegisterCommand("MigrateCurrentLibrary", CommandMigrateCurrentLibrary, GetStateMigrateCurrentLibrary);
			launcher.RegisterCommand("MigrateLibraryList", CommandMigrateLibraryList, GetStateMigrateLibraryList);
			launcher.RegisterCommand("ExportConfiguration", CommandExportConfiguration, GetStateExportConfiguration);
			launcher.RegisterCommand("ImportConfiguration", CommandImportConfiguration, GetStateImportConfiguration);
		}

		/// <summary>
		/// Every new document goes through CreateServerDocument, which builds it inside its own
		/// container.
		/// </summary>
		protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
		{
			return CreateServerDocument(argKind, argFileName);
		}

		/// <summary>
		/// Visible and enabled together, and only while connected; the context and parameters are
		/// not examined.
		/// </summary>
		private void GetStateShowAdvancedMigrator(IServerDocumentView argContext, StringBuilder argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
		{
			argVisible = interactionService.IsConnected();
			argEnabled = argVisible;
		}

		/// <summary>
		/// Stops silently if either license check fails. The migrator document is opened or
		/// activated even when the focused document is unsupported or the user declines to save it;
		/// in that case no library is added.
		/// </summary>
		internal void CommandShowAdvancedMigrator(IServerDocumentView argContext, StringBuilder argParameters)
		{
			if (!DXPUtils.CheckUsingEditorLicense(this) || !interactionService.CheckLicense())
			{
				return;
			}

			// The save check runs only for a supported focused document and may replace the path
			// with the open document's file name.
			bool hasSupportedFocusedDocument = IsSupportedFocusedDocument(out string libraryPath) && CheckLibrarySaved(ref libraryPath);

			var document = uiFactory.ActivateOrOpenNewMigratorDocument();
			if (hasSupportedFocusedDocument)
			{
				document.AddLibraries(new[] { libraryPath });
			}
		}

		/// <summary>
		/// With Context exactly "Focused" (case included), the focused workspace document decides;
		/// otherwise the document that owns the command's view decides. When not connected, the
		/// command is hidden and disabled.
		/// </summary>
		private void GetStateMigrateCurrentLibrary(IServerDocumentView argContext, StringBuilder argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
		{
			argVisible = false;
			if (interactionService.IsConnected())
			{
				var parameters = argParameters.ToParameterList();
				if (parameters.FindParameter(ParameterNames.Context)?.Value == "Focused")
				{
					argVisible = IsSupportedFocusedDocument(out _);
				}
				else
				{
					var targetDocument = argContext?.GetOwnerDocument();
					argVisible = IsSupportedServerDocument(targetDocument);
				}
			}
			argEnabled = argVisible;
		}

		/// <summary>
		/// Uses the same choice of source document as the state callback. Here an unsaved open
		/// library triggers the save prompt, and FolderGUID is passed on to the simple dialog;
		/// nothing happens if the document is unsupported or the save is declined.
		/// </summary>
		internal void CommandMigrateCurrentLibrary(IServerDocumentView argView, StringBuilder argParameters)
		{
			if (!DXPUtils.CheckUsingEditorLicense(this) || !interactionService.CheckLicense())
			{
				return;
			}

			var parameters = argParameters.ToParameterList();
			string context = parameters.FindParameter(ParameterNames.Context)?.Value;
			string folderGuid = parameters.FindParameter(ParameterNames.FolderGuid)?.Value;
			if (context == "Focused")
			{
				if (IsSupportedFocusedDocument(out string libraryPath) && CheckLibrarySaved(ref libraryPath))
				{
					ShowSimpleMigrationDialog(libraryPath, folderGuid);
				}
			}
			else
			{
				var targetDocument = argView?.GetOwnerDocument();
				if (IsSupportedServerDocument(targetDocument) && CheckLibrarySaved(targetDocument))
				{
					ShowSimpleMigrationDialog(targetDocument.GetFileName(), folderGuid);
				}
			}
		}

		/// <summary>
		/// Enabled if LibraryPath names a supported file. When LibraryPath is absent or empty, it
		/// is enabled if any numbered name before the first absent or empty one does. A non-empty
		/// but unsupported LibraryPath gives false without looking at the numbered names.
		/// </summary>
		private void GetStateMigrateLibraryList(IServerDocumentView argContext, StringBuilder argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
		{
			bool HasSupportedLibraries()
			{
				var parameters = argParameters.ToParameterList();
				string firstNameValue = parameters.FindParameter(ParameterNames.LibraryPath)?.Value;
				if (!string.IsNullOrEmpty(firstNameValue))
				{
					return CommonHelper.IsSupportedLibraryFile(firstNameValue);
				}

				// Open-ended loop that ends at the first missing index, so LibraryPath1 and
				// LibraryPath3 without LibraryPath2 reads only LibraryPath1.
				for (int i = 1; ; ++i)
				{
					string parameterName = string.Format(ParameterNames.LibraryPathFormat, i);
					string value = parameters.FindParameter(parameterName)?.Value;
					if (string.IsNullOrEmpty(value))
					{
						return false;
					}
					if (CommonHelper.IsSupportedLibraryFile(value))
					{
						return true;
					}
				}
			}

			argVisible = interactionService.IsConnected() && HasSupportedLibraries();
			argEnabled = argVisible;
		}

		/// <summary>
		/// After the license checks, gathers the supported paths. A single path outside Advanced
		/// mode opens the simple dialog; several paths, or Advanced mode, add them all to the
		/// advanced migrator document.
		/// </summary>
		internal void CommandMigrateLibraryList(IServerDocumentView argView, StringBuilder argParameters)
		{
			if (!DXPUtils.CheckUsingEditorLicense(this) || !interactionService.CheckLicense())
			{
				return;
			}

			var parameterList = argParameters.ToParameterList();

			// A supported LibraryPath alone is the whole list. Otherwise numbered names are read
			// up to the first missing one, keeping only supported files: with LibraryPath1=a,
			// LibraryPath2=b and LibraryPath3=c, where the helper rejects b, the list is [a, c].
			// Unlike the state check, an unsupported LibraryPath falls through to the numbered
			// names.
			List<string> GetSupportedLibraries()
			{
				var libraries = new List<string>();

				string firstNameValue = parameterList.FindParameter(ParameterNames.LibraryPath)?.Value;
				if (!string.IsNullOrEmpty(firstNameValue) && CommonHelper.IsSupportedLibraryFile(firstNameValue))
				{
					libraries.Add(firstNameValue);
					return libraries;
				}

				for (int i = 1; ; ++i)
				{
					string parameterName = string.Format(ParameterNames.LibraryPathFormat, i);
					string value = parameterList.FindParameter(parameterName)?.Value;
					if (string.IsNullOrEmpty(value))
					{
						return libraries;
					}
					if (CommonHelper.IsSupportedLibraryFile(value))
					{
						libraries.Add(value);
					}
				}
			}

			bool IsAdvancedMode()
			{
				// Compared case-insensitively, so "advanced" also selects Advanced mode.
				return string.Equals(parameterList.FindParameter(ParameterNames.Mode)?.Value, "Advanced", StringComparison.OrdinalIgnoreCase);
			}

			var supportedLibraries = GetSupportedLibraries();
			// With no supported paths the command does nothing.
			if (supportedLibraries.Count == 0)
			{
				return;
			}

			// FolderGUID is used only on the simple-dialog path; the advanced document never
			// receives it.
			if (supportedLibraries.Count == 1 && !IsAdvancedMode())
			{
				string folderGuid = parameterList.FindParameter(ParameterNames.FolderGuid)?.Value;
				ShowSimpleMigrationDialog(supportedLibraries[0], folderGuid);
			}
			else
			{
				var document = uiFactory.ActivateOrOpenNewMigratorDocument();
				document.AddLibraries(supportedLibraries.ToArray());
			}
		}

		/// <summary>
		/// Shown and enabled only when the view is a migrator view that reports it can export, with
		/// no connection check; the import state below follows the same rule using
		/// CanImportConfiguration.
		/// </summary>
		private void GetStateExportConfiguration(IServerDocumentView argContext, StringBuilder argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
		{
			var document = argContext as Contracts.Interfaces.ILibraryMigratorServerDocumentView;
			argVisible = document != null && document.CanExportConfiguration;
			argEnabled = argVisible;
		}

		/// <summary>
		/// Does nothing when the view is not a migrator view.
		/// </summary>
		private void CommandExportConfiguration(IServerDocumentView argView, StringBuilder argParameters)
		{
			(argView as Contracts.Interfaces.ILibraryMigratorServerDocumentView)?.ExportConfiguration();
		}

		private void GetStateImportConfiguration(IServerDocumentView argContext, StringBuilder argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
		{
			var document = argContext as Contracts.Interfaces.ILibraryMigratorServerDocumentView;
			argVisible = document != null && document.CanImportConfiguration;
			argEnabled = argVisible;
		}

		private void CommandImportConfiguration(IServerDocumentView argView, StringBuilder argParameters)
		{
			(argView as Contracts.Interfaces.ILibraryMigratorServerDocumentView)?.ImportConfiguration();
		}

		/// <summary>
		/// A document qualifies when its kind is supported and it has a file name that the
		/// interaction service does not report as a vault edit cache file.
		/// </summary>
		private bool IsSupportedServerDocument(IServerDocument document)
		{
			return document != null &&
				   supportedDocumentKinds.Contains(document.GetKind()) &&
				   !string.IsNullOrEmpty(document.GetFileName()) &&
				   !interactionService.IsVaultEditCacheFile(document.GetFileName());
		}

		/// <summary>
		/// Reads the focused workspace document. The out path stays null unless the kind is
		/// supported, and the result is true only when the full path is non-empty.
		/// </summary>
		private bool IsSupportedFocusedDocument(out string libraryPath)
		{
			libraryPath = null;

			var document = interactionService.GetFocusedWorkspaceDocument();
			if (document != null && supportedDocumentKinds.Contains(document.DM_DocumentKind()))
			{
				libraryPath = document.DM_FullPath();
				return !string.IsNullOrEmpty(libraryPath);
			}
			return false;
		}

		/// <summary>
		/// Builds the document in a fresh container, so the named parameters must match the
		/// document constructor's parameter names argServerModule, kind and fileName. The container
		/// is registered against the document so DestroyServerDocument can dispose it later. The
		/// view is cast to ExternalForm to take input focus, which throws if the view is another
		/// type.
		/// </summary>
		private IServerDocument CreateServerDocument(string kind, string fileName)
		{
			var container = containerManager.CreateForDocument();
			var document = container.Resolve<LibraryMigratorServerDocument>(
				new NameValueParameter("argServerModule", this),
				new NameValueParameter(nameof(kind), kind),
				new NameValueParameter(nameof(fileName), fileName));

			containerManager.RegisterDocumentContainer(document, container);

			document.Init();

			document.Focus();
			((ExternalForm)document.View).SetFocus();

			return document;
		}

		/// <summary>
		/// Disposes the document if it is disposable, then its container; DestroyDocument calls
		/// this before the base teardown.
		/// </summary>
		private void DestroyServerDocument(IServerDocument document)
		{
			(document as IDisposable)?.Dispose();
			containerManager.DisposeDocumentContainer(document);
		}

		/// <summary>
		/// Brackets the dialog with BeginUsingForDialog and EndUsingForDialog. closeReason starts
		/// as Cancel, so if the dialog throws, the container is still ended with Cancel.
		/// </summary>
		private void ShowSimpleMigrationDialog(string libraryPath, string folderGuid)
		{
			CloseReason closeReason = CloseReason.Cancel;

			var container = containerManager.BeginUsingForDialog();
			try
			{
				closeReason = uiFactory.ShowSimpleMigrationDialog(libraryPath, folderGuid, container);
			}
			finally
			{
				containerManager.EndUsingForDialog(closeReason);
			}
		}

		/// <summary>
		/// Only libraries open in an editor are checked; a path not open there passes unchanged.
		/// When the library is open, the save check decides, and on success the path is replaced by
		/// the editor's file name.
		/// </summary>
		private bool CheckLibrarySaved(ref string libraryPath)
		{
			var document = interactionService.GetOpenedDocumentByPath(libraryPath);
			if (document != null)
			{
				if (CheckLibrarySaved(document))
				{
					libraryPath = document.GetFileName(); // Melnotro possibly changed path (changed case)
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Passes without asking when the document is unmodified and its file name is a rooted
		/// path; otherwise it asks to save, and any answer other than Ok stops the migration.
		/// </summary>
		private bool CheckLibrarySaved(IServerDocument document)
		{
			if (!document.GetModified() && Path.IsPathRooted(document.GetFileName()))
			{
				return true;
			}

			string[] buttons = new[] { "Save and open Library Migrator", "Cancel" };
			string text = $"Library {document.GetFileName()} should be saved first";
			TaskDialogResult result = taskDialog.Show(SaveLibraryDialogTitle, text, buttons, TaskDialogIcon.Warning);
			if (result != TaskDialogResult.Ok)
			{
				return false;
			}

			// Shows the checked document so that the save of the focused document saves it; its
			// result decides whether migration continues.
			GlobalVars.Client.ShowDocument(document);
			return interactionService.SaveFocusedDocument();
		}
	}
}
