/*
 * Exposes a drawing document's sheet, zone and template settings to an interactive property panel
 * as Get/Set pairs. Getters read document-wide values from DrawingDocumentOptions and per-sheet
 * values from the current page's PageProperties. Setters ask propertyCommandService for a
 * property-change command for every page, then run the list through the document's command
 * context. Lengths are stored in points and converted to and from the document's metric or
 * imperial units. Loading a sheet template removes the items each page got from its old template,
 * applies the new template's properties, parameters and primitives, and moves modules when the
 * bottom or left margin shifts. The standard size list and the template file list are built lazily
 * and cached in fields.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SdDrawing.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.Templates;
using Melnotro.Designer.Templates.Primitives;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interfaces;
using ReferenceZoneStyle = Melnotro.Designer.Templates.Primitives.TemplateReferenceZoneStyle;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
    public class DrawingDocumentOptionsAdapter : Rt_SystemDesign.IDrawingDocumentOptions
    {
        /// <summary>
        /// Key of the "Custom" entry. Standard sizes are keyed by their zero-based index, so -1
        /// never matches a real size.
        /// </summary>
        private const int EmptyId = -1;
        /// <summary>
        /// Size name used to look up a descriptor when the requested standard size name has no
        /// descriptor.
        /// </summary>
        private const string DefaultTemplateSize = "A4";
        /// <summary>
        /// Tolerance, in points, below which a bottom or left margin difference does not count as a
        /// change in CorrectHostItemsBounds.
        /// </summary>
        private const double Infelicity = 0.001;
        /// <summary>
        /// Rounding digits for module offsets when the page's document or its options give no
        /// PrimaryTolerancePrecision.
        /// </summary>
        private const int DefaultTolerancePrecision = 3;
        /// <summary>
        /// Returned by GetStandartSheetTemplate when the current page's StandardSizeName is not
        /// among the standard sizes.
        /// </summary>
        private static readonly Rt_SystemDesign.KeyValuePair CustomTemplate = new Rt_SystemDesign.KeyValuePair { Key = EmptyId, Value = "Custom" };

        private readonly IPropertyCommandService propertyCommandService;
        private readonly DrawingDocumentOptions documentOptions;
        private readonly IDocumentParameterService documentParameterService;
        /// <summary>
        /// Captured once from the page that is current at construction, and null if there is none.
        /// Every getter reads this one page. The single-side margin setters and the width and
        /// height setters also take the untouched values from it, even though they write to every
        /// page.
        /// </summary>
        private readonly PageProperties pageProperties;
        private readonly DrawingDocument document;

        /// <summary>
        /// Only template primitives whose runtime type is exactly one of these are mapped. Contains
        /// compares with GetType, so subclasses are skipped.
        /// </summary>
        private readonly Type[] supportedTypes = {
                                                     typeof (LineTemplatePrimitive),
                                                     typeof (ImageTemplatePrimitive),
                                                     typeof (RectangleTemplatePrimitive),
                                                     typeof (LabelTemplatePrimitive),
                                                     typeof (ArcTemplatePrimitive)
                                                 };
        /// <summary>
        /// Maps a standard size name to its index in standardSheetSizeService.Sizes. It stays null
        /// until GetAvailableStandartSheetTemplates builds it, so that method must run before
        /// GetStandartSheetTemplate or SetStandartSheetTemplate use it.
        /// </summary>
        private Dictionary<string, int> sizeKeyToDescription;
        /// <summary>
        /// Cached full paths of template files. Null means GetTemplates rescans the folder on its
        /// next call, and RefreshTemplates resets it to null.
        /// </summary>
        private List<string> templates;

        /// <summary>
        /// These four services are filled by MEF composition, not by the constructor, so they are
        /// null until the adapter has been composed.
        /// </summary>
        [Import] private IStandardSheetSizeService standardSheetSizeService;
        [Import] private IPreferencesService preferencesService;
        [Import] private ITemplateLoaderService templateLoaderService;
        [Import] private IComponentCompositionService compositionService;

        private IDocumentContext DocumentContext { get; }
        /// <summary>
        /// Read through DocumentContext on every use rather than stored.
        /// </summary>
        private ICommandContext CommandContext => DocumentContext.CommandContext;

        /// <summary>
        /// Only captures references. Nothing is loaded or composed here.
        /// </summary>
        public DrawingDocumentOptionsAdapter(DrawingDocument document, IPropertyCommandService propertyCommandService, IDocumentParameterService documentParameterService)
        {
            this.propertyCommandService = propertyCommandService;
            this.documentParameterService = documentParameterService;
            this.document = document;

            DocumentContext = document.Context;
            documentOptions = document.DocumentOptions;
            pageProperties = document.CurrentPage?.SheetProperties;
        }

        public object GetZoneOrigin()
        {
            // Pairs the enum's integer value with its description, in the same shape as the items
            // from GetAvailableZoneOrigin, so the current value can be matched against the list.
            return new Rt_SystemDesign.KeyValuePair { Key = (int)documentOptions.ZoneOrigin, Value = CollectionHelper.GetDescription(documentOptions.ZoneOrigin) };
        }

        public void SetZoneOrigin(object value)
        {
            // A null selection changes nothing. A DrawingPrimitiveChangedMessage carrying this
            // adapter is sent instead, so listeners can re-read the unchanged value.
            if (value == null)
            {
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            // Any non-null value must be a KeyValuePair, or the cast throws. Only Key is used,
            // cast back to the enum, and Value is ignored.
            var zoneOrigin = (Rt_SystemDesign.KeyValuePair)value;
            var zoneOriginCommand = propertyCommandService
                .GetCommand<DrawingDocumentOptions, ZoneOrigin>(documentOptions, (ZoneOrigin)zoneOrigin.Key, o => o.ZoneOrigin);
            // ZoneOrigin lives on the document options, so one command covers every page.
            CommandContext.Execute(zoneOriginCommand);
        }

        public Rt_SystemDesign.KeyValuePair[] GetAvailableZoneOrigin()
        {
            // One pair per enum value, in the order EnumValues yields them.
            return CollectionHelper.EnumValues<ZoneOrigin>().Select(origin =>
                                                                            new Rt_SystemDesign.KeyValuePair
                                                                            {
                                                                                Key = (int)origin,
                                                                                Value = CollectionHelper.GetDescription(origin)
                                                                            }).ToArray();
        }

        public object GetLetterPosition()
        {
            return new Rt_SystemDesign.KeyValuePair { Key = (int)documentOptions.ZoneLetterPosition, Value = CollectionHelper.GetDescription(documentOptions.ZoneLetterPosition) };
        }

        public void SetLetterPosition(object value)
        {
            if (value == null)
            {
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            // Same pattern as SetZoneOrigin: only the Key is used, converted to
            // ZoneLetterPosition.
            var letterPosition = (Rt_SystemDesign.KeyValuePair)value;
            var letterPositionCommand = propertyCommandService
                .GetCommand<DrawingDocumentOptions, ZoneLetterPosition>(documentOptions, (ZoneLetterPosition)letterPosition.Key, o => o.ZoneLetterPosition);
            CommandContext.Execute(letterPositionCommand);
        }

        public Rt_SystemDesign.KeyValuePair[] GetAvailableLetterPosition()
        {
            return CollectionHelper.EnumValues<ZoneLetterPosition>().Select(zone =>
                                                                            new Rt_SystemDesign.KeyValuePair
                                                                            {
                                                                                Key = (int)zone,
                                                                                Value = CollectionHelper.GetDescription(zone)
                                                                            }).ToArray();
        }

        public bool GetIterateZones()
        {
            return documentOptions.IterateZonesAcrossSheets;
        }

        public void SetIterateZones(bool value)
        {
            // Document-wide flag, so a single command is issued rather than one per page.
            var iterateZonesCommand = propertyCommandService
                  .GetCommand<DrawingDocumentOptions, bool>(documentOptions, value, o => o.IterateZonesAcrossSheets);

            CommandContext.Execute(iterateZonesCommand);
        }

        public bool GetShowZones()
        {
            // Reflects only the page captured at construction. Pages that differ from it are not
            // shown.
            return pageProperties.ShowZones;
        }

        public void SetShowZones(bool value)
        {
            // ShowZones is stored per page, so one command is built for each page. AddIfNotNull
            // skips pages for which GetCommand returns null.
            var commands = new List<ICommand>();
            foreach (DrawingDocumentPage page in document.Pages)
            {
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, bool>(page.SheetProperties, value, o => o.ShowZones));
            }

            // The whole list goes to a single Execute call.
            CommandContext.Execute(commands);
        }

        public int GetHorizontalZoneCount()
        {
            return pageProperties.HorizontalZoneCount;
        }

        public void SetHorizontalZoneCount(int count)
        {
            // The same count is written to every page. No range check is made here.
            var commands = new List<ICommand>();
            foreach (DrawingDocumentPage page in document.Pages)
            {
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, int>(page.SheetProperties, count, o => o.HorizontalZoneCount));
            }

            CommandContext.Execute(commands);
        }

        public int GetVerticalZoneCount()
        {
            return pageProperties.VerticalZoneCount;
        }

        public void SetVerticalZoneCount(int count)
        {
            var commands = new List<ICommand>();
            foreach (DrawingDocumentPage page in document.Pages)
            {
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, int>(page.SheetProperties, count, o => o.VerticalZoneCount));
            }

            CommandContext.Execute(commands);
        }

        public double GetTopMargin()
        {
            // Margins are stored in points. The value is shown in document units, rounded with
            // DualTolerancePrecision.
            return GetConvertedMargin(pageProperties.Margin.Top);
        }

        public void SetTopMargin(double value)
        {
            // The entered value is converted back to points. The other three sides come from the
            // captured page, so every page ends up with that page's left, bottom and right
            // margins.
            var measurementSystem = GetMeasurementSystemImpl();
            var margin = new Margin(PointsToLengthConverter.ConvertFrom(value, measurementSystem),
                                    pageProperties.Margin.Left,
                                    pageProperties.Margin.Bottom,
                                    pageProperties.Margin.Right);
            SetMargin(margin);
        }

        public double GetLeftMargin()
        {
            return GetConvertedMargin(pageProperties.Margin.Left);
        }

        public void SetLeftMargin(double value)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Same as SetTopMargin, but only the left side takes the new value.
            var leftMargin = PointsToLengthConverter.ConvertFrom(value, measurementSystem);
            var margin = new Margin(pageProperties.Margin.Top,
                                    leftMargin,
                                    pageProperties.Margin.Bottom,
                                    pageProperties.Margin.Right);
            SetMargin(margin);
        }

        public double GetRightMargin()
        {
            return GetConvertedMargin(pageProperties.Margin.Right);
        }

        public void SetRightMargin(double value)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Same as SetTopMargin, but only the right side takes the new value.
            var rightMargin = PointsToLengthConverter.ConvertFrom(value, measurementSystem);
            var margin = new Margin(pageProperties.Margin.Top,
                                    pageProperties.Margin.Left,
                                    pageProperties.Margin.Bottom,
                                    rightMargin);
            SetMargin(margin);
        }

        public double GetBottomMargin()
        {
            return GetConvertedMargin(pageProperties.Margin.Bottom);
        }

        public void SetBottomMargin(double value)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Same as SetTopMargin, but only the bottom side takes the new value.
            var bottomMargin = PointsToLengthConverter.ConvertFrom(value, measurementSystem);
            var margin = new Margin(pageProperties.Margin.Top,
                                    pageProperties.Margin.Left,
                                    bottomMargin,
                                    pageProperties.Margin.Right);
            SetMargin(margin);
        }

        private Rt_SystemDesign.MeasurementSystem GetMeasurementSystemImpl()
        {
            // Only Imperial maps to Imperial. Every other document unit value is treated as
            // Metric.
            return document.MeasurementSystem == Melnotro.Designer.SystemDesign.Interfaces.Units.MeasurementSystem.Imperial
                     ? Rt_SystemDesign.MeasurementSystem.Imperial
                     : Rt_SystemDesign.MeasurementSystem.Metric;
        }

        private double GetConvertedMargin(double margin)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // DualTolerancePrecision from the document options sets the precision of the displayed
            // value.
            return PointsToLengthConverter.ConvertTo(margin, measurementSystem, documentOptions.DualTolerancePrecision);
        }

        private void SetMargin(Margin margin)
        {
            // For each page, the margin command is queued first, then any module moves for that
            // page. Everything runs in one Execute.
            var commands = new List<ICommand>();
            foreach (DrawingDocumentPage page in document.Pages)
            {
                commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, Margin>(page.SheetProperties, margin, o => o.Margin));

                // Runs before Execute, so the page's Margin still holds the old value that the new
                // margin is compared against.
                CorrectHostItemsBounds(commands, page, margin);
            }
            CommandContext.Execute(commands);
        }

        public Rt_SystemDesign.SheetSizingMode GetSheetSizingMode()
        {
            // Any mode other than CustomSize or FromTemplate is reported as StandardSize.
            switch (pageProperties.PageSizingMode)
            {
                case PageSizingMode.CustomSize:
                    return Rt_SystemDesign.SheetSizingMode.CustomSize;
                case PageSizingMode.FromTemplate:
                    return Rt_SystemDesign.SheetSizingMode.FromTemplate;
                case PageSizingMode.StandardSize:
                default:
                    return Rt_SystemDesign.SheetSizingMode.StandardSize;
            }
        }

        public void SetSheetSizingMode(Rt_SystemDesign.SheetSizingMode mode)
        {
            // Unknown panel values fall back to StandardSize.
            PageSizingMode sizingMode;
            switch (mode)
            {
                case Rt_SystemDesign.SheetSizingMode.CustomSize:
                    sizingMode = PageSizingMode.CustomSize;
                    break;
                case Rt_SystemDesign.SheetSizingMode.FromTemplate:
                    sizingMode = PageSizingMode.FromTemplate;
                    break;
                default:
                    sizingMode = PageSizingMode.StandardSize;
                    break;
            }

            // Unlike the other setters, commands here are executed one at a time inside a
            // transaction. The mode switch and the size or template changes it triggers are
            // committed together. On any exception they are rolled back and the exception is
            // rethrown.
            CommandContext.BeginTransaction();
            try
            {
                foreach (DrawingDocumentPage page in document.Pages)
                {
                    CommandContext.Execute(propertyCommandService
                        .GetCommand<PageProperties, PageSizingMode>(page.SheetProperties, sizingMode, o => o.PageSizingMode));
                }

                // Switching to StandardSize reapplies the size named by the captured page's
                // StandardSizeName. FromTemplate reloads that page's TemplateFileName. CustomSize
                // leaves the current size as it is.
                if (sizingMode == PageSizingMode.StandardSize)
                {
                    SetStandartSheetTemplateImpl(pageProperties.StandardSizeName);
                }
                if (sizingMode == PageSizingMode.FromTemplate)
                {
                    SetTemplateFileName(pageProperties.TemplateFileName);
                }

                CommandContext.CommitTransaction();
            }
            catch
            {
                CommandContext.RollbackTransaction();
                throw;
            }
        }

        public double GetSheetWidth()
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Width is stored in points and shown in document units.
            return PointsToLengthConverter.ConvertTo(pageProperties.Size.Width, measurementSystem, documentOptions.DualTolerancePrecision);
        }

        public void SetSheetWidth(double length)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            // Height is kept from the captured page, and the resulting size is written to every
            // page.
            var width = PointsToLengthConverter.ConvertFrom(length, measurementSystem);
            SetSheetSize(width, pageProperties.Size.Height);
        }

        public double GetSheetHeight()
        {
            var measurementSystem = GetMeasurementSystemImpl();
            return PointsToLengthConverter.ConvertTo(pageProperties.Size.Height, measurementSystem, documentOptions.DualTolerancePrecision);
        }

        public void SetSheetHeight(double length)
        {
            var measurementSystem = GetMeasurementSystemImpl();
            var height = PointsToLengthConverter.ConvertFrom(length, measurementSystem);
            SetSheetSize(pageProperties.Size.Width, height);
        }

        private void SetSheetSize(double width, double height)
        {
            // Unlike SetMargin, changing the size does not move any modules.
            var size = new Size(width, height);
            var commands = new List<ICommand>();
            foreach (DrawingDocumentPage page in document.Pages)
            {
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, Size>(page.SheetProperties, size, o => o.Size));
            }
            CommandContext.Execute(commands);
        }

        public object GetStandartSheetTemplate()
        {
            // Key is the size's index from sizeKeyToDescription, so it matches the entries
            // returned by GetAvailableStandartSheetTemplates.
            if (sizeKeyToDescription.ContainsKey(pageProperties.StandardSizeName))
            {
                return new Rt_SystemDesign.KeyValuePair { Key = sizeKeyToDescription[pageProperties.StandardSizeName], Value = pageProperties.StandardSizeName };
            }

            return CustomTemplate;
        }

        public void SetStandartSheetTemplate(object value)
        {
            if (value == null)
            {
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            var sheetTemplate = (Rt_SystemDesign.KeyValuePair)value;
            // An entry whose Value is not a known standard size name only sends the refresh
            // message and changes nothing.
            if (!sizeKeyToDescription.ContainsKey(sheetTemplate.Value))
            {
                DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));
                return;
            }

            SetStandartSheetTemplateImpl(sheetTemplate.Value);
        }

        private void SetStandartSheetTemplateImpl(string templateName)
        {
            var commands = new List<ICommand>();
            // An unknown name falls back to the A4 descriptor's size. StandardSizeName still
            // stores the requested name, so for an unknown "X" the pages get A4's size and "X" as
            // their name.
            SheetSizeDescriptor descript = standardSheetSizeService.GetDescriptorByName(templateName) ??
                                         standardSheetSizeService.GetDescriptorByName(DefaultTemplateSize);
            foreach (DrawingDocumentPage page in document.Pages)
            {
                // Two commands per page: the size first, then the name.
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, Size>(page.SheetProperties, descript.Size, o => o.Size));
                commands.AddIfNotNull(propertyCommandService
                    .GetCommand<PageProperties, string>(page.SheetProperties, templateName, o => o.StandardSizeName));
            }

            CommandContext.Execute(commands);
        }

        public Rt_SystemDesign.KeyValuePair[] GetAvailableStandartSheetTemplates()
        {
            if (sizeKeyToDescription == null)
            {
                // Built once. Each name maps to its position in Sizes. Duplicate names make
                // ToDictionary throw ArgumentException.
                sizeKeyToDescription = standardSheetSizeService.Sizes.Select((descriptor, i) =>
                                                                                     new Tuple<string, int>
                                                                                     (descriptor.Name, i))
                                        .ToDictionary(t => t.Item1, t => t.Item2);
            }
            // For example, Sizes [A4, A3] gives the dictionary {A4: 0, A3: 1} and the pairs (0,
            // "A4") and (1, "A3").
            return standardSheetSizeService.Sizes.Select(descriptor =>
                                                                 new Rt_SystemDesign.KeyValuePair
                                                                 {
                                                                     Key = sizeKeyToDescription[descriptor.Name],
                                                                     Value = descriptor.Name
                                                                 }).ToArray();
        }

        public string GetTemplatesFolder()
        {
            // Read from preferences on every call, so a changed location takes effect on the next
            // scan.
            return preferencesService.DocumentTemplatesLocation;
        }

        public void RefreshTemplates()
        {
            // Clearing the cache makes the next GetTemplates rescan the folder. The message lets
            // listeners re-query the list.
            templates = null;
            DocumentContext.SendMessage(new DrawingPrimitiveChangedMessage(this));

            // Reapplying the current template file reloads its contents onto every page. The
            // null-conditional also covers a null captured page.
            if (pageProperties?.TemplateFileName != null)
            {
                SetTemplateFileName(pageProperties?.TemplateFileName);
            }
        }

        public string GetAvailableSheetTemplatesFilter()
        {
            // File dialog filter in the "description|pattern" form.
            return "Melnotro Sheet Templates (*.SchDot)|*.SchDot";
        }

        public string GetTemplateFileName()
        {
            return pageProperties.TemplateFileName;
        }

        public void SetTemplateFileName(string value)
        {
            var commands = new List<ICommand>();
            // If the loader returns null, nothing changes and no message is sent.
            var template = templateLoaderService.Load(value);
            if (template != null)
            {
                foreach (DrawingDocumentPage page in document.Pages)
                {
                    // Items that came from any earlier template are collected into a list, and
                    // removal commands are queued first. This keeps the old template's items from
                    // lingering next to the new ones.
                    var itemsToRemove = page.Items
                                            .Where(i => i.OriginatedFromTemplate)
                                            .ToList();
                    foreach (var item in itemsToRemove)
                    {
                        commands.Add(new AddOrRemoveDocumentItemCommand(page,
                                                                            item,
                                                                            AddOrRemoveOperation.Remove));
                    }

                    // Order per page: sheet properties, which also queue module moves, then
                    // parameters, then primitives.
                    ApplySheetProperties(commands, page, template);
                    ApplySheetParameters(commands, page, template);
                    ApplySheetDrawingPrimitives(commands, page, template);
                }

                // The invalidate command is appended last, so the redraw follows all other changes
                // in the same Execute call.
                if (!commands.IsNullOrEmpty())
                {
                    commands.Add(new InvalidateVisualCommand(this, null, InvalidateType.Target));
                    CommandContext.Execute(commands);
                }
            }
        }

        private void ApplySheetParameters(List<ICommand> commands, DrawingDocumentPage page, SheetTemplate template)
        {
            // Each template name/value pair becomes a DrawingDocumentParameter. The service builds
            // the commands that bring the document's parameters in line with them.
            var parameters = new List<DrawingDocumentParameter>(template.TemplateParameters.Count);
            foreach (var pair in template.TemplateParameters)
            {
                var parameter = new DrawingDocumentParameter {Name = pair.Key, Value = pair.Value};
                parameters.Add(parameter);
            }

            // Parameters belong to page.Document, so this runs once for each page against the same
            // collection.
            commands.AddRange(documentParameterService
                .GetChangeParametersCommands(parameters, page.Document.Parameters, propertyCommandService));
        }

        private void ApplySheetDrawingPrimitives(List<ICommand> commands, DrawingDocumentPage page, SheetTemplate template)
        {
            // A new mapper is created on every call.
            var factory = new MapperFactory();
            var souceMapper = factory.GetMapper(MapperDestination.TemplatePrimitiveToDocumentPrimitive);
            // The template and target document travel to the mapping configuration through Items,
            // under the keys "SheetTemplate" and "DrawingDocument".
            Action<IMappingOperationOptions> templateMapOptions = o =>
            {
                o.Items["SheetTemplate"] = template;
                o.Items["DrawingDocument"] = page.Document;
            };

            foreach (SheetTemplatePrimitive primitive in template.Primitives)
            {
                if (supportedTypes.Contains(primitive.GetType()))
                {
                    // Unsupported types never reach the mapper, and a null mapping result is
                    // skipped.
                    var drawingPrimitive = souceMapper.Map<DrawingDocumentItem>(primitive, templateMapOptions);
                    if (drawingPrimitive != null)
                    {
                        commands.Add(new AddOrRemoveDocumentItemCommand(page,
                                                                                drawingPrimitive,
                                                                                AddOrRemoveOperation.Add));
                    }
                }
            }
        }

        private void ApplySheetProperties(List<ICommand> commands, DrawingDocumentPage page, SheetTemplate template)
        {
            // Template lengths are in millimetres unless the template is Imperial, in which case
            // they are in mils. Both are converted to points.
            Func<double, double> convertToPointUnit = v => MeasurementUnitsHelper.MmsToPoints(v);
            if (template.Properties.MeasurementSystem == TemplateMeasurementSystem.Imperial)
            {
                convertToPointUnit = v => MeasurementUnitsHelper.MilsToPoints(v);
            }

            var margin = new Margin(convertToPointUnit(template.Properties.Margin.Top),
                                                convertToPointUnit(template.Properties.Margin.Left),
                                                convertToPointUnit(template.Properties.Margin.Bottom),
                                                convertToPointUnit(template.Properties.Margin.Right));
            var size = new Size(convertToPointUnit(template.Properties.Size.Width),
                                                convertToPointUnit(template.Properties.Size.Height));

            // ByRow maps to TopLeft. Every other reference zone style maps to BottomRight.
            var zoneRefStyle = template.Properties.ReferenceZoneStyle == ReferenceZoneStyle.ByRow
                              ? ZoneOrigin.TopLeft
                              : ZoneOrigin.BottomRight;
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, Margin>(page.SheetProperties, margin, p => p.Margin));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, Size>(page.SheetProperties, size, p => p.Size));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, int>(page.SheetProperties, template.Properties.HorizontalZoneCount, p => p.HorizontalZoneCount));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, int>(page.SheetProperties, template.Properties.VerticalZoneCount, p => p.VerticalZoneCount));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, bool>(page.SheetProperties, template.Properties.ShowZones, p => p.ShowZones));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, string>(page.SheetProperties, template.Properties.TemplateFileName, p => p.TemplateFileName));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<PageProperties, string>(page.SheetProperties, template.Properties.StandardSizeName, p => p.StandardSizeName));

            // These two options are document-wide, yet a command for each is queued once per page.
            // ZoneLetterPosition is always set to Rows.
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<DrawingDocumentOptions, ZoneOrigin>(documentOptions, zoneRefStyle, o => o.ZoneOrigin));
            commands.AddIfNotNull(propertyCommandService
                .GetCommand<DrawingDocumentOptions, ZoneLetterPosition>(documentOptions, ZoneLetterPosition.Rows, p => p.ZoneLetterPosition));

            // Compares against the page's margin before any of the queued commands run.
            CorrectHostItemsBounds(commands, page, margin);
        }

        private void CorrectHostItemsBounds(List<ICommand> commands, DrawingDocumentPage page, Margin margin)
        {
            // Bottom and left are the only sides checked. Modules move only when either differs
            // from the page's current margin by more than 0.001 points.
            var pageMargin = page.SheetProperties.Margin;
            var precision = page.Document?.DocumentOptions?.PrimaryTolerancePrecision ?? DefaultTolerancePrecision;
            var items = page.Items.ToArray();

            if (Math.Abs(margin.Bottom - pageMargin.Bottom) > DrawingDocumentOptionsAdapter.Infelicity
                    || Math.Abs(margin.Left - pageMargin.Left) > DrawingDocumentOptionsAdapter.Infelicity)
            {
                // Only ModuleDocumentItem instances are moved. Other items keep their positions.
                foreach (ModuleDocumentItem module in items.OfType<ModuleDocumentItem>())
                {
                    var oldRect = module.GetBounds();
                    var newRect = module.GetBounds();

                    // 1. Create command.
                    var command = MultiConnectionGroupDragBehaviour.BeginEdit(compositionService);
                    // Registers the module's ModuleEntryDocumentItem children with the drag edit
                    // before the module's rectangle changes.
                    command.BeginDragChildren<ModuleEntryDocumentItem>(module, false);

                    // 2. Setup modificator
                    var horzModificator = Math.Round(margin.Bottom - pageMargin.Bottom, precision);
                    var vertModificator = Math.Round(margin.Left - pageMargin.Left, precision);

                    // 3. Modify.
                    newRect.Offset(vertModificator, horzModificator);
                    // The rectangle is set to the target only for the drag edit's EndDrag, EndEdit
                    // and Invalidate calls that follow.
                    module.Rect = newRect;

                    // 4. Complete.
                    command.EndDrag();
                    command.EndEdit(false);
                    command.Invalidate();
                    // Restored so the module stays put until ChangeModuleLocationCommand applies
                    // newRect when the list is executed.
                    module.Rect = oldRect;
                    commands.Add(new ChangeModuleLocationCommand(module, newRect));
                }
            }
        }

        public string GetSelectedTemplate()
        {
            var templates = GetTemplates();
            var templateName = GetTemplateFileName();

            // Returns null when the current file is not among the scanned files, for example when
            // it lies outside the templates folder.
            return templates.Contains(templateName) ? templateName : null;
        }

        public void SetSelectedTemplate(string value)
        {
            SetTemplateFileName(value);
        }

        public string[] GetTemplates()
        {
            // Hands back a copy, so callers cannot change the cache.
            if (templates != null)
            {
                return templates.ToArray();
            }

            templates = new List<string>();
            // A missing folder yields an empty list, which stays cached until RefreshTemplates.
            if (Directory.Exists(GetTemplatesFolder()))
            {
                // The extension test uses ==, so it is case-sensitive: ".schdot" files are left
                // out. Full paths are stored.
                foreach (string file in Directory.EnumerateFiles(GetTemplatesFolder()).Where(file => Path.GetExtension(file) == ".SchDot"))
                {
                    templates.Add(file);
                }
            }

            return templates.ToArray();
        }
    }
}
