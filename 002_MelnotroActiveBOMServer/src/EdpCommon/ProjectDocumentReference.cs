/*
 * Tracks one project document of a given kind, chosen by file name. It re-resolves the document
 * against the project's logical documents whenever the name is set or a caller signals a possible
 * change. Changed is raised whenever the resolved document differs.
 */
using RT_Workspace;
using System.Linq;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.Edp.Classes;
using Extensions = Melnotro.ActiveBOM.Server.Common.Extensions;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    /// <summary>
    /// Wraps EDP document references such as PanelPCB shown in ActiveBom properties panel.
    /// Allows users to select a document of specific type from combo box.
    /// </summary>
    public class ProjectDocumentReference
    {
        private readonly System.Func<IProject> getProject;
        private IDocument document;
        private string docFileName;

        public ProjectDocumentReference(
            System.Func<IProject> projectProvider, 
            string docKind,
            bool anyOfTypeIfNoSpecificFound = false)
        {
            getProject = projectProvider;
            DocKind = docKind;
            AnyOfTypeIfNoSpecificFound = anyOfTypeIfNoSpecificFound;
        }

        public IProject Project
        {
            // The provider is evaluated on every access, and a null project makes resolution
            // return null.
            get { return getProject(); }
        }

        public string DocKind { get; }
        public bool AnyOfTypeIfNoSpecificFound { get; }

        public string DocFileName
        {
            get { return docFileName; }
            set
            {
                docFileName = value;
                // Setting a name re-resolves the document right away.
                NotifyCouldChange();
            }
        }

        public IDocument Document
        {
            get { return document; }
            set
            {
                // Only a different reference updates the name and raises Changed. The name is
                // taken from the document, or set to null when cleared, without another lookup.
                if (value == document)
                    return;
                document = value;
                docFileName = value?.DM_FileName();
                OnChanged();
            }
        }

        public event System.EventHandler Changed;

        public void NotifyCouldChange()
        {
            Document = FindDocument();
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, System.EventArgs.Empty);
        }

        private IDocument FindDocument()
        {
            if (Project == null)
                return null;
            var pcbDocs = Project.LogicalDocuments().Where(d => d.DM_DocumentKind() == DocKind).ToList();

            // Example with kind PCB, boards A and B, and name C: exact is null. Without the
            // fallback Document becomes null. With it Document becomes A, and DocFileName is
            // rewritten to A's file name.
            IDocument exact = string.IsNullOrEmpty(DocFileName)
                ? null
                : pcbDocs.FirstOrDefault(d => d.DM_FileName() == DocFileName);
            if (!AnyOfTypeIfNoSpecificFound)
                return exact;
            return exact ?? pcbDocs.FirstOrDefault();
        }
    }
}
