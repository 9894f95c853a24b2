/*
 * Maps module entry document items to and from their V1 serialized data with AutoMapper. On save,
 * line and fill styles become ids through MappingHelper and the resolution context, and the dock
 * side becomes the data's dock type. On load, those ids are turned back into style and logical
 * object instances through the same context, and the dock type becomes the dock side again. Both
 * maps include the base drawing item maps, so shared members are mapped there.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Common.Extensions;
using Melnotro.Designer.SystemDesign.Common.Primitives.Drawing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.HardwareSoftware;
using Melnotro.Designer.SystemDesign.Infrastructure.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Layout;
using Melnotro.Designer.SystemDesign.Layout.Implementation;
using Melnotro.Designer.SystemDesign.Properties;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using AutoMapper;
using ModuleEntryData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.ModuleEntryData;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization {
    public partial class SerializationConfiguration : Profile {

        /// <summary>
        /// Each member mapped in one direction has a match in the other, so changing one side alone
        /// can lose that member when an item is saved and loaded again.
        /// </summary>
        private void RegisterModuleEntry() {
            // When the item has no logical object or no parent, the conditions skip that id, so
            // the data keeps its default instead of the mapping reading through a null reference.
            CreateMap<ModuleEntryDocumentItem, ModuleEntryData>()
              .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
              .ForMember(data => data.LineStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId<ModuleEntryDocumentItem, LineStyle>(res, Designer.SystemDesign.Services.Serialization.StyleType.LineStyle,
                      (ModuleEntryDocumentItem)src, s => s.LineStyle)))
              .ForMember(data => data.FillStyleId, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetStyleId<ModuleEntryDocumentItem, FillStyle>(res, Designer.SystemDesign.Services.Serialization.StyleType.FillStyle,
                      (ModuleEntryDocumentItem)src, s => s.FillStyle)))
              .ForMember(data => data.LogicalObjectId, opts => opts.Condition(i => i.LogicalObject != null))
              .ForMember(data => data.ParentId, opts => opts.Condition(item => item.Parent != null))
              .ForMember(data => data.DockType, opts => opts.MapFrom<Dock>(i => i.DockedToModuleSide))
                ;
            // Style and logical object lookups receive the resolution context, so ids are resolved
            // against whatever state the caller passed into the mapping call.
            CreateMap<ModuleEntryData, ModuleEntryDocumentItem>()
              .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>()
              .IgnoreAllNullStructure()
              .ForMember(dataItem => dataItem.LineStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLineStyleById<ModuleEntryData>(res, (ModuleEntryData)src, s => s.LineStyleId)))
              .ForMember(dataItem => dataItem.FillStyle, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetFillStyleById<ModuleEntryData>(res, (ModuleEntryData)src, s => s.FillStyleId)))
              .ForMember(dataItem => dataItem.LogicalObject, opts => opts.MapFrom((src, dst, mbr, res) => MappingHelper.GetLogicalObject<ModuleEntryData>(res, (ModuleEntryData)src, s => s.LogicalObjectId)))
              .ForMember(data => data.DockedToModuleSide, opts => opts.MapFrom<Dock>(i => i.DockType));
        }
    }
}
