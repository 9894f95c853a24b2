/*
 * An internal document editor that instantiates templates and loads document data. It also exposes
 * the internal editors for the stack-up, layer stack, layers, via spans, drill spans, impedance
 * profiles and transmission lines, plus a board editor.
 */
using Melnotro.LayerStackManager.Implementation.Editors;

namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupDocumentEditorInternal : IStackupDocumentEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
        IStackupDocumentData InstantiateDocumentTemplate(IStackupDocumentData templateDocument);

        /// <summary>
        /// isNewDocument defaults to false and the source defaults to UserEdit. Loads that come
        /// from a template, an external update or a preset change must therefore pass the source
        /// explicitly.
        /// </summary>
        void LoadDocumentData(IStackupDocumentData stackupDocument, bool isNewDocument = false, 
            UpdateDocumentSource updateDocumentSource = UpdateDocumentSource.UserEdit);
        
        IStackupEditorInternal StackupEditor { get; }
        ILayerStackEditorInternal StackEditor { get; }
        ILayerEditorInternal LayerEditor { get; }
        IViaSpanEditorInternal ViaSpanEditor { get; }
        IDrillSpanEditorInternal DrillSpanEditor { get; }
        IImpedanceProfileEditorInternal ImpedanceProfileEditor { get; }
        ITransmissionLineEditorInternal TransmissionLineEditor { get; }
        /// <summary>
        /// This is the public IBoardEditor, while IStackupDocumentServicesProvider exposes the
        /// board editor as IBoardEditorInternal.
        /// </summary>
        IBoardEditor BoardEditor { get; }
    }
}
