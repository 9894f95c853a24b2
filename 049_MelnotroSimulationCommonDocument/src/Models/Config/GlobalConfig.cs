/*
 * Finds, creates and edits a project's simulation configuration, which is held in an XML config
 * document next to the project file. Most public methods first record the given schematic as the
 * last one used for its project, in a static dictionary. GetCurrentSchDocument later reads that
 * dictionary back, or loads a schematic from the data repository when the project has no entry
 * yet. Config documents are looked up through the client by path; when one is missing, it is added
 * to the project as a source document and opened with the "SimCfg" kind. Document entries in a
 * ProjectConfig are matched by id without regard to case, and each entry holds named results
 * beside the project-level results.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using RT_ClientServerInterface;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.IO;
using SCHInterfaces;
using Melnotro.Simulation.Common.DocumentViews;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    public static class GlobalConfig
    {
        private const string ConfigSubfolderName = "Simulation";
        private const string ProjectConfigFilename = "project_sim_config";
        private const string FreeDocumentsConfigFilename = "free_documents_sim_config";
        private const string ConfigExtension = ".simcfg";

        /// <summary>
        /// Maps each project to the schematic document most recently passed in for it. It is
        /// written by SetLastUsedSchDocument and by the fallback in GetCurrentSchDocument.
        /// </summary>
        private static Dictionary<IProject, ISchDocument> lastUsedSchDocument = new Dictionary<IProject, ISchDocument>();

        public static ISchDocument GetCurrentSchDocument(IServerDocument serverDocument)
        {
            // A null serverDocument passes a null file name on. Any result that is not an IProject
            // ends the lookup with null.
            IProject project = DXP.Utils.GetProjectOfDocument(serverDocument?.GetFileName()) as IProject;
            if (project == null)
                return null;

            if (!lastUsedSchDocument.ContainsKey(project))
            {
                // Fallback when nothing has been recorded for this project: take the repository's
                // schematic and load it if needed.
                IDocument document = DataRepository.GetSchematicDocument();
                if (document == null)
                    return null;
                
                if (!document.DM_DocumentIsLoaded())
                    document.DM_LoadDocument();

                // The data model resolves the document id to its interface object. The object is
                // cached only when it is an ISheet, so other kinds leave the dictionary unchanged.
                project.DM_DataModel().SupportsDocumentInterface(document.DM_DocumentID(), out var obj);
                if (obj is ISheet schDoc)
                    lastUsedSchDocument.Add(project, (ISchDocument)schDoc);
            }

            // Checked again because the fallback above may have added nothing.
            if (!lastUsedSchDocument.ContainsKey(project))
                return null;

            return lastUsedSchDocument[project];
        }

        public static ProjectConfig GetOrCreateProjectConfig(ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);
            
            // If no config document is open at the config path, one is created. If both steps give
            // null (for example, when no project is found and the path is null), a new
            // ProjectConfig is returned that is not tied to any config document.
            XmlConfigDocument configDocument = GetConfigDocument(schDocument) ?? CreateConfigDocument(schDocument);
            return configDocument?.Config ?? new ProjectConfig();
        }

        public static void SetProjectConfigModified(ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);

            // Only marks a config document that is already open. Unlike GetOrCreateProjectConfig,
            // it never creates one, so nothing happens when none is found.
            XmlConfigDocument configDocument = GetConfigDocument(schDocument);
            configDocument?.NotifyModified();
        }

        public static void UpdateDocumentList(ProjectConfig projectConfig, ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);

            List<IDocument> projectDocumentList = GetProjectDocumentList(schDocument);
            List<DocumentConfig> configDocumentList = projectConfig.Documents;

            // Runs backwards so that removing an entry does not shift indexes still to be visited.
            // Entries whose id matches no current project document are dropped. For example, with
            // ids [A, B, C] and project documents [A, C], B is removed.
            for (int i = configDocumentList.Count - 1; i >= 0; i--)
            {
                if (projectDocumentList.Find(x => string.Equals(x.DM_DocumentID(), configDocumentList[i].Id, StringComparison.OrdinalIgnoreCase)) == null)
                {
                    configDocumentList.Remove(configDocumentList[i]);
                }
            }

            // Adds an entry for each new document and refreshes the name of each existing one, so
            // a renamed file keeps its results under its id. The name drops the directory:
            // "C:\Work\Amp.SchDoc" becomes "Amp.SchDoc".
            foreach (IDocument document in projectDocumentList)
            {
                string name = Path.GetFileName(document?.DM_FileName());
                string id = document?.DM_DocumentID();

                DocumentConfig docConfig = GetDocumentConfig(projectConfig, id);
                if (docConfig == null)
                {
                    configDocumentList.Add(new DocumentConfig { Name = name, Id = id });
                }
                else
                {
                    docConfig.Name = name;
                }
            }
        }

        public static void AddResultToDocument(ProjectConfig projectConfig, ISchDocument schDocument, ResultConfig result)
        {
            SetLastUsedSchDocument(schDocument);
            
            // The document entry is matched by the schematic's unique id. When there is no entry,
            // the result is not added anywhere.
            GetDocumentConfig(projectConfig, schDocument)?.Results.Add(result);
        }

        public static void AddResultToProject(ProjectConfig projectConfig, ResultConfig result)
        {
            projectConfig?.Results.Add(result);
        }

        public static ResultConfig GetDocumentResultConfig(ProjectConfig projectConfig, ISchDocument schDocument, string resultName)
        {
            SetLastUsedSchDocument(schDocument);
            return GetResultByName(GetDocumentConfig(projectConfig, schDocument), resultName);
        }

        public static ResultConfig GetProjectResultConfig(ProjectConfig projectConfig, string resultName)
        {
            return projectConfig?.Results.Find(x => string.Equals(x.Name, resultName, StringComparison.OrdinalIgnoreCase));
        }

        public static ResultConfig GetResultConfig(ProjectConfig projectConfig, ISchDocument schDocument, string resultName, DataSource dataSource)
        {
            SetLastUsedSchDocument(schDocument);

            // Document results come from this schematic's entry. Any other data source reads the
            // project-level result list.
            if (dataSource == DataSource.Document)
            {
                return GetDocumentResultConfig(projectConfig, schDocument, resultName);
            }

            return GetProjectResultConfig(projectConfig, resultName);
        }

        public static DocumentConfig GetDocumentConfig(ProjectConfig projectConfig, ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);
            return GetDocumentConfig(projectConfig, schDocument?.GetState_UniqueId());
        }

        private static DocumentConfig GetDocumentConfig(ProjectConfig projectConfig, string documentId)
        {
            return projectConfig?.Documents.Find(x => string.Equals(x.Id, documentId, StringComparison.OrdinalIgnoreCase));
        }

        private static ResultConfig GetResultByName(DocumentConfig documentConfig, string resultName)
        {
            return documentConfig?.Results.Find(x => string.Equals(x.Name, resultName, StringComparison.OrdinalIgnoreCase));
        }

        private static List<IDocument> GetProjectDocumentList(ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);

            List<IDocument> projectDocumentList = new List<IDocument>();

            if (GetProject(schDocument) == null)
                return projectDocumentList;

            // The list starts with the workspace document at the schematic's identifier path,
            // followed by that document's siblings from the repository.
            IDocument schDocument2 = (DXP.GlobalVars.DXPWorkSpace as IWorkspace)?.DM_GetDocumentFromPath(schDocument.GetState_IdentifierString());
            projectDocumentList.Add(schDocument2);

            foreach (IDocument sibling in DataRepository.GetSiblings(schDocument2))
            {
                projectDocumentList.Add(sibling);
            }

            return projectDocumentList;
        }

        private static IProject GetProject(ISchDocument schDocument)
        {
            if (schDocument == null)
                return null;

            IProject project;
            // A loaded schematic finds its project from its document name. Otherwise the
            // workspace's focused project is used.
            if (schDocument.GetState_SuccessfullyLoaded())
            {
                project = DXP.Utils.GetProjectOfDocument(schDocument.GetState_DocumentName()) as IProject;
            }
            else
            {
                project = DXP.GlobalVars.DXPWorkSpace.DM_FocusedProject() as IProject;
            }

            return project;
        }

        private static void SetLastUsedSchDocument(ISchDocument schDocument)
        {
            var project = GetProject(schDocument);
            if (project == null)
                return;

            // Adds or overwrites, so the latest call for a project wins.
            if (!lastUsedSchDocument.ContainsKey(project))
            {
                lastUsedSchDocument.Add(project, schDocument);
            }
            else
            {
                lastUsedSchDocument[project] = schDocument;
            }
        }

        private static XmlConfigDocument GetConfigDocument(ISchDocument schDocument)
        {
            string configPath = GetConfigPath(schDocument);
            // Gives null when no document is open at that path or when it is not an
            // XmlConfigDocument.
            return DXP.GlobalVars.Client.GetDocumentByPath(configPath) as XmlConfigDocument;
        }

        private static XmlConfigDocument CreateConfigDocument(ISchDocument schDocument)
        {
            string configPath = GetConfigPath(schDocument);

            // Registers the config path as a project source document before opening it, so the
            // config file becomes part of the project.
            GetProject(schDocument)?.DM_AddSourceDocument(configPath);

            return DXP.GlobalVars.Client.OpenDocument("SimCfg", configPath) as XmlConfigDocument;
        }

        private static string GetConfigPath(ISchDocument schDocument)
        {
            SetLastUsedSchDocument(schDocument);

            IProject project = GetProject(schDocument);
            if (project == null)
                return null;

            string directory = Path.GetDirectoryName(project.DM_ProjectFullPath());

            // Regular projects keep the config in a "Simulation" subfolder, created on demand. A
            // project at C:\Work\Amp.PrjPcb gives C:\Work\Simulation\project_sim_config.simcfg.
            // The free documents project uses free_documents_sim_config.simcfg directly in its own
            // directory.
            if (project != DXP.GlobalVars.DXPWorkSpace.DM_FreeDocumentsProject() as IProject)
            {
                string configSubfolder = directory + "\\" + ConfigSubfolderName;

                if (!Directory.Exists(configSubfolder))
                    Directory.CreateDirectory(configSubfolder);

                return configSubfolder + "\\" + ProjectConfigFilename + ConfigExtension;
            }
            else
            {
                return directory + "\\" + FreeDocumentsConfigFilename + ConfigExtension;
            }
        }
    }
}
