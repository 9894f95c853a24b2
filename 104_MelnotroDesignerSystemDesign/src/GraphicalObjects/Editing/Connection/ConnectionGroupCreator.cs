/*
 * MEF-exported editor for connection groups during creation or deletion; when editing ends it does
 * no work.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using System.ComponentModel.Composition;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;

    [Export(typeof(IDrawingItemEditor))]
    internal class ConnectionGroupCreator : ConnectionGroupEditorBase
    {
        #region Base

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // The base check returns true, so acceptance rests on the item being a connection
            // group and on the Creation and Deleting modes passed to the mode check.
            return base.CanEdit(data) && data.HasItemType(DrawingDocumentItemType.ConnectionGroup) && data.IsEditingMode(DrawingItemEditingMode.Creation, DrawingItemEditingMode.Deleting);
        }

        /// <summary>
        /// Overridden without calling the base, so ending an edit here runs no base logic at all.
        /// </summary>
        public override void OnEndEdit(bool cancel)
        {
            // empty
        }

        #endregion
    }
}
