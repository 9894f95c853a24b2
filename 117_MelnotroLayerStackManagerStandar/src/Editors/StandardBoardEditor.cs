/*
 * Declares a board editor that adds nothing to BoardEditorBase beyond a constructor.
 */
using Melnotro.LayerStackManager.Implementation.Editors;

namespace Melnotro.LayerStackManager.StandardStackup.Editors
{
    internal class StandardBoardEditor : BoardEditorBase
    {
        /// <summary>
        /// Passes the stackup document straight to the base constructor, with no checks here.
        /// </summary>
        public StandardBoardEditor(LayerStackManager.Services.IStackupDocumentInternal document) : base(document)
        {
        }
    }
}
