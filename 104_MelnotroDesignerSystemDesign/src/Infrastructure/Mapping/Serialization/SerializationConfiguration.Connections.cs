/*
 * Converts connection drawing items (plain connections, connection groups and connection points)
 * to and from their serialized data forms as part of an AutoMapper profile. When saving, each
 * object reference (parent, end points, pin, logical object, line style) becomes an id, and an id
 * is written only when its reference is set. When loading, each item is built from its stored Id
 * with the Visual drawing type, and line styles and logical objects are looked back up by id
 * through MappingHelper and the resolution context. A group's logical connection comes from its
 * stored id, or, when that id is missing, from the first module entry that has a connection.
 * RegisterConnection declares all six maps, and the two resolver methods are reached only from the
 * group load map.
 */
using System;
using System.Linq;
using System.Windows;
using AutoMapper;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Power;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.Infrastructure.Services.Serialization.V1;
using Melnotro.Designer.SystemDesign.UI.Graphics.ShapeStyles;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Features.GroupFeature.V1.Serialization.V1;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Features;
using Melnotro.Designer.SystemDesign.Features.GroupFeature.V1;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Layout.Modules;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.Layout;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Common;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.Common;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Features;
using Melnotro.Designer.SystemDesign.AddinHost.Contract.Services.Internal.Serialization.ShareTools;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
	public partial class SerializationConfiguration : Profile
	{
		/// <summary>
		/// Hands MappingHelper.GetLogicalObject a delegate that picks the id to look up for a
		/// stored group. A stored LogicalConnectionId wins; for example, 7 returns 7 and no module
		/// entry is touched.
		/// </summary>
		private Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.BaseLogicalObject ResolveLogicalConnection(object src, ResolutionContext res)
		{
			return MappingHelper.GetLogicalObject(res, (ConnectionGroupObjectData)src, delegate (ConnectionGroupObjectData s)
			{
				int? logicalConnectionId = s.LogicalConnectionId;
				if (!logicalConnectionId.HasValue)
				{
					// Fallback for data that has module entry ids but no logical connection id.
					// The result can still be null when no entry has a connection.
					return this.ResolveLogicalConnectionByEntries(src, res, s.ModuleEntryIds);
				}
				return logicalConnectionId;
			});
		}

		/// <summary>
		/// Resolves each module entry id to its ModuleEntry through the same source and context,
		/// then returns the id of the first entry connection found, or null for an empty array or
		/// when no entry has a connection.
		/// </summary>
		private int? ResolveLogicalConnectionByEntries(object src, ResolutionContext res, int[] moduleEntryIds)
		{
			// Select is lazy, so FirstOrDefault stops resolving entries at the first hit. With ids
			// [5, 9], where entry 5 has no connection and entry 9's connection has id 12, only
			// those two entries are looked up and 12 is returned.
			return moduleEntryIds.Select(new Func<int, int?>((int moduleEntryId) => ((ModuleEntry)MappingHelper.GetLogicalObject(res, (ConnectionGroupObjectData)src, (ConnectionGroupObjectData _) => new int?(moduleEntryId))).Connection?.Id)).FirstOrDefault((int? c) => c.HasValue);
		}

        private void RegisterConnection()
        {
            // LineStyleId is derived from the item's LineStyle object through GetStyleId for the
            // line-style kind, not copied from a field.
            this.CreateMap<ConnectionDocumentItem, ConnectionDocumentItemData>().IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>().ForMember((ConnectionDocumentItemData data) => data.LineStyleId, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetStyleId<ConnectionDocumentItem, LineStyle>(res, StyleType.LineStyle, (ConnectionDocumentItem)src, (ConnectionDocumentItem s) => s.LineStyle);
                });
            }).ForMember((ConnectionDocumentItemData data) => data.ParentId, opts =>
            {
                // ParentId is written only when a parent exists, so a connection without a parent
                // leaves it unset.
                opts.Condition(delegate (ConnectionDocumentItem item)
                {
                    return item.Parent != null;
                });
            }).ForMember((ConnectionDocumentItemData data) => data.EndItemId1, opts =>
            {
                // This Condition and the MapFrom in the next ForMember configure the same member.
                // Together they fill EndItemId1 from FirstPoint.Id only when a first point is set.
                opts.Condition(delegate (ConnectionDocumentItem i)
                {
                    return i.FirstPoint != null;
                });
            }).ForMember((ConnectionDocumentItemData data) => data.EndItemId1, opts =>
            {
                opts.MapFrom((ConnectionDocumentItem i) => i.FirstPoint.Id);
            }).ForMember((ConnectionDocumentItemData data) => data.EndItemId2, opts =>
            {
                // Same pairing for the second end, guarded by SecondPoint.
                opts.Condition(delegate (ConnectionDocumentItem i)
                {
                    return i.SecondPoint != null;
                });
            }).ForMember((ConnectionDocumentItemData data) => data.EndItemId2, opts =>
            {
                opts.MapFrom((ConnectionDocumentItem i) => i.SecondPoint.Id);
            });

            // Saves a connection group. Besides the base drawing data, it stores the line style
            // id, the ids of its module entries and the id of its logical connection.
            this.CreateMap<ConnectionGroupDrawingDocumentItem, ConnectionGroupObjectData>().IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>().ForMember((ConnectionGroupObjectData data) => data.LineStyleId, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetStyleId<ConnectionGroupDrawingDocumentItem, LineStyle>(res, StyleType.LineStyle, (ConnectionGroupDrawingDocumentItem)src, (ConnectionGroupDrawingDocumentItem s) => s.LineStyle);
                });
            }).ForMember((ConnectionGroupObjectData data) => data.ModuleEntryIds,  opts =>
			{
				// Ids keep the order of the ModuleEntries collection. On load, the fallback search
				// takes the first entry with a connection, so this order decides which connection
				// is chosen when LogicalConnectionId is absent.
				opts.MapFrom((ConnectionGroupDrawingDocumentItem i) => i.ModuleEntries.Select(e => e.Id).ToArray());
			}).ForMember((ConnectionGroupObjectData data) => data.LogicalConnectionId,
				opts =>
				{
					opts.MapFrom(i => i.LogicalConnection.Id);
				});

            //连接点
            this.CreateMap<ConnectionPointDocumentItem, ConnectionPointDocumentData>().IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>().ForMember((ConnectionPointDocumentData data) => data.LineStyleId, opts =>
            {
                // Same style-to-id rule as for plain connections, applied to a connection point.
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetStyleId<ConnectionPointDocumentItem, LineStyle>(res, StyleType.LineStyle, (ConnectionPointDocumentItem)src, (ConnectionPointDocumentItem s) => s.LineStyle);
                });
            }).ForMember((ConnectionPointDocumentData data) => data.ParentId, opts =>
            {
                opts.Condition(delegate (ConnectionPointDocumentItem item)
                {
                    return item.Parent != null;
                });
            }).ForMember((ConnectionPointDocumentData data) => data.PinId, opts =>
            {
                // PinId is stored only when the point is attached to a pin item.
                opts.Condition(delegate (ConnectionPointDocumentItem i)
                {
                    return i.PinItem != null;
                });
            }).ForMember((ConnectionPointDocumentData data) => data.PinId, opts =>
            {
                opts.MapFrom((ConnectionPointDocumentItem i) => i.PinItem.Id);
            }).ForMember((ConnectionPointDocumentData data) => data.LogicalObjectId, opts =>
            {
                // LogicalObjectId is stored only when the point has a logical object.
                opts.Condition(delegate (ConnectionPointDocumentItem i)
                {
                    return i.LogicalObject != null;
                });
            }).ForMember((ConnectionPointDocumentData data) => data.LogicalObjectId, opts =>
            {
                opts.MapFrom((ConnectionPointDocumentItem i) => i.LogicalObject.Id);
            });

            // Loads a plain connection. The item is constructed from the stored Id with the Visual
            // type, and its LineStyle is looked up by the stored LineStyleId.
            this.CreateMap<ConnectionDocumentItemData, ConnectionDocumentItem>().IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure().ForMember((ConnectionDocumentItem item) => item.LineStyle, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetLineStyleById(res, (ConnectionDocumentItemData)src, (ConnectionDocumentItemData s) => s.LineStyleId);
                });
            }).ConstructUsing((ConnectionDocumentItemData data) => new ConnectionDocumentItem(data.Id, ConnectionDrawingItemTypes.Visual));

            //连接组
            this.CreateMap<ConnectionGroupObjectData, ConnectionGroupDrawingDocumentItem>().IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure().ForMember((ConnectionGroupDrawingDocumentItem item) => item.LineStyle, opts =>
            {
                // Loads a group, which is constructed with an empty module entry collection and
                // the default TSdConnectionType. This map then sets only the line style and the
                // logical connection; the stored module entry ids are used just to find the
                // connection.
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetLineStyleById(res, (ConnectionGroupObjectData)src, (ConnectionGroupObjectData s) => s.LineStyleId);
                });
            }).ForMember((ConnectionGroupDrawingDocumentItem item) => item.LogicalConnection, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    // Goes through ResolveLogicalConnection, so data without LogicalConnectionId
                    // still gets a connection when one of its module entries has one.
                    return this.ResolveLogicalConnection(src, res);
                });
            }).ConstructUsing((ConnectionGroupObjectData data) => new ConnectionGroupDrawingDocumentItem(data.Id, CollectionHelper.Empty<ModuleEntry>(), default(TSdConnectionType)));


            // Loads a connection point from its stored Position. A null Position gives
            // default(Point), which is (0, 0).
            this.CreateMap<ConnectionPointDocumentData, ConnectionPointDocumentItem>().IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>().IgnoreAllNullStructure().ForMember((ConnectionPointDocumentItem item) => item.LineStyle, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    return MappingHelper.GetLineStyleById(res, (ConnectionPointDocumentData)src, (ConnectionPointDocumentData s) => s.LineStyleId);
                });
            }).ForMember((ConnectionPointDocumentItem item) => item.LogicalObject, opts =>
            {
                opts.MapFrom((src, dst, mbr, res) =>
                {
                    // The logical object is looked up by LogicalObjectId. PinId has no matching
                    // member here, so this map does not restore the pin link.
                    return MappingHelper.GetLogicalObject(res, (ConnectionPointDocumentData)src, (ConnectionPointDocumentData s) => s.LogicalObjectId);
                });
            }).ConstructUsing((ConnectionPointDocumentData data) => new ConnectionPointDocumentItem(data.Id, (data.Position == null) ? default(Point) : new Point(data.Position.X, data.Position.Y), ConnectionDrawingItemTypes.Visual));
        }
	}
}
