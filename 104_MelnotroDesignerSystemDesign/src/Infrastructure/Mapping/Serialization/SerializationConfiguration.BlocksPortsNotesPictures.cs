/*
 * Registers AutoMapper maps that convert functional blocks, power ports, notes and pictures
 * between their document items and their serializable data, in both directions. On save, style
 * objects are reduced to ids through the resolution context's GetStyleId helper, keyed by
 * StyleType. On load, the same ids are resolved back into style objects through GetLineStyleById,
 * GetFillStyleById and GetFontStyleById. IncludeBase makes each map reuse the DrawingDocumentItem
 * member rules, so only members specific to each kind are configured here.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using AutoMapper;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    public partial class SerializationConfiguration : Profile
    {
        /// <summary>
        /// Функциональный блок
        /// </summary>
        private void RegisterFunctionalBlock()
        {
            // Line and fill styles are stored as ids rather than objects. ParentId and
            // LogicalObjectId are written only when Parent or LogicalObject is set; otherwise
            // AutoMapper's Condition leaves the destination member at its default.
            CreateMap<FunctionalBlockDocumentItem, FunctionalBlockData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => res.GetStyleId<FunctionalBlockDocumentItem, LineStyle>(StyleType.LineStyle, (FunctionalBlockDocumentItem)src, s => s.LineStyle)))
                .ForMember(data => data.FillStyleId, opts => opts.MapFrom((src, dst, mbr, res) => res.GetStyleId<FunctionalBlockDocumentItem, FillStyle>(StyleType.FillStyle, (FunctionalBlockDocumentItem)src, s => s.FillStyle)))
                .ForMember(data => data.ParentId, opts => opts.Condition(item => ((FunctionalBlockDocumentItem)item).Parent != null))
                .ForMember(data => data.LogicalObjectId, opts => opts.Condition(i => ((FunctionalBlockDocumentItem)i).LogicalObject != null));

            // LogicalObject has two ForMember entries. AutoMapper applies both to the same member,
            // so the Condition gates the MapFrom: GetLogicalObject runs only when LogicalObjectId
            // is non-null, and an item saved without a logical object keeps whatever LogicalObject
            // it already has.
            CreateMap<FunctionalBlockData, FunctionalBlockDocumentItem>().
                  IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure()
               .ForMember(item => item.LogicalObject, opts => opts.Condition(i => ((FunctionalBlockData)i).LogicalObjectId != null))
               .ForMember(item => item.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => res.GetLineStyleById((FunctionalBlockData)src, s => s.LineStyleId)))
               .ForMember(item => item.FillStyle, opts => opts.MapFrom((src, dst, mbr, res) => res.GetFillStyleById((FunctionalBlockData)src, s => s.FillStyleId)))
               .ForMember(item => item.LogicalObject, opts => opts.MapFrom((src, dst, mbr, res) => res.GetLogicalObject((FunctionalBlockData)src, s => s.LogicalObjectId)));
        }

        /// <summary>
        /// Порт питания
        /// </summary>
        private void RegisterPowerPort()
        {
            // A power port carries only a line style, with no fill style. LogicalObjectId is
            // skipped when the port has no logical object, as for blocks.
            CreateMap<PowerPortDocumentItem, PowerPortData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => res.GetStyleId<PowerPortDocumentItem, LineStyle>(StyleType.LineStyle, (PowerPortDocumentItem)src, s => s.LineStyle)))
                .ForMember(data => data.LogicalObjectId, opts => opts.Condition(i => ((PowerPortDocumentItem)i).LogicalObject != null));

            // As with blocks, the Condition and the MapFrom on LogicalObject combine. The logical
            // object is looked up only for a non-null LogicalObjectId, and the line style is
            // restored from its id.
            CreateMap<PowerPortData, PowerPortDocumentItem>().
                  IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure()
               .ForMember(item => item.LogicalObject, opts => opts.Condition(i => ((PowerPortData)i).LogicalObjectId != null))
               .ForMember(item => item.LogicalObject, opts => opts.MapFrom((src, dst, mbr, res) => res.GetLogicalObject((PowerPortData)src, s => s.LogicalObjectId)))
               .ForMember(item => item.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => res.GetLineStyleById((PowerPortData)src, s => s.LineStyleId)));
        }

        /// <summary>
        /// Элемент схемы = Комментарий
        /// </summary>
        private void RegisterNote()
        {
            // Элемент схемы = "Комментарий "
            CreateMap<NoteElementItem, NoteElementItemData>();
            // Note elements are mapped by name convention only. The note map then stores its two
            // fonts as separate FontStyle ids, so the title font and the element font can refer to
            // different styles.
            CreateMap<NoteDocumentItem, NoteDocumentItemData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.TitleFontStyleId, opts => opts.MapFrom((src, dst, mbr, res) => res.GetStyleId<NoteDocumentItem, FontStyle>(StyleType.FontStyle, (NoteDocumentItem)src, s => s.TitleFont)))
                .ForMember(data => data.ElementFontStyleId, opts => opts.MapFrom((src, dst, mbr, res) => res.GetStyleId<NoteDocumentItem, FontStyle>(StyleType.FontStyle, (NoteDocumentItem)src, s => s.ElementFont)));

            // The reverse element map uses no custom member rules, only the IgnoreAllNullStructure
            // extension.
            CreateMap<NoteElementItemData, NoteElementItem>().IgnoreAllNullStructure();

            // Each font id is resolved independently, so a note can restore two different
            // FontStyle objects from TitleFontStyleId and ElementFontStyleId.
            CreateMap<NoteDocumentItemData, NoteDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure()
                .ForMember(data => data.TitleFont, opts => opts.MapFrom((src, dst, mbr, res) => res.GetFontStyleById((NoteDocumentItemData)src, s => s.TitleFontStyleId)))
                .ForMember(data => data.ElementFont, opts => opts.MapFrom((src, dst, mbr, res) => res.GetFontStyleById((NoteDocumentItemData)src, s => s.ElementFontStyleId)));
        }

        /// <summary>
        /// Изображение
        /// </summary>
        private void RegisterPicture()
        {
            // The image is stored as a byte array produced by GetArrayFromBitmap. The Condition
            // skips that call entirely when the item has no Bitmap, leaving Bitmap in the data at
            // its default.
            CreateMap<PictureDocumentItem, PictureDocumentItemData>().IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.Bitmap, opts => opts.Condition(i => ((PictureDocumentItem)i).Bitmap != null))
                .ForMember(data => data.Bitmap, opts => opts.MapFrom((src, dst, mbr, res) => ((PictureDocumentItem)src).GetArrayFromBitmap()));

            // On load the bitmap is rebuilt from the data's byte array by GetBitmapFromArray. This
            // direction has no Condition, so the call is made for every picture.
            CreateMap<PictureDocumentItemData, PictureDocumentItem>().IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure()
                .ForMember(data => data.Bitmap, opts => opts.MapFrom((src, dst, mbr, res) => ((PictureDocumentItemData)src).GetBitmapFromArray()));
        }
    }
}
