/*
 * Abstract base for editors of grouped drawing items, carrying a GroupKey string and an Init
 * method that takes the page but has an empty body.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;

    internal abstract class DrawingGroupEditorBase : DrawingItemEditor<DrawingDocumentItem>
    {
        public string GroupKey { get; set; }

        #region Base

        public void Init(DrawingDocumentPage editingPage)
        {
            // empty
        }

        #endregion
    }
}
