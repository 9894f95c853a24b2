/*
 * Wraps the EDP workspace API with lookup, compile and save helpers. Projects and documents are
 * found by path through the shared Workspace, and a project that is not already loaded is opened
 * on demand. Compile and both Save overloads remember the focused project first and restore it in
 * a finally block, so callers keep their focus even when the call throws. Saves focus or show the
 * target and send the WorkspaceManager SaveObject command with ModifiedOnly=True.
 */
using Melnotro.Designer.SystemDesign.External.Dxp;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using RT_ClientServerInterface;
using RT_Workspace;
using rt_basic;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.External.Edp
{
    /// <summary>Helper class that simplifies working with EDP objects.</summary>
    internal static class EdpHelper
    {
        /// <summary>
        /// Casts the DXP workspace to the EDP interface; every lookup in this class goes through
        /// it.
        /// </summary>
        internal static IWorkspace Workspace => (IWorkspace)DxpHelper.Workspace;

        /// <summary>Gets the enumerable collection of projects in the workspace.</summary>
        /// <param name="workspace">The EDP workspace.</param>
        /// <returns>Enumerable collection of IProject.</returns>
        internal static IEnumerable<IProject> Projects(this IWorkspace workspace)
        {
            // Yields projects lazily by index, reading the count once before the loop.
            var count = workspace.DM_ProjectCount();
            for (var i = 0; i < count; i++)
            {
                yield return workspace.DM_Projects(i);
            }
        }

        /// <summary>
        /// Returns the already loaded project for the path, otherwise asks the workspace to open
        /// it.
        /// </summary>
        internal static IProject GetProjectByFileName(string projectFileName)
        {
            var edpProject = Workspace.DM_GetProjectFromPath(projectFileName);
            if (edpProject == null)
            {
                edpProject = Workspace.DM_OpenProject(projectFileName, false);
            }
            return edpProject;
        }

        internal static IProject GetSourceProject(ExternalDataSource externalDataSource, string basePath)
        {
            // The data source's SourceProject is combined with basePath through
            // PathHelper.GetAbsolutePath before the lookup.
            return GetProjectByFileName(PathHelper.GetAbsolutePath(basePath, externalDataSource.SourceProject));
        }

        internal static IProject GetProjectByDocumentFileName(string documentFileName)
        {
            var document = GetEdpDocumentByFileName(documentFileName);
            // Null when the file name is empty or no document is found for it.
            return document?.DM_Project();
        }

        internal static IProject GetProject(this IServerDocument serverDocument)
        {
            if (serverDocument == null) return null;
            return GetProjectByDocumentFileName(serverDocument.GetFileName());
        }

        /// <summary>Compiles the project if it needs compilation.</summary>
        /// <param name="project">The project.</param>
        internal static void Compile(this IProject project)
        {
            // Returns early when the project needs no compile, so focus is not touched at all.
            if (!project.DM_NeedsCompile())
            {
                return;
            }
            // Captured so the finally block can restore it after the compile.
            var currentProject = Workspace.DM_FocusedProject();
            try
            {
                // With the cross-probing, when cache already contains document that was cross probed, 
                // subsequent compile will not work with new document view, only after violations are cleared
                project.DM_ClearViolations();
                project.DM_Compile();
            }
            finally
            {
                currentProject?.DM_SetAsCurrentProject();
            }
        }

        internal static bool Save(this IProject project)
        {
            var currentProject = Workspace.DM_FocusedProject();
            try
            {
                // SaveObject acts on the focused project, so this project is made current before
                // the command is sent. The return value is the command's result.
                project.DM_SetAsCurrentProject();
                return DxpHelper.SendCommandToModule("WorkspaceManager", "SaveObject",
                    "ObjectKind=FocusedProject|SaveMode=Standard|ModifiedOnly=True");
            }
            finally
            {
                currentProject?.DM_SetAsCurrentProject();
            }
        }

        /// <summary>
        /// The project object must also implement IDXPProject; otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetParameter(this IProject project, string name, string value)
        {
            ((IDXPProject)project).DM_SetParameter(name, value);
        }

        internal static void AddSourceDocument(this IProject project, string fileName)
        {
            project.DM_AddSourceDocument(fileName);
        }

        internal static void RemoveSourceDocument(this IProject project, string fileName)
        {
            project.DM_RemoveSourceDocument(fileName);
        }

        internal static void AddSubManagedProject(this IProject project,
            string projectGuid, string revisionGuid, string localPath)
        {
            project.DM_AddSubManagedProject(projectGuid, revisionGuid, localPath);
        }

        internal static void RemoveSubManagedProject(this IProject project,
            string projectGuid, string revisionGuid, string localPath)
        {
            project.DM_RemoveSubManagedProject(projectGuid, revisionGuid, localPath);
        }

        internal static bool SelectManagedProject(out string managedProjectGuid, out string managedProjectName,
           out string managedProjectType, out IInterfaceList assemblyRevisions)
        {
            return Workspace.DM_SelectManagedProject(out managedProjectGuid, out managedProjectName,
                out managedProjectType, out assemblyRevisions);
        }

        internal static bool CheckoutManagedProject(string managedProjectGuid, string assemblyRevisionGuid, out string managedProjectPath)
        {
            return Workspace.DM_CheckoutManagedProject(managedProjectGuid, assemblyRevisionGuid, out managedProjectPath);
        }

        internal static IDocument GetEdpDocumentByFileName(string fileName)
        {
            // A null or empty name returns null without querying the workspace.
            if (!string.IsNullOrEmpty(fileName))
            {
                return Workspace.DM_GetDocumentFromPath(fileName);
            }
            return null;
        }

        internal static void CompileDocument(string documentFileName)
        {
            // Does nothing when no document is found for the name.
            var document = GetEdpDocumentByFileName(documentFileName);
            document?.DM_Compile();
        }

        internal static void UpdateDocumentModifiedDate(string documentFileName)
        {
            var document = GetEdpDocumentByFileName(documentFileName);
            document?.DM_UpdateDateModified();
        }

        internal static IServerDocument GetServerDocument(this IDocument document)
        {
            var fullPath = document.DM_FullPath();
            // Finds the client-side server document by the EDP document's full path.
            return DxpHelper.Client.GetDocumentByPath(fullPath);
        }

        internal static void Show(this IDocument document)
        {
            var serverDocument = document.GetServerDocument();
            DxpHelper.Client.ShowDocument(serverDocument);
        }

        internal static bool Save(this IDocument document)
        {
            var currentProject = Workspace.DM_FocusedProject();
            try
            {
                // The document is shown before the command, which targets the focused document.
                document.Show();
                return DxpHelper.SendCommandToModule("WorkspaceManager", "SaveObject",
                    "ObjectKind=FocusedDocument|SaveMode=Standard|ModifiedOnly=True");
            }
            finally
            {
                currentProject?.DM_SetAsCurrentProject();
            }
        }
    }
}
