/*
 * Editor view that pairs a history document with a new editor form built for it and exposes that
 * form's browser view model. Beyond the base services, it also reports support for the
 * drag-and-drop target service.
 */
using DXP;

namespace ProjectHistory.Hosting
{
    internal class ProjectHistoryServerDocumentView : ServerDocumentEditorView
    {
        public ProjectHistoryServerDocumentView(string argViewName, ProjectHistoryServerDocument argOwnerDocument)
            : base(new ProjectHistoryServerEditorForm(argOwnerDocument), argViewName, argOwnerDocument)
        {
        }

        public ProjectHistoryServerDocument Document => (ProjectHistoryServerDocument) OwnerDocument;

        public BrowserViewModel BrowserViewModel => ((ProjectHistoryServerEditorForm) Frm).BrowserViewModel;

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == "DragDropTarget" || base.SupportsServiceImpl(argServiceName);
        }
    }
}
