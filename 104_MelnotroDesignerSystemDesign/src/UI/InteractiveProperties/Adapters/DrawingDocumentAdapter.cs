/*
 * Presents a drawing document to the interactive-properties layer. Reads come straight from the
 * document's options. Each write is wrapped in a command from PropertyCommandService and run
 * through the document's CommandContext. Lengths are stored in points and are converted to and
 * from the document's metric or imperial units on each read and write. Units, options and styles
 * sub-adapters are built on first access and then cached. Parameter edits run as
 * AddOrRemoveCommand objects on Document.Parameters and are followed by a
 * DrawingPrimitiveChangedMessage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Media;

using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Composition;

using RT_ClientServerInterface;

using Rt_SystemDesign;

using ColorConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.ColorConverter;
using FontStyle = Rt_SystemDesign.FontStyle;
using LineStyleSettings = Rt_SystemDesign.LineStyleSettings;
using ObjectType = Rt_SystemDesign.ObjectType;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    /// <summary>
    /// Acts both as the document view (IDrawingDocument) and as a primitive (IDrawingPrimitive), so
    /// the whole document can be handled like a selected object.
    /// </summary>
    public class DrawingDocumentAdapter : ChangeableObjectAdapter, IDrawingDocument, IDrawingPrimitive
    {
        /// <summary>
        /// Base name for added parameters; GenerateUniqueName appends 1, 2, and so on when this
        /// name is already taken.
        /// </summary>
        private const string DefaultParameterName = "NewParameter";

        /// <summary>
        /// Held only to be handed back by GetServerDocument.
        /// </summary>
        private readonly IServerDocument serverDocument;

        private readonly DrawingDocument drawingDocument;

        /// <summary>
        /// Caches for the lazily built sub-adapters; each stays null until its property is first
        /// read.
        /// </summary>
        private IDrawingDocumentUnits drawingDocumentUnits;
        private IDrawingDocumentOptions drawingDocumentOptions;
        private IDrawingDocumentStyles drawingDocumentStyles;
        /// <summary>
        /// Captured once in the constructor. Grid, snap, colour and font accessors use this
        /// reference, while GetLineSettings and the precision argument read
        /// drawingDocument.DocumentOptions on every call.
        /// </summary>
        private readonly DrawingDocumentOptions documentOptions;

        /// <summary>
        /// These fields are set only when a composition container satisfies this instance's
        /// imports; members that use them need that to have happened first.
        /// </summary>
        [Import] private IMathService mathService;
        [Import] private IDocumentParameterService documentParameterService;
        [Import] private IPrimitiveDefaultsService primitiveDefaultsService;
        [Import] private IComponentCompositionService compositionService;

        /// <summary>
        /// The same DrawingDocument goes to the base adapter. Only the options lookup is
        /// null-conditional, so a null document gives null documentOptions here.
        /// </summary>
        public DrawingDocumentAdapter(IServerDocument document, DrawingDocument drawingDocument) : base(drawingDocument)
        {
            serverDocument = document;
            documentOptions = drawingDocument?.DocumentOptions;
            this.drawingDocument = drawingDocument;
        }

        /// <summary>
        /// The units adapter needs no imports, so it is constructed directly and cached.
        /// </summary>
        public IDrawingDocumentUnits DrawingDocumentUnits => drawingDocumentUnits ??
                                                             (drawingDocumentUnits =
                                                                 new DrawingDocumentUnitsAdapter(drawingDocument,
                                                                     PropertyCommandService));

        public IDrawingDocumentOptions DrawingDocumentOptions
        {
            get
            {
                if (drawingDocumentOptions == null)
                {
                    // The options adapter has imports of its own, so SatisfyImportsOnce runs
                    // before it is cached. That requires compositionService to have been imported
                    // into this adapter.
                    var adapter = new DrawingDocumentOptionsAdapter(drawingDocument, PropertyCommandService,
                        documentParameterService);
                    compositionService.SatisfyImportsOnce(adapter);
                    drawingDocumentOptions = adapter;
                }

                return drawingDocumentOptions;
            }
        }


        /// <summary>
        /// Built with primitiveDefaultsService, which must already be imported when this property
        /// is first read.
        /// </summary>
        public IDrawingDocumentStyles DrawingDocumentStyles => drawingDocumentStyles ??
                                                               (drawingDocumentStyles =
                                                                   new DrawingDocumentStylesAdapter(drawingDocument,
                                                                       PropertyCommandService,
                                                                       primitiveDefaultsService));

        /// <summary>
        /// Handlers are not stored here but attached to the wrapped document, so removal must go to
        /// the same document.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { drawingDocument.PropertyChanged += value; }
            remove { drawingDocument.PropertyChanged -= value; }
        }

        public event System.ComponentModel.PropertyChangedEventHandler DocumentOptionsChanged
        {
            add { drawingDocument.DocumentOptionsChanged += value; }
            remove { drawingDocument.DocumentOptionsChanged -= value; }
        }

        public int GetIdentity()
        {
            return drawingDocument.Id;
        }

        public ObjectType GetPrimitiveType()
        {
            // Always the same fixed object type, whatever the document holds.
            return ObjectType.ObjectSchipp;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return this;
        }

        /// <summary>
        /// Always true, so the document counts as selected whenever it is queried.
        /// </summary>
        public bool GetSelectedState()
        {
            return true;
        }

        /// <summary>
        /// Forwarded to the document; callers are expected to pair it with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            drawingDocument.BeginUpdate();
        }

        public void EndUpdate()
        {
            drawingDocument.EndUpdate();
        }

        /// <summary>
        /// Builds a new array of four selection groups on each call. Each group maps a display name
        /// to one or more item types: Connections covers three types and Drawing Objects covers
        /// six.
        /// </summary>
        public ISelectableObject[] GetSelectableObjects()
        {
            return new ISelectableObject[]
            {
                new SelectableObject(Document, "Module", DrawingDocumentItemType.Module),
                new SelectableObject(Document, "Entry", DrawingDocumentItemType.ModuleEntry),
                new SelectableObject(Document, "Connections", DrawingDocumentItemType.Connection,
                    DrawingDocumentItemType.ConnectionGroup, DrawingDocumentItemType.ConnectionPoint),
                new SelectableObject(Document, "Drawing Objects", DrawingDocumentItemType.Circle,
                    DrawingDocumentItemType.Line, DrawingDocumentItemType.Note, DrawingDocumentItemType.Picture,
                    DrawingDocumentItemType.Rectangle, DrawingDocumentItemType.Text)
            };
        }

        
        public IServerDocument GetServerDocument()
        {
            return serverDocument;
        }

        /// <summary>
        /// Builds new settings on each call by converting every dash and thickness preset from the
        /// document's current options.
        /// </summary>
        public LineStyleSettings GetLineSettings()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = drawingDocument
                    .DocumentOptions
                    .LineStyleSettings
                    .DashPatternPresets
                    .Select(LineDashPatternPresetConveter.ConvertTo)
                    .ToArray(),
                ThicknessPresets = drawingDocument
                    .DocumentOptions
                    .LineStyleSettings
                    .ThicknessPresets
                    .Select(LineThicknessPresetConverter.ConvertTo)
                    .ToArray()
            };
        }

        /// <summary>
        /// GridSize is stored in points. It is converted to the current unit system and rounded
        /// using the document's DualTolerancePrecision.
        /// </summary>
        public double GetGridSize()
        {
            var unitsType = GetMeasurementSystemImpl();
            var gridSize = PointsToLengthConverter.ConvertTo(documentOptions.GridSize, unitsType,
                drawingDocument.DocumentOptions.DualTolerancePrecision);
            return gridSize;
        }

        /// <summary>
        /// Converts the entered length back to points in the current unit system before comparing
        /// it with the stored value.
        /// </summary>
        public void SetGridSize(double length)
        {
            var unitsType = GetMeasurementSystemImpl();
            var gridSize = PointsToLengthConverter.ConvertFrom(length, unitsType);
            // No command runs when the new value is within mathService's tolerance of the stored
            // one, so re-entering the displayed value does not queue a change.
            if (!mathService.AreCloseToEqual(gridSize, documentOptions.GridSize)) {
                this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, gridSize, o => o.GridSize, true, OperationTag.Undefined));
            }
        }


        /// <summary>
        /// Maps the document's unit enum onto the MeasurementSystem used here. Any value other than
        /// Metric becomes Imperial.
        /// </summary>
        MeasurementSystem GetMeasurementSystemImpl()
        {
            if (drawingDocument.MeasurementSystem == Melnotro.Designer.SystemDesign.Interfaces.Units.MeasurementSystem.Metric)
                return MeasurementSystem.Metric;
            return MeasurementSystem.Imperial;
        }

        public bool GetShowGrid()
        {
            return documentOptions.GridVisible;
        }

        /// <summary>
        /// Unlike the length setters, this executes a command even when the value is unchanged.
        /// </summary>
        public void SetShowGrid(bool value)
        {
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand<DrawingDocumentOptions, bool>(this.documentOptions, value, o => o.GridVisible, true, OperationTag.Undefined));
        }

        /// <summary>
        /// Colours cross this interface as uint codes, and ColorConverter translates them in both
        /// directions.
        /// </summary>
        public uint GetGridColor()
        {
            return ColorConverter.ConvertTo(documentOptions.GridColor);
        }

        public void SetGridColor(uint colorCode)
        {
            var color = ColorConverter.ConvertFrom(colorCode);
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, color, o => o.GridColor, true, OperationTag.Undefined));
        }
        
        public bool GetSnapEnabled()
        {
            return documentOptions.SnapEnabled;
        }

        public void SetSnapEnabled(bool value)
        {
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand<DrawingDocumentOptions, bool>(this.documentOptions, value, o => o.SnapEnabled, true, OperationTag.Undefined));
        }
        
        /// <summary>
        /// Same conversion as GetGridSize, applied to SnappingDistance; the local named gridSize
        /// holds the snapping distance.
        /// </summary>
        public double GetSnapDistance()
        {
            var unitsType = GetMeasurementSystemImpl();
            var gridSize = PointsToLengthConverter.ConvertTo(documentOptions.SnappingDistance, unitsType,
                drawingDocument.DocumentOptions.DualTolerancePrecision);
            return gridSize;
        }

        public void SetSnapDistance(double length)
        {
            var unitsType = GetMeasurementSystemImpl();
            var distance = PointsToLengthConverter.ConvertFrom(length, unitsType);
            // The same tolerance check as SetGridSize skips the command when the distance is
            // effectively unchanged.
            if (!mathService.AreCloseToEqual(distance, documentOptions.SnappingDistance)) {
                this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, distance, o => o.SnappingDistance, true, OperationTag.Undefined));
            }
        }

        /// <summary>
        /// RenderingDefaults.DefaultFontColor is passed along with the stored font style when
        /// building the returned FontStyle.
        /// </summary>
        public FontStyle GetFontStyle()
        {
            return FontStyleConverter.ConvertTo(documentOptions.FontStyle, RenderingDefaults.DefaultFontColor);
        }

        public void SetFontStyle(FontStyle fontStyle)
        {
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, FontStyleConverter.ConvertFrom(fontStyle), o => o.FontStyle, true, OperationTag.Undefined));
        }

        public uint GetSheetBorderColor()
        {
            return ColorConverter.ConvertTo(documentOptions.BorderColor);
        }

        public void SetSheetBorderColor(uint colorCode)
        {
            var color = ColorConverter.ConvertFrom(colorCode);
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, color, o => o.BorderColor, true, OperationTag.Undefined));
        }

        public uint GetSheetColor()
        {
            return ColorConverter.ConvertTo(documentOptions.SheetColor);
        }

        public void SetSheetColor(uint colorCode)
        {
            var color = ColorConverter.ConvertFrom(colorCode);
            this.drawingDocument.CommandContext.Execute(this.PropertyCommandService.GetCommand(this.documentOptions, color, o => o.SheetColor, true, OperationTag.Undefined));
        }
        
        /// <summary>
        /// Creates a non-system, editable parameter with value "*" and a name that is unique among
        /// the document's parameters.
        /// </summary>
        public void AddParameter()
        {
            var parameter = new DrawingDocumentParameter
            {
                IsSystem = false,
                Name = GenerateUniqueName(DefaultParameterName),
                Value = "*",
                IsEditable = true
            };

            // The command carries both an add and a remove delegate together with the Add
            // operation, and is labelled with the collection's property name.
            var addOrRemoveCommand = new AddOrRemoveCommand<ObservableCollection<DrawingDocumentParameter>, DrawingDocumentParameter>(Document.Parameters, parameter, AddOrRemoveOperation.Add, (parameters, item) => parameters.Add(item), (parameters, item) => parameters.Remove(item), nameof(Document.Parameters), OperationTag.Undefined);
            this.Document.CommandContext.Execute(addOrRemoveCommand);

            // Sent after the command has run, so receivers see the collection already changed.
            Document.Context.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        /// <summary>
        /// Example: if "NewParameter" and "NewParameter1" exist, the loop tries "NewParameter1" and
        /// then "NewParameter2", and returns "NewParameter2". Only document parameters are checked;
        /// project parameters merged in by GetParameters are not.
        /// </summary>
        private string GenerateUniqueName(string sourceName)
        {
            // Names are looked up in the list returned by CloneParameterList rather than in
            // Document.Parameters directly.
            var parameters = documentParameterService.CloneParameterList(Document.Parameters);
            var name = sourceName;
            var paramNameIndices = 1;
            while (GetParamByName(parameters, name) != null)
            {
                name = string.Format("{0}{1}", sourceName, paramNameIndices);
                paramNameIndices++;
            }

            return name;
        }

        private DrawingDocumentParameter GetParamByName(IEnumerable<DrawingDocumentParameter> parameters, string paramName)
        {
            // String == is ordinal and case-sensitive, so "newparameter" does not collide with
            // "NewParameter". The first match wins.
            return parameters.FirstOrDefault(p => p.Name == paramName);
        }

        /// <summary>
        /// An unknown name returns silently, with no command and no message. The local named
        /// addOrRemoveCommand actually holds the matched parameter.
        /// </summary>
        public void RemoveParameter(string parameterName)
        {
            var addOrRemoveCommand = this.Document.Parameters.FirstOrDefault(x => x.Name == parameterName);
            if (addOrRemoveCommand == null)
            {
                return;
            }
            // Uses the same add and remove delegate pair as AddParameter, with the Remove
            // operation.
            var removeParameterAdapter = new AddOrRemoveCommand<ObservableCollection<DrawingDocumentParameter>, DrawingDocumentParameter>(Document.Parameters, addOrRemoveCommand, AddOrRemoveOperation.Remove, (parameters, item) => parameters.Add(item), (parameters, item) => parameters.Remove(item), nameof(Document.Parameters), OperationTag.Undefined);
            this.Document.CommandContext.Execute(removeParameterAdapter);

            Document.Context.SendMessage(new DrawingPrimitiveChangedMessage(this));
        }

        /// <summary>
        /// Merges document parameters with the project parameters that apply to this document. Each
        /// entry's Value is then resolved by name through the service, so two entries with the same
        /// name get the same value.
        /// </summary>
        public IDrawingDocumentParameter[] GetParameters()
        {
            var parameters = documentParameterService.CloneParameterList(Document.Parameters);
            parameters.AddRange(documentParameterService.GetProjectParametersForDocument(this.Document));

            foreach (var parameter in parameters)
            {
                parameter.Value = documentParameterService.GetParameterValue(parameter.Name, Document);
            }
            // Each parameter is wrapped in its own adapter that shares this document and command
            // service, and a new array is returned on each call.
            return parameters.Select(p => new DrawingDocumentParameterAdapter(drawingDocument, p, PropertyCommandService)).OfType<IDrawingDocumentParameter>().ToArray();
        }

        /// <summary>
        /// These getters return the same cached sub-adapters as the properties, creating them on
        /// first use.
        /// </summary>
        public IDrawingDocumentUnits GetDocumentUnits()
        {
            return DrawingDocumentUnits;
        }

        public IDrawingDocumentOptions GetDocumentOptions()
        {
            return DrawingDocumentOptions;
        }

        public IDrawingDocumentStyles GetDocumentStyles()
        {
            return DrawingDocumentStyles;
        }
    }
}
