using DXP;
using ProjectPropertiesSpace;

namespace MelnotroBomSpace
{
    using EDP = RT_Workspace;
    /// <summary>
    /// The project focused in the workspace, with its focused document and its parameters as
    /// project properties.
    /// </summary>
    class ActiveProject
    {
        private EDP.IProject project;
        private EDP.IDocument active_document;
        private string project_full_path;
        private bool is_free_documents;

        public EDP.IProject Project { get { return project; } }

        public EDP.IDocument ActiveServerDocument { get { return active_document; } }

        public string PrjectFullPath { get { return project_full_path; } }

        /// <summary>
        /// The focused "project" is the workspace's free documents, not a real project.
        /// </summary>
        public bool isFreeDocuments { get { return is_free_documents; } }

        /// <summary>
        /// Read anew on each call, so notes written as parameters are seen.
        /// </summary>
        public ProjectProperties Properties
        {
            get
            {
                string[,] properties = new string[project.DM_ParameterCount(), 2];
                for (int i = 0; i < project.DM_ParameterCount(); i++)
                {
                    properties[i, 0] = project.DM_Parameters(i).DM_Name();
                    properties[i, 1] = project.DM_Parameters(i).DM_Value();
                }
                return new ProjectProperties(properties);
            }
        }

        public ActiveProject()
        {
            var workspace = GlobalVars.DXPWorkSpace;
            var focused_project = workspace.DM_FocusedProject();
            is_free_documents = focused_project == workspace.DM_FreeDocumentsProject();
            project = focused_project as EDP.IProject;
            project_full_path = focused_project.DM_ProjectFullPath();
            active_document = workspace.DM_FocusedDocument() as EDP.IDocument;
        }
    }
}
