/*
 * Groups child commands that change line style and records the document's line-style settings
 * around them. Execute clones the settings before running the children, then assigns a fresh clone
 * of the resulting settings back to the options. Rollback undoes the children in array order and
 * then reinstates the clone saved before execution.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ChangeLineStyleCommand : CommandBase
    {
        private readonly ICommand[] commands;
        private readonly DrawingDocumentOptions drawingDocumentOptions;
        private LineStyleSettings oldlineStyleSettings;

        public ChangeLineStyleCommand(ICommand[] commands, DrawingDocumentOptions documentOptions)
        {
            this.commands = commands;
            drawingDocumentOptions = documentOptions;
        }
        
        public override void Execute()
        {
            oldlineStyleSettings = drawingDocumentOptions.LineStyleSettings.Clone();
            foreach (var command in commands)
            {
                command.Execute();
            }
            LineStyleSettings newLineStyleSettings = drawingDocumentOptions.LineStyleSettings.Clone();
            drawingDocumentOptions.LineStyleSettings = newLineStyleSettings;
        }

        public override void Rollback()
        {
            foreach (var command in commands)
            {
                command.Rollback();
            }
            // This is assigned after the children are rolled back, so the saved settings replace
            // whatever the children left.
            drawingDocumentOptions.LineStyleSettings = oldlineStyleSettings;
        }
    }
}
