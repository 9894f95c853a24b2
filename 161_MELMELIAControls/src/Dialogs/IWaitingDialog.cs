/*
 * Contract for a modal waiting dialog with an adjustable message and cancel button, and Finished
 * overloads, one shaped as an event handler.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls.Dialogs
{
	/// <summary>
	/// Interface for WaitingDialog
	/// </summary>
	public interface IWaitingDialog
	{
		string Message { get; set; }

		bool CancelButtonEnabled { get; set; }
		
		void Finished();
		void Finished(object sender, EventArgs e);

		DialogResult ShowDialog();
	}
}
