/*
 * Contract for stepping forward and back through wizard pages, reporting start or end, and
 * finishing or cancelling the sequence.
 */
using System;

namespace MELMELIA.Controls.Controllers
{
	/// <summary>
	/// Interface for WizardController
	/// </summary>
	public interface IWizardController : IDisposable
	{
		event EventHandler CurrentPageStateUpdated;

		bool AtStart { get; }
		bool AtEnd { get; }

		IWizardPage Start();
		IWizardPage Next();
		IWizardPage Back();

		bool Finish();
		void Cancel();
	}
}
