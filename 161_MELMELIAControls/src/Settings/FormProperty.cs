/*
 * Abstract base of a saved control property: it names the control path and the property, and
 * subclasses supply the value through ObjValue. Apply sets the value on a control by reflection,
 * marking the entry Invalid when the property is missing or its setter throws. An entry flagged
 * SuppressAfterFirstSet stops applying after its first successful set. The XmlInclude list names
 * the four concrete types so the serializer can read and write them polymorphically.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings;

[Serializable]
[XmlInclude(typeof(IntFormProperty))]
[XmlInclude(typeof(BoolFormProperty))]
[XmlInclude(typeof(FormStateFormProperty))]
[XmlInclude(typeof(ListViewSorterFormProperty))]
public abstract class FormProperty
{
	/// <summary>
	/// Being private, this flag is not serialized, so suppression lasts only for this loaded
	/// instance.
	/// </summary>
	private bool m_suppressed;

	protected FormProperty()
	{
	}

	protected FormProperty(string control, string property, bool suppressAfterFirstSet = false)
	{
		ControlId = control;
		PropertyName = property;
		SuppressAfterFirstSet = suppressAfterFirstSet;
	}

	[XmlElement("Control")]
	public string? ControlId { get; set; }

	[XmlElement("Property")]
	public string? PropertyName { get; set; }

	[XmlAttribute("SuppressAfterFirstSet")]
	[System.ComponentModel.DefaultValue(false)]
	public bool SuppressAfterFirstSet { get; set; }

	// Set to true if failed to apply property
	[XmlIgnore]
	internal bool Invalid { get; private set; }

	[XmlIgnore]
	protected abstract object ObjValue { get; }

	public void Apply(Control ctrl)
	{
		if (m_suppressed)
		{
			return;
		}

		try
		{
			var property = ctrl.GetType().GetProperty(PropertyName!);

			if (property == null)
			{
				Invalid = true;
			}
			else
			{
				property.SetValue(ctrl, ObjValue, null!);
				if (SuppressAfterFirstSet)
				{
					m_suppressed = true;
				}
			}
		}
		catch (TargetInvocationException)
		{
			Invalid = true;
		}
	}

	public override string ToString()
	{
		return $"[{ControlId}].{PropertyName}={ObjValue}";
	}

	// The names CommonApplicationSettings reads the entry by.
	[XmlIgnore]
	public string? Control => ControlId;

	[XmlIgnore]
	public string? Property => PropertyName;

	/// <summary>Sets the stored value through the given property; a setter that throws marks the entry Invalid.</summary>
	public void SetProperty(PropertyInfo property, Control ctrl)
	{
		try
		{
			property.SetValue(ctrl, ObjValue, null!);
		}
		catch (TargetInvocationException)
		{
			Invalid = true;
		}
	}
}
