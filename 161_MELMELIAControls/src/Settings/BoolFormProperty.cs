/*
 * Saved boolean control property; the value constructor passes false for suppress-after-first-set,
 * so the value is reapplied on every restore.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings
{
	[Serializable, XmlRoot("BoolFormProperty")]
	public class BoolFormProperty: FormPropertyBase<bool>
	{
		public BoolFormProperty()
		{

		}

		public BoolFormProperty(string control, string property, bool val) : base(control, property, val, false)
		{
		}
	}
}
