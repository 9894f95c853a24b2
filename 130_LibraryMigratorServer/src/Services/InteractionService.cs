/*
 * Wraps calls into the host application. It opens and saves documents through module commands,
 * looks up focused and opened documents, checks the vault connection and the license, recognises
 * files in the edit cache, and shows the properties panel. Commands are sent either as
 * pipe-separated parameter strings through DXP.Utils or through the client cast to
 * IProcessLauncher. SaveFocusedDocument reads its answer back from the same parameter buffer it
 * sent. No state is kept between calls.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Server.Services.Interfaces;
using RT_ClientServerInterface;
using System;
using System.IO;
using System.Text;

namespace LibraryMigrator.Server.Services
{
    class InteractionService : IInteractionService
    {
        #region Private properties

        /// <summary>
        /// Evaluated again on each access. A null client throws InvalidOperationException, and a
        /// client that does not implement IProcessLauncher makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private IProcessLauncher ProcessLauncher => (IProcessLauncher)DXP.GlobalVars.Client ?? throw new InvalidOperationException("Cannot get ProcessLauncher");
        #endregion Private properties

        #region Public methods

        public void OpenAndShowDocument(string filePath)
        {
            var commandParameters = string.Empty;
            // Adds a Filename entry for filePath to the parameter string, which starts empty and
            // is passed by ref.
            DXP.Utils.SetParamterValue(ref commandParameters, "Filename", filePath);

            // The wait cursor covers only the sending of the open command and goes away when the
            // using block disposes it.
            using (new WaitCursor())
            {
                DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject", ref commandParameters);
            }
        }

        public bool IsConnected()
        {
            // "Connected" means only that a current vault exists; nothing else is checked.
            return ServerHelper.GetCurrentVault() != null;
        }

        public bool CheckLicense()
        {
            // For the simple migration don't stop if the license is missing.
            if (Contracts.Utils.ModelsOnlyMigration || ServerHelper.CheckReleaseComponentsLicense())
            {
                return true;
            }

            // The error box is shown here, so callers only need to stop when the result is false.
            Melnotro.Controls.Wpf.MessageBox.ShowError("Server does not have valid license to migrate components.", "Error");

            return false;
        }

        public bool IsVaultEditCacheFile(string filePath)
        {
            string vaultEditCachePath =
                Path.Combine(DXP.GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroAllUserApplicationData(),
                    "VaultEditCache");

            // Case-insensitive prefix test against the VaultEditCache folder under the all-users
            // application data folder. Any other path returns false.
            return filePath.StartsWith(vaultEditCachePath, StringComparison.OrdinalIgnoreCase);
        }

        public RT_Workspace.IDocument GetFocusedWorkspaceDocument()
        {
            return EDP.GlobalVars.EDPWorkspace.DM_FocusedDocument();
        }

        public RT_ClientServerInterface.IServerDocument GetOpenedDocumentByPath(string filePath)
        {
            return DXP.GlobalVars.Client.GetDocumentByPath(filePath);
        }

        public bool SaveFocusedDocument()
        {
            var saveCommandName = new StringBuilder("WorkspaceManager:SaveObject");
            var commandParameters = new StringBuilder("ObjectKind=Document|SaveMode=Standard");
            // SendMessage receives the parameters builder, and the code then reads a Result value
            // from that same builder, so the command's answer must be written into it.
            this.ProcessLauncher.SendMessage(saveCommandName, commandParameters, 100, null);

            var result = string.Empty;
            DXP.Utils.GetParamterValue(commandParameters.ToString(), "Result", ref result);
            // A missing Result leaves result empty, which gives false. The document counts as
            // saved only when the value matches "True" according to IsSameText.
            return Contracts.Utils.IsSameText(result, "True");
        }

        public void ShowPropertiesPanel()
        {
            var serverDocumentView = DXP.GlobalVars.Client.GetCurrentView();

            // Does nothing unless the current view is a migrator document view. That view is then
            // passed as the target of the panel command.
            if (!(serverDocumentView is ILibraryMigratorServerDocumentView))
            {
                return;
            }

            var commandName = new StringBuilder("InteractiveProperties:DisplayInteractivePropertiesPanel");
            var commandParameters = new StringBuilder("Action=Show|SetFocus=False");
            this.ProcessLauncher.SendMessage(commandName, commandParameters, 100, serverDocumentView);
        }

        #endregion Public methods
    }
}
