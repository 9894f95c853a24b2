/*
 * Saved integer control property, such as a form's width or position or a splitter distance,
 * stored with its suppress-after-first-set flag.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings
{
	[Serializable, XmlRoot("IntFormProperty")]
	public class IntFormProperty: FormPropertyBase<int>
	{
		public IntFormProperty()
		{

		}

		public IntFormProperty(string control, string property, int val, bool suppressAfterFirstSet) : base(control, property, val, suppressAfterFirstSet)
		{
		}
	}
}
