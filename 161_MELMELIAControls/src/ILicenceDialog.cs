using System;
using System.Windows.Forms;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Interface for LicenceDialog
	/// </summary>
	public interface ILicenceDialog : IDisposable
	{
		/// <summary>
		/// Modal licence dialog; the caller owns it and must dispose it.
		/// </summary>
		DialogResult ShowDialog();

		DialogResult ShowDialog(IWin32Window owner);

		/// <summary>
		/// The failure that caused licence validation to fail.
		/// </summary>
		LicenceResult FailureType { get; set; }
	}
}
