/*
 * Concrete LSM server document. It creates its stackup document through the layer stack manager
 * component, with an integration services provider built from that component and this document's
 * file name. It is shown in an LsmDocumentEditorView whose name is the document kind followed by
 * "View".
 */
using Melnotro.LayerStackManager.Services;
using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public class LsmDocument : LsmDocumentBase
	{
		public LsmDocument(IServerModule argServerModule, string argKind, string argFileName)
            : base(argServerModule, argKind, argFileName)
        {
        }

        protected override IStackupDocumentInternal CreateStackupDocument()
        {
            // The as-cast gives null when the created document does not implement
            // IStackupDocumentInternal.
            return LsmComponent.CreateStackupDocument(
                new DxpStackupIntegrationServicesProvider(LsmComponent, GetFileName())) as IStackupDocumentInternal;
        }

        protected override LsmDocumentEditorViewBase CreateView(LsmDocumentEditorForm form)
        {
            return new LsmDocumentEditorView(form, GetKind() + "View", this);
        }
	}
}
