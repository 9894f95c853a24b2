/*
 * Declares the licensing operations the controls rely on: checking out or testing availability of
 * an AuthModule, optionally for a serial number, listing checked-out licences, and tracking a
 * network licence server's state and reconnection.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Hwif;

namespace MELMELIA.Controls.Controllers
{
	public interface ILicensingController
	{
		bool IsNetworkLicensingEnabled { get; }
		bool IsLicenceServerAvailable { get; }
		string NetworkLog { get; }
		event EventHandler LicenceServerReconnected;

		IDisposable BeginNetworkLicenceOperation();

		bool Checkout(AuthModule module);
		bool Checkout(uint serialNo, AuthModule module);
		bool IsAvailable(AuthModule module);
		IEnumerable<CheckedOutLicence> GetCheckedOutLicences(AuthModule modules);
		void ResetLicenceServerConnection();
	}
}
