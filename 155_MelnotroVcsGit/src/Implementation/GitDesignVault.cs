/*
 * Implements a Git-backed design vault that keeps its authentication settings and local working
 * copy path, answers property queries from the host, creates repositories and imports project
 * files into a remote through the Git service. Most entry points first call EnsureSettingsIsSet.
 * It fills Auth, either from the credentials service or, for local repositories, by building it,
 * and it reloads the working copy path saved under RepositoryAddress. When no path is stored, a
 * task dialog lets the user pick an existing clone, a custom folder or a default folder. That
 * choice is saved back under the same address. Import and commit-creation failures come back as
 * message strings, with an empty string on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.Vcs.Common.Classes;
// using Melnotro.Vcs.Git.Contracts.Extensions; -- declared nowhere and nothing of it is used
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Extensions;
using Melnotro.Vcs.Git.Services;
using DXP;
using Resources = Melnotro.Vcs.Git.Properties.Resources;

namespace Melnotro.Vcs.Git.Implementation
{
    /// <summary>
    /// AutoDispatch exposes the public members to COM clients through late-bound dispatch, and the
    /// DispId attributes below pin the identifiers those clients use for the two property
    /// accessors.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class GitDesignVault : AbstractVcsDesignVault, IGitDesignVault, IVcsDesignVault, IVcsDesignVault2
    {
        /// <summary>
        /// The same name is used for the target file in the working copy and for the template
        /// looked up next to the assembly.
        /// </summary>
        private const string GitIgnoreFileName = ".gitignore";
        /// <summary>
        /// Matched ignoring case in both GetPropertyValue and SetPropertyValue.
        /// </summary>
        private const string PropertyNameWorkingCopyPath = "WorkingCopyPath";

        private readonly IUIFactory uiFactory;
        private readonly IGitService gitService;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly IFileSystemDialog fileSystemDialog;
        private readonly ICredentialsService credentialsService;
        private readonly ISettingsService settingsService;
        private readonly UserIdentityService userIdentityService;

        /// <summary>
        /// The provider type passed to the base is what GitPreferences.GetDesignVaultByAddress
        /// checks when it picks vaults for an address.
        /// </summary>
        public GitDesignVault(IUIFactory uiFactory, IGitService gitService, IGitVcsFileNamesFactory vcsFileNamesFactory,
                              IFileSystemDialog fileSystemDialog, ICredentialsService credentialsService, ISettingsService settingsService,
                              UserIdentityService userIdentityService) : base(TProviderType.eGitLibProviderType)
        {
            this.uiFactory = uiFactory;
            this.gitService = gitService;
            this.vcsFileNamesFactory = vcsFileNamesFactory;
            this.fileSystemDialog = fileSystemDialog;
            this.credentialsService = credentialsService;
            this.settingsService = settingsService;
            this.userIdentityService = userIdentityService;
        }

        /// <summary>
        /// Null until EnsureSettingsIsSet, RunPropertiesFormImpl or CommitCreationImpl assigns it,
        /// and GetStatus reports a sign-in message for a local repository while it is null.
        /// </summary>
        public AuthSettings Auth { get; set; }

        [DispId(5482)]
        public string GetPropertyValue(string argPropertyName, string argMode)
        {
            if (string.Equals(argPropertyName, PropertyNameWorkingCopyPath, StringComparison.OrdinalIgnoreCase))
            {
                if (string.Equals(argMode, "viaUI", StringComparison.OrdinalIgnoreCase))
                {
                    return ChooseAndSaveWorkingCopyPath();
                }
                else
                {
                    // Paths are stored per repository address, so the lookup key changes whenever
                    // RepositoryAddress is changed.
                    var workingCopyPath = settingsService.GetWorkingCopyPath(RepositoryAddress);
                    if (string.IsNullOrEmpty(workingCopyPath) && string.Equals(argMode, "ui", StringComparison.OrdinalIgnoreCase))
                    {
                        workingCopyPath = ChooseAndSaveWorkingCopyPath();
                    }

                    return workingCopyPath;
                }
            }
            if (string.Equals(argPropertyName, "Status", StringComparison.OrdinalIgnoreCase) && string.Equals(argMode, "nonUI", StringComparison.OrdinalIgnoreCase))
            {
                return GetStatus(true);
            }
            return null;
        }

        [DispId(5483)]
        public void SetPropertyValue(string argPropertyName, string argPropertyValue,
                                     string argMode)
        {
            if (string.Equals(argPropertyName, PropertyNameWorkingCopyPath, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(argPropertyValue))
            {
                base.SetDefaultWorkingCopy(argPropertyValue);
                settingsService.SaveWorkingCopyPath(RepositoryAddress, argPropertyValue);
            }
        }

        /// <summary>
        /// A saved path for this repository address takes precedence, and the base default is used
        /// only when none is stored.
        /// </summary>
        protected override string GetDefaultWorkingCopyImpl()
        {
            var workingCopy = settingsService.GetWorkingCopyPath(RepositoryAddress);
            if (string.IsNullOrEmpty(workingCopy))
            {
                return base.GetDefaultWorkingCopyImpl();
            }

            return workingCopy;
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            // This uses the default ordinal, case-sensitive comparison, so the service name must
            // match exactly, unlike the property names above.
            if (string.Equals(argServiceName, "VcsDesignVault2"))
            {
                return true;
            }

            return base.SupportsServiceImpl(argServiceName);
        }

        /// <summary>
        /// Only Git projects are accepted. The remote path is resolved and the current Auth is
        /// stored for it. Then the files the project tracks, plus the .gitignore path, are
        /// imported, and on failure the whole original file list is reverted. A failed revert
        /// produces a message that combines both errors.
        /// </summary>
        protected override string ImportImpl(IVcsProject vcsProject, string path, string localPath, IVcsFileNames fileNames, string comment)
        {
            // Only use Git projects.
            if (!(vcsProject is IGitVcsProject))
            {
                return Resources.Git_CantImportNonGitProjectIntoGitDesignVault;
            }

            // Get remote full path for project.
            var remotePath = GetRemotePath(vcsProject);

            // Auth is saved under the resolved remote path, which for a remote repository equals
            // RepositoryAddress, the key EnsureSettingsIsSet later reads it back with.
            credentialsService.SaveAuth(remotePath, this.Auth);

            // The unfiltered list is kept because the revert below works on every file passed in,
            // not only the imported ones.
            var standartList = fileNames.ToList();
            
            // A file is kept only when its status set lacks eNotInStatus. The status must actually
            // be a HashSet<TVCSStatus>, or the cast throws InvalidCastException.
            var projectsFiles = standartList
                .Where(f => !((HashSet<TVCSStatus>)vcsProject.GetStatus(f, null)).Contains(TVCSStatus.eNotInStatus))
                .ToList();
            // The .gitignore path is added whether or not AddIgnoreFile found a template to copy.
            projectsFiles.Add(AddIgnoreFile(localPath));

            GitOperationResult result = gitService.ImportFiles(remotePath, localPath, projectsFiles);
            if (!result.IsSuccess)
            {
                IVcsFileNames changedFileNames;
                var revertResult = gitService.Revert(vcsFileNamesFactory.CreateFromFileNames(standartList), out changedFileNames);
                if (!revertResult.IsSuccess)
                {
                    return string.Format(Resources.Git_RepositoryFolderFailedToRevertInGitRepository, result.Message, revertResult.Message);
                }

                return result.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies a .gitignore template from the assembly's directory into the working copy only
        /// when the working copy has none, so an existing file is never overwritten. It returns the
        /// target path in every case.
        /// </summary>
        private string AddIgnoreFile(string localPath)
        {
            var ignoreFilePath = Path.Combine(localPath, GitIgnoreFileName);

            if (!File.Exists(ignoreFilePath))
            {
                // Assembly.Location is empty for assemblies loaded from memory, in which case no
                // template is copied.
                var dllName = GetType().Assembly.Location;
                if (!string.IsNullOrEmpty(dllName))
                {
                    var dllPath = Path.GetDirectoryName(dllName);
                    var srcFilePath = Path.Combine(dllPath, GitIgnoreFileName);
                    if (File.Exists(srcFilePath))
                    {
                        File.Copy(srcFilePath, ignoreFilePath);
                    }
                }
            }

            return ignoreFilePath;
        }

        /// <summary>
        /// For a remote repository, the address is used as it stands. Otherwise a per-project
        /// repository name is appended. For example, address C:/repos with managed project GUID X
        /// gives C:/repos/X.git.
        /// </summary>
        private string GetRemotePath(IVcsProject vcsProject)
        {
            string remotePath;
            if (GetRepositoryTypeImpl() == TRepositoryType.eRepositoryRemote)
            {
                remotePath = RepositoryAddress;
            }
            else
            {
                var prj = IVcsProjectHelper.GetProject(vcsProject);
                var uri = prj.DM_ManagedProjectGUID();

                remotePath = RepositoryAddress + @"/" + uri + ".git";
            }
            return remotePath;
        }

        
        /// <summary>
        /// Non-Git projects are left untouched, and Git projects only get their Auth and working
        /// copy loaded here.
        /// </summary>
        protected override void InitializeImpl(IVcsProject vcsProject, string path, string localPath)
        {
            if (!(vcsProject is IGitVcsProject))
            {
                return;
            }            

            EnsureSettingsIsSet();
        }

        /// <summary>
        /// In create mode, the result is true only when the dialog returns settings and the
        /// repository is created. Cancelling or a failed creation reaches the final return false.
        /// In edit mode, the result is true unless the settings dialog is cancelled.
        /// </summary>
        protected override bool RunPropertiesFormImpl(IVcsFileNames existingNames, bool createNew)
        {
            if (createNew)
            {
                RepositorySettings createNewDesignVaultSettings = this.uiFactory.CreateGitRepositoryDialog(existingNames, this);

                if(createNewDesignVaultSettings == null)
                {
                    return false;
                }

                UserIdentity identity = userIdentityService.GetMelnotroIdentity();
                GitOperationResult createRepositoryResult = gitService.Create(createNewDesignVaultSettings, identity);

                if (createRepositoryResult.IsSuccess)
                {
                    // Name, working copy and address change only after creation succeeds, so a
                    // failure leaves the vault as it was.
                    Name = createNewDesignVaultSettings.VaultName;
                    DefaultWorkingCopy = createNewDesignVaultSettings.DefaultWorkingCopy;
                    RepositoryAddress = createNewDesignVaultSettings.RepositoryLocation;
                    return true;
                }
            }
            else
            {
                EnsureSettingsIsSet();

                var designVaultSettingsResult = uiFactory.ShowVaultSettings(existingNames, this);
                if (designVaultSettingsResult == null)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(designVaultSettingsResult.WorkingCopyPath))
                {
                    SetDefaultWorkingCopy(designVaultSettingsResult.WorkingCopyPath);
                    // The path is saved under the dialog's RemotePath, which becomes
                    // RepositoryAddress just below, so later lookups by RepositoryAddress find it.
                    settingsService.SaveWorkingCopyPath(designVaultSettingsResult.RemotePath, designVaultSettingsResult.WorkingCopyPath);
                }

                SetName(designVaultSettingsResult.Name);

                RepositoryAddress = designVaultSettingsResult.RemotePath;
                // The new Auth is only held in memory here, and no credentials-service call is
                // made in this branch.
                Auth = new AuthSettings
                {
                    Method = designVaultSettingsResult.Auth,
                    BasicSettings = designVaultSettingsResult.BasicAuth,
                    SshSettings = designVaultSettingsResult.SshAuth
                };

                return true;
            }

            return false;
        }

        protected override string StatusImpl()
        {
            return GetStatus(false);
        }

        /// <summary>
        /// Local repositories get no connection test: the result is empty when Auth is set,
        /// otherwise a sign-in prompt. For remote repositories, the connection test's message is
        /// returned. silentMode is true from the nonUI Status property and false from StatusImpl.
        /// </summary>
        private string GetStatus(bool silentMode)
        {
            EnsureSettingsIsSet();

            if (GetRepositoryTypeImpl() == TRepositoryType.eRepositoryLocal)
            {
                if (Auth == null)
                {
                    return Resources.Git_PleaseSignIn;
                }

                return string.Empty;
            }

            var status = gitService.GetTestConnectionResult(Auth, RepositoryAddress, silentMode);
            return status.Message;
        }

        /// <summary>
        /// The repository address serves as both the location and the working copy of a silently
        /// created repository. On success Auth is replaced by an empty AuthSettings, and the
        /// creation error message is returned on failure.
        /// </summary>
        protected override string CommitCreationImpl()
        {
            string remoteAddress = GetRepositoryAddress();
            RepositorySettings settings = new RepositorySettings
            {
                RepositoryLocation = remoteAddress,
                DefaultWorkingCopy = remoteAddress
            };

            UserIdentity identity = userIdentityService.GetMelnotroIdentity();
            var result = gitService.CreateSilently(settings, identity);
            if (!result.IsSuccess)
            {
                return result.Message;
            }

            Auth = new AuthSettings();
            return string.Empty;
        }

        /// <summary>
        /// An existing Auth is never replaced here. For a local repository it is built from the
        /// create kind (SSH or Windows) and persisted; otherwise it is read from the credentials
        /// service. The saved working copy path is re-read on every call and applied only when
        /// non-empty.
        /// </summary>
        private void EnsureSettingsIsSet()
        {
            if (Auth == null)
            {
                if (GetRepositoryTypeImpl() == TRepositoryType.eRepositoryLocal)
                {
                    if (GetCreateKindKindImpl() == TCreateKind.eCreateSSH)
                    {
                        Auth = new AuthSettings {Method = AuthMethod.Ssh};
                    }
                    else
                    {
                        Auth = new AuthSettings {Method = AuthMethod.Windows};
                    }

                    credentialsService.SaveAuth(RepositoryAddress, Auth);
                }
                else
                {
                    Auth = credentialsService.GetAuth(RepositoryAddress);
                }
            }

            var workingCopy = settingsService.GetWorkingCopyPath(RepositoryAddress);
            if (!string.IsNullOrEmpty(workingCopy))
            {
                DefaultWorkingCopy = workingCopy;
            }
        }

        private string ChooseWorkingCopyPath()
        {
            string resultPath = null;

            TaskDialogResult result = Utils.RunTaskDialog(
                "Repository Location", $"Choose location for the repository '{GetRepositoryAddressOnly()}'",
                new List<string>
                {
                    "Choose existing location" + "\\n" + "The repository is located in the directory",
                    "Choose custom location" + "\\n" + "The repository will be cloned to the chosen directory",
                    $"Choose default location" + "\\n" + $"The repository will be cloned to the directory '{GetDefaultWorkingCopyPath()}'"
                },
                TaskDialogIcon.eIconWarning, false);

            // Only the three choice results produce a path; any other result, such as cancelling
            // the dialog, yields null.
            switch (result)
            {
                case TaskDialogResult.eChooseExisting:
                        resultPath = ChooseExitingLocation();
                    break;
                case TaskDialogResult.eChooseCustom:
                    resultPath = ChooseLocation();
                    break;
                case TaskDialogResult.eChooseDefault:
                    // The default is the base default working copy plus the name derived by
                    // GetRepositoryName.
                    resultPath = GetDefaultWorkingCopyPath();
                    break;
                default:
                    // Cancel is pressed
                    resultPath = null;
                    break;
            }

            return resultPath;
        }

        /// <summary>
        /// An empty folder is accepted at once, and a non-empty one needs confirmation in a second
        /// dialog. A cancelled folder dialog returns null. If the dialog succeeds with an empty
        /// path, that empty path is returned unchanged.
        /// </summary>
        private string ChooseLocation()
        {
            if (fileSystemDialog.ChooseDirectory("Choose directory", null, out var path))
            {
                if (!string.IsNullOrEmpty(path) && !IsDirectoryEmpty(path))
                {
                    TaskDialogResult result = Utils.RunTaskDialog("Repository Location",
                                                                  $"The directory {path} is not empty '{GetRepositoryAddressOnly()}'",
                                                                  new List<string> { $"Continue\\nThe repository will be cloned to {path}" },
                                                                  TaskDialogIcon.eIconWarning, false);

                    // The single button in this dialog maps to eChooseExisting, so "Continue"
                    // accepts the chosen folder as the clone target.
                    if(result == TaskDialogResult.eChooseExisting)
                    {
                        return path;
                    }
                    else
                    {
                        return null;
                    }
                }

                return path;
            }

            return null;
        }

        private bool IsDirectoryEmpty(string path)
        {
            // Stops after the first entry, so large folders are not fully listed, and a missing
            // folder makes the enumeration throw.
            using (var items = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
            {
                return !items.MoveNext();
            }
        }

        /// <summary>
        /// A folder is accepted only when its Git remote equals the repository address, ignoring
        /// case. Otherwise the user may retry, which recurses until a match or a cancel.
        /// </summary>
        private string ChooseExitingLocation()
        {
            if (fileSystemDialog.ChooseDirectory("Choose existing directory", null, out var path))
            {
                // The location inside the repository is fetched but discarded; only the remote
                // address is compared.
                if (string.Equals(GetRemoteAddresByPath(path, out _),  GetRepositoryAddressOnly(), StringComparison.OrdinalIgnoreCase))
                {
                    return path;
                }
                else
                {
                    TaskDialogResult result = Utils.RunTaskDialog("Repository Location",
                                                                  $"The directory {path} does not contain the repository '{GetRepositoryAddressOnly()}'",
                                                                  new List<string> { "Choose other location\\nThe repository is located in the directory" },
                                                                  TaskDialogIcon.eIconWarning, false);
                    if(result == TaskDialogResult.eChooseExisting)
                    {
                        return ChooseExitingLocation();
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        private string GetRemoteAddresByPath(string path, out string relativaPath)
        {
            relativaPath = gitService.GetLocationInRepository(path);
            return gitService.GetAddressByPath(path);
        }

        private string GetDefaultWorkingCopyPath()
        {
            var repoName = GetRepositoryName();
            return Path.Combine(GetDefaultWorkingCopy(), repoName);
        }

        /// <summary>
        /// Builds a folder name from the URI host and its non-empty path segments joined with dots;
        /// a host srv with path /team/board gives srv.team.board. Strings the Uri constructor
        /// rejects, such as relative paths, fall through the empty catch to the vault name.
        /// </summary>
        private string GetRepositoryName()
        {
            string path = GetRepositoryAddressOnly();
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    var uri = new Uri(path);
                    var workingCopyName = new StringBuilder();
                    workingCopyName.Append(uri.Host);

                    foreach (var segment in uri.Segments)
                    {
                        var sourcePart = segment.Trim('\\');
                        sourcePart = sourcePart.Trim('/');
                        if (!string.IsNullOrWhiteSpace(sourcePart))
                        {
                            if (workingCopyName.Length > 0)
                            {
                                workingCopyName.Append(".");
                            }

                            workingCopyName.Append(sourcePart);
                        }
                    }

                    return workingCopyName.ToString();
                }
                catch
                {
                }
            }

            return GetName();
        }

        /// <summary>
        /// Only a non-empty choice is applied and persisted under RepositoryAddress, and the choice
        /// is returned as is, which is null after a cancel.
        /// </summary>
        private string ChooseAndSaveWorkingCopyPath()
        {
            var userInputPath = ChooseWorkingCopyPath();
            if (!string.IsNullOrEmpty(userInputPath))
            {
                SetDefaultWorkingCopy(userInputPath);
                settingsService.SaveWorkingCopyPath(RepositoryAddress, userInputPath);
            }

            return userInputPath;
        }
    }
}
