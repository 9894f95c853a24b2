using System;
using System.Text;
using Melnotro.VersionControl.Commands;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;

namespace Melnotro.VersionControl
{
    /// <summary>
    /// The "VersionControl" server: runs the Version Control commands the host sends by name, and
    /// is the host's VCS manager (creates the VCS project of an opened project).
    /// </summary>
    public class VersionControlServerModule : DXP.ServerModule, IVersionControlServerModule, IVcsManager
    {
        private readonly IVcsCommandService commandService;
        private readonly IParameterParser parameterParser;
        private readonly IVcsProjectCommandHandler projectCommandHandler;
        private readonly IVcsDocumentCommandHandler documentCommandHandler;
        private readonly IVcsPreferences vcsPreferences;
        private readonly IVcsProviderManager providerManager;
        private readonly IVcsBackgroundService backgroundService;

        public VersionControlServerModule(IClient client, IVcsCommandService commandService, IParameterParser parameterParser,
            IVcsProjectCommandHandler projectCommandHandler, IVcsDocumentCommandHandler documentCommandHandler,
            IVcsPreferences vcsPreferences, IVcsProviderManager providerManager, IVcsBackgroundService backgroundService)
            : base(client, CommandsDefinitions.VersionControl)
        {
            this.commandService = commandService;
            this.parameterParser = parameterParser;
            this.projectCommandHandler = projectCommandHandler;
            this.documentCommandHandler = documentCommandHandler;
            this.vcsPreferences = vcsPreferences;
            this.providerManager = providerManager;
            this.backgroundService = backgroundService;
            vcsPreferences.ImportFromIni();
        }

        protected override void InitializeCommands()
        {
            Register(CommandsDefinitions.VersionControl, (v, p) => RunVcsCommand(v, p), (v, p) => commandService.GetVersionControlState(VcsCommandData(v, p)));
            Register(CommandsDefinitions.CheckOut, (v, p) => commandService.ExecuteCheckOutCommand(), (v, p) => commandService.GetCheckOutCommandState());
            Register(CommandsDefinitions.Open, (v, p) => commandService.ExecuteOpenCommand(p), (v, p) => commandService.GetOpenCommandState());
            Register(CommandsDefinitions.Delete, (v, p) => commandService.ExecuteDeleteCommand(), (v, p) => commandService.GetDeleteCommandState());
            Register(CommandsDefinitions.Rename, (v, p) => commandService.ExecuteRenameCommand(), (v, p) => commandService.GetRenameCommandState());
            Register(CommandsDefinitions.Copy, (v, p) => commandService.ExecuteCopyCommand(), (v, p) => commandService.GetCopyCommandState());
            Register(CommandsDefinitions.Paste, (v, p) => commandService.ExecutePasteCommand(), (v, p) => commandService.GetPasteCommandState());
            Register(CommandsDefinitions.DeleteFolder, (v, p) => commandService.ExecuteDeleteFolderCommand(), (v, p) => commandService.GetDeleteFolderCommandState());
            Register(CommandsDefinitions.RenameFolder, (v, p) => commandService.ExecuteRenameFolderCommand(), (v, p) => commandService.GetRenameFolderCommandState());
            Register(CommandsDefinitions.CompareHistory, (v, p) => commandService.ExecuteCompareHistoryCommand(p), (v, p) => commandService.GetCompareHistoryCommandState(p));
            Register(CommandsDefinitions.ShowExplorer, (v, p) => commandService.ExecuteShowExplorerCommand(), (v, p) => commandService.GetShowExplorerCommandState());
            Register(CommandsDefinitions.ShowHistory, (v, p) => commandService.ExecuteShowHistoryCommand(), (v, p) => commandService.GetShowHistoryCommandState());
            Register(CommandsDefinitions.Refresh, (v, p) => commandService.ExecuteRefreshCommand(p), (v, p) => commandService.GetRefreshCommandState(p));
            Register(CommandsDefinitions.NewFolder, (v, p) => commandService.ExecuteNewFolderCommand(), (v, p) => commandService.GetNewFolderCommandState());
            Register(CommandsDefinitions.LocalRevert, (v, p) => commandService.ExecuteLocalRevertCommand(), (v, p) => commandService.GetLocalRevertCommandState());
            Register(CommandsDefinitions.ShowAutobackups, (v, p) => commandService.ExecuteShowAutobackupsCommand(), (v, p) => commandService.GetShowAutobackupsCommandState());
            Register(CommandsDefinitions.ToggleExplorerView, (v, p) => commandService.ExecuteToggleExplorerViewCommand(), (v, p) => commandService.GetToggleExplorerViewCommandState());
            Register(CommandsDefinitions.LabelVersion, (v, p) => commandService.ExecuteLabelVersionCommand(), (v, p) => commandService.GetLabelVersionCommandState());
            Register(CommandsDefinitions.DeleteVersion, (v, p) => commandService.ExecuteDeleteVersionCommand(), (v, p) => commandService.GetDeleteVersionCommandState());
            Register(CommandsDefinitions.OpenVersion, (v, p) => commandService.ExecuteOpenVersionCommand(), (v, p) => commandService.GetOpenVersionCommandState());
            Register(CommandsDefinitions.CompareRevisions, (v, p) => commandService.ExecuteCompareRevisionsCommand(p), (v, p) => commandService.GetCompareRevisionsCommandState(p));
            Register(CommandsDefinitions.OpenRevision, (v, p) => commandService.ExecuteOpenRevisionCommand(), (v, p) => commandService.GetOpenRevisionCommandState());
            Register(CommandsDefinitions.DeleteHistory, (v, p) => commandService.ExecutePurgeHistoryCommand(), (v, p) => commandService.GetPurgeHistoryCommandState());
            Register(CommandsDefinitions.HideNotInProject, (v, p) => commandService.ExecuteHideNotInProjectCommand(), (v, p) => commandService.GetHideNotInProjectCommandState());
            Register(CommandsDefinitions.CompareFiles, (v, p) => commandService.ExecuteCompareFilesCommand(), (v, p) => commandService.GetCompareFilesCommandState());
            Register(CommandsDefinitions.RevertToRevisionUrl, (v, p) => commandService.ExecuteRevertToRevisionUrlCommand(p), null);
        }

