using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls.MsgBox
{
	/// <summary>
	/// Marked serializable so the setting can be stored between runs; every public property should
	/// stay serializable.
	/// </summary>
	[Serializable]
	public class MessageBoxSetting
	{
		/// <summary>
		/// Id of a particular message box.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Check state of the message box's checkbox.
		/// </summary>
		[DefaultValue(false)]
		public bool Checked { get; set; }


		/// <summary>
		/// The button that was pressed.
		/// </summary>
		public DialogResult? SelectedButton { get; set; }


		public MessageBoxSetting()
		{
		}

		public MessageBoxSetting(string id) : this()
		{
			Id = id;
		}

		public override string ToString()
		{
			// Button is shown only once one was pressed, for example "save - True Yes" versus
			// "save - False".
			if (SelectedButton != null)
				return $"{Id} - {Checked} {SelectedButton}";
			
			return $"{Id} - {Checked}";
		}
	}
}
