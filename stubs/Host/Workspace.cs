// Stand-in for the CAD host: the workspace with the projects and documents named on the command line, and its Messages panel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RT_ClientServerInterface;

namespace Melnotro.HostStandIn
{
    public partial class WorkspaceDocument : IDXPDocument
    {
        private readonly string path;
        private readonly WorkspaceProject project;
        private readonly HostClient client;

        public WorkspaceDocument(string path, WorkspaceProject project, HostClient client)
        {
            this.path = path;
            this.project = project;
            this.client = client;
        }

        public string DM_FullPath()
        {
            return path;
        }

        public IDXPProject DM_Project()
        {
            return project;
        }

        public string DM_DocumentKind()
        {
            return client.GetDocumentKindFromDocumentPath(path);
        }
    }

    /// <summary>
    /// A project read from a project file ("[DocumentN]" sections with "DocumentPath=", paths
    /// relative to the project's folder, as a .PrjPcb has them, and "DocumentUniqueId="; a managed
    /// project's "[Project]" section has "ManagedProjectGUID=" and "VaultGUID=") or from a folder.
    /// </summary>
    public partial class WorkspaceProject : IDXPProject
    {
        private readonly HostClient client;
        private readonly string fullPath;
        private readonly List<WorkspaceDocument> documents = new List<WorkspaceDocument>();
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string outputPath = string.Empty;
        private RT_VcsInterfaces.IVcsProject vcsProject;

        public WorkspaceProject(HostClient client, string fullPath)
        {
            this.client = client;
            this.fullPath = fullPath;
        }

        public static WorkspaceProject Load(HostClient client, string path)
        {
            var full = Path.GetFullPath(path);
            var project = new WorkspaceProject(client, full);
            if (Directory.Exists(full))
            {
                foreach (var documentFile in Directory.GetFiles(full).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    project.DM_AddSourceDocument(documentFile);
                }
                return project;
            }

            var file = new IniFile(full);
            var folder = Path.GetDirectoryName(full);
            foreach (var section in file.SectionNames.Where(s => s.StartsWith("Document", StringComparison.OrdinalIgnoreCase)))
            {
                string documentPath;
                if (file.TryGet(section, "DocumentPath", out documentPath) && documentPath.Length > 0)
                {
                    project.DM_AddSourceDocument(Path.GetFullPath(Path.Combine(folder, documentPath.Replace('\\', Path.DirectorySeparatorChar))));
                    file.TryGet(section, "DocumentUniqueId", out project.documents.Last().UniqueId);
                }
            }
            file.TryGet("Project", "ManagedProjectGUID", out project.managedProjectGuid);
            file.TryGet("Project", "VaultGUID", out project.vaultGuid);
            string output;
            if (file.TryGet("OutputPaths", "OutputPath0", out output))
            {
                project.outputPath = Path.GetFullPath(Path.Combine(folder, output.Replace('\\', Path.DirectorySeparatorChar)));
            }
            return project;
        }

        public void DM_AddControlPanel(string argFileName)
        {
        }

        public void DM_AddSourceDocument(string argNewFile)
        {
            if (DM_GetDocumentFromPath(argNewFile) == null)
            {
                documents.Add(new WorkspaceDocument(argNewFile, this, client));
            }
        }

        public int DM_GeneratedDocumentCount()
        {
            return 0;
        }

        public IDXPDocument DM_GeneratedDocuments(int argIndex)
        {
            throw new ArgumentOutOfRangeException(nameof(argIndex));
        }

        public IDXPDocument DM_GetDocumentFromPath(string argFileName)
        {
            return documents.FirstOrDefault(d => string.Equals(d.DM_FullPath(), argFileName, StringComparison.OrdinalIgnoreCase));
        }

        public RT_VcsInterfaces.IVcsProject DM_GetVCSProject()
        {
            return vcsProject;
        }

        public int DM_LogicalDocumentCount()
        {
            return documents.Count;
        }

        public IDXPDocument DM_LogicalDocuments(int argIndex)
        {
            return documents[argIndex];
        }

        public int DM_OwnedProjectCount()
        {
            return 0;
        }

        public IDXPProject DM_OwnedProjects(int argI)
        {
            throw new ArgumentOutOfRangeException(nameof(argI));
        }

