/*
 * Provides the standard stack-up via-span editor, relying entirely on ViaSpanEditorBase with the
 * given document.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardViaSpanEditor : ViaSpanEditorBase
    {
        public StandardViaSpanEditor(IStackupDocumentInternal document) : base(document)
        {
        }
    }
}
