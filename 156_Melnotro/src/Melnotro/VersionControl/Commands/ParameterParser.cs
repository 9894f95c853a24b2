/*
 * Turns a parameter string such as "Action=X|ObjectKind=Y" into an IVcsCommandData that names a
 * command, a VCS project and the file names it acts on. GetVcsCommandData reads the command and
 * the operation target, then calls one target-specific helper. Each helper fills VcsProject and
 * FileNames from the workspace or the storage-manager proxy and reports success, and any failure
 * makes the whole result null. The injected services are only read, and no parse result is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;
using Melnotro.VersionControl.Contracts.Interfaces;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Commands
{
    public class ParameterParser : IParameterParser
    {
        /// <summary>
        /// For these commands the project file is the target, not the focused document or the panel
        /// selection.
        /// </summary>
        private static readonly RT_VcsInterfaces.TVcsCommand[] styleCommands = new[]
        {
            RT_VcsInterfaces.TVcsCommand.cmdNewProject,
            RT_VcsInterfaces.TVcsCommand.cmdAddProject,
            RT_VcsInterfaces.TVcsCommand.cmdRemoveProject
        };

        /// <summary>
        /// Built once from the shared pattern; ParseUrlParameters takes group 1 as the key and
        /// group 3 as the value.
        /// </summary>
        private static readonly Regex UrlQueryParametersParser = new Regex(UrlCommandsSupport.RegexUrlParametersPattern);

		public const char ParameterSplitter = '|';
        public const char KeyValueSplitter = '=';

        private readonly IVcsFileNamesFactory fileNamesFactory;
        private readonly IVcsCommandService commandService;
        private IDXPWorkSpace workspace;
        private IVcsPreferences vcsPreferences;
        

        public ParameterParser(IDXPWorkSpace workspace, IVcsPreferences vcsPreferences, IVcsFileNamesFactory fileNamesFactory, IVcsCommandService commandService)
        {
            this.workspace = workspace;
            this.vcsPreferences = vcsPreferences;
            this.fileNamesFactory = fileNamesFactory;
            this.commandService = commandService;
        }

        public IVcsCommandData GetVcsCommandData(string parameters)
        {
            // When VCS is disabled nothing is parsed and callers get null.
            if (!vcsPreferences.IsVcsEnabled())
            {
                return null;
            }

            var command = GetVcsCommand(parameters);
            var commandData = new VcsCommandData();
            commandData.Command = command;
			commandData.IsCopperCompareMode = commandData.Command == TVcsCommand.cmdCompareHistory && IsCopperCompareMode(parameters);
            // Only when Action is not a known command can its value name the SVN DBLib checkout
            // action.
            if (commandData.Command == TVcsCommand.cmdNone)
            {
                String actionStr;
                commandData.IsCheckoutSVNDBLIBWorkingFolders = TryGetParameterValue(parameters, CommandsDefinitions.Parameters.Action, out actionStr) && CommandsDefinitions.Actions.CheckoutSVNDBLIBWorkingFolders.Equals(actionStr, StringComparison.CurrentCultureIgnoreCase);
            }
            var operationTarget = GetOperationTarget(parameters);
            var result = false;
            switch (operationTarget)
            {
                case OperationTarget.Project:
                    var projectPath = GetProjectPath(parameters);
                    result = TryAssignProjectData(commandData, projectPath);
                    break;
                case OperationTarget.FocusedProject:
                    // An empty path makes TryAssignProjectData use the focused project instead of
                    // looking one up by path.
                    result = TryAssignProjectData(commandData, String.Empty);
                    break;
                case OperationTarget.FocusedDocument:
                // Both kinds use the workspace's focused document; no path is read from the
                // parameters here.
                case OperationTarget.Document:
                    result = TryAssignDocumentData(commandData);
                    break;
                case OperationTarget.PanelDocument:
                    result = TryAssignPanelData(commandData);
                    break;
                case OperationTarget.Folder:
                    result = TryAssignFolderData(commandData);
                    break;
                case OperationTarget.Unspecified:
                    // Without an ObjectKind, the request only succeeds for the checkout action,
                    // and it carries no project or file names.
                    result = commandData.IsCheckoutSVNDBLIBWorkingFolders;
                    break;
                default:
                    result = false;
                    break;
            }

            // A failed helper may already have set some fields, so the object is dropped rather
            // than returned half filled.
            if (!result)
            {
                return null;
            }

            return commandData;
        }

        private bool TryAssignFolderData(IVcsCommandData data)
        {
            // Fails when the selection is null or empty. The project comes from the focused VCS
            // project and may be null.
            data.FileNames = commandService.StorageManagerCommandProxy.GetSelectedFolders();
            if (!IsFileNamesObjectValid(data.FileNames))
            {
                return false;
            }

            data.VcsProject = commandService.StorageManagerCommandProxy.GetFocusedVcsProject();
            return true;
        }

        private bool TryAssignPanelData(IVcsCommandData data)
        {
            data.VcsProject = commandService.StorageManagerCommandProxy.GetFocusedVcsProject();
            var resultSuccess = false;
            if (IsProjectStyleCommand(data.Command))
            {
                // Falls back to the workspace's focused project when no VCS project is focused. If
                // neither gives a project, FileNames stays unset but the call still succeeds.
                var project = data.VcsProject == null ? workspace.DM_FocusedProject() : data.VcsProject.GetProject();
                if (project != null)
                {
                    data.FileNames = fileNamesFactory.CreateFromSingleFileName(project.DM_ProjectFullPath());
                }
                resultSuccess = true;
            }
            else
            {
                // Other commands need at least one selected object.
                data.FileNames = commandService.StorageManagerCommandProxy.GetSelectedObjects();
                resultSuccess = IsFileNamesObjectValid(data.FileNames);
            }

            return resultSuccess;
        }

        private bool TryAssignDocumentData(IVcsCommandData data)
        {
            var focusedDocument = workspace.DM_FocusedDocument();
            if (focusedDocument == null)
            {
                return false;
            }

            var project = focusedDocument.DM_Project();
            if (project == null)
            {
                return false;
            }

            // The as-cast yields null when the project's VCS object is not an IVcsProject. The
            // code then asks the container-resolved command service's SvnDbLib handler for a
            // project by the document's full path.
            data.VcsProject = project.DM_GetVCSProject() as IVcsProject;

            if (data.VcsProject == null)
            {
                data.VcsProject = Container.Resolve<IVcsCommandService>().SvnDbLibCommandHandler.SVNDblibDoc_GetSVNDbLibVCSProject(focusedDocument.DM_FullPath());
            }

            // Project-style commands act on the owning project's file rather than the document
            // itself.
            var docPath = IsProjectStyleCommand(data.Command) ? focusedDocument.DM_Project().DM_ProjectFullPath() : focusedDocument.DM_FullPath();
            data.FileNames = fileNamesFactory.CreateFromSingleFileName(docPath);

            return true;
        }

        private bool TryAssignProjectData(IVcsCommandData data, string projectPath)
        {
            // An empty or null path means the focused project; otherwise the project is found by
            // its path.
            var project = string.IsNullOrEmpty(projectPath) ? workspace.DM_FocusedProject() : workspace.DM_GetProjectFromPath(projectPath);
            if (project == null)
            {
                return false;
            }

            // VcsProject may end up null here; success only needs a workspace project.
            data.VcsProject = project.DM_GetVCSProject() as IVcsProject;
            data.FileNames = fileNamesFactory.CreateFromSingleFileName(project.DM_ProjectFullPath());
            return true;
        }

        private bool IsProjectStyleCommand(RT_VcsInterfaces.TVcsCommand command)
        {
            return styleCommands.Contains(command);
        }

        /// <summary>
        /// Parsing ignores case, so "action=comparehistory" gives cmdCompareHistory. A missing key
        /// or an unknown name gives cmdNone.
        /// </summary>
        private RT_VcsInterfaces.TVcsCommand GetVcsCommand(string parameters)
        {
            string vcsCommand;
            RT_VcsInterfaces.TVcsCommand result;
            if (TryGetParameterValue(parameters, CommandsDefinitions.Parameters.Action, out vcsCommand) &&
                Enum.TryParse(CommandsDefinitions.Parameters.CommandPrefix + vcsCommand, true, out result))
            {
                return result;
            }
            return RT_VcsInterfaces.TVcsCommand.cmdNone;
        }

        private OperationTarget GetOperationTarget(string parameters)
        {
            string operationTargetString;
            OperationTarget result;
            if (TryGetParameterValue(parameters, CommandsDefinitions.Parameters.ObjectKind, out operationTargetString) &&
                Enum.TryParse(operationTargetString, true, out result))
            {
                return result;
            }
            return OperationTarget.Unspecified;
        }

        private string GetProjectPath(string parameters)
        {
            string result;
            if (TryGetParameterValue(parameters, CommandsDefinitions.Parameters.DocumentPath, out result))
            {
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Scans the pairs in order and returns the first key that matches, ignoring case. Any
        /// segment without exactly one '=' stops the search with false, even if the key appears
        /// later. For example, looking up ObjectKind in "Action=Open|X|ObjectKind=Document" fails
        /// at "X", and a trailing '|' or a value containing '=' does the same. A null string throws
        /// on Split.
        /// </summary>
        public bool TryGetParameterValue(string parameters, string parameterKey, out string parameterValue)
        {
            var pairs = parameters.Split(ParameterSplitter);
            foreach (var pair in pairs)
            {                
                var key_value = pair.Split(KeyValueSplitter);
                if (key_value.Length != 2)
                {
                    parameterValue = null;
                    return false;
                }
                if (key_value.First().Equals(parameterKey, StringComparison.CurrentCultureIgnoreCase))
                {
                    parameterValue = key_value.Last();
                    return true;
                }
            }
            parameterValue = null;
            return false;
        }

        public IDictionary<string, string> ParseUrlParameters(string parametersStr)
        {
            // The whole string is unescaped before matching, so encoded separators take part in
            // the regex. ToDictionary throws ArgumentException if two matches share a key.
            parametersStr = Uri.UnescapeDataString(parametersStr);
            return UrlQueryParametersParser.Matches(parametersStr).Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[3].Value);
        }

        private bool IsFileNamesObjectValid(IVcsFileNames fileNames)
        {
            // Null and zero-count name sets are treated alike as nothing to act on.
            return fileNames != null && fileNames.GetCount() > 0;
        }

        private bool IsCopperCompareMode(string parameters)
        {
			String mode;
			return TryGetParameterValue(parameters, CommandsDefinitions.Parameters.Mode, out mode) && CommandsDefinitions.CompareMode.PCBCopper.Equals(mode, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
