/*
 * Provides the standard stack-up drill-span editor, which adds nothing to DrillSpanEditorBase
 * beyond binding it to a document.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardDrillSpanEditor : DrillSpanEditorBase
    {
        public StandardDrillSpanEditor(IStackupDocumentInternal document) : base(document)
        {
        }
    }
}
