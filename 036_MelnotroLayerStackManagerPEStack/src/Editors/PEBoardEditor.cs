/*
 * Board editor for PE stackups; it adds no behavior of its own and passes the document straight to
 * BoardEditorBase.
 */
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Editors
{
    internal class PEBoardEditor : BoardEditorBase
    {
        #region Constructors

        public PEBoardEditor(IStackupDocumentInternal document)
            : base(document)
        {
        }

        #endregion
    }
}
