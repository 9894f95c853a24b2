/*
 * Host-application operations used by the migrator server, kept behind an interface so that
 * callers such as MigrationLogReporter depend only on this contract.
 */
using LibraryMigrator.Contracts.Interfaces;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IInteractionService
    {
        void OpenAndShowDocument(string filePath);

        bool IsConnected();

        bool CheckLicense();

        bool IsVaultEditCacheFile(string filePath);

        RT_Workspace.IDocument GetFocusedWorkspaceDocument();

        RT_ClientServerInterface.IServerDocument GetOpenedDocumentByPath(string filePath);

        bool SaveFocusedDocument();

        void ShowPropertiesPanel();
    }
}