        public string DM_ProjectFullPath()
        {
            return fullPath;
        }

        public void DM_RemoveSourceDocument(string argOldFile)
        {
            documents.RemoveAll(d => string.Equals(d.DM_FullPath(), argOldFile, StringComparison.OrdinalIgnoreCase));
        }

        public void DM_SetParameter(string argName, string argValue)
        {
            parameters[argName] = argValue;
        }

        public void DM_SetVCSProject(RT_VcsInterfaces.IVcsProject argVcsProject)
        {
            vcsProject = argVcsProject;
        }

        public object DM_DataModel()
        {
            return null;
        }

        public string DM_GetOutputPath()
        {
            return outputPath;
        }

        public string DM_ManagedProjectGUID()
        {
            return managedProjectGuid ?? string.Empty;
        }

        public void DM_RefreshInWorkspaceForm()
        {
        }

        public string DM_VaultHRID()
        {
            return string.Empty;
        }

        /// <summary>
        /// A project of the stand-in is never a managed project, so it is fully writable.
        /// </summary>
        public TWriteAccessState DM_WriteAccessState()
        {
            return TWriteAccessState.WriteAccessFull;
        }

        /// <summary>
        /// The focused project is the active one.
        /// </summary>
        public bool DM_IsActive()
        {
            return client.Workspace.DM_FocusedProject() == this;
        }

        public bool DM_IsSharedWithMe()
        {
            return false;
        }

        public string DM_VaultGUID()
        {
            return vaultGuid ?? string.Empty;
        }
    }

    /// <summary>
    /// File ownership settings from section [Workspace] of the options file (off by default).
    /// </summary>
    public partial class WorkspacePreferences : IDXPWorkspacePreferences
    {
        private readonly IniFile options;

        public WorkspacePreferences(IniFile options)
        {
            this.options = options;
        }

        public TFileOwnershipWarningLevel GetFileOwnership_WarningLevelSave()
        {
            return Level("FileOwnershipWarningLevelSave");
        }

        public TFileOwnershipWarningLevel GetFileOwnership_WarningLevelOpen()
        {
            return Level("FileOwnershipWarningLevelOpen");
        }

        public bool GetFileOwnership_Enabled()
        {
            return new OptionsReader(options, string.Empty).ReadBoolean("Workspace", "FileOwnership", false);
        }

        public bool GetFileOwnership_EnabledOutputDirectory()
        {
            return new OptionsReader(options, string.Empty).ReadBoolean("Workspace", "FileOwnershipOutputDirectory", false);
        }

        private TFileOwnershipWarningLevel Level(string name)
        {
            TFileOwnershipWarningLevel level;
            var text = new OptionsReader(options, string.Empty).ReadString("Workspace", name, null);
            return Enum.TryParse(text, true, out level) ? level : TFileOwnershipWarningLevel.WARNING_NONE;
        }
    }

    /// <summary>
    /// The Messages panel: every message is written to the output.
    /// </summary>
    public class MessagesManager : IDXPMessagesManager
    {
        private readonly HostClient client;

        public MessagesManager(HostClient client)
        {
            this.client = client;
        }

        private class ItemDetails : IDXPMessageItemDetails, IDXPMessageSubItem
        {
            private readonly List<ItemDetails> items = new List<ItemDetails>();

            public IDXPMessageSubItem GetRootItem()
            {
                return this;
            }

            public void AddSubItem(string argDescription, int argValue1, string argEmpty, string argEmpty_)
            {
                items.Add(new ItemDetails());
            }

            public IDXPMessageSubItem GetItem(int argValue0)
            {
                return items[argValue0];
            }
        }

        public void AddMessage(string argValue0, string argMessage, string argSource, string argValue3, string argValue4, string argValue5, int argValue6, bool argValue7, string argValue8, string argValue9)
        {
            client.Report("message", argValue0 + ": " + argMessage + " (" + argSource + ", " + argValue3 + ")");
        }

        public void AddMessage2(string argIssueLevelOnError, string argDescription, string argSource, string argFileName, string argValue4, string argValue5, int argMessageClass, bool argValue7, string argEmpty, string argEmpty_, IDXPMessageItemDetails argDetails)
        {
            client.Report("message", argIssueLevelOnError + ": " + argDescription + " (" + argSource + ", " + argFileName + ")");
        }

