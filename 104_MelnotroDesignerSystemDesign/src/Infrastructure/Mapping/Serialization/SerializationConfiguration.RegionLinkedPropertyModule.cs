/*
 * Registers AutoMapper maps in both directions between three drawing item types (regions, linked
 * properties and modules) and their serialized data classes. Going out, style objects become ids
 * through MappingHelper, which gets the resolution context and a selector for the style. Coming
 * back, the helpers turn those ids back into line, fill and font styles and logical objects. Each
 * map includes the shared DrawingDocumentItem map, so the common members are configured there and
 * only the type-specific members are configured here.
 */
using AutoMapper;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.Services.Serialization.Infrastructure.Json;
using Melnotro.Designer.SystemDesign.UI.Graphics.Colors;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    using System.Linq.Expressions;
    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
    using Melnotro.Designer.SystemDesign.Services.Serialization;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

    public partial class SerializationConfiguration : Profile
    {
        /// <summary>
        /// Regions are saved with line and fill style ids instead of the style objects. Loading
        /// reverses this, and the item is then told that its segments changed.
        /// </summary>
        private void RegisterRegion()
        {
            this.CreateMap<RegionDocumentItem, RegionDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts =>
                {
                    // The four-argument MapFrom overload gives access to the resolution context,
                    // which is passed to GetStyleId along with the style type and a selector. The
                    // helper, not this map, decides how a style becomes an id.
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetStyleId(
                            res,
                            StyleType.LineStyle,
                            (RegionDocumentItem)src,
                            (s) => s.LineStyle);
                    });
                }).ForMember(data => data.FillStyleId, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetStyleId(
                            res,
                            StyleType.FillStyle,
                            (RegionDocumentItem)src,
                            (s) => s.FillStyle);
                    });
                })
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>();

            // The load map mirrors the save map. Each stored id is handed back to a typed helper
            // that resolves the matching style.
            this.CreateMap<RegionDocumentItemData, RegionDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetLineStyleById(
                            res,
                            (RegionDocumentItemData)src,
                            (s) => s.LineStyleId);
                    });
                })
                .ForMember(data => data.FillStyle, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetFillStyleById(
                            res,
                            (RegionDocumentItemData)src,
                            (s) => s.FillStyleId);
                    });
                })
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>()
                .AfterMap((data, item) =>
                {
                    // AfterMap runs only after every member, including those from the included
                    // base map, has been assigned. The notification therefore sees the fully
                    // loaded item.
                    item.NotifySegmentsChanged();
                });
        }

        /// <summary>
        /// Linked properties store their font as a style id, the logical object they show as a
        /// nullable id, and their name and value under the Direct-prefixed data members.
        /// </summary>
        private void RegisterLinkedProperty()
        {
            this.CreateMap<LinkedPropertyDocumentItem, LinkedPropertyData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.ParentId, opts =>
                {
                    // ParentId is written only when the item has a parent. Otherwise AutoMapper
                    // skips the member and the data object keeps whatever ParentId it already had.
                    opts.Condition(item => item.Parent != null);
                })
                .ForMember(data => data.FontStyleId, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetStyleId(
                            res,
                            StyleType.FontStyle,
                            (LinkedPropertyDocumentItem)src,
                            (s) => s.Font);
                    });
                })
                .ForMember(data => data.LogicalObjectId, opts =>
                {
                    // Yields null when there is no source, so the data holds no id rather than
                    // failing on the null. For example, a Source whose Id is 7 gives
                    // LogicalObjectId 7.
                    opts.MapFrom(i => (i != null && i.Source != null) ? i.Source.Id : (int?)null);
                })
                .ForMember(data => data.DirectName, opts =>
                {
                    opts.MapFrom(i => i.Name);
                })
                .ForMember(data => data.DirectValue, opts =>
                {
                    opts.MapFrom(i => i.Value);
                });

            // Loading builds the item through ConstructUsing below and then fills the remaining
            // members from the data.
            this.CreateMap<LinkedPropertyData, LinkedPropertyDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(item => item.Source, opts =>
                {
                    // This ForMember and the next both configure Source, so their options add up.
                    // The condition keeps the lookup below from running when no LogicalObjectId
                    // was stored, and Source then keeps the value it got at construction.
                    opts.Condition(i => i.LogicalObjectId.HasValue);
                })
                .ForMember(item => item.Source, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetLogicalObject(
                            res,
                            (LinkedPropertyData)src,
                            (s) => s.LogicalObjectId);
                    });
                })
                .ForMember(data => data.PropertyFont, opts =>
                {
                    // The font comes back through a style id lookup and is assigned to
                    // PropertyFont. On save, the font is read from Font.
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetFontStyleById(
                            res,
                            (LinkedPropertyData)src,
                            (s) => s.FontStyleId);
                    });
                })
                .ForMember(data => data.Name, opts =>
                {
                    opts.MapFrom(i => i.DirectName);
                })
                .ForMember(data => data.Value, opts =>
                {
                    opts.MapFrom(i => i.DirectValue);
                })
                .ConstructUsing(data => 
                    new LinkedPropertyDocumentItem(
                        data.Id, 
                        null, 
                        data.PropertyNamePath, 
                        data.PropertyValuePath)
                );
        }

        /// <summary>
        /// Modules store line and fill style ids the same way regions do. On load they also resolve
        /// their logical object from a nullable id.
        /// </summary>
        private void RegisterModule()
        {
            this.CreateMap<ModuleDocumentItem, ModuleData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetStyleId(
                            res,
                            StyleType.LineStyle,
                            (ModuleDocumentItem)src,
                            (s) => s.LineStyle);
                    });
                })
                .ForMember(data => data.FillStyleId, opts =>
                {
                    // Uses the same style lookup as the line style, with FillStyle as the style
                    // type so the helper can tell the two ids apart.
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetStyleId(
                            res,
                            StyleType.FillStyle,
                            (ModuleDocumentItem)src,
                            (s) => s.FillStyle);
                    });
                    
                });

            this.CreateMap<ModuleData, ModuleDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>()
                .IgnoreAllNullStructure()
                .ForMember(item => item.LogicalObject, opts =>
                {
                    // As with linked properties, this condition and the MapFrom for LogicalObject
                    // further down configure the same member. The lookup runs only when the data
                    // carries a LogicalObjectId.
                    opts.Condition(i => i.LogicalObjectId.HasValue);
                })
                .ForMember(item => item.LineStyle, opts =>
                {
                    // Line and fill styles are resolved from their ids through the context,
                    // mirroring the GetStyleId calls in the save map.
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetLineStyleById(
                            res, 
                            (ModuleData)src, 
                            (s) => s.LineStyleId);
                    });
                })
                .ForMember(item => item.FillStyle, opts =>
                {
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetFillStyleById(
                            res,
                            (ModuleData)src,
                            (s) => s.FillStyleId);
                    });
                })
                .ForMember(item => item.LogicalObject, opts =>
                {
                    // GetLogicalObject receives the context and an id selector. Because of the
                    // condition above, it is reached only with a stored id.
                    opts.MapFrom((src, dst, mbr, res) =>
                    {
                        return MappingHelper.GetLogicalObject(
                            res, 
                            (ModuleData)src,
                            (s) => s.LogicalObjectId);
                    });
                });
        }
    }
}
