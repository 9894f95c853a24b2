using System;

namespace MELMELIA.Common
{
	/// <summary>
	/// Describes a bulk connection operation.
	/// </summary>
	public class ConnectMultipleDescriptor
	{
		/// <summary>
		/// Additional notes relating to the connection.
		/// </summary>
		public string Note { get; }

		/// <summary>
		/// If true, any warnings related to the connection are disabled.
		/// </summary>
		public Boolean? NoWarn { get; }

		/// <summary>
		/// If false, the connection is disabled.
		/// </summary>
		public Boolean? Enabled { get; }

		/// <summary>
		/// Whether or not to display NO_WARN text box
		/// </summary>
		public Boolean AllowEditWarnings { get; }

		/// <summary>
		/// Constructor for the ConnectMultipleDescriptor class.
		/// </summary>
		/// <param name="note">An optional note describing the connection.</param>
		/// <param name="enabled">If false, the connection is disabled.</param>
		/// <param name="noWarn">If true, any warnings related to the connection are disabled.</param>
		public ConnectMultipleDescriptor(
			string note,
			Boolean? enabled,
			Boolean? noWarn)
		{
			// Only this overload sets NoWarn and enables editing of warnings; a null NoWarn or
			// Enabled leaves that setting unspecified.
			Note = note;
			NoWarn = noWarn;
			Enabled = enabled;
			AllowEditWarnings = true;
		}

		/// <summary>
		/// Constructor for the ConnectMultipleDescriptor class.
		/// </summary>
		/// <param name="note">An optional note describing the connection.</param>
		/// <param name="enabled">If false, the connection is disabled.</param>
		public ConnectMultipleDescriptor(
			string note,
			Boolean? enabled)
		{
			// NoWarn stays null and AllowEditWarnings is false, so callers using this overload
			// cannot show or change the warning setting.
			Note = note;
			Enabled = enabled;
			AllowEditWarnings = false;
		}
	}
}
