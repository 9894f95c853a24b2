/*
 * Serializable record of an arc item, tagged by its attribute with the Arc item kind. Json.NET
 * writes every public property because member serialization is opt-out. The arc is stored twice
 * over: as center, radius, start and end angles with a clockwise flag, and as explicit extreme and
 * middle points. The line style is kept as an integer id, not as an embedded LineStyleData.
 */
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
	[DrawingItemTypeSerialization(DrawingDocumentItemType.Arc)]
	public class ArcDocumentItemData : DrawingDocumentItemData
	{

		public PointData CenterPoint { get; set; }

		public double Radius { get; set; }

		public int LineStyleId { get; set; }

		public double StartAngle { get; set; }

		public double EndAngle { get; set; }

		public PointData ExtremePoint1 { get; set; }

		public PointData ExtremePoint2 { get; set; }

		public PointData MiddlePoint { get; set; }

		public bool IsClockwiseAngle { get; set; }
	}
}
