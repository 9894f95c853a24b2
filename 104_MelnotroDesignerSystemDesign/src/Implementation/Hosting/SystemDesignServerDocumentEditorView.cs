/*
 * An editor view that wraps the drawing UI's host form and exposes the UI and its actions. When
 * the view gets focus, the base focus runs first, and then the UI is told that its document was
 * activated.
 */
using System.Runtime.InteropServices;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using RT_ClientServerInterface;
using DXP;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class SystemDesignServerDocumentEditorView : ServerDocumentEditorView
    {
        public IDrawingDocumentUI UI { get; }

        public IDrawingDocumentActions Actions => UI.Actions;

        public SystemDesignServerDocumentEditorView(IDrawingDocumentUI ui, string argViewName, IServerDocument argOwnerDocument) : base(ui.DxpServerForm, argViewName, argOwnerDocument)
        {
            UI = ui;
        }

        public override void SetFocus()
        {
            base.SetFocus();
            UI.OnDocumentActivated();
        }
    }
}
