/*
 * MEF-exported editor that claims connection points being created and adds no editing behaviour of
 * its own.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using System.ComponentModel.Composition;

    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;

    [Export(typeof(IDrawingItemEditor))]
    internal class ConnectionPointCreator : DrawingItemEditorBase
    {
        #region Base

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // Both checks must hold: the mode is exactly Creation, and a connection point is among
            // the edited item types.
            return data.EditingMode == DrawingItemEditingMode.Creation && data.HasItemType(DrawingDocumentItemType.ConnectionPoint);
        }

        #endregion
    }
}
