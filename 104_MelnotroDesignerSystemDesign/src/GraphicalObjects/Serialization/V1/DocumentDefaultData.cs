/*
 * Root of the serialized per-document defaults, with one property per primitive kind. Each
 * property holds that kind's default data object, such as line style, fill, size or designator
 * settings. Opt-out serialization writes every property. Any section missing from the JSON stays
 * null after deserialization, so readers must expect null sections.
 */
using Newtonsoft.Json;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class DocumentDefaultData
	{
		public PrimitiveDefaultModuleData Module { get; set; }

		public PrimitiveDefaultModuleEntryData ModuleEntry { get; set; }

		public PrimitiveDefaultFunctionalBlockData FunctionalBlock { get; set; }

		public PrimitiveDefaultDirectConnectionData DirectConnection { get; set; }

		public PrimitiveDefaultWireConnectionData WireConnection { get; set; }

		public PrimitiveDefaultCableConnectionData CableConnection { get; set; }

		public PrimitiveDefaultHarnessConnectionData HarnessConnection { get; set; }

		public PrimitiveDefaultPowerPortData PowerPort { get; set; }

		public PrimitiveDefaultCircleData Circle { get; set; }


		public PrimitiveDefaultLineData Line { get; set; }


		public PrimitiveDefaultRectangleData Rectangle { get; set; }

		public PrimitiveDefaultPictureData Picture { get; set; }

		public PrimitiveDefaultTextData Text { get; set; }

		public PrimitiveDefaultNoteData Note { get; set; }
		public PrimitiveDefaultArcData Arc { get; set; }

		public PrimitiveDefaultRegion Region { get; set; }
	}
}
