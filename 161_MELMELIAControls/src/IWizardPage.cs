using System;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Interface for WizardPage
	/// </summary>
	public interface IWizardPage : IDisposable
	{
		/// <summary>
		/// A wizard page exposes the control that is hosted for it; ActionRequired flags that the
		/// user still has input to give.
		/// </summary>
		Control WizardControl { get; }

		bool ActionRequired { get; }
	}
}
