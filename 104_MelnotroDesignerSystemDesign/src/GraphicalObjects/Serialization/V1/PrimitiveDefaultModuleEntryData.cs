/*
 * Default settings for module entries: a designator label, the entry type, a line style, a fill
 * color and an IsSystem flag.
 */
using Rt_SystemDesign;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultModuleEntryData
	{
		public PrimitiveDefaultLinkedPropertySourceData Designator { get; set; }

		public EntryType EntryType { get; set; }

		public LineStyleData LineStyle { get; set; }

		public ColorData FillStyle { get; set; }

		public bool IsSystem { get; set; }
	}
}
