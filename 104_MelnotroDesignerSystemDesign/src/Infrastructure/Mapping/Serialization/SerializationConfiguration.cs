/*
 * Defines AutoMapper mappings in both directions between the designer's in-memory document model
 * and the V1 serialization data classes. The model side covers documents, pages, options,
 * primitive defaults, parameters and line styles. The constructor registers all maps, and
 * AutoMapper reads them when a configuration adds this profile, so nothing here converts data on
 * its own. Outgoing maps mostly rely on same-name convention. Incoming maps add construction
 * rules, color conversion and conditional members.
 */
using System.Collections.Generic;

using AutoMapper;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.Services.Serialization.V1;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    public partial class SerializationConfiguration : Profile
    {
        /// <summary>
        /// AutoMapper records the CreateMap calls made during construction. The relative order of
        /// the registration calls does not matter, because nested type maps are resolved when the
        /// configuration is built.
        /// </summary>
        public SerializationConfiguration()
            : base()
        {
            RegisterDtoCoreObjects();
            RegisterDtoPrimitives();
            RegisterDtoLinesSettings();
            RegisterDrawingItemsMapping();
        }

        private void RegisterDtoCoreObjects()
        {
            // Version and Modified are taken from static CoreDataConverter values rather than from
            // the source document, so every written CoreData carries the converter's current
            // values; the remaining members map by name.
            CreateMap<DrawingDocument, CoreData>()
                .ForMember(data => data.Version, opts => opts.MapFrom(s => CoreDataConverter.CurrentVersion))
                .ForMember(data=>data.Modified, opts=>opts.MapFrom(s => CoreDataConverter.CurrentModified));

            // Page geometry is flattened into fixed-order arrays: Size is [Width, Height] and
            // Margin is [left, bottom, right, top]. For example, a 210 by 297 page with margins
            // left 20, bottom 5, right 10, top 5 yields Size {210, 297} and Margin {20, 5, 10, 5},
            // and readers must use the same index order.
            CreateMap<DrawingDocumentPage, PageData>()
                .ForMember(data => data.HorizontalZoneCount, opts => opts.MapFrom(item => item.ZoneCountHorizontal))
                .ForMember(data => data.Size, opts => opts.MapFrom(page => new double[2] { page.Width, page.Height }))
                .ForMember(data => data.Margin, opts => opts.MapFrom(page => new double[4] { page.MarginLeft, page.MarginBottom, page.MarginRight, page.MarginTop }))
                .ForMember(data => data.TemplateFileName, opts => opts.MapFrom(page => page.TemplateFileName))
                .ForMember(data => data.SheetSizingMode, opts => opts.MapFrom(page => page.SheetSizingMode))
                .ForMember(data => data.VerticalZoneCount, opts => opts.MapFrom(item => item.ZoneCountVertical))
                .ForMember(data => data.StandardSizeName, opts => opts.MapFrom(page => page.StandardSizeName))
                .ForMember(data => data.ShowZones, opts => opts.MapFrom(page => page.ShowZones));
            

            // The destination page is created by DrawingDocumentPage.FromStandardSize from the
            // stored size name and sizing mode, and AutoMapper then maps the remaining matching
            // members onto that instance.
            CreateMap<PageData, DrawingDocumentPage>()
                .IgnoreAllNullStructure()
                .ConstructUsing(data => DrawingDocumentPage.FromStandardSize(data.StandardSizeName, data.SheetSizingMode));

            CreateMap<DrawingDocumentOptions, DrawingDocumentOptionsData>();
            // Each stored color is turned into the model's color value through ToRgba before
            // assignment; the outgoing map above relies on name convention only.
            CreateMap<DrawingDocumentOptionsData, DrawingDocumentOptions>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.SheetColor, opts => opts.MapFrom(dto => dto.SheetColor.ToRgba()))
                .ForMember(data => data.BorderColor, opts => opts.MapFrom(dto => dto.BorderColor.ToRgba()))
                .ForMember(data => data.GridColor, opts => opts.MapFrom(dto => dto.GridColor.ToRgba()));

            // Arc and Region are converted through the PrimitiveDefaultArcData and
            // PrimitiveDefaultRegionData maps registered further down in this method.
            CreateMap<DocumentDefaultData, DocumentDefault>()
                .ForMember(m => m.Arc, o => o.MapFrom(d => d.Arc))
                .ForMember(m => m.Region, o => o.MapFrom(d => d.Region));

            CreateMap<DocumentDefault, DocumentDefaultData>()
                .IgnoreAllNullStructure();

            // These outgoing primitive-default maps rely purely on matching member names, so
            // renaming a member on either side needs an explicit ForMember here.
            CreateMap<PrimitiveDefaultModule, PrimitiveDefaultModuleData>();
            CreateMap<PrimitiveDefaultModuleEntry, PrimitiveDefaultModuleEntryData>();
            CreateMap<PrimitiveDefaultFunctionalBlock, PrimitiveDefaultFunctionalBlockData>();
            CreateMap<PrimitiveDefaultFunctionalBlock, PrimitiveDefaultFunctionalBlockData>();
            CreateMap<PrimitiveDefaultDirectConnection, PrimitiveDefaultDirectConnectionData>();
            CreateMap<PrimitiveDefaultCableConnection, PrimitiveDefaultCableConnectionData>();
            CreateMap<PrimitiveDefaultWireConnection, PrimitiveDefaultWireConnectionData>();
            CreateMap<PrimitiveDefaultHarnessConnection, PrimitiveDefaultHarnessConnectionData>();
            // The linked-property default maps to a data class named with a Source suffix, and the
            // incoming map below pairs the same two types.
            CreateMap<PrimitiveDefaultLinkedProperty, PrimitiveDefaultLinkedPropertySourceData>();
            CreateMap<PrimitiveDefaultPowerPort, PrimitiveDefaultPowerPortData>();
            CreateMap<PrimitiveDefaultLine, PrimitiveDefaultLineData>();
            CreateMap<PrimitiveDefaultCircle, PrimitiveDefaultCircleData>();
            CreateMap<PrimitiveDefaultRectangle, PrimitiveDefaultRectangleData>();
            CreateMap<PrimitiveDefaultPicture, PrimitiveDefaultPictureData>();
            CreateMap<PrimitiveDefaultText, PrimitiveDefaultTextData>();
            CreateMap<PrimitiveDefaultNote, PrimitiveDefaultNoteData>();
            CreateMap<PrimitiveDefaultNoteElement, PrimitiveDefaultNoteElementData>();
            CreateMap<PrimitiveDefaultArc, PrimitiveDefaultArcData>();
            CreateMap<PrimitiveDefaultRegion, PrimitiveDefaultRegionData>();

            #region --- to ---  
         
            // Incoming primitive-default maps start here; Designator, Title and the font style
            // members are declared explicitly, while all other members still map by name.
            CreateMap<PrimitiveDefaultModuleData, PrimitiveDefaultModule>()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator))
                .ForMember(m => m.Title, o => o.MapFrom(d => d.Title));

            CreateMap<PrimitiveDefaultModuleEntryData, PrimitiveDefaultModuleEntry>()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultFunctionalBlockData, PrimitiveDefaultFunctionalBlock>();

            CreateMap<PrimitiveDefaultDirectConnectionData, PrimitiveDefaultDirectConnection>()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultWireConnectionData, PrimitiveDefaultWireConnection>()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultCableConnectionData, PrimitiveDefaultCableConnection>()
                .IgnoreAllNullStructure()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultHarnessConnectionData, PrimitiveDefaultHarnessConnection>()
                .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultPowerPortData, PrimitiveDefaultPowerPort>()
               .ForMember(m => m.Designator, o => o.MapFrom(d => d.Designator));

            CreateMap<PrimitiveDefaultLinkedPropertySourceData, PrimitiveDefaultLinkedProperty>()
                .ForMember(m => m.FontStyle, o => o.MapFrom(d => d.FontStyle));

            CreateMap<PrimitiveDefaultLineData, PrimitiveDefaultLine>();
            CreateMap<PrimitiveDefaultCircleData, PrimitiveDefaultCircle>();
            CreateMap<PrimitiveDefaultRectangleData, PrimitiveDefaultRectangle>();
            CreateMap<PrimitiveDefaultPictureData, PrimitiveDefaultPicture>();
            CreateMap<PrimitiveDefaultArcData, PrimitiveDefaultArc>();
            CreateMap<PrimitiveDefaultRegionData, PrimitiveDefaultRegion>();

            CreateMap<PrimitiveDefaultTextData, PrimitiveDefaultText>()
                .ForMember(m => m.FontStyle, o => o.MapFrom(d => d.FontStyle));

            // Elements is mapped item by item through the PrimitiveDefaultNoteElementData map
            // registered next, and AutoMapper builds the destination collection.
            CreateMap<PrimitiveDefaultNoteData, PrimitiveDefaultNote>()
                .ForMember(m => m.TitleFontStyle, o => o.MapFrom(d => d.TitleFontStyle))
                .ForMember(m => m.ElementFontStyle, o => o.MapFrom(d => d.ElementFontStyle))
                .ForMember(m => m.Elements, o => o.MapFrom(d => d.Elements));

            CreateMap<PrimitiveDefaultNoteElementData, PrimitiveDefaultNoteElement>();

            // Document parameters round-trip through name convention; only the incoming side adds
            // IgnoreAllNullStructure.
            CreateMap<DrawingDocumentParameter, DrawingDocumentParameterData>();
            CreateMap<DrawingDocumentParameterData, DrawingDocumentParameter>()
                .IgnoreAllNullStructure();
            #endregion


        }


        /// <summary>
        /// Registers both directions for line style settings and for the dash-pattern and thickness
        /// presets they use.
        /// </summary>
        private void RegisterDtoLinesSettings()
        {
            CreateMap<LineStyleSettings, LineStyleSettingsData>();
            CreateMap<LineStyleSettingsData, LineStyleSettings>()
                .IgnoreAllNullStructure();

            // dash pattern
            CreateMap<LineDashPatternPreset, LineDashPatternPresetData>()
                .ForMember(data=>data.DashPattern, opts=>opts.Condition(i=>i.DashPattern != null));
            // The DashPattern condition tests the source object: when the stored pattern is null,
            // the member is skipped and the destination keeps whatever its construction set,
            // instead of receiving null. The outgoing map above applies the same test.
            CreateMap<LineDashPatternPresetData, LineDashPatternPreset>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.DashPattern, opts => opts.Condition(i => i.DashPattern != null));

            // Thickness presets have no custom members and convert purely by name in both
            // directions.
            CreateMap<LineThicknessPreset, LineThicknessPresetData>();
            CreateMap<LineThicknessPresetData, LineThicknessPreset>()
                .IgnoreAllNullStructure();
        }
    }
}
