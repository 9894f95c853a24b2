/*
 * Registers with MEF as the deletion editor for module items. Its only step is to add removal of
 * the edited module to the command builder that the base deletion editor supplies.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Metadata;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Module
{
    [Export(typeof(IDrawingItemEditor))]
    public sealed class ModuleDeletingEditor : DrawingItemDeletionEditor<ModuleDocumentItem>
    {
        public ModuleDeletingEditor()
            : base(DrawingDocumentItemType.Module)
        {
            
        }

        protected override void CreateCommands(CommandBuilder commandBuilder, bool cancel)
        {
          // The cancel flag is not read here; the same removal is built either way.
          commandBuilder.RemoveModule(this.EditingItem);
        }
    }
}
