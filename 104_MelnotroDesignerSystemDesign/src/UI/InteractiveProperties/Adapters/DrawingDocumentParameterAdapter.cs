/*
 * Exposes one drawing-document parameter to the property panel. Reads come straight from the
 * wrapped parameter. Name and value changes are turned into undoable commands by the property
 * command service and run on the document's command context. A rename is first validated against
 * every parameter of the document. The command's target is found again in the document by the
 * wrapped parameter's current name, so the lookup always happens before the new name is applied.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class DrawingDocumentParameterAdapter : IDrawingDocumentParameter
    {
        private readonly IPropertyCommandService propertyCommandService;
        private readonly DrawingDocumentParameter documentParameter;
        private readonly DrawingDocument document;

        public DrawingDocumentParameterAdapter(DrawingDocument document, DrawingDocumentParameter parameter, IPropertyCommandService propertyCommandService)
        {
            this.document = document;
            documentParameter = parameter;
            this.propertyCommandService = propertyCommandService;
        }

        public bool GetIsEditable() => documentParameter.IsEditable;

        public bool GetIsSystem() => documentParameter.IsSystem;

        public bool GetIsProject() => documentParameter.IsProjectParameter;

        public string GetName() => documentParameter.Name;

        public void SetName(string name)
        {
            // An unchanged name returns here, so no validation runs and no command is created.
            if (documentParameter.Name == name)
                return;

            // The candidate is checked in upper case, and null becomes an empty string. The
            // parameter itself is passed along with all document parameters that are
            // IDrawingParameter.
            ValidationHelper.ValidateNewParameterName(
                name?.ToUpper() ?? string.Empty,
                documentParameter,
                document.Parameters.OfType<IDrawingParameter>().ToArray());

            // The target is the document's parameter whose name matches the wrapped one; if none
            // matches, null is passed to the service.
            var command = propertyCommandService.GetCommand(
                document?.Parameters.FirstOrDefault(x => x.Name == documentParameter.Name),
                name,
                o => o.Name,
                isUndoable: true);

            // The service may return null, in which case nothing is executed.
            if (command != null)
            {
                document?.CommandContext.Execute(command);
            }
        }

        public string GetValue() => documentParameter.Value;

        public void SetValue(string value)
        {
            // Unlike SetName, there is no early return or validation here, so each call asks the
            // service for a command.
            var command = propertyCommandService.GetCommand(
                document?.Parameters.FirstOrDefault(x => x.Name == documentParameter.Name),
                value,
                o => o.Value,
                isUndoable: true);

            if (command != null)
            {
                document?.CommandContext.Execute(command);
            }
        }
    }
}
