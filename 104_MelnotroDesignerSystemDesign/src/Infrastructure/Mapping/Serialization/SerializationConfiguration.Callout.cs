/*
 * Registers the AutoMapper maps that turn callout items, their sources and their anchors into
 * serialization data and back again. On the way out, the line, font and arrow style objects become
 * ids through MappingHelper.GetStyleId, which is handed the resolution context. On the way in,
 * MappingHelper looks each style up again by its stored id. Both callout item maps include the
 * drawing item base maps, so inherited members follow that base configuration.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Common.External.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Layout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Parametric;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Pin;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Tables;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Tables.Bom;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Tables.Struct;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Wiring;
using Melnotro.Designer.SystemDesign.Interfaces.Domain.VariationManagement;
using Melnotro.Designer.SystemDesign.Interfaces.Managers.Parametric;
using Melnotro.Designer.SystemDesign.Messaging;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.UI.Annotations;
using Melnotro.Designer.SystemDesign.UI.Graphics.Document.Border;
using Melnotro.Designer.SystemDesign.UI.Graphics.FillStyles;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using AutoMapper;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    public partial class SerializationConfiguration : Profile
    {
        /// <summary>
        /// register callout mappings
        /// </summary>
        private void RegisterCallout()
        {
            // Has no member configuration, so AutoMapper pairs CalloutSource and CalloutSourceData
            // members by matching names.
            CreateMap<CalloutSource, CalloutSourceData>();

            // Anchors also map by name only, with no custom member rules.
            CreateMap<CalloutAnchor, CalloutAnchorData>();

            // The style members use the four-argument MapFrom overload so the resolution context
            // reaches MappingHelper, which the style lookups need; the source is cast because the
            // lambda receives the base type. The Sources condition leaves the destination's
            // Sources untouched when the item has none.
            CreateMap<CalloutDocumentItem, CalloutDocumentItemData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GetStyleId<CalloutDocumentItem, LineStyle>(res, StyleType.LineStyle,
                        (CalloutDocumentItem)src, s => s.LineStyle)))
                .ForMember(data => data.FontStyleId, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GetStyleId<CalloutDocumentItem, FontStyle>(res, StyleType.FontStyle,
                        (CalloutDocumentItem)src, s => s.FontStyle)))
                .ForMember(data => data.ArrowStyleId, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GetStyleId<CalloutDocumentItem, ArrowStyle>(res, StyleType.ArrowStyle,
                        (CalloutDocumentItem)src, s => s.ArrowStyle)))
                .ForMember(data => data.Sources, opts => opts.Condition(i => i.Sources != null));

            // reverse
            CreateMap<CalloutSourceData, CalloutSource>().IgnoreAllNullStructure();

            // Each reverse map also applies the IgnoreAllNullStructure extension.
            CreateMap<CalloutAnchorData, CalloutAnchor>().IgnoreAllNullStructure();

            // The styles are rebuilt from the stored ids through the same resolution context. As
            // in the forward map, a null Sources in the data keeps whatever Sources the
            // destination item already holds.
            CreateMap<CalloutDocumentItemData, CalloutDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure()
                .ForMember(data => data.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GetLineStyleById<CalloutDocumentItemData>(res, (CalloutDocumentItemData)src,
                        s => s.LineStyleId)))
                .ForMember(data => data.FontStyle, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GetFontStyleById<CalloutDocumentItemData>(res, (CalloutDocumentItemData)src,
                        s => s.FontStyleId)))
                .ForMember(data => data.ArrowStyle, opts => opts.MapFrom((src, dst, mbr, res) =>
                    MappingHelper.GeArrowStyleById<CalloutDocumentItemData>(res, (CalloutDocumentItemData)src,
                        s => s.ArrowStyleId)))
                .ForMember(data => data.Sources, opts => opts.Condition(i => i.Sources != null));
        }
    }
}
