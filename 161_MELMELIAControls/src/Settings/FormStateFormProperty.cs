/*
 * Saved window-state value; the parameterless constructor serves XML deserialization, and the
 * other forwards the suppress-after-first-set flag to the base.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings;

[Serializable, XmlRoot("FormStateFormProperty")]
public class FormStateFormProperty : FormPropertyBase<FormWindowState>
{
	public FormStateFormProperty()
	{
	}

	public FormStateFormProperty(string control, string property, FormWindowState val, bool suppressAfterFirstSet)
		: base(control, property, val, suppressAfterFirstSet)
	{
	}
}
