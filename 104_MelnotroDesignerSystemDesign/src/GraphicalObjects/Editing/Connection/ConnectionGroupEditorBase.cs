/*
 * Base for connection-group editors: it imports a linked-property creator, accepts any editing
 * data, keeps the data given to OnBeginEdit and leaves mouse input unhandled. Subclasses narrow
 * CanEdit and override ending.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using System.ComponentModel.Composition;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    internal abstract class ConnectionGroupEditorBase : DrawingGroupEditorBase
    {
        #region Base

        [Import]
        protected ILinkedPropertyCreator PropertyCreator { get; set; }

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // Returning true leaves filtering to subclasses such as ConnectionGroupCreator, which
            // combine it with their own checks.
            return true;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Stored after the base call so the data this edit began with stays readable for the
            // rest of the edit.
            EditingData = data;

            // When the editing items gave no page, it is set up from the document's current page.
            if (EditingPage == null)
            {
                Init(data.UI.DrawingDocument.CurrentPage);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // False tells the caller the click was not handled by this editor.
            return false;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            return false;
        }

        #endregion
    }
}
