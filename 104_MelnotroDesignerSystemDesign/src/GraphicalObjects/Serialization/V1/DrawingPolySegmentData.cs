/*
 * One segment of a poly path, stored as a point and a set of arc values (center, radius and two
 * angles) next to a Kind value. Opt-out serialization writes all of these fields whatever Kind
 * holds.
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
	public class DrawingPolySegmentData
	{
		public PolySegmentKind Kind { get; set; }
		public PointData Point { get; set; }
		public PointData Center { get; set; }
		public double Radius { get; set; }
		public double Angle1 { get; set; }
		public double Angle2 { get; set; }
	}
}
