using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELMELIA.Errors
{
	/// <summary>
	/// EventArgs that respond to the DisplayErrors event
	/// </summary>
	public class DisplayErrorsEventArgs : EventArgs
	{
		/// <summary>
		/// All the errors to display.
		/// </summary>
		public readonly IEnumerable<Error> Errors;

		/// <summary>
		/// The message to display.
		/// </summary>
		public string? Message { get; set; }

		/// <summary>
		/// The title to use for the display.
		/// </summary>
		public string? Title { get; set; }

		/// <summary>
		/// The dialog-box owner.
		/// </summary>
		public IWin32Window? Owner { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="errors">Errors that need to be displayed</param>
		public DisplayErrorsEventArgs( IEnumerable<Error> errors )
		{
			// The sequence is stored as given, not copied, so a lazy source is enumerated by each
			// handler that reads it.
			Errors = errors;
		}
	}
}
