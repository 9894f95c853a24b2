using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Holds parameters that define a detailled pin.
	/// </summary>
	[XmlType("ConstantPin")]
	public class ExtraConstantPinInfo : IHasKey
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_device;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_pin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_note = "";

		/// <summary>
		/// Device name.
		/// </summary>
		[XmlAttribute]
		public string Device { [DebuggerStepThrough] get => m_device; set => m_device = value; }

		/// <summary>
		/// Pin name.
		/// </summary>
		[XmlAttribute]
		public string Pin { [DebuggerStepThrough] get => m_pin; set => m_pin = value; }

		/// <summary>
		/// Note attached to the pin.
		/// </summary>
		[XmlAttribute, DefaultValue("")]
		public string Note { [DebuggerStepThrough] get => m_note; set => m_note = value; }

		/// <summary>
		/// Constructor for XML serialisation.
		/// </summary>
		public ExtraConstantPinInfo()
		{
		}

		/// <summary>
		/// Parameter construction.
		/// </summary>
		public ExtraConstantPinInfo(string device, string pin)
		{
			Device = device;
			Pin = pin;
		}

		/// <summary>
		/// Full pin key
		/// </summary>
		public string Key => Device + "." + Pin;
	}
}
