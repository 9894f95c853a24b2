/*
 * Serialized region item tagged with the Region item kind. It holds an integer version, line and
 * fill style ids, and the outline as an ordered array of poly segments.
 */
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Geometry;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;
using RenderingDefaults = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	[DrawingItemTypeSerialization(DrawingDocumentItemType.Region)]
	class RegionDocumentItemData : DrawingDocumentItemData
	{
		public int Version { get; set; }
		public int LineStyleId { get; set; }
		public int FillStyleId { get; set; }
		/// <summary>
		/// The array order of the segments is kept when the data is written and read back; the
		/// array is null if missing from the JSON.
		/// </summary>
		public DrawingPolySegmentData[] Segments { get; set; }
	}
}
