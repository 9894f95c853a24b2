/*
 * Opens the two migration user interfaces and records which mode was used. The simple dialog is
 * resolved from the caller's container, and its close reason is returned once it closes. The
 * advanced migrator is one document found by the path "Library Migrator". An existing one is shown
 * again; otherwise a workspace command creates one, and the current view's owner is taken as the
 * new document.
 */
using DXP;
using LibraryMigrator.Infrastructure.InversionOfControl;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Server.Utils;
using System;
using LibraryMigrator.Server.Services.Interfaces;

namespace LibraryMigrator.Server
{
	internal class UIFactory : IUIFactory
	{
		private const string FeatureNameMode = "Mode";

		public Services.Interfaces.CloseReason ShowSimpleMigrationDialog(string libraryPath, string folderGuid, DependencyContainer container)
		{
			CommonHelper.TrackFeature(FeatureNameMode, "Simple");

			var simpleMigrationDialog = container.Resolve<ISimpleMigrationDialog>();
			simpleMigrationDialog.ShowDialog(libraryPath, folderGuid);

			return simpleMigrationDialog.CloseReason;
		}

		public Contracts.Interfaces.ILibraryMigratorServerDocument ActivateOrOpenNewMigratorDocument()
		{
			if (TryFindDocument(out var document))
			{
				ActivateDocument(document);
				return document;
			}

			// Advanced use is tracked only when a new document is opened, not when an existing one
			// is brought forward.
			CommonHelper.TrackFeature(FeatureNameMode, "Advanced");
			return OpenNewDocument();
		}

		private bool TryFindDocument(out Contracts.Interfaces.ILibraryMigratorServerDocument document)
		{
			document = GlobalVars.Client.GetDocumentByPath("Library Migrator") as Contracts.Interfaces.ILibraryMigratorServerDocument;
			return document != null;
		}
		private void ActivateDocument(Contracts.Interfaces.ILibraryMigratorServerDocument document)
		{
			GlobalVars.Client.ShowDocument(document as RT_ClientServerInterface.IServerDocument);
		}

		private Contracts.Interfaces.ILibraryMigratorServerDocument OpenNewDocument()
		{
			// Relies on the new document becoming the current view; the method throws if the
			// current view's owner is not a migrator document.
			DXP.Utils.RunCommand("WorkspaceManager:OpenObject", "ObjectKind=NewAnything|Kind=LibraryMigrator", null);
			var activeDocument = GetActiveDocument();
			if (activeDocument == null)
			{
				throw new InvalidOperationException("Cannot get active Library Migrator document");
			}

			return activeDocument;
		}

		private Contracts.Interfaces.ILibraryMigratorServerDocument GetActiveDocument()
		{
			return (GlobalVars.Client.GetCurrentView()?.GetOwnerDocument()) as Contracts.Interfaces.ILibraryMigratorServerDocument;
		}
	}
}
