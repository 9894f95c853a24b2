/*
 * Registers two-way AutoMapper maps between the shape items (rectangle, circle, line, text, arc)
 * and their V1 serialization data classes. When saving, MappingHelper.GetStyleId turns each style
 * object into an id; it receives the resolution context, a StyleType and a selector for the style
 * property. When loading, GetLineStyleById, GetFillStyleById or GetFontStyleById turns the stored
 * id back into a style. Members shared by all shapes come from the DrawingDocumentItem and
 * DrawingDocumentItemData maps pulled in with IncludeBase, so each map here only adds what its
 * shape has beyond those.
 */
using AutoMapper;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.Groups;
using AS = Melnotro.Designer.SystemDesign;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    public partial class SerializationConfiguration : Profile
    {
        /// <summary>
        /// Rectangles carry both a line style and a fill style, so each direction handles two style
        /// ids.
        /// </summary>
        private void RegisterRectangle()
        {
            // The same context res is passed to both lookups, which differ only in their StyleType
            // and in which style property the selector reads.
            CreateMap<AS.GraphicalObjects.Implementation.Geometry.RectangleDocumentItem, RectangleDocumentItemData>()
                .IncludeBase<GraphicalObjects.Implementation.DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.LineStyle, (GraphicalObjects.Implementation.Geometry.RectangleDocumentItem)src, s => s.LineStyle)))
                .ForMember(data => data.FillStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.FillStyle, (GraphicalObjects.Implementation.Geometry.RectangleDocumentItem)src, s => s.FillStyle)));


            // The reverse map rebuilds LineStyle and FillStyle from the ids stored in the data,
            // and applies IgnoreAllNullStructure before the style members are configured.
            CreateMap<RectangleDocumentItemData, GraphicalObjects.Implementation.Geometry.RectangleDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, GraphicalObjects.Implementation.DrawingDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLineStyleById(res, (RectangleDocumentItemData) src, s=> s.LineStyleId)))
                .ForMember(data => data.FillStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetFillStyleById(res, (RectangleDocumentItemData)src, s => s.FillStyleId)));

        }

        /// <summary>
        /// Circles have the same pair of line and fill styles as rectangles, plus a Radius.
        /// </summary>
        private void RegisterCircle()
        {
            CreateMap<AS.GraphicalObjects.Implementation.Geometry.CircleDocumentItem, CircleDocumentItemData>()
                .IncludeBase<GraphicalObjects.Implementation.DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.Radius, opts => opts.MapFrom(i => Units.PointsData(i.Radius)))
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.LineStyle, (GraphicalObjects.Implementation.Geometry.CircleDocumentItem)src, s => s.LineStyle)))
                .ForMember(data => data.FillStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.FillStyle, (GraphicalObjects.Implementation.Geometry.CircleDocumentItem)src, s => s.FillStyle)));

            // This uses the same id-to-style lookups as rectangles, keyed by the circle data's
            // LineStyleId and FillStyleId.
            CreateMap<CircleDocumentItemData, GraphicalObjects.Implementation.Geometry.CircleDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, GraphicalObjects.Implementation.DrawingDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLineStyleById(res, (CircleDocumentItemData)src, s => s.LineStyleId)))
                .ForMember(data => data.FillStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetFillStyleById(res, (CircleDocumentItemData)src, s => s.FillStyleId)));
        }


        /// <summary>
        /// Lines have only a line style, and their data class stores its id under StyleId rather
        /// than LineStyleId.
        /// </summary>
        private void RegisterLine()
        {
            CreateMap<AS.GraphicalObjects.Implementation.Geometry.LineDocumentItem, LineDocumentItemData>()
                .ForMember(data => data.StyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.LineStyle, (GraphicalObjects.Implementation.Geometry.LineDocumentItem)src, s => s.LineStyle)))
                .IncludeBase<GraphicalObjects.Implementation.DrawingDocumentItem, DrawingDocumentItemData>();

            // Loading reads StyleId back into LineStyle through GetLineStyleById; no fill style is
            // involved.
            CreateMap<LineDocumentItemData, GraphicalObjects.Implementation.Geometry.LineDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLineStyleById(res, (LineDocumentItemData)src, s => s.StyleId)))
                .IncludeBase<DrawingDocumentItemData, GraphicalObjects.Implementation.DrawingDocumentItem>();
        }

        /// <summary>
        /// Text items keep a single style, their Font, which is saved as a font style id.
        /// </summary>
        private void RegisterText()
        {

            // StyleType.FontStyle tells GetStyleId that the selected Font property needs a
            // font-kind id.
            CreateMap<AS.GraphicalObjects.Implementation.Geometry.TextDocumentItem, TextData>()
                .IncludeBase<GraphicalObjects.Implementation.DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.FontStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.FontStyle, (GraphicalObjects.Implementation.Geometry.TextDocumentItem)src, s => s.Font)));

            // GetFontStyleById rebuilds Font from TextData.FontStyleId.
            CreateMap<TextData, GraphicalObjects.Implementation.Geometry.TextDocumentItem>()
                .IgnoreAllNullStructure()
                .IncludeBase<DrawingDocumentItemData, GraphicalObjects.Implementation.DrawingDocumentItem>()
                .ForMember(item => item.Font, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetFontStyleById(res, (TextData)src, s => s.FontStyleId)));

        }


        /// <summary>
        /// Arcs, like lines, have only a line style, but their data names the id LineStyleId.
        /// </summary>
        private void RegisterArc()
        {
            CreateMap<AS.GraphicalObjects.Implementation.Geometry.ArcDocumentItem, ArcDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId(res, StyleType.LineStyle, (GraphicalObjects.Implementation.Geometry.ArcDocumentItem)src, s => s.LineStyle)))
                .IncludeBase<GraphicalObjects.Implementation.DrawingDocumentItem, DrawingDocumentItemData>();


            // The id is resolved back with GetLineStyleById, the same call that rectangles and
            // circles use for their outline.
            CreateMap<ArcDocumentItemData, GraphicalObjects.Implementation.Geometry.ArcDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLineStyleById(res, (ArcDocumentItemData)src, s=>s.LineStyleId)))
                .IncludeBase<DrawingDocumentItemData, GraphicalObjects.Implementation.DrawingDocumentItem>();
        }
    }

}
