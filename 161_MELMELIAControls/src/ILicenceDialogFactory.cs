/*
 * Creates licence dialogs for a licence failure result, optionally given the authorisation modules
 * that are still usable.
 */
using System.Collections.Generic;

using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Interface for LicenceDialogFactory
	/// </summary>
	public interface ILicenceDialogFactory
	{
		ILicenceDialog Create(LicenceResult failureType);
		ILicenceDialog Create(IEnumerable<AuthModule> usableLicences, LicenceResult failureType);
	}
}
