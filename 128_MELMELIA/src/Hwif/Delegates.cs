using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif
{
	/// <summary>
	/// Event handler for signalling a chain reset
	/// </summary>
	public delegate void ChainResetHandler();

	/// <summary>
	/// Event handler for signalling a change in the tck frequency
	/// </summary>
	public delegate void TckFrequencyChangedHandler();

	/// <summary>
	/// Delegate which defines the callback to check if authorisation for a module is available.
	/// </summary>
	/// <param name="serialNo">The XJLink serial number.</param>
	/// <param name="module">Licensing module</param>
	/// <returns>
	/// <c>true</c> if there is authorisation, otherwise <c>false</c>.
	/// </returns>
	[return: MarshalAs(UnmanagedType.U1)]
	public delegate bool LicensingCheckAuthCallback(UInt32 serialNo, AuthModule module);

}
