/*
 * Editor view that pairs the document with a new ComponentSyncServerEditForm and exposes the
 * form's MainViewModel, which lives in the hosted WPF view's DataContext. SetFocus gives the form
 * focus only when it does not already have it.
 */
using DXP;
using RT_ClientServerInterface;

namespace ComponentSync.Server.ServerDocument
{
    public class ComponentSyncServerDocumentView : ServerDocumentEditorView
    {
        public ComponentSyncServerDocument Document { get; }

        public ComponentSyncServerDocumentView(string viewName, ComponentSyncServerDocument document)
            : base(new ComponentSyncServerEditForm(), viewName, document)
        {
            Document = document;
        }

        public ComponentSync.Server.ViewModels.MainViewModel MainViewModel
        {
            get { return ((ComponentSyncServerEditForm)Frm).MainViewModel; }
            set { ((ComponentSyncServerEditForm)Frm).MainViewModel = value; }
        }

        public override void SetFocus()
        {
            if (!Frm.Focused)
            {
                Frm.Focus();
            }
        }
    }
}
