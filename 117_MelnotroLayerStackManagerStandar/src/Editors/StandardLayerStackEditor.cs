/*
 * Provides the standard stack-up layer-stack editor; all of its behavior comes from
 * LayerStackEditorBase, bound to the document passed at construction.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Services;
namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardLayerStackEditor : LayerStackEditorBase
    {
        public StandardLayerStackEditor(IStackupDocumentInternal document) : base(document)
        {
        }
    }
}
