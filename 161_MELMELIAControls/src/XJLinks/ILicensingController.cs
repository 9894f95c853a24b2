using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
	/// <summary>
	/// Licence checkout and availability checks, for both local and network licensing, and the
	/// XJLink manager that holds the local licences.
	/// </summary>
	public interface ILicensingController
	{
		bool IsNetworkLicensingEnabled { get; }
		bool IsLicenceServerAvailable { get; }
		string NetworkLog { get; }
		event EventHandler LicenceServerReconnected;

		/// <summary>
		/// The returned handle ends the network operation when it is disposed.
		/// </summary>
		IDisposable BeginNetworkLicenceOperation();

		LicenceResult Checkout(AuthModule module);
		LicenceResult Checkout(uint serialNo, AuthModule module);
		LicenceResult IsAvailable(AuthModule module);
		IEnumerable<CheckedOutLicence> GetCheckedOutLicences(AuthModule modules);
		void ResetLicenceServerConnection();
		void OpenXJLinkManager();
		Task<bool> UpdateMaintenanceFileAsync(CancellationToken token);
	}
}
