/*
 * Finds a document in a project by its full path and cross-probes to the first of its components
 * that matches a predicate. The abstract base class provides the workspace lookup and document
 * opening, and subclasses supply TryNavigate. The schematic handle first compiles the project if
 * it needs it, then scans the document's components, opens the document and cross-probes the first
 * match. If no component matches, the document is still opened but false is returned.
 */
using System.Linq;
using Melnotro.Edp.Classes;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    public abstract class CrossProbeHandle
    {
        /// <summary>
        /// Fetched from the global client on every access rather than cached.
        /// </summary>
        protected static RT_Workspace.IWorkspace Workspace => (RT_Workspace.IWorkspace)DXP.GlobalVars.Client.GetDXPWorkspace();

        protected static void OpenDocument(RT_Workspace.IDocument document)
        {
            Workspace.DM_OpenProject(document.DM_FullPath(), true);
        }

        public void NavigateIfAvailable()
        {
            TryNavigate();
        }

        /// <summary>
        /// Return true if document with Document.FullName as in constructor is found in project and has a component
        /// targeted by componentPredicate constructor argument. Also navigates user to that document and component.
        /// </summary>
        public abstract bool TryNavigate();
    }

    public class SchematicCrossProbeHandle : CrossProbeHandle
    {
        private readonly RT_Workspace.IProject project;
        private readonly string documentFullPath;
        private readonly System.Predicate<RT_Workspace.IComponent> componentPredicate;

        public SchematicCrossProbeHandle(RT_Workspace.IProject project, string documentFullPath, System.Predicate<RT_Workspace.IComponent> componentPredicate)
        {
            this.project = project;
            this.documentFullPath = documentFullPath;
            this.componentPredicate = componentPredicate;
        }

        public override bool TryNavigate()
        {
            // Paths are compared as exact strings; if no document matches, nothing is opened.
            var document = project.GetLogicalDocuments().FirstOrDefault(d => d.DM_FullPath() == documentFullPath);
            if (document == null)
                return false;

            // Compiles the project when it needs it, before the document's components are
            // enumerated.
            if (project.DM_NeedsCompile())
                project.DM_Compile();

            foreach (var component in document.GetComponents())
            {
                if (componentPredicate(component))
                {
                    // The document is opened before the cross-probe, and only the first matching
                    // component is probed.
                    OpenDocument(document);
                    component.DM_DoCrossProbe();
                    return true;
                }
            }

            // The document is opened even without a match, but the caller still gets false.
            OpenDocument(document);
            return false;
        }
    }
}
