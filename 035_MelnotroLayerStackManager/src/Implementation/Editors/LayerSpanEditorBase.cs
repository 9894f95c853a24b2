/*
 * Abstract base for layer span editors that only passes the stackup document to
 * StackupEntityEditorBase.
 */
using Melnotro.Data.Dimensional;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public abstract class LayerSpanEditorBase : StackupEntityEditorBase
    {
        public LayerSpanEditorBase(IStackupDocumentInternal document) : base(document)
        {
        }

    }
}