        private void Register(string name, Action<IServerDocumentView, StringBuilder> run, Func<IServerDocumentView, StringBuilder, ICommandState> state)
        {
            DXP.GetStateProc stateProc = null;
            if (state != null)
            {
                stateProc = (IServerDocumentView view, StringBuilder parameters, ref bool enabled, ref bool isChecked, ref bool visible, StringBuilder caption, StringBuilder image) =>
                {
                    var commandState = state(view, parameters);
                    if (commandState == null)
                    {
                        return;
                    }
                    enabled = commandState.Enabled;
                    isChecked = commandState.IsChecked;
                    visible = commandState.Visible;
                    if (commandState.Caption != null && caption != null)
                    {
                        caption.Clear().Append(commandState.Caption);
                    }
                };
            }
            CommandLauncher.RegisterCommand(name, (view, parameters) => run(view, parameters), stateProc);
        }

        private IVcsCommandData VcsCommandData(IServerDocumentView view, StringBuilder parameters)
        {
            var commandData = parameterParser.GetVcsCommandData(parameters?.ToString() ?? string.Empty);
            if (commandData != null)
            {
                commandData.View = view;
            }
            return commandData;
        }

        /// <summary>"Action=...|ObjectKind=..." on a project, document, panel selection or folder; nothing when the target is not found.</summary>
        private void RunVcsCommand(IServerDocumentView view, StringBuilder parameters)
        {
            var commandData = VcsCommandData(view, parameters);
            if (commandData != null)
            {
                commandService.ExecuteVcsCommand(commandData);
            }
        }

        /// <summary>The options the user set are written to the host's settings.</summary>
        public override void FlushOptions()
        {
            vcsPreferences.ExportToIni();
        }

        public override void ReloadOptions()
        {
            vcsPreferences.ImportFromIni();
            providerManager.ReloadOptions();
        }

        /// <summary>Gives the opened project the VCS project of the provider whose repository holds it.</summary>
        public void CreateVcsProject(IDXPProject argOwnedProject, string argProjectFullPath)
        {
            var vcsProject = projectCommandHandler.CreateProject(null, argOwnedProject);
            if (vcsProject != null)
            {
                commandService.OpenProject(vcsProject, argProjectFullPath, true);
            }
        }

        public IVcsRevisions GetRevisions(IVcsProject argVcsProject, string argDocumentPath)
        {
            return documentCommandHandler.GetRevisions(argVcsProject, argDocumentPath);
        }

        public bool IsVCSActive()
        {
            return vcsPreferences.IsVcsEnabled();
        }

        public string GetState_SVNDbLibRepositoryWorkingFolder()
        {
            return vcsPreferences.SvnDbLibRepositoryWorkingFolder;
        }

        public void Refresh(IVcsFileNames argFileNames)
        {
            backgroundService.Invalidate(null, argFileNames);
        }

        public string GetVcsRevisionStringForDocument(string argDocumentPath)
        {
            return TryToGetVcsRevisionStringForDocument(argDocumentPath, out var text) ? text : string.Empty;
        }

        /// <summary>The revision of the document's latest revision (by date); false while VCS is off or the document has none.</summary>
        public bool TryToGetVcsRevisionStringForDocument(string argDocumentPath, out string argText)
        {
            argText = null;
            var revisions = IsVCSActive() ? documentCommandHandler.GetRevisions(null, argDocumentPath) : null;
            if (revisions == null || revisions.GetCount() == 0)
            {
                return false;
            }

            var latest = revisions.GetItems(0);
            for (int i = 1; i < revisions.GetCount(); i++)
            {
                var revision = revisions.GetItems(i);
                if (revision.GetDateTime() > latest.GetDateTime())
                {
                    latest = revision;
                }
            }
            argText = latest.GetRevision();
            return true;
        }
    }
}
