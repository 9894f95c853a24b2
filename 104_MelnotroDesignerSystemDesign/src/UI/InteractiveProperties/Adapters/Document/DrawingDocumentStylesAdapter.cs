/*
 * Exposes a drawing document's line-style settings, meaning its dash-pattern and thickness
 * presets, as lists the properties UI can edit. Reads wrap each preset in a per-item adapter that
 * shares this document and command service. Each add, remove and reset builds a complete
 * replacement sequence and asks the property command service for a command that assigns it. Any
 * command returned runs through the document's command context. Add and remove then post a changed
 * message to the document context, but the two reset methods do not.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_SystemDesign;
using LineDashPatternPreset = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineDashPatternPreset;
using LineThicknessPreset = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineThicknessPreset;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
    public class DrawingDocumentStylesAdapter : IDrawingDocumentStyles
    {
        /// <summary>
        /// Composite-format template whose {0} is filled with the search counter below, starting at
        /// 0.
        /// </summary>
        private const string DefaultDashPatternName = "Dash Pattern #{0}";
        private const string DefaultThicknessPatternName = "Thickness Pattern #{0}";
        private readonly IPropertyCommandService propertyCommandService;
        private readonly IPrimitiveDefaultsService defaultsService;

        /// <summary>
        /// Taken once in the constructor, and every later read and command goes through this
        /// reference.
        /// </summary>
        private readonly DrawingDocumentOptions documentOptions;
        private readonly DrawingDocument document;

        public DrawingDocumentStylesAdapter(DrawingDocument document, IPropertyCommandService propertyCommandService, IPrimitiveDefaultsService defaultsService)
        {
            this.propertyCommandService = propertyCommandService;
            this.defaultsService = defaultsService;
            this.document = document;
            documentOptions = document.DocumentOptions;
            DocumentContext = document.Context;
        }

        private Melnotro.Infrastructure.Interfaces.IDocumentContext DocumentContext { get; }

        private ICommandContext CommandContext => DocumentContext.CommandContext;

        /// <summary>
        /// Each call builds fresh adapter objects over the presets present at that moment, so
        /// callers should not hold the array across edits.
        /// </summary>
        public IDrawingDocumentDashPattern[] GetDashPatterns() => documentOptions.LineStyleSettings.DashPatternPresets.Select(p => new DrawingDocumentDashPatternAdapter(p, document, propertyCommandService)).OfType<IDrawingDocumentDashPattern>().ToArray();

        public void AddDashPattern()
        {
            // This array is the snapshot used for both the id and the name checks below.
            var dashPatterns = documentOptions.LineStyleSettings.DashPatternPresets.ToArray();
            // New ids are one past the highest existing id, so ids stay unique even after removals
            // leave gaps; e.g. ids 1, 2, 5 give 6, and an empty preset list gives 1.
            var currentMaxId = dashPatterns.Select(pc => pc.Id).DefaultIfEmpty().Max() + 1;
            // The loop picks the lowest counter whose formatted name is unused, so gaps get
            // reused. For example, if names #1 and #2 exist, the new name is "Dash Pattern #0",
            // even though the id is new.
            string newName = null;
            for (var i = 0; i < int.MaxValue; i++)
            {
                newName = string.Format(DefaultDashPatternName, i);
                if (dashPatterns.All(p => p.Name != newName)) break;
            }

            // New user presets start with a single-element dash pattern of 10.
            var newDashPattern = new LineDashPatternPreset
            {
                IsSystem = false,
                Name = newName,
                DashPattern = new double[] {10},
                Id = currentMaxId
            };

            // The replacement is a copy of the current presets plus the new one, because the
            // command assigns the whole sequence instead of appending.
            var newDashPatterns = documentOptions.LineStyleSettings.DashPatternPresets.ToList();
            newDashPatterns.Add(newDashPattern);
            var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings, newDashPatterns.AsEnumerable(), o => o.DashPatternPresets, true);
            // GetCommand can return null, in which case nothing is added, yet the changed message
            // below is still sent.
            if (setPropertyCommand != null) CommandContext.Execute(setPropertyCommand);

            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        public void RemoveDashPattern(int id)
        {
            // An id that matches no preset gives null, so nothing is removed, but the message at
            // the end is still sent.
            var deletedDashPattern = documentOptions.LineStyleSettings.DashPatternPresets.ToArray().FirstOrDefault(p => p.Id == id);
            if (deletedDashPattern != null)
            {
                var newDashPatterns = documentOptions.LineStyleSettings.DashPatternPresets.ToList();
                // This removes the preset instance found above from the copy, and the copy then
                // replaces the whole sequence.
                newDashPatterns.Remove(deletedDashPattern);
                var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings, newDashPatterns.AsEnumerable(), o => o.DashPatternPresets, true);
                if (setPropertyCommand != null)
                    CommandContext.Execute(setPropertyCommand);
            }

            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        public void ResetDashPatterns()
        {
            // Reset replaces the entire dash-pattern list with the engineering defaults and
            // discards all user presets.
            var engineeringDefaults = defaultsService.GetEngineeringDefaultsLineStyleSettings();
            // The document stores clones of the default presets, not the objects returned by the
            // defaults service.
            var resetDashPatterns = engineeringDefaults.DashPatternPresets.Select(p => p.Clone()).ToArray();
            var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings, resetDashPatterns.AsEnumerable(), o => o.DashPatternPresets, true);
            // Unlike add and remove, no changed message is sent after a reset.
            if (setPropertyCommand != null)
                CommandContext.Execute(setPropertyCommand);
        }

        /// <summary>
        /// Like GetDashPatterns, this wraps the current thickness presets in new adapters on each
        /// call.
        /// </summary>
        public IDrawingDocumentThicknessPattern[] GetThicknessPatterns() => documentOptions.LineStyleSettings.ThicknessPresets.Select(p => new DrawingDocumentThicknessPatternAdapter(p, document, propertyCommandService)).OfType<IDrawingDocumentThicknessPattern>().ToArray();

        public void AddThicknessPattern()
        {
            var thicknessPatterns = documentOptions.LineStyleSettings.ThicknessPresets.ToArray();
            // Same id rule as dash patterns: one past the current maximum, and an empty list
            // gives 1.
            var currentMaxId = thicknessPatterns.Select(pc => pc.Id).DefaultIfEmpty().Max() + 1;
            // Same lowest-unused-counter search as for dash patterns, applied to the thickness
            // name template.
            string newName = null;
            for (var i = 0; i < int.MaxValue; i++)
            {
                newName = string.Format(DefaultThicknessPatternName, i);
                if (thicknessPatterns.All(p => p.Name != newName)) break;
            }

            // New thickness presets store a raw thickness of 1, in the same units GetThicknessInMm
            // returns.
            var newThicknessPattern = new LineThicknessPreset
            {
                IsSystem = false,
                Name = newName,
                Thickness = 1,
                Id = currentMaxId
            };

            var newThicknessPatterns = documentOptions.LineStyleSettings.ThicknessPresets.ToList();
            newThicknessPatterns.Add(newThicknessPattern);
            var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings,  newThicknessPatterns.AsEnumerable(), o => o.ThicknessPresets, true);
            // A null command leaves the list unchanged, but the message is still sent.
            if (setPropertyCommand != null) CommandContext.Execute(setPropertyCommand);

            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        public void RemoveThicknessPattern(int id)
        {
            // An unknown id removes nothing, but the message at the end is still sent.
            var deletedThicknessPattern = documentOptions.LineStyleSettings.ThicknessPresets.ToArray().FirstOrDefault(p => p.Id == id);
            if (deletedThicknessPattern != null)
            {
                var newThicknessPatterns = documentOptions.LineStyleSettings.ThicknessPresets.ToList();
                newThicknessPatterns.Remove(deletedThicknessPattern);
                var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings, newThicknessPatterns.AsEnumerable(), o => o.ThicknessPresets, true);
                if (setPropertyCommand != null)
                    CommandContext.Execute(setPropertyCommand);
            }

            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        public void ResetThicknessPatterns()
        {
            // Thickness reset swaps in cloned engineering defaults and, like the dash reset, sends
            // no message.
            var engineeringDefaults = defaultsService.GetEngineeringDefaultsLineStyleSettings();
            var resetThicknessPatterns = engineeringDefaults.ThicknessPresets.Select(p => p.Clone()).ToArray();
            var setPropertyCommand = propertyCommandService.GetCommand(documentOptions.LineStyleSettings, resetThicknessPatterns.AsEnumerable(), o => o.ThicknessPresets, true);
            if (setPropertyCommand != null)
                CommandContext.Execute(setPropertyCommand);
        }
    }
}
