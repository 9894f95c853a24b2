/*
 * Wraps one thickness preset so the properties UI can read and edit it. The getters read the
 * preset directly. The name and thickness setters obtain commands from the property command
 * service and run them in the document's command context. The thickness is exchanged with the UI
 * as a string in the document's measurement system and is formatted with the document's primary
 * tolerance precision. GetThicknessInMm returns the stored number without conversion.
 */
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_SystemDesign;
using LineThicknessPreset = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineThicknessPreset;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
    public class DrawingDocumentThicknessPatternAdapter : IDrawingDocumentThicknessPattern
    {
        private readonly IPropertyCommandService propertyCommandService;
        private readonly LineThicknessPreset lineThicknessPreset;

        public DrawingDocumentThicknessPatternAdapter(LineThicknessPreset lineThicknessPreset, DrawingDocument document, IPropertyCommandService propertyCommandService)
        {
            this.lineThicknessPreset = lineThicknessPreset;
            this.propertyCommandService = propertyCommandService;
            DrawingDocument = document;
        }

        private DrawingDocument DrawingDocument { get; }
        private Melnotro.Infrastructure.Interfaces.IDocumentContext DocumentContext => DrawingDocument.Context;
        private ICommandContext CommandContext => DocumentContext.CommandContext;

        public int GetId() => lineThicknessPreset.Id;

        public bool GetIsSystem() => lineThicknessPreset.IsSystem;

        public string GetName() => lineThicknessPreset.Name;

        public void SetName(string name)
        {
            // An unchanged name creates no command.
            if (lineThicknessPreset?.Name == name) return;

            // A rename runs as a plain command and sends no changed message, unlike SetThickness.
            var editCommand = propertyCommandService.GetCommand(lineThicknessPreset, name, o => o.Name, true);
            if (editCommand != null) CommandContext.Execute(editCommand);
        }

        public string GetThickness()
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Converts the stored thickness into display text for the current measurement system,
            // rounded to the document's primary tolerance precision.
            return DimensionToUnitValueConverter.ConvertTo(lineThicknessPreset.Thickness, measurementSystem, DrawingDocument.DocumentOptions.PrimaryTolerancePrecision);
        }

        public void SetThickness(string length)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // The input text is parsed in the same measurement system that GetThickness uses for
            // display.
            var convertedThickness = DimensionToUnitValueConverter.ConvertFrom(length, measurementSystem);
            var editCommand = propertyCommandService.GetCommand(lineThicknessPreset, convertedThickness, o => o.Thickness, true);
            // The edit is wrapped in a ChangeLineStyleCommand together with the document options.
            // The changed message below is sent even when no command was returned.
            if (editCommand != null) CommandContext.Execute(new ChangeLineStyleCommand(new[] {editCommand}, DrawingDocument.DocumentOptions));

            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        /// <summary>
        /// Converts between the two MeasurementSystem enums: only Metric maps to Metric, and any
        /// other value becomes Imperial.
        /// </summary>
        private Rt_SystemDesign.MeasurementSystem GetMeasurementSystemImpl() => DrawingDocument.MeasurementSystem == Melnotro.Designer.SystemDesign.Interfaces.Units.MeasurementSystem.Metric ? Rt_SystemDesign.MeasurementSystem.Metric : Rt_SystemDesign.MeasurementSystem.Imperial;
        public double GetThicknessInMm() => lineThicknessPreset.Thickness;
    }
}