        public void AddMessage3(string argMessage_Type, string argText, string argMessageSource, string argMessage_DocumentName, string argMessageCallbackProcess, string argMessage_CallbackParameters, object argMessageType_BitmapIndex, bool argValue7)
        {
            client.Report("message", argMessage_Type + ": " + argText + " (" + argMessageSource + ", " + argMessage_DocumentName + ")");
        }

        public void BeginUpdate()
        {
        }

        public void ClearMessages()
        {
        }

        public void ClearMessagesOfClass(string argMessageClass)
        {
        }

        public IDXPMessageItemDetails CreateMesssageItemDetails()
        {
            return new ItemDetails();
        }

        public void EndUpdate()
        {
        }
    }

    public class Workspace : IDXPWorkSpace
    {
        private readonly HostClient client;
        private readonly IniFile options;
        private readonly List<WorkspaceProject> projects = new List<WorkspaceProject>();
        private readonly WorkspaceProject freeDocuments;
        private readonly MessagesManager messages;
        private readonly LocalHistoryManager localHistory = new LocalHistoryManager();
        private int newDocumentCount;

        public Workspace(HostClient client, IniFile options)
        {
            this.client = client;
            this.options = options;
            freeDocuments = new WorkspaceProject(client, string.Empty);
            projects.Add(freeDocuments);
            messages = new MessagesManager(client);
        }

        /// <summary>The stand-in has no document editor to place into: it reports the placement asked for.</summary>
        public void DM_UseItemRevision(string argVaultGUID, string argItemGUID, string argItemRevisionGUID, string argParameters)
        {
            client.Report("place", "item revision " + argItemRevisionGUID + " of item " + argItemGUID + " (vault " + argVaultGUID + ") " + argParameters);
        }

        public WorkspaceProject AddProject(string path)
        {
            var project = WorkspaceProject.Load(client, path);
            projects.Add(project);
            return project;
        }

        public void AddFreeDocument(string path)
        {
            freeDocuments.DM_AddSourceDocument(Path.GetFullPath(path));
        }

        /// <summary>
        /// A new, empty file of the kind in the host's temporary folder; empty when the kind has
        /// no file extension known to the host.
        /// </summary>
        public string DM_CreateNewDocument(string argDocumentKind)
        {
            var extension = client.GetExtensionOfDocumentKind(argDocumentKind);
            if (extension == null)
            {
                return string.Empty;
            }
            var path = Path.Combine(client.TemporaryFolder, "New" + ++newDocumentCount + extension);
            File.WriteAllText(path, string.Empty);
            freeDocuments.DM_AddSourceDocument(path);
            return path;
        }

        public IDXPDocument DM_FocusedDocument()
        {
            var document = client.FocusedDocument;
            return document == null ? null : DM_GetDocumentFromPath(document.GetFileName());
        }

        /// <summary>
        /// The first project named on the command line.
        /// </summary>
        public IDXPProject DM_FocusedProject()
        {
            return projects.Count > 1 ? projects[1] : null;
        }

        public IDXPProject DM_FreeDocumentsProject()
        {
            return freeDocuments;
        }

        public IDXPDocument DM_GetDocumentFromPath(string argFile)
        {
            return projects.Select(p => p.DM_GetDocumentFromPath(argFile)).FirstOrDefault(d => d != null);
        }

        public IDXPProject DM_GetProjectFromPath(string argPath)
        {
            return projects.FirstOrDefault(p => string.Equals(p.DM_ProjectFullPath(), argPath, StringComparison.OrdinalIgnoreCase))
                ?? DM_GetDocumentFromPath(argPath)?.DM_Project();
        }

        public rt_basic.ILocalHistoryManager DM_LocalHistoryManager()
        {
            return localHistory;
        }

        public IDXPMessagesManager DM_MessagesManager()
        {
            return messages;
        }

        public IDXPWorkspacePreferences DM_Preferences()
        {
            return new WorkspacePreferences(options);
        }

        public int DM_ProjectCount()
        {
            return projects.Count;
        }

        public IDXPProject DM_Projects(int argI)
        {
            return projects[argI];
        }

        public void DM_ShowMessageView()
        {
        }

        public string DM_WorkspaceFileName()
        {
            return string.Empty;
        }
    }
}
