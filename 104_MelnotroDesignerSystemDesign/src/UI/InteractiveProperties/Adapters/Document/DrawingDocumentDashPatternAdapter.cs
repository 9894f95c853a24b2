/*
 * Shows one dash-pattern preset of a drawing document as editable name and pattern properties.
 * Getters read the preset directly. Setters ask the property command service for a change command
 * and run it through the document's command context. A pattern change is also wrapped together
 * with the document options and is followed by a change message.
 */
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Rt_SystemDesign;
using LineDashPatternPreset = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineDashPatternPreset;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
	public class DrawingDocumentDashPatternAdapter : IDrawingDocumentDashPattern
	{
		private readonly IPropertyCommandService propertyCommandService;
		private readonly LineDashPatternPreset lineDashPatternPreset;
		private readonly DrawingDocument drawingDocument;

		private IDocumentContext DocumentContext { get; }

		private ICommandContext CommandContext => DocumentContext.CommandContext;

		public DrawingDocumentDashPatternAdapter(LineDashPatternPreset lineDashPatternPreset, DrawingDocument document, IPropertyCommandService propertyCommandService)
		{
			this.lineDashPatternPreset = lineDashPatternPreset;
			this.propertyCommandService = propertyCommandService;
			this.drawingDocument = document;
			DocumentContext = document.Context;
		}

		public int GetId()
		{
			return lineDashPatternPreset.Id;
		}

		public bool GetIsSystem()
		{
			return lineDashPatternPreset.IsSystem;
		}

		public string GetName()
		{
			return lineDashPatternPreset.Name;
		}

		public void SetName(string name)
		{
			// An unchanged name returns early, so no command is built or executed.
			if (lineDashPatternPreset?.Name == name)
				return;

			OperationTag noTag = null;
			// The service may return null, and in that case nothing runs.
			var cmd = propertyCommandService.GetCommand(lineDashPatternPreset, name, pattern => pattern.Name, true, noTag);
			if (cmd != null)
				CommandContext.Execute(cmd);
		}

		public double[] GetPattern()
		{
			return lineDashPatternPreset.DashPattern;
		}

		public void SetPattern(double[] pattern)
		{
			// Unlike SetName there is no equality check, so an equal pattern still goes through
			// the service.
			OperationTag noTag = null;
			var cmd = propertyCommandService.GetCommand(lineDashPatternPreset, pattern, property => property.DashPattern, true, noTag);
			// The single property command is wrapped with the document options.
			if (cmd != null)
				CommandContext.Execute(new ChangeLineStyleCommand(new[] { cmd }, drawingDocument.DocumentOptions));
			
			// The message is sent even when no command was produced.
			DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
		}
	}
}
