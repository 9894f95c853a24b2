/*
 * Serialisable settings for the post function, the post-testing function and when post-testing
 * runs. Clone copies all three plus the unknown attributes and elements kept from deserialisation.
 */
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
	[XmlType("PrePostFunctions")]
	public class PrePostFunctions : FutureProofSerializationBase
	{
		[XmlElement]
		public string PostFunction { get; set; }

		[XmlElement]
		public string PostTesting { get; set; }

		[XmlElement]
		public bool RunPostTestingAfterLogFileIsWritten { get; set; }

		public PrePostFunctions Clone()
		{
			return new PrePostFunctions
			{
				PostFunction = PostFunction,
				PostTesting = PostTesting,
				RunPostTestingAfterLogFileIsWritten = RunPostTestingAfterLogFileIsWritten,
				UnknownAttributes = UnknownAttributes,
				UnknownElements = UnknownElements,
			};
		}
	}

}
