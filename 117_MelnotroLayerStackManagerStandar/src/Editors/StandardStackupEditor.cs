/*
 * Provides the standard stack-up editor, relying entirely on StackupEditorBase with the given
 * document.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardStackupEditor : StackupEditorBase
    {
        public StandardStackupEditor(IStackupDocumentInternal document) : base(document)
        {
        }
    }
}
