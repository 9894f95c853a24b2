/*
 * XML-serializable snapshot of a Category's settings, written under a ComponentCategory root.
 * SimplePattern, SimplePatternBomDesc and SimplePatternBomValue are stored as the Pattern,
 * PatternBomDesc and PatternBomValue elements.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.AppsCommon.Categories {
	[Serializable]
	[XmlRoot("ComponentCategory")]
	public class SerializableCategory {
		[XmlElement("DisplayName")]
		public string DisplayName { get; set; }
		[XmlElement("Pattern")]
		public string SimplePattern { get; set; }
		[XmlElement("RegExp")]
		public string RegExp { get; set; }
		[XmlElement("PatternBomDesc")]
		public string SimplePatternBomDesc { get; set; }
		[XmlElement("RegExpBomDesc")]
		public string RegExpBomDesc { get; set; }
		[XmlElement("PatternBomValue")]
		public string SimplePatternBomValue { get; set; }
		[XmlElement("RegExpBomValue")]
		public string RegExpBomValue { get; set; }
	}
}
