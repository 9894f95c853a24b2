using System;
using Melnotro.ActiveBOM.Server.Views;
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server
{
    /// <summary>
    /// The editor view of an Active BOM document: the form hosting the document's view. GettingVisible
    /// tells when the form comes to be shown.
    /// </summary>
    public class ActiveBomServerDocumentView : DXP.ServerDocumentEditorView
    {
        public ActiveBomServerDocumentView(string viewName, ActiveBomServerDocument document)
            : base(new ActiveBomForm(document.Bom), viewName, document)
        {
            Frm.VisibleChanged += (sender, e) =>
            {
                if (Frm.Visible)
                    GettingVisible?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler GettingVisible;

        public MainDocumentView MainDocumentView => ((ActiveBomForm)Frm).DocumentView;

        public bool IsVisible => Frm.Visible;
    }
}
