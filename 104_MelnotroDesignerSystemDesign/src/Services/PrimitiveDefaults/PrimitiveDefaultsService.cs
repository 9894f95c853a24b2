using System;
using System.ComponentModel.Composition;
using System.IO;
using AutoMapper;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Styles;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.Services.PrimitiveDefaults
{
    /// <summary>
    /// The primitive defaults: the engineering ones are the built-in styles of the default style
    /// providers; the user's are kept in a defaults file (a drawing document without pages) in the
    /// host's application data folder, and new primitives get them through the style providers.
    /// </summary>
    [Export(typeof(IPrimitiveDefaultsService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PrimitiveDefaultsService : IPrimitiveDefaultsService
    {
        private readonly IComponentCompositionService compositionService;
        private readonly IDefaultStyleProviderFactory styleProviderFactory;
        private readonly IMapper mapper;

        [ImportingConstructor]
        public PrimitiveDefaultsService([Import] IComponentCompositionService compositionService,
            [Import] IDefaultStyleProviderFactory styleProviderFactory, [Import] IMapperFactory mapperFactory)
        {
            this.compositionService = compositionService;
            this.styleProviderFactory = styleProviderFactory;
            mapper = mapperFactory.GetMapper(MapperDestination.PrimitiveDefaults);
        }

        public DocumentDefault Defaults { get; private set; }

        private static string UserDefaultsFileName
        {
            get
            {
                string folder = DXP.GlobalVars.Client?.GetClientAPI().SpecialFolder_MelnotroApplicationData();
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "SystemDesigner", "PrimitiveDefaults.MbsDft");
            }
        }

        public void Initialize()
        {
            Defaults = CreateEngineeringDefaults();
            string fileName = UserDefaultsFileName;
            if (fileName != null && File.Exists(fileName))
            {
                LoadDefaults(fileName);
            }
        }

        public Type GetPrimitiveTypeByItemType(DrawingDocumentItemType itemType)
        {
            switch (itemType)
            {
                case DrawingDocumentItemType.Line: return typeof(LineDocumentItem);
                case DrawingDocumentItemType.Callout: return typeof(CalloutDocumentItem);
                case DrawingDocumentItemType.Note: return typeof(NoteDocumentItem);
                case DrawingDocumentItemType.Rectangle: return typeof(RectangleDocumentItem);
                case DrawingDocumentItemType.Circle: return typeof(CircleDocumentItem);
                case DrawingDocumentItemType.Text: return typeof(TextDocumentItem);
                case DrawingDocumentItemType.Picture: return typeof(PictureDocumentItem);
                case DrawingDocumentItemType.Module: return typeof(ModuleDocumentItem);
                case DrawingDocumentItemType.ModuleEntry: return typeof(ModuleEntryDocumentItem);
                case DrawingDocumentItemType.PowerPort: return typeof(PowerPortDocumentItem);
                case DrawingDocumentItemType.LinkedProperty: return typeof(LinkedPropertyDocumentItem);
                case DrawingDocumentItemType.FunctionalBlock: return typeof(FunctionalBlockDocumentItem);
                case DrawingDocumentItemType.Region: return typeof(RegionDocumentItem);
                case DrawingDocumentItemType.Arc:
                case DrawingDocumentItemType.Arc3: return typeof(ArcDocumentItem);
                default: return null;
            }
        }

        public LineStyleSettings GetEngineeringDefaultsLineStyleSettings()
        {
            return RenderingDefaults.LineStyle.LineStyleSettings.Clone();
        }

        public void SetEngineeringDefaultsToPrimitive(DrawingDocumentItem primitive)
        {
            styleProviderFactory.GetProvider(primitive.ItemType).Apply(primitive, CreateEngineeringDefaults());
        }

        public void SetUserDefaultsToPrimitive(DrawingDocumentItem primitive)
        {
            styleProviderFactory.GetProvider(primitive.ItemType).Apply(primitive, Defaults);
        }

        /// <summary>The given defaults become the user defaults.</summary>
        public void ApplyDocumentDefaults(DocumentDefault documentDefaults)
        {
            mapper.Map(documentDefaults, Defaults);
        }

        /// <summary>The user defaults are copied into the given ones.</summary>
        public void ApplyDefaultsToDocument(DocumentDefault documentDefaults)
        {
            mapper.Map(Defaults, documentDefaults);
        }

        public void SaveDocumentDefaults()
        {
            string fileName = UserDefaultsFileName;
            if (fileName != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                SaveDefaults(fileName);
            }
        }

        public void ApplyEngineeringDefaults()
        {
            mapper.Map(CreateEngineeringDefaults(), Defaults);
        }

        public void ApplyEngineeringDefaultsToDocument(DrawingDocument document)
        {
            document.DocumentDefaults = CreateEngineeringDefaults();
        }

        public void ApplyUserDefaultsToDocument(DrawingDocument document)
        {
            ApplyDefaultsToDocument(document.DocumentDefaults);
        }

        public DrawingDocumentItem CreateUserPrimitive(DrawingDocumentItemType itemType, DrawingDocument document)
        {
            var primitive = (DrawingDocumentItem)Activator.CreateInstance(GetPrimitiveTypeByItemType(itemType), document.GenItemId());
            SetUserDefaultsToPrimitive(primitive);
            return primitive;
        }

        /// <summary>Reads the defaults of a defaults file (a document without pages) into the user defaults.</summary>
        public void LoadDefaults(string fileName)
        {
            ApplyDocumentDefaults(compositionService.Resolve<IDataSerializationService>().LoadDocument(fileName).DocumentDefaults);
        }

        /// <summary>Writes the user defaults as a defaults file: a document without pages.</summary>
        public void SaveDefaults(string fileName)
        {
            var document = new DrawingDocument(0, new LogicalDocument(0)) { DocumentDefaults = Defaults };
            compositionService.Resolve<IDataSerializationService>().SaveDocument(document, fileName);
        }

        /// <summary>The built-in defaults: the styles the default style providers hold.</summary>
        private static DocumentDefault CreateEngineeringDefaults()
        {
            var defaults = new DocumentDefault { IsPermanent = true };
            defaults.Line.LineStyle = new LineDefaults().LineStyle;
            defaults.Arc.LineStyle = new ArcDefaults().LineStyle;
            defaults.Circle.LineStyle = new CircleDefaults().LineStyle;
            defaults.Circle.FillStyle = new CircleDefaults().FillStyle.Color;
            defaults.Rectangle.LineStyle = new RectangleDefaults().LineStyle;
            defaults.Rectangle.FillStyle = new RectangleDefaults().FillStyle.Color;
            defaults.Region.LineStyle = new RegionDefaults().LineStyle;
            defaults.Region.FillStyle = new RegionDefaults().FillStyle.Color;
            var module = new ModuleDefaults();
            defaults.Module.BorderStyle = module.LineStyle.Clone();
            defaults.Module.FillStyle = module.FillStyle.Color;
            var block = new FunctionalBlockDefaults();
            defaults.FunctionalBlock.LineStyle = block.LineStyle.Clone();
            defaults.FunctionalBlock.FillStyle = block.FillStyle.Color;
            var entry = new ModuleEntryDefaults();
            defaults.ModuleEntry.LineStyle = entry.LineStyle.Clone();
            defaults.ModuleEntry.FillStyle = entry.FillStyle.Color;
            defaults.PowerPort.LineStyle = new PowerPortDefaults().LineStyle;
            var connection = new ConnectionDefaults();
            defaults.DirectConnection.LineStyle = connection.DirectLineStyle.Clone();
            defaults.WireConnection.LineStyle = connection.WireLineStyle.Clone();
            defaults.CableConnection.LineStyle = connection.WireLineStyle.Clone();
            defaults.HarnessConnection.LineStyle = connection.HarnessLineStyle.Clone();
            var property = new LinkedPropertyDefaults();
            foreach (var linkedProperty in new[] { defaults.Module.Designator, defaults.Module.Title, defaults.ModuleEntry.Designator, defaults.PowerPort.Designator,
                defaults.DirectConnection.Designator, defaults.WireConnection.Designator, defaults.CableConnection.Designator, defaults.HarnessConnection.Designator })
            {
                linkedProperty.FontStyle = property.FontStyle;
            }
            defaults.Text.FontStyle = new TextDefaults().FontStyle;
            var note = new NoteDefaults();
            defaults.Note.TitleFontStyle = note.TitleFontStyle;
            defaults.Note.ElementFontStyle = note.ElementFontStyle;
            return defaults;
        }
    }
}
