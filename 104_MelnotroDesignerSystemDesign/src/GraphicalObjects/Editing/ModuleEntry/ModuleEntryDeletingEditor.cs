/*
 * Registers with MEF as the deletion editor for module entry items. Its only step is to add
 * removal of the edited entry, with a second argument of true, to the command builder supplied by
 * the base deletion editor.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Metadata;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.ModuleEntry
{
    [Export(typeof(IDrawingItemEditor))]
    public sealed class ModuleEntryDeletingEditor : DrawingItemDeletionEditor<ModuleEntryDocumentItem>
    {
        public ModuleEntryDeletingEditor()
            : base(DrawingDocumentItemType.ModuleEntry)
        {

        }

        protected override void CreateCommands(CommandBuilder commandBuilder, bool cancel)
        {
          // The cancel flag is not read; the same removal command is built whether or not deletion
          // was cancelled.
          commandBuilder.RemoveModuleEntry(this.EditingItem, true);
        }
    }
}
